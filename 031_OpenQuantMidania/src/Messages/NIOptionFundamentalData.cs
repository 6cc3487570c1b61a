/*
 * Decodes a 298-byte option fundamental-data message. It holds the header, the abc1 field read
 * into OriginalMessageID, identifiers, the symbol and underlying, a one-character option type,
 * root, expiry, strike price, multiplier, name, currency and exchange, three prices, the daily
 * volume and the trading period. The header comes from Message.GetHeader and is parsed by
 * HeaderMessage. Every other field is copied from its fixed offset into a buffer of its own
 * length, decoded as ASCII, then trimmed if it is text or parsed if it is numeric. The layout
 * follows the future fundamental-data message, with option type and root added after the
 * underlying identifier and the strike price after the expiry.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// Has no serializer; the constructor is the one place here that reads a buffer into these
	/// properties.
	/// </summary>
	public class NIOptionFundamentalData
	{
		public const int messageType = 3506;
		public const int totalLen = 298;

		/// <summary>
		/// The lengths sum to 298, which equals totalLen. That is 24 bytes more than the future
		/// message, accounted for by the 1 + 10 + 13 bytes of option type, root and strike price.
		/// </summary>
		public const int headerLen = 26;
		public const int abc1Len = 10;
		public const int mdiLen = 30;
		public const int topicIDLen = 10;
		public const int symbolLen = 30;
		public const int underlyingMDILen = 30;
		public const int optionTypeLen = 1;
		public const int rootLen = 10;
		public const int expirationDateLen = 8;
		public const int strikePriceLen = 13;
		public const int multiplierLen = 3;
		public const int optionNameLen = 50;
		public const int currencyLen = 3;
		public const int primaryExchangeLen = 10;
		public const int basePriceLen = 13;
		public const int openPriceLen = 13;
		public const int prevClosePriceLen = 13;
		public const int dailyVolumeLen = 15;
		public const int tradingPeriodLen = 10;
		
		/// <summary>
		/// The positions chain by adding lengths: mdi 36, symbol 76, option type 136, root 137,
		/// expiry 147, strike 155, multiplier 168, name 171, base price 234, daily volume 273 and
		/// trading period 288, and 288 + 10 = 298.
		/// </summary>
		public const int headerPos = 0;
		public const int abc1Pos = headerPos + headerLen;
		public const int mdiPos = abc1Pos + abc1Len;
		public const int topicIDPos = mdiPos + mdiLen;
		public const int symbolPos = topicIDPos + topicIDLen;
		public const int underlyingMDIPos = symbolPos + symbolLen;
		public const int optionTypePos = underlyingMDIPos + underlyingMDILen;
		public const int rootPos = optionTypePos + optionTypeLen;
		public const int expirationDatePos = rootPos + rootLen;
		public const int strikePricePos = expirationDatePos + expirationDateLen;
		public const int multiplierPos = strikePricePos + strikePriceLen;
		public const int optionNamePos = multiplierPos + multiplierLen;
		public const int currencyPos = optionNamePos + optionNameLen;
		public const int primaryExchangePos = currencyPos + currencyLen;
		public const int basePricePos = primaryExchangePos + primaryExchangeLen;
		public const int openPricePos = basePricePos + basePriceLen;
		public const int prevClosePricePos = openPricePos + openPriceLen;
		public const int dailyVolumePos = prevClosePricePos + prevClosePriceLen;
		public const int tradingPeriodPos = dailyVolumePos + dailyVolumeLen;

		/// <summary>
		/// Set first in the constructor, from the bytes returned by Message.GetHeader.
		/// </summary>
		public HeaderMessage header;
		public int OriginalMessageID { get; set; }
		public string MDI { get; set; }
		public string TopicID { get; set; }
		public string Symbol { get; set; }
		public string UnderlyingMDI { get; set; }
		/// <summary>
		/// Kept as a one-character string and trimmed, so a blank byte yields an empty string.
		/// </summary>
		public string OptionType { get; set; }
		public string Root { get; set; }
		/// <summary>
		/// Eight characters kept as trimmed text, not converted to a date.
		/// </summary>
		public string ExpirationDate { get; set; }
		public double StrikePrice { get; set; }
		public int Multiplier { get; set; }
		public string OptionName { get; set; }
		public string Currency { get; set; }
		public string PrimaryExchange { get; set; }
		public double BasePrice { get; set; }
		public double OpenPrice { get; set; }
		public double PrevClosePrice { get; set; }
		public int DailyVolume { get; set; }
		public string TradingPeriod { get; set; }
		
		public NIOptionFundamentalData(byte[] input)
		{
			// Header parsing runs first, so a bad header fails before any body field is read.
			byte[] headerBytes = Message.GetHeader(input);
			header = new HeaderMessage(headerBytes);

			// The abc1 field supplies OriginalMessageID; its 10-byte buffer is named for the
			// property it feeds, not for the field.
			byte[] originalMessageIDBytes = new byte[abc1Len];
			byte[] MDIBytes = new byte[mdiLen];
			byte[] topicIDBytes = new byte[topicIDLen];
			byte[] symbolBytes = new byte[symbolLen];
			byte[] underlyingMDIBytes = new byte[underlyingMDILen];
			byte[] optionTypeBytes = new byte[optionTypeLen];
			byte[] rootBytes = new byte[rootLen];
			byte[] expirationDateBytes = new byte[expirationDateLen];
			byte[] strikePriceBytes = new byte[strikePriceLen];
			byte[] multiplierBytes = new byte[multiplierLen];
			byte[] optionNameBytes = new byte[optionNameLen];
			byte[] currencyBytes = new byte[currencyLen];
			byte[] primaryExchangeBytes = new byte[primaryExchangeLen];
			byte[] basePriceBytes = new byte[basePriceLen];
			byte[] openPriceBytes = new byte[openPriceLen];
			byte[] prevClosePriceBytes = new byte[prevClosePriceLen];
			byte[] dailyVolumeBytes = new byte[dailyVolumeLen];
			byte[] tradingPeriodBytes = new byte[tradingPeriodLen];
			
			// Input shorter than 298 bytes makes one of these copies throw ArgumentException.
			Buffer.BlockCopy(input, NIOptionFundamentalData.abc1Pos, originalMessageIDBytes, 0, NIOptionFundamentalData.abc1Len);
			Buffer.BlockCopy(input, NIOptionFundamentalData.mdiPos, MDIBytes, 0, NIOptionFundamentalData.mdiLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.topicIDPos, topicIDBytes, 0, NIOptionFundamentalData.topicIDLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.symbolPos, symbolBytes, 0, NIOptionFundamentalData.symbolLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.underlyingMDIPos, underlyingMDIBytes, 0, NIOptionFundamentalData.underlyingMDILen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.optionTypePos, optionTypeBytes, 0, optionTypeLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.rootPos, rootBytes, 0, NIOptionFundamentalData.rootLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.expirationDatePos, expirationDateBytes, 0, NIOptionFundamentalData.expirationDateLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.strikePricePos, strikePriceBytes, 0, NIOptionFundamentalData.strikePriceLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.multiplierPos, multiplierBytes, 0, NIOptionFundamentalData.multiplierLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.optionNamePos, optionNameBytes, 0, NIOptionFundamentalData.optionNameLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.currencyPos, currencyBytes, 0, NIOptionFundamentalData.currencyLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.primaryExchangePos, primaryExchangeBytes, 0, NIOptionFundamentalData.primaryExchangeLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.basePricePos, basePriceBytes, 0, NIOptionFundamentalData.basePriceLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.openPricePos, openPriceBytes, 0, NIOptionFundamentalData.openPriceLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.prevClosePricePos, prevClosePriceBytes, 0, NIOptionFundamentalData.prevClosePriceLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.dailyVolumePos, dailyVolumeBytes, 0, NIOptionFundamentalData.dailyVolumeLen);
			Buffer.BlockCopy(input, NIOptionFundamentalData.tradingPeriodPos, tradingPeriodBytes, 0, NIOptionFundamentalData.tradingPeriodLen);
			
			// int.Parse and double.Parse skip surrounding spaces and throw FormatException on any
			// other non-numeric text, so these fields are not trimmed first.
			OriginalMessageID = int.Parse(ASCIIEncoding.ASCII.GetString(originalMessageIDBytes));
			MDI = ASCIIEncoding.ASCII.GetString(MDIBytes).Trim();
			TopicID = ASCIIEncoding.ASCII.GetString(topicIDBytes).Trim();
			Symbol = ASCIIEncoding.ASCII.GetString(symbolBytes).Trim();
			UnderlyingMDI = ASCIIEncoding.ASCII.GetString(underlyingMDIBytes).Trim();
			OptionType = ASCIIEncoding.ASCII.GetString(optionTypeBytes).Trim();
			Root = ASCIIEncoding.ASCII.GetString(rootBytes).Trim();
			ExpirationDate = ASCIIEncoding.ASCII.GetString(expirationDateBytes).Trim();
			// The invariant culture reads '.' as the decimal point on every locale; for example, a
			// 13-character "00000105.2500" yields 105.25.
			StrikePrice = double.Parse(ASCIIEncoding.ASCII.GetString(strikePriceBytes), CultureInfo.InvariantCulture);
			// Three digits, so the value ranges from 0 to 999.
			Multiplier = int.Parse(ASCIIEncoding.ASCII.GetString(multiplierBytes));
			OptionName = ASCIIEncoding.ASCII.GetString(optionNameBytes).Trim();
			Currency = ASCIIEncoding.ASCII.GetString(currencyBytes).Trim();
			PrimaryExchange = ASCIIEncoding.ASCII.GetString(primaryExchangeBytes).Trim();
			BasePrice = double.Parse(ASCIIEncoding.ASCII.GetString(basePriceBytes), CultureInfo.InvariantCulture);
			OpenPrice = double.Parse(ASCIIEncoding.ASCII.GetString(openPriceBytes), CultureInfo.InvariantCulture);
			PrevClosePrice = double.Parse(ASCIIEncoding.ASCII.GetString(prevClosePriceBytes), CultureInfo.InvariantCulture);
			DailyVolume = int.Parse(ASCIIEncoding.ASCII.GetString(dailyVolumeBytes));
			// The trading period stays as text, trimmed of padding.
			TradingPeriod = ASCIIEncoding.ASCII.GetString(tradingPeriodBytes).Trim();
		}
	}
}

/*
 * Decodes a 274-byte future fundamental-data message into typed properties. It holds the header,
 * the ID of the request it replies to, identifiers, the symbol, expiry, multiplier, name, currency
 * and exchange, three prices, the daily volume and the trading period. The header bytes come from
 * Message.GetHeader and are parsed by HeaderMessage. Every other field is cut out at a fixed
 * offset into its own array, decoded as ASCII, then trimmed if it is text or parsed if it is
 * numeric. A numeric field holding non-numeric text makes the constructor throw.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Globalization;
	using System.Text;

	public class NIFutureFundamentalData
	{
		public const int messageType = 3507;
		public const int totalLen = 274;

		/// <summary>
		/// The lengths sum to 274 (26+10+30+10+30+30+8+3+50+3+10+13+13+13+15+10), which equals
		/// totalLen.
		/// </summary>
		public const int headerLen = 26;
		public const int originalMessageIDLen = 10;
		public const int mdiLen = 30;
		public const int topicIDLen = 10;
		public const int symbolLen = 30;
		public const int underlyingMDILen = 30;
		public const int expirationDateLen = 8;
		public const int multiplierLen = 3;
		public const int futureNameLen = 50;
		public const int currencyLen = 3;
		public const int primaryExchangeLen = 10;
		public const int basePriceLen = 13;
		public const int openPriceLen = 13;
		public const int prevClosePriceLen = 13;
		public const int dailyVolumeLen = 15;
		public const int tradingPeriodLen = 10;
		
		/// <summary>
		/// Each position is the previous position plus the previous length; for example, symbolPos
		/// = 66 + 10 = 76 and tradingPeriodPos = 249 + 15 = 264. Changing one length shifts every
		/// later field.
		/// </summary>
		public const int headerPos = 0;
		public const int originalMessageIDPos = headerPos + headerLen;
		public const int mdiPos = originalMessageIDPos + originalMessageIDLen;
		public const int topicIDPos = mdiPos + mdiLen;
		public const int symbolPos = topicIDPos + topicIDLen;
		public const int underlyingMDIPos = symbolPos + symbolLen;
		public const int expirationDatePos = underlyingMDIPos + underlyingMDILen;
		public const int multiplierPos = expirationDatePos + expirationDateLen;
		public const int futureNamePos = multiplierPos + multiplierLen;
		public const int currencyPos = futureNamePos + futureNameLen;
		public const int primaryExchangePos = currencyPos + currencyLen;
		public const int basePricePos = primaryExchangePos + primaryExchangeLen;
		public const int openPricePos = basePricePos + basePriceLen;
		public const int prevClosePricePos = openPricePos + openPriceLen;
		public const int dailyVolumePos = prevClosePricePos + prevClosePriceLen;
		public const int tradingPeriodPos = dailyVolumePos + dailyVolumeLen;

		/// <summary>
		/// Set first in the constructor, before any body field is read.
		/// </summary>
		public HeaderMessage header;
		public int OriginalMessageID { get; set; }
		public string MDI { get; set; }
		public string TopicID { get; set; }
		public string Symbol { get; set; }
		public string UnderlyingMDI { get; set; }
		/// <summary>
		/// Eight characters, trimmed but not converted to a date.
		/// </summary>
		public string ExpirationDate { get; set; }
		public int Multiplier { get; set; }
		public string FutureName { get; set; }
		public string Currency { get; set; }
		public string PrimaryExchange { get; set; }
		public double BasePrice { get; set; }
		public double OpenPrice { get; set; }
		public double PrevClosePrice { get; set; }
		public long DailyVolume { get; set; }
		public string TradingPeriod { get; set; }

		public NIFutureFundamentalData(byte[] input)
		{
			// The header is parsed before the body, so a bad header fails first; HeaderMessage
			// needs at least 26 bytes from this call.
			byte[] header_Bytes = Message.GetHeader(input);
			header = new HeaderMessage(header_Bytes);

			// Each buffer is sized by its length constant, so each copy below fills it exactly.
			byte[] originalMessageIDBytes = new byte[originalMessageIDLen];
			byte[] MDIBytes = new byte[mdiLen];
			byte[] topicIDBytes = new byte[topicIDLen];
			byte[] symbolBytes = new byte[symbolLen];
			byte[] underlyingMDIBytes = new byte[underlyingMDILen];
			byte[] expirationDateBytes = new byte[expirationDateLen];
			byte[] multiplierBytes = new byte[multiplierLen];
			byte[] futureNameBytes = new byte[futureNameLen];
			byte[] currencyBytes = new byte[currencyLen];
			byte[] primaryExchangeBytes = new byte[primaryExchangeLen];
			byte[] basePriceBytes = new byte[basePriceLen];
			byte[] openPriceBytes = new byte[openPriceLen];
			byte[] prevClosePriceBytes = new byte[prevClosePriceLen];
			byte[] dailyVolumeBytes = new byte[dailyVolumeLen];
			byte[] tradingPeriodBytes = new byte[tradingPeriodLen];
			
			// Input shorter than 274 bytes makes one of these copies throw ArgumentException
			// before any body property is set.
			Buffer.BlockCopy(input, NIFutureFundamentalData.originalMessageIDPos, originalMessageIDBytes, 0, originalMessageIDLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.mdiPos, MDIBytes, 0, mdiLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.topicIDPos, topicIDBytes, 0, topicIDLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.symbolPos, symbolBytes, 0, symbolLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.underlyingMDIPos, underlyingMDIBytes, 0, underlyingMDILen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.expirationDatePos, expirationDateBytes, 0, NIFutureFundamentalData.expirationDateLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.multiplierPos, multiplierBytes, 0, multiplierLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.futureNamePos, futureNameBytes, 0, futureNameLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.currencyPos, currencyBytes, 0, NIFutureFundamentalData.currencyLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.primaryExchangePos, primaryExchangeBytes, 0, NIFutureFundamentalData.primaryExchangeLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.basePricePos, basePriceBytes, 0, NIFutureFundamentalData.basePriceLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.openPricePos, openPriceBytes, 0, NIFutureFundamentalData.openPriceLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.prevClosePricePos, prevClosePriceBytes, 0, NIFutureFundamentalData.prevClosePriceLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.dailyVolumePos, dailyVolumeBytes, 0, NIFutureFundamentalData.dailyVolumeLen);
			Buffer.BlockCopy(input, NIFutureFundamentalData.tradingPeriodPos, tradingPeriodBytes, 0, NIFutureFundamentalData.tradingPeriodLen);

			// The numeric fields are not trimmed first. int.Parse and double.Parse already skip
			// leading and trailing spaces, and they throw FormatException on other text.
			OriginalMessageID = int.Parse(ASCIIEncoding.ASCII.GetString(originalMessageIDBytes));
			// Trim removes padding on both sides, so a blank field becomes an empty string.
			MDI = ASCIIEncoding.ASCII.GetString(MDIBytes).Trim();
			TopicID = ASCIIEncoding.ASCII.GetString(topicIDBytes).Trim();
			Symbol = ASCIIEncoding.ASCII.GetString(symbolBytes).Trim();
			UnderlyingMDI = ASCIIEncoding.ASCII.GetString(underlyingMDIBytes).Trim();
			ExpirationDate = ASCIIEncoding.ASCII.GetString(expirationDateBytes).Trim();
			// Three digits, so the value ranges from 0 to 999.
			Multiplier = int.Parse(ASCIIEncoding.ASCII.GetString(multiplierBytes));
			FutureName = ASCIIEncoding.ASCII.GetString(futureNameBytes).Trim();
			Currency = ASCIIEncoding.ASCII.GetString(currencyBytes).Trim();
			PrimaryExchange = ASCIIEncoding.ASCII.GetString(primaryExchangeBytes).Trim();
			// The invariant culture reads '.' as the decimal point on any locale; for example, a
			// 13-character "0000012345.50" gives 12345.5.
			BasePrice = double.Parse(ASCIIEncoding.ASCII.GetString(basePriceBytes), CultureInfo.InvariantCulture);
			OpenPrice = double.Parse(ASCIIEncoding.ASCII.GetString(openPriceBytes), CultureInfo.InvariantCulture);
			PrevClosePrice = double.Parse(ASCIIEncoding.ASCII.GetString(prevClosePriceBytes), CultureInfo.InvariantCulture);
			// The 15-character volume field can hold more than an int fits, so it is read as a long.
			DailyVolume = long.Parse(ASCIIEncoding.ASCII.GetString(dailyVolumeBytes));
			// Kept as trimmed text and not interpreted.
			TradingPeriod = ASCIIEncoding.ASCII.GetString(tradingPeriodBytes).Trim();
		}
	}
}

/*
 * Parses a received 107-byte best bid/ask message. After the 26-byte header come a 30-character
 * market data identifier, a 10-character topic ID, a one-character price type and one 40-byte
 * layer, which is handed to NIBestBidAskLayersDetails.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NIBestBidAsk
	{
		public const int messageType = 3510;
		public const int totalLen = 107;

		public const int marketDataIdentifierLen = 30;
		public const int topicIDLen = 10;
		public const int priceTypeLen = 1;

		/// <summary>
		/// The offsets chain from here: topic ID at 56, price type at 66 and the layer at 67, and
		/// 67 + 40 reaches totalLen.
		/// </summary>
		public const int marketDataIdentifierPos = 26;
		public const int topicIDPos = marketDataIdentifierPos + marketDataIdentifierLen;
		public const int priceTypePos = topicIDPos + topicIDLen;
		public const int niBestBidAskLayersDetailsPos = priceTypePos + priceTypeLen;

		public HeaderMessage header;
		public string MarketDataIdentifier { get; set; }
		public string TopicID { get; set; }
		public char PriceType { get; set; }
		public NIBestBidAskLayersDetails niBestBidAskLayersDetails;

		public NIBestBidAsk(byte[] input)
		{
			byte[] marketDataIdentifierBytes = new byte[marketDataIdentifierLen];
			byte[] topicIDBytes = new byte[topicIDLen];
			byte[] priceTypeBytes = new byte[priceTypeLen];
			byte[] niBestBidAskLayersDetailsBytes = new byte[40];

			Buffer.BlockCopy(input, marketDataIdentifierPos, marketDataIdentifierBytes, 0, NIBestBidAsk.marketDataIdentifierLen);
			Buffer.BlockCopy(input, topicIDPos, topicIDBytes, 0, NIBestBidAsk.topicIDLen);
			Buffer.BlockCopy(input, priceTypePos, priceTypeBytes, 0, NIBestBidAsk.priceTypeLen);
			Buffer.BlockCopy(input, niBestBidAskLayersDetailsPos, niBestBidAskLayersDetailsBytes, 0, 40);
			
			// The strings are not trimmed, so they keep any padding spaces from the wire.
			this.MarketDataIdentifier = ASCIIEncoding.ASCII.GetString(marketDataIdentifierBytes);
            this.TopicID = ASCIIEncoding.ASCII.GetString(topicIDBytes);
            // The single byte becomes a char. Input shorter than 107 bytes makes one of the copies
            // above throw.
            this.PriceType = ASCIIEncoding.ASCII.GetString(priceTypeBytes)[0];
			this.niBestBidAskLayersDetails = new NIBestBidAskLayersDetails(niBestBidAskLayersDetailsBytes);
		}
	}
}

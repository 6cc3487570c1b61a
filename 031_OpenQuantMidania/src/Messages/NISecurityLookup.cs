/*
 * Builds the 83-byte security lookup request, message type 3001. After the header it writes a
 * 30-character description wildcard, a 2-digit security type, a 2-digit region, a 10-character
 * exchange, a 3-digit result limit and a 10-character data feed code. Text fields are
 * right-aligned with spaces and numbers are zero-filled. The three strings and the header's
 * session ID must be set before GetBytes, or PadLeft throws on null.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NISecurityLookup
	{
		public const int messageType = 3001;
		public const int totalLen = 83;
		public const int headerLen = 26;
		public const int descriptionWildcardLen = 30;
		public const int securityTypeLen = 2;
		public const int regionLen = 2;
		public const int exchangeLen = 10;
		public const int maxNoOfResultsLen = 3;
		public const int dataFeedCodeLen = 10;

		/// <summary>
		/// Offsets: wildcard at 26, security type at 56, region at 58, exchange at 60, result limit
		/// at 70 and feed code at 73, ending at 83.
		/// </summary>
		public const int headerPos = 0;
		public const int descriptionWildcardPos = headerPos + headerLen;
		public const int securityTypePos = descriptionWildcardPos + descriptionWildcardLen;
		public const int regionPos = securityTypePos + securityTypeLen;
		public const int exchangePos = regionPos + regionLen;
		public const int maxNoOfResultsPos = exchangePos + exchangeLen;
		public const int dataFeedCodePos = maxNoOfResultsPos + maxNoOfResultsLen;

		public HeaderMessage header;
		public string DescriptionWildcard { get; set; }
		public int SecurityType { get; set; }
		public int Region { get; set; }
		public string Exchange { get; set; }
		public int MaxNoOfResults { get; set; }
		public string DataFeedCode { get; set; }

		public NISecurityLookup()
		{
			header = new HeaderMessage();
			header.MessageType = messageType;
		}

		public byte[] GetBytes()
		{
			byte[] output = new byte[NISecurityLookup.totalLen];
			byte[] headerBytes = header.GetBytes();
			byte[] descriptionWildcardBytes = ASCIIEncoding.ASCII.GetBytes(DescriptionWildcard.PadLeft(descriptionWildcardLen, ' '));
			// Zero-filled to width; for example, SecurityType 5 becomes "05" and MaxNoOfResults 50
			// becomes "050".
			byte[] securityTypeBytes = ASCIIEncoding.ASCII.GetBytes(SecurityType.ToString().PadLeft(securityTypeLen, '0'));
			byte[] regionBytes = ASCIIEncoding.ASCII.GetBytes(Region.ToString().PadLeft(regionLen, '0'));
			byte[] exchangeBytes = ASCIIEncoding.ASCII.GetBytes(Exchange.PadLeft(exchangeLen, ' '));
			byte[] maxNoOfResultsBytes = ASCIIEncoding.ASCII.GetBytes(MaxNoOfResults.ToString().PadLeft(maxNoOfResultsLen, '0'));
			byte[] dataFeedCodeBytes = ASCIIEncoding.ASCII.GetBytes(DataFeedCode.PadLeft(dataFeedCodeLen, ' '));
			// Each copy takes exactly the field length from the padded bytes, so a value longer
			// than its field keeps only its leading characters; for example, a result limit of
			// 1000 is sent as "100".
			Buffer.BlockCopy(headerBytes, 0, output, 0, 26);
			Buffer.BlockCopy(descriptionWildcardBytes, 0, output, descriptionWildcardPos, NISecurityLookup.descriptionWildcardLen);
			Buffer.BlockCopy(securityTypeBytes, 0, output, securityTypePos, NISecurityLookup.securityTypeLen);
			Buffer.BlockCopy(regionBytes, 0, output, regionPos, NISecurityLookup.regionLen);
			Buffer.BlockCopy(exchangeBytes, 0, output, exchangePos, NISecurityLookup.exchangeLen);
			Buffer.BlockCopy(maxNoOfResultsBytes, 0, output, maxNoOfResultsPos, NISecurityLookup.maxNoOfResultsLen);
			Buffer.BlockCopy(dataFeedCodeBytes, 0, output, dataFeedCodePos, NISecurityLookup.dataFeedCodeLen);
			return output;
		}
	}
}

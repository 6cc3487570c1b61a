/*
 * Parses one 168-byte future chain response record. It holds the 26-byte header, the ID of the
 * request it answers, the contract and underlying identifiers, the name, expiry, currency and
 * exchange, and a one-digit last-message flag. Each field is copied from its fixed offset into its
 * own array and then decoded as ASCII. The text fields are kept untrimmed, with any padding.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NIFutureChainResponse
	{
		public const int messageType = 3503;
		public const int totalLen = 168;

		public const int headerLen = 26;
		public const int originalMesageIDLen = 10;
		public const int mdiLen = 30;
		public const int underlyingMDILen = 30;
		public const int futureNameLen = 50;
		public const int expirationDateLen = 8;
		public const int currencyLen = 3;
		public const int primaryExchangeLen = 10;
		public const int isLastMessageLen = 1;
		
		/// <summary>
		/// The offsets run on from each other: original message ID at 26, MDI at 36, underlying MDI
		/// at 66, future name at 96, expiration date at 146, currency at 154, primary exchange at
		/// 157 and the flag at 167. The last byte therefore ends at 168, matching totalLen.
		/// </summary>
		public const int headerPos = 0;
		public const int originalMesageIDPos = headerPos + headerLen;
		public const int mdiPos = originalMesageIDPos + originalMesageIDLen;
		public const int underlyingMDIPos = mdiPos + mdiLen;
		public const int futureNamePos = underlyingMDIPos + underlyingMDILen;
		public const int expirationDatePos = futureNamePos + futureNameLen;
		public const int currencyPos = expirationDatePos + expirationDateLen;
		public const int primaryExchangePos = currencyPos + currencyLen;
		public const int isLastMessagePos = primaryExchangePos + primaryExchangeLen;

		public HeaderMessage header;
		public int OriginalMessageID { get; set; }
		public string MDI { get; set; }
		public string UnderlyingMDI { get; set; }
		public string FutureName { get; set; }
		public string ExpirationDate { get; set; }
		public string Currency { get; set; }
		public string PrimaryExchange { get; set; }
		/// <summary>
		/// Parsed from a single digit; for example, '1' gives 1.
		/// </summary>
		public int IsLastMessage { get; set; }

		public NIFutureChainResponse(byte[] input)
		{
			// Some buffers use literal sizes (10, 3, 10 and 1) that equal the matching length
			// constants, so a change to a length must update both.
			byte[] _headerBytes = new byte[NIFutureChainResponse.headerLen];
			byte[] _originalMessageIDBytes = new byte[10];
			byte[] _MDIBytes = new byte[NIFutureChainResponse.mdiLen];
			byte[] _underlyingMDIBytes = new byte[NIFutureChainResponse.underlyingMDILen];
			byte[] _futureNameBytes = new byte[NIFutureChainResponse.futureNameLen];
			byte[] _expirationDateBytes = new byte[NIFutureChainResponse.expirationDateLen];
			byte[] _currencyBytes = new byte[3];
			byte[] _primaryExchangeBytes = new byte[10];
			byte[] _isLastMessageBytes = new byte[1];
			// Input shorter than 168 bytes makes one of these copies throw ArgumentException.
			Buffer.BlockCopy(input, 0, _headerBytes, 0, 26);
			Buffer.BlockCopy(input, NIFutureChainResponse.originalMesageIDPos, _originalMessageIDBytes, 0, NIFutureChainResponse.originalMesageIDLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.mdiPos, _MDIBytes, 0, NIFutureChainResponse.mdiLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.underlyingMDIPos, _underlyingMDIBytes, 0, NIFutureChainResponse.underlyingMDILen);
			Buffer.BlockCopy(input, NIFutureChainResponse.futureNamePos, _futureNameBytes, 0, NIFutureChainResponse.futureNameLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.expirationDatePos, _expirationDateBytes, 0, NIFutureChainResponse.expirationDateLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.currencyPos, _currencyBytes, 0, NIFutureChainResponse.currencyLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.primaryExchangePos, _primaryExchangeBytes, 0, NIFutureChainResponse.primaryExchangeLen);
			Buffer.BlockCopy(input, NIFutureChainResponse.isLastMessagePos, _isLastMessageBytes, 0, NIFutureChainResponse.isLastMessageLen);

			// The numeric fields throw FormatException on non-digit text. int.Parse accepts
			// surrounding spaces.
			this.header = new HeaderMessage(_headerBytes);
			OriginalMessageID = int.Parse(ASCIIEncoding.ASCII.GetString(_originalMessageIDBytes));
			MDI = ASCIIEncoding.ASCII.GetString(_MDIBytes);
			UnderlyingMDI = ASCIIEncoding.ASCII.GetString(_underlyingMDIBytes);
			FutureName = ASCIIEncoding.ASCII.GetString(_futureNameBytes);
			// ExpirationDate stays as its raw 8 characters; it is not converted to a date.
			ExpirationDate = ASCIIEncoding.ASCII.GetString(_expirationDateBytes);
			Currency = ASCIIEncoding.ASCII.GetString(_currencyBytes);
			PrimaryExchange = ASCIIEncoding.ASCII.GetString(_primaryExchangeBytes);
			IsLastMessage = int.Parse(ASCIIEncoding.ASCII.GetString(_isLastMessageBytes));
		}
	}
}

/*
 * Builds and parses the fixed 26-byte ASCII header placed at offset 0 of the messages here: a
 * 4-digit message type, a 7-digit message ID and a 15-character session ID, laid end to end. The
 * byte constructor reads a received header. The parameterless constructor, followed by setting the
 * properties and calling GetBytes, produces the header that outgoing messages copy into their
 * first 26 bytes.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class HeaderMessage
	{
		public const int totalLen = 26;
		public const int messageTypeLen = 4;
		public const int messageIDLen = 7;
		public const int sessionIDLen = 15;
		
		public const int messageTypePos = 0;
		public const int messageIDPos = messageTypePos + messageTypeLen;
		public const int sessionIDPos = messageIDPos + messageIDLen;

		public int MessageType { get; set; }
		public int MessageID { get; set; }
		public string SessionID { get; set; }

		public HeaderMessage()
		{
		}
		
		/// <summary>
		/// Needs at least 26 bytes of input; a numeric field that is not digits makes int.Parse
		/// throw FormatException.
		/// </summary>
		public HeaderMessage(byte[] input)
		{
			byte[] messageTypeBytes = new byte[messageTypeLen];
			byte[] messageIDBytes = new byte[messageIDLen];
			byte[] sessionIDBytes = new byte[sessionIDLen];
			Buffer.BlockCopy(input, 0, messageTypeBytes, 0, messageTypeBytes.Length);
			Buffer.BlockCopy(input, 4, messageIDBytes, 0, messageIDBytes.Length);
			Buffer.BlockCopy(input, HeaderMessage.sessionIDPos, sessionIDBytes, 0, sessionIDBytes.Length);
			this.MessageType = int.Parse(ASCIIEncoding.ASCII.GetString(messageTypeBytes));
			this.MessageID = int.Parse(ASCIIEncoding.ASCII.GetString(messageIDBytes));
			this.SessionID = ASCIIEncoding.ASCII.GetString(sessionIDBytes);
		}

		/// <summary>
		/// For example, MessageType 2 and MessageID 15 give "0002" and "0000015". SessionID is
		/// right-aligned with spaces and must not be null.
		/// </summary>
		public byte[] GetBytes()
		{
			byte[] output = new byte[26];
			byte[] messageTypeBytes = ASCIIEncoding.ASCII.GetBytes(MessageType.ToString().PadLeft(4, '0'));
			byte[] messageIDBytes = ASCIIEncoding.ASCII.GetBytes(MessageID.ToString().PadLeft(7, '0'));
			byte[] sessionIDBytes = ASCIIEncoding.ASCII.GetBytes(SessionID.PadLeft(HeaderMessage.sessionIDLen, ' '));
			Buffer.BlockCopy(messageTypeBytes, 0, output, 0, 4);
			Buffer.BlockCopy(messageIDBytes, 0, output, 4, 7);
			Buffer.BlockCopy(sessionIDBytes, 0, output, sessionIDPos, HeaderMessage.sessionIDLen);
			return output;
		}
	}
}

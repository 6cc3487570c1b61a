/*
 * Assembles the 175-byte new-order request. It holds the 26-byte header stamped with message type
 * 5001, one-character check-save and sending-type flags, a one-digit order count, and a 146-byte
 * order block produced by NINewOrdersOrdersDetails. Callers set the properties, including the
 * header's session ID, before calling GetBytes.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NINewOrders
	{
		public const int messageType = 5001;
		public const int totalLen = 175;
		public const int headerLen = 26;
		public const int checkSaveLen = 1;
		public const int sendingTypeLen = 1;
		public const int numberOfOrdersLen = 1;
		public const int ordersDetailsLen = 146;
		
		/// <summary>
		/// Offsets: the flags at 26 and 27, the count at 28 and the details at 29; 29 + 146 = 175.
		/// </summary>
		public const int headerPos = 0;
		public const int checkSavePos = headerPos + headerLen;
		public const int sendingTypePos = checkSavePos + checkSaveLen;
		public const int numberOfOrdersPos = sendingTypePos + sendingTypeLen;
		public const int ordersDetailsPos = numberOfOrdersPos + numberOfOrdersLen;
		
		public HeaderMessage header;
		public char CheckSave { get; set; }
		public char SendingType { get; set; }
		public int NumberOfOrders { get; set; }
		public NINewOrdersOrdersDetails ordersDetails;

		public NINewOrders()
		{
			this.header = new HeaderMessage();
			this.header.MessageType = NINewOrders.messageType;

			this.ordersDetails = new NINewOrdersOrdersDetails();
		}

		public byte[] GetBytes()
		{
			byte[] output = new byte[NINewOrders.totalLen];

			byte[] headerBytes = this.header.GetBytes();
			byte[] checkSaveBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(CheckSave.ToString().PadLeft(1, ' '));
			byte[] sendingTypeBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(SendingType.ToString().PadLeft(1, ' '));
			// PadLeft(1) adds nothing to these one-character strings. For a larger count, only its
			// first digit is copied; for example, 12 is written as '1'.
			byte[] numberOfOrdersBytes = ASCIIEncoding.ASCII.GetBytes(NumberOfOrders.ToString().PadLeft(1, ' '));
			// The details array must be at least 146 bytes long, or the copy below throws.
			byte[] ordersDetailsBytes = ordersDetails.GetBytes();
			Buffer.BlockCopy(headerBytes, 0, output, NINewOrders.headerPos, NINewOrders.headerLen);
			Buffer.BlockCopy(checkSaveBytes, 0, output, NINewOrders.checkSavePos, NINewOrders.checkSaveLen);
			Buffer.BlockCopy(sendingTypeBytes, 0, output, NINewOrders.sendingTypePos, NINewOrders.sendingTypeLen);
			Buffer.BlockCopy(numberOfOrdersBytes, 0, output, NINewOrders.numberOfOrdersPos, NINewOrders.numberOfOrdersLen);
			Buffer.BlockCopy(ordersDetailsBytes, 0, output, NINewOrders.ordersDetailsPos, NINewOrders.ordersDetailsLen);
			return output;
		}
	}
}

/*
 * Builds the 61-byte order update request, message type 5002. It holds the 26-byte header, a
 * one-digit order count at offset 26 and a 34-byte block from NIUpdateOrdersOrdersDetails at
 * offset 27.
 */
namespace OpenQuant.Midania.Messages
{
	using System;
	using System.Text;

	public class NIUpdateOrders
	{
		public const int messageType = 5002;
		public const int totalLen = 61;
		public const int headerLen = 26;
		public const int numberOfOrdersLen = 1;
		public const int ordersDetailsLen = 34;
		
		public const int headerPos = 0;
		public const int numberOfOrdersPos = headerPos + headerLen;
		public const int ordersDetailsPos = numberOfOrdersPos + numberOfOrdersLen;

		public HeaderMessage header;
		public int NumberOfOrders { get; set; }
		public NIUpdateOrdersOrdersDetails ordersDetails;

		public NIUpdateOrders()
		{
			this.header = new HeaderMessage();
			this.header.MessageType = NIUpdateOrders.messageType;

			this.ordersDetails = new NIUpdateOrdersOrdersDetails();
		}

		public byte[] GetBytes()
		{
			byte[] output = new byte[NIUpdateOrders.totalLen];
			byte[] headerBytes = this.header.GetBytes();
			// PadLeft(1, '0') adds nothing to a one-digit count; for a count of 10 or more, only
			// its first digit is copied.
			byte[] numberOfOrdersBytes = ASCIIEncoding.ASCII.GetBytes(NumberOfOrders.ToString().PadLeft(1, '0'));
			byte[] ordersDetailsBytes = ordersDetails.GetBytes();
			// The literal offsets 0, 26 and 27 equal headerPos, numberOfOrdersPos and
			// ordersDetailsPos.
			Buffer.BlockCopy(headerBytes, 0, output, 0, 26);
			Buffer.BlockCopy(numberOfOrdersBytes, 0, output, 26, 1);
			Buffer.BlockCopy(ordersDetailsBytes, 0, output, 27, 34);
			return output;
		}
	}
}

/*
 * Parses the update reply using the same layout as the cancel reply. After the 26-byte header come
 * a 7-digit original message ID at 26 and a one-digit record count at 33. That many 24-byte
 * records then follow back to back from offset 34. Each record is split by
 * NIUpdateOrdersReplyOrdersDetails into two 10-digit numbers and a 4-digit status.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenQuant.Midania.Messages
{           
    public class NIUpdateOrdersReply
    {
        public const Int32 messageType = 5502;
        
        public const int headerLen = 26;
        public const int originalMessageIDLen = 7;
	    public const int numberOfOrdersLen = 1;           

	    public const int headerPos = 0;
	    public const int originalMessageIDPos = 26;
	    public const int numberOfOrdersPos = 33;
	    public const int ordersDetailsPos = 34;
	
	    public HeaderMessage header;        
	    public int OriginalMessageID { get; set; }
	    public int NumberOfOrders { get; set; }
        public List<NIUpdateOrdersReplyOrdersDetails> ordersDetails;

        /// <summary>
        /// The header must sit at offset 0, and the input must reach offset 34 + 24 × count. The
        /// count is at most 9, so at most 250 bytes are needed.
        /// </summary>
        public NIUpdateOrdersReply(byte[] input)
        {
            byte[] bHeader = Message.GetHeader(input);            
            this.header = new HeaderMessage(bHeader);

            byte[] originalMessageID = new byte[7];
            Buffer.BlockCopy(input, 26, originalMessageID, 0, 7);

            byte[] numberOfOrders = new byte[1];
            Buffer.BlockCopy(input, numberOfOrdersPos, numberOfOrders, 0, 1);

            this.OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(originalMessageID));
            // A non-digit count byte throws FormatException before any record is read.
            this.NumberOfOrders = Int32.Parse(Encoding.ASCII.GetString(numberOfOrders));
            this.ordersDetails = new List<NIUpdateOrdersReplyOrdersDetails>(NumberOfOrders);

            // With a count of 3 the slices start at 34, 58 and 82. A count of 0 skips the loop and
            // leaves the list empty.
            for (int pos = ordersDetailsPos; pos < ordersDetailsPos + (24 * NumberOfOrders); pos=pos+24)
            {
                byte[] bOrderDetails = new byte[24];
                Buffer.BlockCopy(input, pos, bOrderDetails, 0, 24);
                NIUpdateOrdersReplyOrdersDetails aux = new NIUpdateOrdersReplyOrdersDetails(bOrderDetails);
                ordersDetails.Add(aux);
            }            
        }
    }

    /// <summary>
    /// A 24-byte update record laid out as in the cancel reply: two 10-digit numbers and a 4-digit
    /// status. The gateway's order number is parsed as a long, the others with Int32.Parse.
    /// </summary>
    public class NIUpdateOrdersReplyOrdersDetails
    {
        public const int totalLen = 24;
        public const int clientOrderNumberLen = 10;
        public const int scorpionOrderNumberLen = 10;
        public const int statusLen = 4;

        public const int clientOrderNumberPos = 0;
        public const int scorpionOrderNumberPos = 10;
        public const int statusPos = 20;
        
        public int ClientOrderNumber { get; set; }
        public long ScorpionOrderNumber { get; set; }
        public int Status { get; set; }
        

        /// <summary>
        /// Each of the three fields is parsed without Trim, which still allows surrounding spaces
        /// but throws FormatException on other non-digit text.
        /// </summary>
        public NIUpdateOrdersReplyOrdersDetails(byte[] input)
        {
            byte[] bClientOrderNumber = new byte[10];
            Buffer.BlockCopy(input, 0, bClientOrderNumber, 0, 10);

            byte[] bScorpionOrderNumber = new byte[10];
            Buffer.BlockCopy(input, 10, bScorpionOrderNumber, 0, 10);

            byte[] bStatus = new byte[4];
            Buffer.BlockCopy(input, statusPos, bStatus, 0, 4);

            // A client number above 2147483647 throws OverflowException, because this 10-digit
            // field is parsed as Int32.
            this.ClientOrderNumber = Int32.Parse(Encoding.ASCII.GetString(bClientOrderNumber));
            this.ScorpionOrderNumber = Int64.Parse(Encoding.ASCII.GetString(bScorpionOrderNumber));
            this.Status = Int32.Parse(Encoding.ASCII.GetString(bStatus));
        }
    }

    
}

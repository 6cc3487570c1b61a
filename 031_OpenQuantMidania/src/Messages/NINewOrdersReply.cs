using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Reply to a new-order request: a 7-digit original message ID, a 1-digit order count, then
    /// 77-byte order records.
    /// </summary>
    public class NINewOrdersReply
    {
        public HeaderMessage header;

        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 messageType = 5501; // NINewOrdersReply_MessageType
        public const Int32 headerLen = Message.headerLen;
        public const Int32 originalMessageIDLen = 7;
        public const Int32 numberOfOrdersLen = 1;

        public const Int32 headerPos = 0;
        /// <summary>
        /// Offsets: the message ID at 26–32, the count at 33, and records from 34.
        /// </summary>
        public const Int32 originalMessageIDPos = headerLen;
        public const Int32 numberOfOrdersPos = originalMessageIDPos + originalMessageIDLen;
        public const Int32 ordersDetailsPos = numberOfOrdersPos + numberOfOrdersLen;

        /// <summary>
        /// System.String - (N7) - The TopicId of the matching NINewOrders_Message
        /// </summary>
        public Int32 OriginalMessageID { get; set; }
        /// <summary>
        /// System.String - (N1) - The number of order details sent.
        /// </summary>
        public Int32 NumberOfOrders { get; set; }

        public List<NINewOrdersReplyOrdersDetails> ordersDetails;

        public NINewOrdersReply(byte[] input)
        {            
            // get only the header part
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            //length of all fields in byte[]
            byte[] originalMessageIDArray = new byte[7];
            byte[] numberOfOrdersArray = new byte[1];
            
            //copy information from input to proper byte[]
            System.Buffer.BlockCopy(input, Message.headerLen, originalMessageIDArray, 0, 7);
            // ordersDetailsPos - 1 is 33, the same as numberOfOrdersPos.
            System.Buffer.BlockCopy(input, ordersDetailsPos -1, numberOfOrdersArray, 0, 1);

            //update fields
            OriginalMessageID = Int32.Parse(System.Text.Encoding.ASCII.GetString(originalMessageIDArray));
            // A single digit, so 0 to 9 orders. Zero leaves the list empty.
            NumberOfOrders = Int32.Parse(System.Text.Encoding.ASCII.GetString(numberOfOrdersArray));

            ordersDetails = new List<NINewOrdersReplyOrdersDetails>(NumberOfOrders);

            // Records are 77 bytes apart. Each 27-byte slice covers the client number, Scorpion
            // number, sent flag, broker code and status (0–26). WarningText, at offset 27, is
            // outside each slice and stays null. The input must hold 34 + 77 × (count - 1) + 27
            // bytes.
            for (int i = ordersDetailsPos; i < (ordersDetailsPos + NumberOfOrders * NINewOrdersReplyOrdersDetails.totalLen); i += NINewOrdersReplyOrdersDetails.totalLen)
            {
                // create a couple helper arrays
                byte[] ordersDetailsArray = new byte[27];
                
                // copy data to helper arrays
                System.Buffer.BlockCopy(input, i, ordersDetailsArray, 0, 27);
                            
                // create objects
                NINewOrdersReplyOrdersDetails orderDetail = new NINewOrdersReplyOrdersDetails(ordersDetailsArray);

                // proceed
                ordersDetails.Add(orderDetail);

            }
        }

    }
}

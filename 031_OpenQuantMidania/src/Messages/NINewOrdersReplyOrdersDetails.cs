using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Parses one order record from bytes 0–26. The 50-byte warning text is never read.
    /// </summary>
    public class NINewOrdersReplyOrdersDetails
    {
        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 totalLen = 77;
        public const Int32 clientOrderNumberLen = 10;
        public const Int32 scorpionOrderNumberLen = 10;
        public const Int32 orderSentLen = 1;
        public const Int32 brokerCodeLen = 2;
        public const Int32 statusLen = 4;
        public const Int32 warningTextLen = 50;
        /// <summary>
        /// Value stored in Status when the status field is blank
        /// </summary>
        public const Int32 statusBlank = -1;

        public const Int32 clientOrderNumberPos = 0;
        /// <summary>
        /// The positions work out as client 0, Scorpion 10, sent 20, broker 21, status 23 and
        /// warning 27.
        /// </summary>
        public const Int32 scorpionOrderNumberPos = clientOrderNumberPos + clientOrderNumberLen;
        public const Int32 orderSentPos = scorpionOrderNumberPos + scorpionOrderNumberLen;
        public const Int32 brokerCodePos = orderSentPos + orderSentLen;
        public const Int32 statusPos = brokerCodePos + brokerCodeLen;
        public const Int32 warningTextPos = statusPos + statusLen;

        /// <summary>
        /// The client's order number
        /// </summary>
        public Int32 ClientOrderNumber { get; set; }
        /// <summary>
        /// The internal Scorpion# for this order
        /// </summary>
        public Int64 ScorpionOrderNumber { get; set; }
        /// <summary>
        /// Shows if order was sent to broker: 0 = No, 1 = Yes
        /// </summary>
        public Int32 OrderSent { get; set; }
        /// <summary>
        /// The Code of the broker the order was sent to
        /// </summary>
        public int BrokerCode { get; set; }
        /// <summary>
        /// Contains order status information:
        /// Blank = New order sent to Exchange (stored as statusBlank)
        /// 0000 = Settlement order sent to exchange
        /// 0060 = Manual submit
        /// 0061 = Daily adjustments
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Not used
        /// </summary>
        public string WarningText { get; set; }

        /// <summary>
        /// The input must be at least 27 bytes long. Each numeric field must contain digits,
        /// optionally with spaces around them, or Int32.Parse throws. An all-blank status is
        /// stored as statusBlank.
        /// </summary>
        public NINewOrdersReplyOrdersDetails(byte[] input)
        {
            // create a couple helper arrays
            byte[] clientOrderNumberArray = new byte[10];
            byte[] scorpionOrderNumberArray = new byte[10];
            byte[] orderSentArray = new byte[1];
            byte[] brokerCodeArray = new byte[2];
            byte[] statusArray = new byte[4];
            
            // copy data to helper arrays
            System.Buffer.BlockCopy(input, NINewOrdersReplyOrdersDetails.clientOrderNumberPos, clientOrderNumberArray, 0, 10);
            System.Buffer.BlockCopy(input, NINewOrdersReplyOrdersDetails.scorpionOrderNumberPos, scorpionOrderNumberArray, 0, 10);
            System.Buffer.BlockCopy(input, NINewOrdersReplyOrdersDetails.orderSentPos, orderSentArray, 0, 1);
            System.Buffer.BlockCopy(input, NINewOrdersReplyOrdersDetails.brokerCodePos, brokerCodeArray, 0, 2);
            System.Buffer.BlockCopy(input, NINewOrdersReplyOrdersDetails.statusPos, statusArray, 0, 4);

            // create objects
            ClientOrderNumber = Int32.Parse(System.Text.Encoding.ASCII.GetString(clientOrderNumberArray));
            // The gateway's ten-digit order number can exceed Int32.MaxValue, so it is read as a
            // long.
            ScorpionOrderNumber = Int64.Parse(System.Text.Encoding.ASCII.GetString(scorpionOrderNumberArray));
            OrderSent = Int32.Parse(System.Text.Encoding.ASCII.GetString(orderSentArray));
            BrokerCode = Int32.Parse(System.Text.Encoding.ASCII.GetString(brokerCodeArray));
            // Leading zeros are dropped by the parse. For example, "0060" becomes 60, so compare
            // against integers, not the wire text.
            string statusText = System.Text.Encoding.ASCII.GetString(statusArray);
            Status = statusText.Trim().Length == 0 ? statusBlank : Int32.Parse(statusText);
        }

    }
}

/*
 * Parses the login response into its status and four service port numbers. After the 26-byte
 * header come a one-digit status flag at 26 and four 5-digit ports at 27, 32, 37 and 42. A 50-byte
 * rejection reason at 47 is read only when the flag is not 1; otherwise the reason is an empty
 * string.
 */
using System;
using System.Text;
using OpenQuant.Midania.Messages;

namespace OpenQuant.Midania.Messages
{
    /// <summary>
    /// Login Response Message sent by server after the process of login
    /// </summary>
    public class InitResponseMessage
    {
        /// <summary>
        /// 97 = rejectionReasonPos 47 + rejectionReasonLen 50.
        /// </summary>
        public const Int32 totalLen = 97;
        public const Int32 statusFlagLen = 1;
        public const Int32 servicePortTASEMarketDataLen = 5;
        public const Int32 servicePortTASETradeLen = 5;
        public const Int32 servicePortForeignMarketDataLen = 5;
        public const Int32 servicePortForeignTradeLen = 5;
        public const Int32 rejectionReasonLen = 50; 
        
        public const Int32 statusFlagPos = 26;
        public const Int32 servicePortTASEMarketDataPos = 27;
        public const Int32 servicePortTASETradePos = 32;
        public const Int32 servicePortForeignMarketDataPos = 37;
        public const Int32 servicePortForeignTradePos = 42;
        public const Int32 rejectionReasonPos = 47;
        
        public HeaderMessage header;
        public Int32 StatusFlag { get; set; }
        public Int32 ServicePortTASEMarketData { get; set; }
        public Int32 ServicePortTASETrade { get; set; }
        public Int32 ServicePortForeignMarketData { get; set; }
        public Int32 ServicePortForeignTrade { get; set; }
        public String RejectionReason { get; set; }

        /// <summary>
        /// Input must reach byte 46 for the ports, and byte 96 when the flag is not 1.
        /// </summary>
        public InitResponseMessage(Byte[] input)
        {
            Byte[] bHeader = Message.GetHeader(input);
            this.header = new HeaderMessage(bHeader);

            Byte[] bStatusFlag = new Byte[1];
            Byte[] bServicePortTASEMarketData = new Byte[5];
            Byte[] bServicePortTASETrade = new Byte[5];
            Byte[] bServicePortForeignMarketData = new Byte[5];
            Byte[] bServicePortForeignTrade = new Byte[5];
            

            Buffer.BlockCopy(input, statusFlagPos, bStatusFlag, 0, statusFlagLen);
            Buffer.BlockCopy(input, servicePortTASEMarketDataPos, bServicePortTASEMarketData, 0, servicePortTASEMarketDataLen);
            Buffer.BlockCopy(input, servicePortTASETradePos, bServicePortTASETrade, 0, servicePortTASETradeLen);
            Buffer.BlockCopy(input, servicePortForeignMarketDataPos, bServicePortForeignMarketData, 0, servicePortForeignMarketDataLen);
            Buffer.BlockCopy(input, servicePortForeignTradePos, bServicePortForeignTrade, 0, servicePortForeignTradeLen);

            // All five numeric fields are parsed before the flag is checked, so even a rejection
            // must carry digits in the port fields or Int32.Parse throws FormatException.
            this.StatusFlag = Int32.Parse(Encoding.ASCII.GetString(bStatusFlag));
            this.ServicePortTASEMarketData = Int32.Parse(Encoding.ASCII.GetString(bServicePortTASEMarketData));
            this.ServicePortTASETrade = Int32.Parse(Encoding.ASCII.GetString(bServicePortTASETrade));
            this.ServicePortForeignMarketData = Int32.Parse(Encoding.ASCII.GetString(bServicePortForeignMarketData));
            this.ServicePortForeignTrade = Int32.Parse(Encoding.ASCII.GetString(bServicePortForeignTrade));
            
            // Only a flag of exactly 1 skips the reason field; 0 or any other digit reads it.
            if (StatusFlag != 1)
            {                
                Byte[] bRejectionReason = new Byte[rejectionReasonLen];                
                Buffer.BlockCopy(input, rejectionReasonPos, bRejectionReason, 0, rejectionReasonLen);
                // The reason is not trimmed, so its padding stays in the string.
                this.RejectionReason = Encoding.ASCII.GetString(bRejectionReason);
            }
            else
                this.RejectionReason = "";
        }
    }
}

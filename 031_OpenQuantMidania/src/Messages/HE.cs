/*
 * Builds the fixed-width ASCII cancel request and parses the replies read back as fixed-width
 * records. NICancelOrders fills a 37-byte buffer with a 26-byte header, a one-digit order count
 * and the single 10-byte block from NICancelOrdersOrdersDetails. NICancelOrdersReply reads the
 * header, a 7-digit original message ID and a one-digit count, then hands each following 24-byte
 * slice to NICancelOrdersReplyOrdersDetails. NIOrdersToClient cuts a 220-byte record at fixed
 * offsets, parsing numeric fields with Int32, Int64 or Double parsing and trimming the text
 * fields. Each parser reads the header from offset 0, so the SOH/ETX framing added by
 * Message.AddSeparator must already be removed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NICancelOrders
    {
        /// <summary>
        /// The constructor writes this value into the header's MessageType, so every instance
        /// serializes with it.
        /// </summary>
        public const Int32 messageType = 5003;

        /// <summary>
        /// 37 = 26 header bytes + 1 count byte + 10 bytes for one details block; each Pos is the
        /// sum of the lengths before it.
        /// </summary>
        public const int totalLen = 37;
        public const int headerLen = 26;
        public const int numberOfOrdersLen = 1;
        public const int ordersDetailsLen = 10;

        public const int headerPos = 0;
        public const int numberOfOrdersPos = 26;
        public const int ordersDetailsPos = 27;

        public HeaderMessage header;
        public int NumberOfOrders { get; set; }
        /// <summary>
        /// Only one details block is held, which matches the fixed 37-byte length and its single
        /// 10-byte slot.
        /// </summary>
        public NICancelOrdersOrdersDetails ordersDetails;

        public NICancelOrders()
        {
            // Header and details are created here, so GetBytes can run on a fresh instance without
            // null checks.
            this.header = new HeaderMessage();
            header.MessageType = messageType;

            this.ordersDetails = new NICancelOrdersOrdersDetails();            
        }

        /// <summary>
        /// This method gets a NICancelOrders object and
        /// returns the serialized information.
        /// </summary>        
        public Byte[] GetBytes()
        {
            // The buffer starts zero-filled and every byte is then overwritten by the three copies
            // below.
            Byte[] inputBuffer = new Byte[totalLen];

            // Only the first 26 bytes of the header's output are copied; fewer than 26 makes
            // Buffer.BlockCopy throw ArgumentException.
            Byte[] bHeader = this.header.GetBytes();            
            // PadLeft to width 1 changes only an empty string, so the count's text passes
            // unchanged; it must be one digit, 0 to 9, to fill the one-byte slot exactly.
            Byte[] bNumberOfOrders = Encoding.ASCII.GetBytes(NumberOfOrders.ToString().PadLeft(1,'0'));
            Byte[] bOrdersDetails = ordersDetails.GetBytes();
            
            // The three copies write the non-overlapping ranges 0–25, 26 and 27–36, so their order
            // does not matter.
            Buffer.BlockCopy(bHeader, 0, inputBuffer, headerPos, headerLen);
            Buffer.BlockCopy(bNumberOfOrders, 0, inputBuffer, numberOfOrdersPos, numberOfOrdersLen);
            Buffer.BlockCopy(bOrdersDetails, 0, inputBuffer, ordersDetailsPos, ordersDetailsLen);

            return inputBuffer;
        }
    }

    public class NICancelOrdersOrdersDetails
    {
        public const int totalLen = 10;
        public const int scorpionOrderNumberLen = 10;
        
        public const int scorpionOrderNumberPos = 0;            
        
        public long ScorpionOrderNumber { get; set; }
        
        public byte[] GetBytes()
        {
            // The result is always 10 bytes, the slot NICancelOrders copies into at offset 27.
            byte[] bScorpionOrderNumber = new byte[10];
            // The number is zero-padded on the left to 10 ASCII digits, e.g. 4821 becomes
            // "0000004821". It must be non-negative and at most 10 digits to fit the slot.
            byte[] assignScorpionOrderNumber = Encoding.ASCII.GetBytes((this.ScorpionOrderNumber.ToString()).PadLeft(scorpionOrderNumberLen, '0'));                          
            Buffer.BlockCopy(assignScorpionOrderNumber, 0, bScorpionOrderNumber, 0, 10);
            return bScorpionOrderNumber;
        }

        public NICancelOrdersOrdersDetails()
        {
            
        }
    }

    public class NICancelOrdersReply
    {
        public const Int32 messageType = 5503;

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
        public List<NICancelOrdersReplyOrdersDetails> ordersDetails;
        
        /// <summary>
        /// The input must start with the 26-byte header and be long enough for every record the
        /// count announces.
        /// </summary>
        public NICancelOrdersReply(byte[] input)
        {            
            byte[] bHeader = Message.GetHeader(input);            
            this.header = new HeaderMessage(bHeader);

            byte[] originalMessageID = new byte[7];
            // Offset 26 and length 7 match originalMessageIDPos and originalMessageIDLen.
            Buffer.BlockCopy(input, 26, originalMessageID, 0, 7);
            
            byte[] numberOfOrders = new byte[1];
            Buffer.BlockCopy(input, numberOfOrdersPos, numberOfOrders, 0, 1);
            
            // Int32.Parse accepts surrounding spaces but throws FormatException on empty or
            // non-numeric text, so a malformed reply fails here before any record is read.
            this.OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(originalMessageID));
            this.NumberOfOrders = Int32.Parse(Encoding.ASCII.GetString(numberOfOrders));
            // The count sets the list's starting capacity; it is a single digit, so at most 9
            // records follow.
            this.ordersDetails = new List<NICancelOrdersReplyOrdersDetails>(NumberOfOrders);

            // Records are 24 bytes, matching NICancelOrdersReplyOrdersDetails.totalLen, and sit
            // back to back from offset 34. With a count of 2 the slices start at 34 and 58, so the
            // input needs at least 82 bytes. A count of 0 leaves the list empty.
            for (int pos = ordersDetailsPos; pos < ordersDetailsPos + (24 * NumberOfOrders); pos = pos + 24)
            {
                byte[] bOrderDetails = new byte[24];
                Buffer.BlockCopy(input, pos, bOrderDetails, 0, 24);
                NICancelOrdersReplyOrdersDetails aux = new NICancelOrdersReplyOrdersDetails(bOrderDetails);
                ordersDetails.Add(aux);
            }            
        }        
    }

    public class NICancelOrdersReplyOrdersDetails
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
        /// The 24-byte record is split into a client number at 0–9, a gateway order number at 10–19
        /// and a status at 20–23.
        /// </summary>
        public NICancelOrdersReplyOrdersDetails(byte[] input)
        {
            byte[] bClientOrderNumber = new byte[10];
            
            Buffer.BlockCopy(input, 0, bClientOrderNumber, 0, 10);
            
            byte[] bScorpionOrderNumber = new byte[10];
            Buffer.BlockCopy(input, 10, bScorpionOrderNumber, 0, 10);
            
            byte[] bStatus = new byte[4];
            Buffer.BlockCopy(input, statusPos, bStatus, 0, 4);            
            
            // All three fields must be digits; padding spaces are tolerated by the parse, but
            // empty or alphabetic text throws.
            this.ClientOrderNumber = Int32.Parse(Encoding.ASCII.GetString(bClientOrderNumber));
            // Int64 holds any 10-digit value, up to 9999999999.
            this.ScorpionOrderNumber = Int64.Parse(Encoding.ASCII.GetString(bScorpionOrderNumber));
            this.Status = Int32.Parse(Encoding.ASCII.GetString(bStatus));            
        }
    }
    
    public class NIOrdersToClient
    {
	public const Int32 messageType = 5504;
	
	/// <summary>
	/// 220 = rowNumberPos 214 + rowNumberLen 6, the end of the last field.
	/// </summary>
	public const int totalLen = 220;
	public const int headerLen = 26;
	public const int originalMessageIDLen = 7;
	public const int clientOrderNumberLen = 10;
	public const int scorpionOrderNumberLen = 10;
	public const int scorpionStatusLen = 4;
	public const int brokerRejectionreasonLen = 50;
	public const int niSecurityIdentifierLen = 30;
	public const int bankLen = 3;
	public const int branchLen = 4;
	public const int accountLen = 9;
	public const int buySellLen = 1;
	public const int quantityLen = 9;
	public const int balanceLen = 9;
	public const int limitTypeLen = 3;
	public const int limitPriceLen = 15;
	public const int dmaExchangeLen = 20;
	public const int executionInstructionsLen = 3;
	public const int isLastRecordLen = 1;
	public const int rowNumberLen = 6;

	public const int headerPos = 0;
	/// <summary>
	/// Each position is the previous position plus that field's length, e.g. 33 + 10 = 43 for
	/// scorpionOrderNumberPos, so changing one length shifts every later field.
	/// </summary>
	public const int originalMessadeIDPos = 26;
	public const int clientOrderNumberPos = 33;
	public const int scorpionOrderNumberPos = 43;
	public const int scorpionStatusPos = 53;
	public const int brokerRejectionreasonPos = 57; 
	public const int niSecurityIdentifierPos = 107;
	public const int bankPos = 137;
	public const int branchPos = 140;
	public const int accountPos = 144;
	public const int buySellPos = 153;
	public const int quantityPos = 154;
	public const int balancePos = 163;
	public const int limitTypePos = 172;
	public const int limitPricePos = 175;
	public const int dmaExchangePos = 190;
	public const int executionInstructionsPos = 210;
	public const int isLastRecordPos = 213;
	public const int rowNumberPos = 214;
        
	
	public HeaderMessage header;
        
	public int OriginalMessageID { get; set; }
	public int ClientOrderNumber { get; set; }
	public long ScorpionOrderNumber { get; set; }
	public int ScorpionStatus { get; set; }
	public string BrokerRejectionReason { get; set; }
	public string NISecurityIdentifier { get; set; }
	public int Bank { get; set; }
	public int Branch { get; set; }
	public int Account { get; set; }
	public char BuySell { get; set; }
	public int Quantity { get; set; }
	public int Balance { get; set; }
	public string LimitType { get; set; }
        public double LimitPrice { get; set; }
	public string DMAExchange { get; set; }
	public string ExecutionInstructions { get; set; }
	public int IsLastRecord { get; set; }
	public int RowNumber { get; set; }
        
        /// <summary>
        /// The input must hold at least 220 bytes with the header at offset 0, or a copy past its
        /// end throws ArgumentException.
        /// </summary>
        public NIOrdersToClient(byte[] input)
        {            
            byte[] bHeader = Message.GetHeader(input);            
            this.header = new HeaderMessage(bHeader);
            	
	    byte[] bOriginalMessageID = new byte[7];
	    byte[] bClientOrderNumber = new byte[10];
	    byte[] bScorpionOrderNumber = new byte[10];
	    byte[] bScorpionStatus = new byte[4];
	    byte[] bBrokerRejectionReason = new byte[brokerRejectionreasonLen];
	    byte[] bNISecurityIdentifier = new byte[niSecurityIdentifierLen];
	    byte[] bBank = new byte[bankLen];
	    byte[] bBranch = new byte[branchLen];
	    byte[] bAccount = new byte[accountLen];
	    byte[] bBuySell = new byte[buySellLen];
	    byte[] bQuantity = new byte[quantityLen];
	    byte[] bBalance = new byte[balanceLen];
	    byte[] bLimitType = new byte[limitTypeLen];
	    byte[] bLimitPrice = new byte[limitPriceLen];
	    byte[] bDMAExchange = new byte[dmaExchangeLen];
	    byte[] bExecutionInstructions = new byte[executionInstructionsLen];
	    byte[] bIsLastRecord = new byte[isLastRecordLen];
	    byte[] bRowNumber = new byte[rowNumberLen];

	    // Literals 26 and 7 match originalMessadeIDPos and originalMessageIDLen.
	    Buffer.BlockCopy(input, 26, bOriginalMessageID, 0, 7);
	    Buffer.BlockCopy(input, clientOrderNumberPos, bClientOrderNumber, 0, clientOrderNumberLen);	
	    Buffer.BlockCopy(input, scorpionOrderNumberPos, bScorpionOrderNumber, 0, scorpionOrderNumberLen);	    
	    Buffer.BlockCopy(input, scorpionStatusPos, bScorpionStatus, 0, scorpionStatusLen);
	    Buffer.BlockCopy(input, brokerRejectionreasonPos, bBrokerRejectionReason, 0, brokerRejectionreasonLen);	
	    Buffer.BlockCopy(input, niSecurityIdentifierPos, bNISecurityIdentifier, 0, niSecurityIdentifierLen);
	    Buffer.BlockCopy(input, bankPos, bBank, 0, bankLen);
	    Buffer.BlockCopy(input, branchPos, bBranch, 0, branchLen);
	    Buffer.BlockCopy(input, accountPos, bAccount, 0, accountLen);
	    Buffer.BlockCopy(input, buySellPos, bBuySell, 0, buySellLen);
	    Buffer.BlockCopy(input, quantityPos, bQuantity,0, quantityLen);
	    Buffer.BlockCopy(input, balancePos, bBalance, 0, balanceLen);
	    Buffer.BlockCopy(input, limitTypePos, bLimitType, 0, limitTypeLen);
	    Buffer.BlockCopy(input, limitPricePos, bLimitPrice, 0, limitPriceLen);
	    Buffer.BlockCopy(input, dmaExchangePos, bDMAExchange, 0, dmaExchangeLen);
	    Buffer.BlockCopy(input, executionInstructionsPos, bExecutionInstructions, 0, executionInstructionsLen);
	    Buffer.BlockCopy(input, isLastRecordPos, bIsLastRecord, 0, isLastRecordLen);
	    Buffer.BlockCopy(input, rowNumberPos, bRowNumber, 0, rowNumberLen);
	    	    	    	
	    // Numeric fields are parsed without Trim because the default integer parse already allows
	    // leading and trailing spaces. Any non-digit text still throws FormatException.
	    this.OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(bOriginalMessageID));
	    this.ClientOrderNumber = Int32.Parse(Encoding.ASCII.GetString(bClientOrderNumber));
	    this.ScorpionOrderNumber = Int64.Parse(Encoding.ASCII.GetString(bScorpionOrderNumber));
	    this.ScorpionStatus = Int32.Parse(Encoding.ASCII.GetString(bScorpionStatus));
	    // Text fields are trimmed so the space padding of their fixed widths does not reach the
	    // properties.
	    this.BrokerRejectionReason = Encoding.ASCII.GetString(bBrokerRejectionReason).Trim();
	    this.NISecurityIdentifier = Encoding.ASCII.GetString(bNISecurityIdentifier).Trim();
	    this.Bank = Int32.Parse(Encoding.ASCII.GetString(bBank));
	    this.Branch = Int32.Parse(Encoding.ASCII.GetString(bBranch));
	    this.Account = Int32.Parse(Encoding.ASCII.GetString(bAccount));
	    // The one-byte field is taken as its single character.
	    this.BuySell = Encoding.ASCII.GetString(bBuySell)[0];
	    this.Quantity = Int32.Parse(Encoding.ASCII.GetString(bQuantity));
	    this.Balance = Int32.Parse(Encoding.ASCII.GetString(bBalance));
	    this.LimitType = Encoding.ASCII.GetString(bLimitType).Trim();
	    // The invariant culture makes '.' the decimal separator whatever the machine's locale,
	    // e.g. "000000123.45000" parses to 123.45.
	    this.LimitPrice = Double.Parse(Encoding.ASCII.GetString(bLimitPrice), System.Globalization.CultureInfo.InvariantCulture);
	    this.DMAExchange = Encoding.ASCII.GetString(bDMAExchange).Trim();
	    this.ExecutionInstructions = Encoding.ASCII.GetString(bExecutionInstructions).Trim();
	    this.IsLastRecord = Int32.Parse(Encoding.ASCII.GetString(bIsLastRecord));
	    this.RowNumber = Int32.Parse(Encoding.ASCII.GetString(bRowNumber));
        }        
    }
}

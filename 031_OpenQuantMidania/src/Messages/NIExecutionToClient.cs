/*
 * Decodes one 155-byte execution report. Message.GetHeader and HeaderMessage handle the header,
 * and each later field is copied out of its fixed slot and parsed as int, long, double, char or
 * string. The Pos constants are contiguous, each the previous Pos plus its Len, from 26 up to 149
 * + 6 = 155. The input must hold at least 155 bytes, or Buffer.BlockCopy throws ArgumentException;
 * a blank or non-numeric numeric slot makes Parse throw FormatException.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NIExecutionToClient
    {
        public const int messageType = 5505;
        public const int totalLen = 155;

        public const int headerLen = 26;
        public const int originalMessageIDLen = 7;
        public const int clientOrderNumberLen = 10;
        public const int scorpionOrderNumberLen = 10;
        public const int scorpionExecutionNumberLen = 10;
        public const int niSecurityIdentifierLen = 30;
        public const int ordersScorpionStatusLen = 4;
        public const int bankLen = 3;
        public const int branchLen = 4;
        public const int accountLen = 9;
        public const int buySellLen = 1;
        public const int orderBalanceLen = 9;
        public const int executionQuantityLen = 9;
        public const int executionPriceLen = 15;
        public const int executionStatusLen = 1;
        public const int isLastRecordLen = 1;
        public const int rowNumberLen = 6;

        public const int headerPos = 0;
        public const int originalMessageIDPos = 26;
        public const int clientOrderNumberPos = 33;
        public const int scorpionOrderNumberPos = 43;
        public const int scorpionExecutionNumberPos = 53;
        public const int niSecurityIdentifierPos = 63;
        public const int ordersScorpionStatusPos = 93;
        public const int bankPos = 97;
        public const int branchPos = 100;
        public const int accountPos = 104;
        public const int buySellPos = 113;
        public const int orderBalancePos = 114;
        public const int executionQuantityPos = 123;
        public const int executionPricePos = 132;
        public const int executionStatusPos = 147;
        public const int isLastRecordPos = 148;
        public const int rowNumberPos = 149;

        public int OriginalMessageID
        {
            get;
            set;
        }

        public int ClientOrderNumber
        {
            get;
            set;
        }

        public long ScorpionOrderNumber
        {
            get;
            set;
        }

        public long ScorpionExecutionNumber
        {
            get;
            set;
        }

        public string NISecurityIdentifier
        {
            get;
            set;
        }

        public int OrdersScorpionStatus
        {
            get;
            set;
        }

        public int Bank
        {
            get;
            set;
        }

        public int Branch
        {
            get;
            set;
        }

        public int Account
        {
            get;
            set;
        }

        public char BuySell
        {
            get;
            set;
        }

        public int OrderBalance
        {
            get;
            set;
        }

        public int ExecutionQuantity
        {
            get;
            set;
        }

        public double ExecutionPrice
        {
            get;
            set;
        }

        public char ExecutionStatus
        {
            get;
            set;
        }

        public int IsLastRecord
        {
            get;
            set;
        }

        public int RowNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Built from the bytes that Message.GetHeader returns for this input.
        /// </summary>
        public HeaderMessage header;

        public NIExecutionToClient(byte[] input)
        {
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] origMessageIDBytes = new byte[originalMessageIDLen];
            byte[] clientOrderNumberBytes = new byte[clientOrderNumberLen];
            byte[] scorpionOrderNumberBytes = new byte[scorpionOrderNumberLen];
            byte[] scorpionExecutionNumberBytes = new byte[scorpionExecutionNumberLen];
            byte[] niSecurityIdentifierBytes = new byte[niSecurityIdentifierLen];
            byte[] ordersScorpionStatusBytes = new byte[ordersScorpionStatusLen];
            byte[] bankBytes = new byte[bankLen];
            byte[] branchBytes = new byte[branchLen];
            byte[] accountBytes = new byte[accountLen];
            byte[] buySellBytes = new byte[buySellLen];
            byte[] orderBalanceBytes = new byte[orderBalanceLen];
            byte[] executionQuantityBytes = new byte[executionQuantityLen];
            byte[] executionPriceBytes = new byte[executionPriceLen];
            byte[] executionStatusBytes = new byte[executionStatusLen];
            byte[] isLastRecordBytes = new byte[isLastRecordLen];
            byte[] rowNumBytes = new byte[rowNumberLen];

            // Copies run in slot order and each needs Pos + Len within the input, so a 150-byte
            // buffer gets through isLastRecord (ending at 149) and fails at the rowNumber slot,
            // which ends at 155.
            Buffer.BlockCopy(input, originalMessageIDPos, origMessageIDBytes, 0, originalMessageIDLen);
            Buffer.BlockCopy(input, clientOrderNumberPos, clientOrderNumberBytes, 0, clientOrderNumberLen);
            Buffer.BlockCopy(input, scorpionOrderNumberPos, scorpionOrderNumberBytes, 0, scorpionOrderNumberLen);
            Buffer.BlockCopy(input, scorpionExecutionNumberPos, scorpionExecutionNumberBytes, 0, scorpionExecutionNumberLen);
            Buffer.BlockCopy(input, niSecurityIdentifierPos, niSecurityIdentifierBytes, 0, niSecurityIdentifierLen);
            Buffer.BlockCopy(input, ordersScorpionStatusPos, ordersScorpionStatusBytes, 0, ordersScorpionStatusLen);
            Buffer.BlockCopy(input, bankPos, bankBytes, 0, bankLen);
            Buffer.BlockCopy(input, branchPos, branchBytes, 0, branchLen);
            Buffer.BlockCopy(input, accountPos, accountBytes, 0, accountLen);
            Buffer.BlockCopy(input, buySellPos, buySellBytes, 0, buySellLen);
            Buffer.BlockCopy(input, orderBalancePos, orderBalanceBytes, 0, orderBalanceLen);
            Buffer.BlockCopy(input, executionQuantityPos, executionQuantityBytes, 0, executionQuantityLen);
            Buffer.BlockCopy(input, executionPricePos, executionPriceBytes, 0, executionPriceLen);
            Buffer.BlockCopy(input, executionStatusPos, executionStatusBytes, 0, executionStatusLen);
            Buffer.BlockCopy(input, isLastRecordPos, isLastRecordBytes, 0, isLastRecordLen);
            Buffer.BlockCopy(input, rowNumberPos, rowNumBytes, 0, rowNumberLen);

            // Int32.Parse accepts leading zeros, surrounding spaces and a leading sign, so
            // "0000042" and "  42   " both give 42.
            OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(origMessageIDBytes));
            // The order and execution numbers are 10-digit fields. The gateway's numbers are read
            // as longs, since they may pass 2147483647; the client number is the provider's own.
            ClientOrderNumber = Int32.Parse(Encoding.ASCII.GetString(clientOrderNumberBytes));
            ScorpionOrderNumber = Int64.Parse(Encoding.ASCII.GetString(scorpionOrderNumberBytes));
            ScorpionExecutionNumber = Int64.Parse(Encoding.ASCII.GetString(scorpionExecutionNumberBytes));
            // Kept at its full 30 characters, padding included; NIPositionRecord trims the same
            // field, so compare the two only after trimming this one.
            NISecurityIdentifier = Encoding.ASCII.GetString(niSecurityIdentifierBytes);
            // The four-digit status is read as a number, so "0012" and "12  " both give 12.
            OrdersScorpionStatus = Int32.Parse(Encoding.ASCII.GetString(ordersScorpionStatusBytes));
            // Bank, branch and account are 3, 4 and 9 digits wide; even the largest, 999999999,
            // fits an int.
            Bank = Int32.Parse(Encoding.ASCII.GetString(bankBytes));
            Branch = Int32.Parse(Encoding.ASCII.GetString(branchBytes));
            Account = Int32.Parse(Encoding.ASCII.GetString(accountBytes));
            // Only the single character is kept; BuySell and ExecutionStatus are stored as raw
            // chars and are not checked against any set of values.
            BuySell = Encoding.ASCII.GetString(buySellBytes)[0];
            // These are nine-digit slots as well, so OrderBalance and ExecutionQuantity cannot
            // overflow int.
            OrderBalance = Int32.Parse(Encoding.ASCII.GetString(orderBalanceBytes));
            ExecutionQuantity = Int32.Parse(Encoding.ASCII.GetString(executionQuantityBytes));
            // The invariant culture fixes '.' as the decimal separator whatever the local culture,
            // so a 15-character slot such as "000000000012.50" gives 12.5.
            ExecutionPrice = Double.Parse(Encoding.ASCII.GetString(executionPriceBytes), System.Globalization.CultureInfo.InvariantCulture);
            ExecutionStatus = Encoding.ASCII.GetString(executionStatusBytes)[0];
            // IsLastRecord and RowNumber are read as plain numbers: the one-digit slot gives 0 to
            // 9 and the six-digit slot up to 999999.
            IsLastRecord = Int32.Parse(Encoding.ASCII.GetString(isLastRecordBytes));
            RowNumber = Int32.Parse(Encoding.ASCII.GetString(rowNumBytes));
        }
    }
}

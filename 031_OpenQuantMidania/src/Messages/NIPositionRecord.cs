/*
 * Decodes a 178-byte position record. The header goes through Message.GetHeader and HeaderMessage,
 * then fifteen fixed slots from offset 26 are copied out and parsed. Slots are contiguous, each
 * Pos the previous Pos plus its Len, ending at 172 + 6 = 178. Quantities are parsed as int, the
 * average open price and daily profit or loss as double, and the security identifier as trimmed
 * text.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class NIPositionRecord
    {
        public const int messageType = 5506;

        /// <summary>
        /// Equals the end of the last slot (172 + 6); a shorter input makes Buffer.BlockCopy throw
        /// ArgumentException.
        /// </summary>
        public const int totalLen = 178;

        public const int headerLen = 26;
        public const int originalMessageIDLen = 7;
        public const int niSecurityIdentifierLen = 30;
        public const int bankLen = 3;
        public const int branchLen = 4;
        public const int accountLen = 9;
        public const int startOfDayQttyLen = 11;
        public const int ordersQttyBuysLen = 11;
        public const int ordersQttySellsLen = 11;
        public const int executionQttyBuysLen = 11;
        public const int executionQttySellsLen = 11;
        public const int closingQttyLen = 11;
        public const int avgOpenPriceLen = 13;
        public const int dailyProfitLossLen = 13;
        public const int isLastRecordLen = 1;
        public const int rowNumberLen = 6;

        public const int headerPos = 0;
        public const int originalMessageIDPos = 26;
        public const int niSecurityIdentifierPos = 33;
        public const int bankPos = 63;
        public const int branchPos = 66;
        public const int accountPos = 70;
        public const int startOfDayQttyPos = 79;
        public const int ordersQttyBuysPos = 90;
        public const int ordersQttySellsPos = 101;
        public const int executionQttyBuysPos = 112;
        public const int executionQttySellsPos = 123;
        public const int closingQttyPos = 134;
        public const int avgOpenPricePos = 145;
        public const int dailyProfitLossPos = 158;
        public const int isLastRecordPos = 171;
        public const int rowNumberPos = 172;

        public int OriginalMessageID
        {
            get;
            set;
        }

        public string NISecurityIdentifier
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

        public int StartOfDayQtty
        {
            get;
            set;
        }

        public int OrdersQttyBuys
        {
            get;
            set;
        }

        public int OrdersQttySells
        {
            get;
            set;
        }

        public int ExecutionQttyBuys
        {
            get;
            set;
        }

        public int ExecutionQttySells
        {
            get;
            set;
        }

        public int ClosingQtty
        {
            get;
            set;
        }

        public double AVGOpenPrice
        {
            get;
            set;
        }

        public double DailyProfitLoss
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
        /// Built from the bytes that Message.GetHeader returns for this input, before any body slot
        /// is read.
        /// </summary>
        public HeaderMessage header;

        public NIPositionRecord(byte[] input)
        {
            byte[] headerBytes = Message.GetHeader(input);
            header = new HeaderMessage(headerBytes);

            byte[] originalMessageIDBytes = new byte[originalMessageIDLen];
            byte[] niSecurityIdentifierBytes = new byte[niSecurityIdentifierLen];
            byte[] bankBytes = new byte[bankLen];
            byte[] branchBytes = new byte[branchLen];
            byte[] accountBytes = new byte[accountLen];
            byte[] startOfDayQttyBytes = new byte[startOfDayQttyLen];
            byte[] ordersQttyBuysBytes = new byte[ordersQttyBuysLen];
            byte[] ordersQttySellsBytes = new byte[ordersQttySellsLen];
            byte[] executionQttyBuysBytes = new byte[executionQttyBuysLen];
            byte[] executionQttySellsBytes = new byte[executionQttySellsLen];
            byte[] closingQttyBytes = new byte[closingQttyLen];
            byte[] avgOpenPriceBytes = new byte[avgOpenPriceLen];
            byte[] dailyProfitLossBytes = new byte[dailyProfitLossLen];
            byte[] isLastRecordBytes = new byte[isLastRecordLen];
            byte[] rowNumBytes = new byte[rowNumberLen];

            // Every slot is copied before parsing starts, so a too-short input fails in this
            // block, while a blank slot fails only later, in Parse, with FormatException.
            Buffer.BlockCopy(input, originalMessageIDPos, originalMessageIDBytes, 0, originalMessageIDLen);
            Buffer.BlockCopy(input, niSecurityIdentifierPos, niSecurityIdentifierBytes, 0, niSecurityIdentifierLen);
            Buffer.BlockCopy(input, bankPos, bankBytes, 0, bankLen);
            Buffer.BlockCopy(input, branchPos, branchBytes, 0, branchLen);
            Buffer.BlockCopy(input, accountPos, accountBytes, 0, accountLen);
            Buffer.BlockCopy(input, startOfDayQttyPos, startOfDayQttyBytes, 0, startOfDayQttyLen);
            Buffer.BlockCopy(input, ordersQttyBuysPos, ordersQttyBuysBytes, 0, ordersQttyBuysLen);
            Buffer.BlockCopy(input, ordersQttySellsPos, ordersQttySellsBytes, 0, ordersQttySellsLen);
            Buffer.BlockCopy(input, executionQttyBuysPos, executionQttyBuysBytes, 0, executionQttyBuysLen);
            Buffer.BlockCopy(input, executionQttySellsPos, executionQttySellsBytes, 0, executionQttySellsLen);
            Buffer.BlockCopy(input, closingQttyPos, closingQttyBytes, 0, closingQttyLen);
            Buffer.BlockCopy(input, avgOpenPricePos, avgOpenPriceBytes, 0, avgOpenPriceLen);
            Buffer.BlockCopy(input, dailyProfitLossPos, dailyProfitLossBytes, 0, dailyProfitLossLen);
            Buffer.BlockCopy(input, isLastRecordPos, isLastRecordBytes, 0, isLastRecordLen);
            Buffer.BlockCopy(input, rowNumberPos, rowNumBytes, 0, rowNumberLen);

            // A seven-digit ID, the same width as the MessageID slot that InitMessage writes.
            OriginalMessageID = Int32.Parse(Encoding.ASCII.GetString(originalMessageIDBytes));
            // TrimEnd strips the trailing space padding, so "ABC" followed by 27 spaces becomes
            // "ABC"; NIExecutionToClient keeps the padding on its 30-character field of the same
            // name.
            NISecurityIdentifier = Encoding.ASCII.GetString(niSecurityIdentifierBytes).TrimEnd();
            // Bank, branch and account are 3, 4 and 9 digits wide, so each fits an int.
            Bank = Int32.Parse(Encoding.ASCII.GetString(bankBytes));
            Branch = Int32.Parse(Encoding.ASCII.GetString(branchBytes));
            Account = Int32.Parse(Encoding.ASCII.GetString(accountBytes));
            // Quantity slots are 11 characters, one more than the 10 digits of int.MaxValue
            // (2147483647). A value past that makes Int32.Parse throw OverflowException, while a
            // sign fits in the extra character, so "-0000000005" gives -5.
            StartOfDayQtty = Int32.Parse(Encoding.ASCII.GetString(startOfDayQttyBytes));
            // Order and execution quantities for buys and sells are each read on their own;
            // nothing here checks them against StartOfDayQtty or ClosingQtty.
            OrdersQttyBuys = Int32.Parse(Encoding.ASCII.GetString(ordersQttyBuysBytes));
            OrdersQttySells = Int32.Parse(Encoding.ASCII.GetString(ordersQttySellsBytes));
            ExecutionQttyBuys = Int32.Parse(Encoding.ASCII.GetString(executionQttyBuysBytes));
            ExecutionQttySells = Int32.Parse(Encoding.ASCII.GetString(executionQttySellsBytes));
            ClosingQtty = Int32.Parse(Encoding.ASCII.GetString(closingQttyBytes));
            // Price slots are 13 characters wide and parsed with the invariant culture, so
            // "0000012.50000" gives 12.5 regardless of locale.
            AVGOpenPrice = Double.Parse(Encoding.ASCII.GetString(avgOpenPriceBytes), System.Globalization.CultureInfo.InvariantCulture);
            // Daily profit or loss can carry a leading sign within its 13 characters:
            // "-000000150.25" gives -150.25.
            DailyProfitLoss = Double.Parse(Encoding.ASCII.GetString(dailyProfitLossBytes), System.Globalization.CultureInfo.InvariantCulture);
            // IsLastRecord is one digit parsed as an int (0 to 9); RowNumber is six digits, up to
            // 999999.
            IsLastRecord = Int32.Parse(Encoding.ASCII.GetString(isLastRecordBytes));
            RowNumber = Int32.Parse(Encoding.ASCII.GetString(rowNumBytes));
        }
    }
}

/*
 * Decodes one 35-byte fixed-width account record, a slice supplied by AccountListMessage, into six
 * integers. Each field is copied out at its constant offset, decoded as ASCII and read with
 * Int32.Parse.
 */
using System;
using System.Text;

namespace OpenQuant.Midania.Messages
{
    public class AccountListMessageAccountDetails
    {
        /// <summary>
        /// From xml specifications
        /// </summary>
        public const Int32 totalLen = 35;
        /// <summary>
        /// The fields lie back to back: bank 0–2, branch 3–6, account 7–15, active flag 16, margin
        /// allocation 17–25 and margin requirement 26–34, together filling all 35 bytes.
        /// </summary>
        public const Int32 bankLen = 3;
        public const Int32 branchLen = 4;
        public const Int32 accountLen = 9;
        public const Int32 activeLen = 1;
        public const Int32 marginAllocationLen = 9;
        public const Int32 marginRequirementLen = 9;

        public const Int32 bankPos = 0;
        public const Int32 branchPos = 3;
        public const Int32 accountPos = 7;
        public const Int32 activePos = 16;
        public const Int32 marginAllocationPos = 17;
        public const Int32 marginRequirementPos = 26;

        /// <summary>
        /// Client Bank
        /// </summary>
        public Int32 Bank { get; set; }
        /// <summary>
        /// Client Branch
        /// </summary>
        public Int32 Branch { get; set; }
        /// <summary>
        /// Client Account Number
        /// </summary>
        public Int32 Account { get; set; }
        /// <summary>
        /// Boolean Flag, tells if account is active at the moment
        /// </summary>
        public Int32 Active { get; set; }
        /// <summary>
        /// Maximum Margin allowed to use
        /// </summary>
        public Int32 MarginAllocation { get; set; }
        /// <summary>
        /// Used Margin
        /// </summary>
        public Int32 MarginRequirement { get; set; }

        /// <summary>
        /// The input must hold at least 35 bytes, or BlockCopy throws ArgumentException. Only the
        /// listed offsets are read, so any bytes past 35 are ignored.
        /// </summary>
        public AccountListMessageAccountDetails(byte[] input)
        {
            // create a couple helper arrays
            byte[] BankArray = new byte[3];
            byte[] BranchArray = new byte[4];
            byte[] AccountArray = new byte[9];
            byte[] ActiveArray = new byte[1];
            byte[] MarginAllocationArray = new byte[9];
            byte[] MarginRequirementArray = new byte[9];

            // copy data to helper arrays
            System.Buffer.BlockCopy(input, bankPos, BankArray, 0, 3);
            System.Buffer.BlockCopy(input, branchPos, BranchArray, 0, 4);
            System.Buffer.BlockCopy(input, accountPos, AccountArray, 0, 9);
            System.Buffer.BlockCopy(input, activePos, ActiveArray, 0, 1);
            System.Buffer.BlockCopy(input, marginAllocationPos, MarginAllocationArray, 0, 9);
            System.Buffer.BlockCopy(input, marginRequirementPos, MarginRequirementArray, 0, 9);

            // Each parse allows leading and trailing spaces and a leading sign, so "    -1500" in
            // a nine-byte field gives -1500. A blank or non-numeric field throws FormatException.
            // Nine digits, at most 999,999,999, always fit in Int32.
            Bank = Int32.Parse(System.Text.Encoding.ASCII.GetString(BankArray));
            Branch = Int32.Parse(System.Text.Encoding.ASCII.GetString(BranchArray));
            Account = Int32.Parse(System.Text.Encoding.ASCII.GetString(AccountArray));
            // The one-byte active flag is kept as the parsed digit and is not turned into a bool.
            Active = Int32.Parse(System.Text.Encoding.ASCII.GetString(ActiveArray));
            MarginAllocation = Int32.Parse(System.Text.Encoding.ASCII.GetString(MarginAllocationArray));
            MarginRequirement = Int32.Parse(System.Text.Encoding.ASCII.GetString(MarginRequirementArray));
        }

    }
}

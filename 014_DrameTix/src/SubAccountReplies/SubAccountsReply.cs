/*
 * Turns the table text of an execution-mode reply into SubAccount records. SetContent lets
 * TableReply split the text into rows. It then reads columns 0 to 9 of each row into one
 * SubAccount and publishes the array, in row order, through SubAccounts.
 */
namespace SubAccountReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class SubAccountsReply : TableReply
    {
        public SubAccountsReply() : base(ReplyModes.ReplyMode.Execution, ResourceStrings.StringTable.GetResource(14))
        {
        }

        /// <summary>
        /// Null before SetContent; afterwards one element per row, or empty when the text had no
        /// lines.
        /// </summary>
        private SubAccount[] subAccounts;

        [LogField(IsArray=true)]
        public SubAccount[] SubAccounts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return subAccounts;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                subAccounts = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // Comes first because it assigns the rows iterated below.
            base.SetContent(text);
            List<SubAccount> list = new List<SubAccount>();
            SubAccount subAccount;
            foreach (FieldList row in GetRows())
            {
                subAccount = new SubAccount();
                subAccount.acc_code = row.GetString(0);
                subAccount.nick_name = row.GetString(1);
                subAccount.treaty = row.GetInt(2);
                subAccount.toy = row.GetString(3);
                subAccount.allow_debet = row.GetString(4);
                // Column 5 is the only date, read as a Timestamp. The unsecured limit is at column
                // 6, and the three margin values follow at columns 7 to 9.
                subAccount.i_last_update = row.GetDate(5, DateFields.DateField.Timestamp);
                subAccount.unsecured_limit = row.GetDouble(6);
                subAccount.start_margin = row.GetDouble(7);
                subAccount.msg_margin = row.GetDouble(8);
                subAccount.min_margin = row.GetDouble(9);
                list.Add(subAccount);
            }
            SubAccounts = list.ToArray();
        }
    }
}

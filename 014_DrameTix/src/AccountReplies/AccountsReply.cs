/*
 * Turns the table text of an execution-mode reply into an array of Account records. SetContent
 * lets the TableReply base split the text into rows. It then maps columns 0 to 5 of each row onto
 * one Account, keeping row order, and publishes the result through Accounts.
 */
namespace AccountReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class AccountsReply : TableReply
    {
        public AccountsReply() : base(ReplyModes.ReplyMode.Execution, ResourceStrings.StringTable.GetResource(28))
        {
        }

        /// <summary>
        /// Stays null until SetContent runs; after that it holds one element per parsed row, or an
        /// empty array when the text had no rows.
        /// </summary>
        private Account[] accounts;

        [LogField(IsArray=true)]
        public Account[] Accounts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return accounts;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                accounts = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // Must come first, because it rebuilds the rows that GetRows returns.
            base.SetContent(text);
            List<Account> list = new List<Account>();
            Account account;
            foreach (FieldList row in GetRows())
            {
                account = new Account();
                account.treaty = row.GetInt(0);
                account.full_name = row.GetString(1);
                account.i_last_update = row.GetDate(2, DateFields.DateField.Timestamp);
                account.start_margin = row.GetDouble(3);
                account.msg_margin = row.GetDouble(4);
                account.min_margin = row.GetDouble(5);
                list.Add(account);
            }
            Accounts = list.ToArray();
        }
    }
}

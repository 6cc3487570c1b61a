/*
 * Turns one Account into a list-view row. The account goes to the base item and is kept for
 * GetAccount. The constructor writes its treaty, full name and start, message and minimum margins
 * as text into sub-items 0 to 4.
 */
using System.Windows.Forms;
using ListItems;
using DrameTix.AD.API;

namespace AccountViews
{
	internal class AccountListItem : DetailsListItem
	{
        Account account;
		public AccountListItem(Account account)
            : base(account, 5, 0)
		{
            this.account = account;
            base.SubItems[0].Text = account.treaty.ToString();
            base.SubItems[1].Text = account.full_name;
            base.SubItems[2].Text = account.start_margin.ToString();
            base.SubItems[3].Text = account.msg_margin.ToString();
            base.SubItems[4].Text = account.min_margin.ToString();
		}
        public Account GetAccount()
        {
            return this.account;
        }
        void SetAccount(Account account)
        {
            this.account = account;
        }
	}
}

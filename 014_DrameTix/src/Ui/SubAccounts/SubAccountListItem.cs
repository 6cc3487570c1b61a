/*
 * Shows one SubAccount as a five-column list row and keeps the account so it can be read back
 * through GetSubAccount.
 */
namespace Ui.SubAccounts
{
    using ListItems;
    using DrameTix.AD.API;
    using System.Runtime.CompilerServices;

    internal class SubAccountListItem : DetailsListItem
    {
        private SubAccount subAccount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubAccountListItem(SubAccount account) : base(account, 5, 0)
        {
            this.SetSubAccount(account);
            base.SubItems[0].Text = account.acc_code;
            base.SubItems[1].Text = account.nick_name;
            base.SubItems[2].Text = account.toy;
            base.SubItems[3].Text = account.allow_debet;
            // unsecured_limit is the only field converted with ToString, which uses the current
            // culture's number format; the other columns take their string fields as they are.
            base.SubItems[4].Text = account.unsecured_limit.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CompilerGenerated]
        public SubAccount GetSubAccount()
        {
            return this.subAccount;
        }

        [CompilerGenerated, MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSubAccount(SubAccount value)
        {
            this.subAccount = value;
        }
    }
}

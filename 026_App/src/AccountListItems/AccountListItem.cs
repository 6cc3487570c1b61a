/*
 * Wraps an Account as a list row and keeps the account, so code holding the row can get it back
 * through GetAccount.
 */
namespace AccountListItems
{
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using global::OEC.API;

	internal class AccountListItem : ListViewItem
	{
		private Account account;

		/// <summary>
		/// Row of one account: name, type, spec and net liquidating value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccountListItem(Account account) : base(account.Name)
		{
			this.SetAccount(account);
			this.SubItems.Add(account.Type.ToString());
			this.SubItems.Add(account.Spec);
			// N2 formats with group separators and two decimals. For example, 12345.6 shows as
			// 12,345.60 under an en-US culture.
			this.SubItems.Add(account.TotalBalance.NetLiquidatingValue.ToString("N2"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Account GetAccount()
		{
			return this.account;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetAccount(Account account)
		{
			this.account = account;
		}
	}
}

namespace AccountListItems
{
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using global::OEC.API;

	/// <summary>
	/// List row that carries the Account it represents.
	/// </summary>
	internal class AccountListItem : ListViewItem
	{
		private Account account;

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

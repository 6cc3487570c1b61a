namespace BalanceListItems
{
	using System.Windows.Forms;
	using global::OEC.API;

	/// <summary>
	/// List row of one balance: currency, net liquidating value, open and realized profit, and
	/// initial margin.
	/// </summary>
	internal class BalanceListItem : ListViewItem
	{
		public BalanceListItem(Balance balance) : base(balance.Currency.Name)
		{
			this.SubItems.Add(balance.NetLiquidatingValue.ToString("N2"));
			this.SubItems.Add(balance.OpenPnL.ToString("N2"));
			this.SubItems.Add(balance.RealizedPnL.ToString("N2"));
			this.SubItems.Add(balance.InitialMargin.ToString("N2"));
		}
	}
}

using System.Windows.Forms;
using MBTORDERSLib;

namespace AccountItems
{
	/// <summary>
	/// Row of one account in the accounts list: its name (the SemiDelimited text that
	/// DefaultAccount takes), cash, buying power, morning and current equity, and the day's realized
	/// and open profit.
	/// </summary>
	internal class AccountListItem : ListViewItem
	{
		public AccountListItem(MbtAccount account) : base(account.SemiDelimited)
		{
			this.SubItems.Add(account.MorningCash.ToString("N2"));
			this.SubItems.Add(account.CurrentBP.ToString("N2"));
			this.SubItems.Add(account.MorningEquity.ToString("N2"));
			this.SubItems.Add(account.CurrentEquity.ToString("N2"));
			this.SubItems.Add(account.DailyRealizedPL.ToString("N2"));
			this.SubItems.Add((account.CurrentEquity - account.MorningEquity - account.DailyRealizedPL).ToString("N2"));
		}
	}
}

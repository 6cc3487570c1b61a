using System.Windows.Forms;
using OEC.API;

namespace App.Contracts.Views
{
	internal class ContractListItem : ListViewItem
	{
		private Contract c;

		/// <summary>
		/// Row of one contract: symbol, type, tick size, currency and expiration date.
		/// </summary>
		public ContractListItem(Contract c) : base(c.Symbol)
		{
			SetContract(c);
			SubItems.Add(c.Type.ToString());
			SubItems.Add(c.TickSize.ToString("0.########"));
			SubItems.Add(c.Currency.Name);
			SubItems.Add(c.HasExpiration ? c.ExpirationDate.ToShortDateString() : "");
		}

		public Contract GetContract()
		{
			return c;
		}

		private void SetContract(Contract c)
		{
			this.c = c;
		}
	}
}

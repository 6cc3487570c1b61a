using System.Windows.Forms;
using OEC.API;

namespace App.Contracts.Views
{
	internal class ContractListItem : ListViewItem
	{
		private Contract c;

		public Contract GetContract()
		{
			return c;
		}

		/// <summary>
		/// Private and never called here, so the contract stays null unless set by reflection.
		/// </summary>
		private void SetContract(Contract c)
		{
			this.c = c;
		}
	}
}

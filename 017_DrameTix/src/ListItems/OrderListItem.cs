using System.Windows.Forms;
using InstrumentModel;

namespace ListItems
{
	/// <summary>
	/// List row that carries an InstrumentRecord, returned by GetOrder.
	/// </summary>
	internal class OrderListItem : ListViewItem
	{
		private InstrumentRecord order;

		public InstrumentRecord GetOrder()
		{
			return order;
		}

		private void SetOrder(InstrumentRecord value)
		{
			order = value;
		}
	}
}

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

		/// <summary>
		/// The columns are the description, the instrument id, the side (which an instrument has
		/// not) and the code.
		/// </summary>
		public OrderListItem(InstrumentRecord order)
			: base(new string[] { order.name, order.isin_id.ToString(), string.Empty, order.isin })
		{
			SetOrder(order);
		}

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

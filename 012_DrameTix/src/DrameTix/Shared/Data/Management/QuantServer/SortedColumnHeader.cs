/*
 * Column header that remembers a sort order, starting ascending, and flips it on each ChangeOrder
 * call; the comparer reads that order on every comparison.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class SortedColumnHeader : ColumnHeader
	{
		/// <summary>
		/// Changed only by the constructor and ChangeOrder, because the property has no setter.
		/// </summary>
		private SortOrder sortOrder;

		public SortOrder SortOrder
		{
			get
			{
				return this.sortOrder;
			}
		}

		public SortedColumnHeader(string text, int width, HorizontalAlignment alignment)
		{
			this.Text = text;
			this.Width = width;
			base.TextAlign = alignment;
			this.sortOrder = DrameTix.Shared.Data.Management.QuantServer.SortOrder.Ascending;
		}

		public void ChangeOrder()
		{
			switch (this.sortOrder)
			{
			case DrameTix.Shared.Data.Management.QuantServer.SortOrder.Ascending:
				this.sortOrder = DrameTix.Shared.Data.Management.QuantServer.SortOrder.Descending;
				return;
			case DrameTix.Shared.Data.Management.QuantServer.SortOrder.Descending:
				this.sortOrder = DrameTix.Shared.Data.Management.QuantServer.SortOrder.Ascending;
				return;
			// Any order other than ascending or descending is left unchanged.
			default:
				return;
			}
		}
	}
}

/*
 * Orders ListView rows by the text of one column, ascending or descending. Because the comparison
 * is on strings, numbers sort as text, so "10" comes before "9".
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace ListViewSorting
{
	internal class ListItemComparer : IComparer
	{
		private int columnIndex;

		private SortOrder sortOrder;

		internal ListItemComparer(int column, SortOrder order)
		{
			this.columnIndex = column;
			this.sortOrder = order;
		}

        public int Compare(object x, object y)
		{
			string text = ((ListViewItem)x).SubItems[this.columnIndex].Text;
			string text2 = ((ListViewItem)y).SubItems[this.columnIndex].Text;
			switch (this.sortOrder)
			{
				case SortOrder.Ascending:
					return string.Compare(text, text2);
				case SortOrder.Descending:
					// Descending swaps the arguments; None treats all rows as equal.
					return string.Compare(text2, text);
				case SortOrder.None:
					return 0;
			}
			return 0;
		}
	}
}

/*
 * Orders two list-view items by the text of the sub-item under one SortedColumnHeader, choosing
 * how to read that text from the header's concrete type: plain string, comma-stripped int or long,
 * or parsed DateTime. The header's current SortOrder picks ascending or descending, and descending
 * swaps the operands or the signs. Any other header type, or an order that is neither ascending
 * nor descending, makes every pair compare equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class ListViewItemComparer : IComparer
	{
		/// <summary>
		/// Held by reference and read on every call, so a later ChangeOrder on the header reverses
		/// this comparer's order.
		/// </summary>
		private SortedColumnHeader column;

		public ListViewItemComparer(SortedColumnHeader column)
		{
			this.column = column;
		}

		public int Compare(object x, object y)
		{
			string text = ((ListViewItem)x).SubItems[column.Index].Text;
			string text2 = ((ListViewItem)y).SubItems[column.Index].Text;
			if (this.column is StringColumn)
			{
				switch (this.column.SortOrder)
				{
				case SortOrder.Ascending:
					return string.Compare(text, text2);
				case SortOrder.Descending:
					return string.Compare(text2, text);
				}
			}
			if (this.column is IntegerColumn)
			{
				// Commas are removed before parsing, so "1,234" reads as 1234; text that is still
				// not an integer makes int.Parse throw.
				int num = int.Parse(text.Replace(",", ""));
				int num2 = int.Parse(text2.Replace(",", ""));
				if (this.column.SortOrder == SortOrder.Ascending)
				{
					if (num > num2)
					{
						return 1;
					}
					if (num < num2)
					{
						return -1;
					}
				}
				if (this.column.SortOrder == SortOrder.Descending)
				{
					if (num > num2)
					{
						return -1;
					}
					if (num < num2)
					{
						return 1;
					}
				}
				return 0;
			}
			if (this.column is LongColumn)
			{
				long num3 = long.Parse(text.Replace(",", ""));
				long num4 = long.Parse(text2.Replace(",", ""));
				if (this.column.SortOrder == SortOrder.Ascending)
				{
					if (num3 > num4)
					{
						return 1;
					}
					if (num3 < num4)
					{
						return -1;
					}
				}
				if (this.column.SortOrder == SortOrder.Descending)
				{
					if (num3 > num4)
					{
						return -1;
					}
					if (num3 < num4)
					{
						return 1;
					}
				}
				return 0;
			}
			if (this.column is DateTimeColumn)
			{
				switch (this.column.SortOrder)
				{
				case SortOrder.Ascending:
					return DateTime.Compare(DateTime.Parse(text), DateTime.Parse(text2));
				case SortOrder.Descending:
					return DateTime.Compare(DateTime.Parse(text2), DateTime.Parse(text));
				}
			}
			return 0;
		}
	}
}

/*
 * Marks a column whose cells the comparer orders by string comparison.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class StringColumn : SortedColumnHeader
	{
		public StringColumn(string text, int width, HorizontalAlignment alignment) : base(text, width, alignment)
		{
		}
	}
}

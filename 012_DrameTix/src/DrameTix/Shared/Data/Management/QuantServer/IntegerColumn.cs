/*
 * Marks a column whose cells the comparer sorts as int, ignoring commas.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class IntegerColumn : SortedColumnHeader
	{
		public IntegerColumn(string text, int width, HorizontalAlignment alignment) : base(text, width, alignment)
		{
		}
	}
}

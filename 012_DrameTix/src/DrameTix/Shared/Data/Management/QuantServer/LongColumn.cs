/*
 * Marks a column the comparer sorts as long, with commas stripped.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class LongColumn : SortedColumnHeader
	{
		public LongColumn(string text, int width, HorizontalAlignment alignment) : base(text, width, alignment)
		{
		}
	}
}

/*
 * Marks a column whose cell text the comparer sorts as dates.
 */
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class DateTimeColumn : SortedColumnHeader
	{
		public DateTimeColumn(string text, int width, HorizontalAlignment alignment) : base(text, width, alignment)
		{
		}
	}
}

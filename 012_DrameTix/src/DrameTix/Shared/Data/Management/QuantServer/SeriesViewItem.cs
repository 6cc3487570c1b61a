using System.Windows.Forms;
using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	/// <summary>
	/// List row that carries a stored file series alongside its cells.
	/// </summary>
	public class SeriesViewItem : ListViewItem
	{
		private FileSeries series;

		public FileSeries Series
		{
			get
			{
				return this.series;
			}
		}
	}
}

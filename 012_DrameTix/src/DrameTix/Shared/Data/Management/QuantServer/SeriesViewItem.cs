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

		/// <summary>
		/// Name, count, first and last time (the least time for an empty series, so the date
		/// columns still sort), indexer and index status.
		/// </summary>
		public SeriesViewItem(FileSeries series, int imageIndex) : base(new string[6], imageIndex)
		{
			this.series = series;
			this.SubItems[0].Text = series.Name;
			this.SubItems[1].Text = series.Count.ToString("n0");
			this.SubItems[2].Text = (series.Count == 0 ? System.DateTime.MinValue : series.FirstDateTime).ToString();
			this.SubItems[3].Text = (series.Count == 0 ? System.DateTime.MinValue : series.LastDateTime).ToString();
			this.SubItems[4].Text = series.Indexer.ToString();
			this.SubItems[5].Text = series.IndexStatus.ToString();
		}

		public FileSeries Series
		{
			get
			{
				return this.series;
			}
		}
	}
}

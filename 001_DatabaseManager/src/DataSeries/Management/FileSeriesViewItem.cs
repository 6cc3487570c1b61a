/*
 * A list row that shows a file series in six columns: name, count, first and last date, indexer
 * and index status, with an icon chosen from the indexing state. The constructor fills the columns
 * once. Setting Series alone does not refresh the row, so UpdateValues must be called again after
 * the series changes.
 */
using System.Windows.Forms;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management
{
    class FileSeriesViewItem : ListViewItem
    {
        public FileSeriesViewItem(FileSeries series) : base(new string[6])
        {
            this.Series = series;
            UpdateValues();
        }

        public FileSeries Series { get; set; }

        public void UpdateValues()
        {
            this.SubItems[0].Text = Series.Name;
            // The n0 format adds group separators and no decimals, so 12345 shows as 12,345 under
            // an English culture.
            this.SubItems[1].Text = Series.Count.ToString("n0");

            // An empty series shows dashes, and its first and last dates are not read.
            if (Series.Count == 0)
            {
                this.SubItems[2].Text = "-";
                this.SubItems[3].Text = "-";
            }
            else
            {
                this.SubItems[2].Text = Series.FirstDateTime.ToString();
                this.SubItems[3].Text = Series.LastDateTime.ToString();
            }

            this.SubItems[4].Text = Series.Indexer.ToString();
            this.SubItems[5].Text = Series.IndexStatus.ToString();

            // Icon 0 means no indexer, 2 an invalid index and 1 anything else; the indexer check
            // comes first, so a series without an indexer never gets icon 2.
            if (Series.Indexer == DrameTix.File.Indexing.Indexer.None)
            {
                this.ImageIndex = 0;
            }
            else if (Series.IndexStatus == DrameTix.File.Indexing.IndexStatus.Invalid)
            {
                this.ImageIndex = 2;
            }
            else
            {
                this.ImageIndex = 1;
            }
        }
    }
}

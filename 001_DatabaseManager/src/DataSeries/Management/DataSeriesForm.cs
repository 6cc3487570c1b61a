/*
 * Opens the store's data file for as long as the window lives, lists one row per series, and
 * passes the chosen series and the open file to the check and repair tool. The file opened in the
 * constructor is closed in OnFormClosed, so the rows and the tool work against the same open file.
 * After the tool returns, every row reads its values again, since repair may have changed counts
 * and times.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseManager.DataSeries.Management.CheckAndRepair;
using DrameTix.File;

namespace DatabaseManager.DataSeries.Management
{
    /// <summary>
    /// Lists the series of the store with their counts, times and index; a column click sorts
    /// by that column. Check and repair runs on the selected series, or on all when none is
    /// selected. The store is open while the window is.
    /// </summary>
    class DataSeriesForm : Form
    {
        private DataFile file;
        /// <summary>
        /// One comparer serves the form's lifetime; each column click passes the column to it
        /// before sorting.
        /// </summary>
        private FileSeriesViewItemComparer comparer = new FileSeriesViewItemComparer();
        private ListView seriesList;
        private ImageList imageList;
        private Button checkButton;
        private Button closeButton;
        private IContainer components;

        public DataSeriesForm()
        {
            InitializeComponent();
            file = new DataFile(DrameTix.Framework.Installation.QUANTDAT.FullName);
            foreach (FileSeries series in file.Series)
                seriesList.Items.Add(new FileSeriesViewItem(series));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            file.Close();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void CheckAndRepair()
        {
            List<FileSeries> series = new List<FileSeries>();
            // With no selection the whole list is used; for example, two selected rows give a
            // two-element array, and none selected gives every row.
            foreach (FileSeriesViewItem item in seriesList.SelectedItems.Count > 0 ? (System.Collections.IEnumerable)seriesList.SelectedItems : seriesList.Items)
                series.Add(item.Series);
            new CheckAndRepairTool().Run(file, series.ToArray(), this);
            foreach (FileSeriesViewItem item in seriesList.Items)
                item.UpdateValues();
        }

        internal void SortByColumn(int column)
        {
            comparer.SortByColumn(column);
            seriesList.ListViewItemSorter = comparer;
            seriesList.Sort();
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataSeriesForm));
            seriesList = new ListView();
            imageList = new ImageList(components);
            checkButton = new Button();
            closeButton = new Button();
            // Set first, so the anchored controls keep their distances from this size.
            ClientSize = new Size(720, 374);

            // Icon 0: not indexed, 1: index usable, 2: index invalid (FileSeriesViewItem).
            imageList.Images.Add((Image)resources.GetObject("notIndexedImage"));
            imageList.Images.Add((Image)resources.GetObject("indexedImage"));
            imageList.Images.Add((Image)resources.GetObject("invalidIndexImage"));

            seriesList.Name = "seriesList";
            seriesList.Location = new Point(12, 12);
            seriesList.Size = new Size(696, 316);
            seriesList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            seriesList.View = View.Details;
            seriesList.FullRowSelect = true;
            seriesList.HideSelection = false;
            seriesList.SmallImageList = imageList;
            seriesList.Columns.Add("Name", 160);
            seriesList.Columns.Add("Count", 80, HorizontalAlignment.Right);
            seriesList.Columns.Add("First", 140);
            seriesList.Columns.Add("Last", 140);
            seriesList.Columns.Add("Indexer", 80);
            seriesList.Columns.Add("Index status", 80);
            seriesList.ColumnClick += delegate (object sender, ColumnClickEventArgs e) { SortByColumn(e.Column); };

            checkButton.Location = new Point(12, 338);
            checkButton.Size = new Size(130, 24);
            checkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkButton.Text = "Check and repair...";
            checkButton.Click += delegate { CheckAndRepair(); };

            closeButton.Location = new Point(633, 338);
            closeButton.Size = new Size(75, 24);
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.Text = "Close";
            closeButton.DialogResult = DialogResult.Cancel;

            Controls.Add(seriesList);
            Controls.Add(checkButton);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Data series";
        }
    }
}

/*
 * Lets the user choose an indexer for one series, or for every series of a data file, and rebuilds
 * the index on a worker thread. OK locks the controls and starts the reindexer. The reindexer's
 * events arrive on the worker thread, and each handler re-invokes itself on the UI thread.
 * OnCompleted re-enables the button that OnClosing checks, so the dialog can't close while the
 * worker runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DrameTix.File;
using DrameTix.File.Indexing;
using Ui;
using Workers;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	/// <summary>
	/// Sets the indexer of one series, or of every series of the file when none is given, and
	/// rebuilds the index on a worker thread.
	/// </summary>
	public class ReindexForm : Form
	{
		/// <summary>
		/// Holds the given series alone, or, when none is given, every series of the file at the
		/// time the form was built.
		/// </summary>
		private ArrayList seriesList;
		private SeriesReindexer reindexer;
		private Label labelIndexer;
		private ComboBox comboBoxIndexer;
		private Label labelStatus;
		private ProgressBar progressBar;
		private Button buttonOK;
		private Button buttonCancel;

		public ReindexForm(DataFile file, FileSeries series)
		{
			InitializeComponent();
			seriesList = new ArrayList();
			if (series != null)
				seriesList.Add(series);
			else
				foreach (FileSeries fileSeries in file.Series)
					seriesList.Add(fileSeries);
			// The preselected entry is the series' own indexer, or DateTime when all series are
			// reindexed.
			Indexer current = series != null ? series.Indexer : Indexer.DateTime;
			foreach (Indexer indexer in Enum.GetValues(typeof(Indexer)))
			{
				int index = comboBoxIndexer.Items.Add(new IndexerHolder(indexer));
				if (indexer == current)
					comboBoxIndexer.SelectedIndex = index;
			}
			labelStatus.Text = series != null ? series.Name : "All series (" + seriesList.Count + ")";
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancel is disabled while the worker runs, so the dialog stays until it ends.
			e.Cancel = !buttonCancel.Enabled;
			base.OnClosing(e);
		}

		private void InitializeComponent()
		{
			this.labelIndexer = new Label();
			this.comboBoxIndexer = new ComboBox();
			this.labelStatus = new Label();
			this.progressBar = new ProgressBar();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.labelIndexer.Location = new Point(8, 16);
			this.labelIndexer.Name = "labelIndexer";
			this.labelIndexer.Size = new Size(64, 20);
			this.labelIndexer.Text = "Indexer:";
			this.labelIndexer.TextAlign = ContentAlignment.MiddleLeft;
			this.comboBoxIndexer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxIndexer.Location = new Point(80, 16);
			this.comboBoxIndexer.Name = "comboBoxIndexer";
			this.comboBoxIndexer.Size = new Size(120, 21);
			this.comboBoxIndexer.TabIndex = 0;
			this.labelStatus.Location = new Point(8, 48);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new Size(288, 16);
			this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.progressBar.Location = new Point(8, 72);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(288, 20);
			this.buttonOK.Location = new Point(136, 104);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(72, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(224, 104);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(72, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(304, 138);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.comboBoxIndexer);
			this.Controls.Add(this.labelIndexer);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReindexForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Reindex";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// All three controls are disabled before the thread starts, so OnClosing refuses to close
		/// the form and OK can't start a second run.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			buttonOK.Enabled = false;
			buttonCancel.Enabled = false;
			comboBoxIndexer.Enabled = false;
			reindexer = new SeriesReindexer(seriesList, ((IndexerHolder)comboBoxIndexer.SelectedItem).Indexer);
			reindexer.SeriesProcessing += new SeriesEventHandler(OnSeriesProcessing);
			reindexer.SeriesProcessed += new SeriesEventHandler(OnSeriesProcessed);
			reindexer.Completed += new EventHandler(OnCompleted);
			// ReindexAll runs on this thread, so every event it raises comes from the worker
			// thread.
			Thread thread = new Thread(new ThreadStart(reindexer.ReindexAll));
			thread.Name = "Reindex";
			thread.Start();
		}

		private void OnSeriesProcessing(SeriesEventArgs e)
		{
			// Invoke runs the handler again on the UI thread and blocks the worker until the label
			// is set.
			if (InvokeRequired)
			{
				Invoke(new SeriesEventHandler(OnSeriesProcessing), new object[] { e });
				return;
			}
			labelStatus.Text = "Reindexing " + e.Series.Name;
		}

		private void OnSeriesProcessed(SeriesEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new SeriesEventHandler(OnSeriesProcessed), new object[] { e });
				return;
			}
			// The ProgressBar keeps its default range of 0 to 100, so GetProgress must return a
			// value within it.
			progressBar.Value = reindexer.GetProgress();
		}

		private void OnCompleted(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(OnCompleted), new object[] { sender, e });
				return;
			}
			labelStatus.Text = "Completed";
			// The button keeps its Cancel DialogResult, so the renamed Close button now dismisses
			// the form.
			buttonCancel.Text = "Close";
			buttonCancel.Enabled = true;
		}
	}
}

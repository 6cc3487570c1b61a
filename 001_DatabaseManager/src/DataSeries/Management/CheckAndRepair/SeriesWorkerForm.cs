using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    /// <summary>
    /// A modal dialog that runs its work over the given series on a background thread, shows
    /// which series it is at, and closes itself when the work ends. Cancel asks the work to stop;
    /// closing the window while it runs does the same.
    /// </summary>
    abstract class SeriesWorkerForm : Form
    {
        private Label statusLabel;
        private ProgressBar progressBar;
        private Button cancelButton;
        private BackgroundWorker worker;

        protected SeriesWorkerForm(string title)
        {
            InitializeComponent();
            Text = title;
            Series = new FileSeries[0];
        }

        protected FileSeries[] Series { get; set; }

        /// <summary>
        /// True once Cancel was asked for; long work polls it to stop early.
        /// </summary>
        protected bool CancellationPending
        {
            get { return worker.CancellationPending; }
        }

        /// <summary>
        /// The work on one series, run on the background thread.
        /// </summary>
        protected abstract void Work(FileSeries series);

        /// <summary>
        /// Called on the window's thread when the work ended, with the exception that ended it,
        /// if any, and whether it was cancelled.
        /// </summary>
        protected abstract void Finished(Exception error, bool cancelled);

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            worker.RunWorkerAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (worker.IsBusy)
            {
                Cancel();
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        private void Cancel()
        {
            worker.CancelAsync();
            cancelButton.Enabled = false;
            statusLabel.Text = "Cancelling...";
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < Series.Length; i++)
            {
                if (worker.CancellationPending)
                    break;
                worker.ReportProgress(i * 100 / Series.Length, string.Format("{0} ({1} of {2})", Series[i].Name, i + 1, Series.Length));
                Work(Series[i]);
            }
            e.Cancel = worker.CancellationPending;
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!worker.CancellationPending)
                statusLabel.Text = (string)e.UserState;
            progressBar.Value = e.ProgressPercentage;
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Finished(e.Error, e.Cancelled);
            Close();
        }

        private void InitializeComponent()
        {
            statusLabel = new Label();
            progressBar = new ProgressBar();
            cancelButton = new Button();
            worker = new BackgroundWorker();

            statusLabel.Location = new Point(12, 12);
            statusLabel.Size = new Size(360, 20);
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;

            progressBar.Location = new Point(12, 38);
            progressBar.Size = new Size(360, 20);

            cancelButton.Location = new Point(297, 70);
            cancelButton.Size = new Size(75, 24);
            cancelButton.Text = "Cancel";
            cancelButton.Click += delegate { Cancel(); };

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += DoWork;
            worker.ProgressChanged += ProgressChanged;
            worker.RunWorkerCompleted += RunWorkerCompleted;

            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;
            ClientSize = new Size(384, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}

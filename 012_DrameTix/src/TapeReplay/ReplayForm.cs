/*
 * Replays a tape file into the given instruments on a background worker while showing progress.
 * Configure must be called before the form is shown, because OnShown starts the worker and DoWork
 * reads the fields that Configure sets. The tape calls back through IMessageReceiver on the worker
 * thread: trades and quotes are added to the matching instrument, and status updates are
 * marshalled to the UI thread. Closing the form while the worker runs asks whether to stop it, and
 * the form closes itself once the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.NxCoreLib;

namespace TapeReplay
{
	internal class ReplayForm : Form, IMessageReceiver
	{
		private TapeFile tapeFile;
		private Dictionary<string, Instrument> symbolProvider;
		private bool importTrades;
		private bool importQuotes;
		private TimeSpan? beginTime;
		private TimeSpan? endTime;
		private long trades;
		private long quotes;
		private IContainer components;
		private Label label1;
		private Label label4;
		private Label label5;
		private ProgressBar progressBar1;
		private Button cancelButton;
		private BackgroundWorker backgroundWorker1;
		private Label label2;
		private Label label3;
		private Label label6;

		public ReplayForm()
		{
			InitializeComponent();
			// One step per minute of a day, so Maximum is 1440.
			this.progressBar1.Maximum = (int)TimeSpan.FromDays(1.0).TotalMinutes;
		}

		public void OnStatus(DateTime datetime)
		{
			Action method = delegate
			{
				// For a status time of 13:30 the value is 810, and the label shows 810*100/1440 =
				// 56% under integer division.
				this.progressBar1.Value = (int)datetime.TimeOfDay.TotalMinutes;
				this.label6.Text = (this.progressBar1.Value * 100 / this.progressBar1.Maximum).ToString() + "%";
				this.label5.Text = datetime.ToString();
				this.label3.Text = this.trades.ToString();
			};
			this.InvokeIfRequired(method);
		}

		public void OnTrade(string symbol, DateTime datetime, double price, uint size)
		{
			// The indexer throws KeyNotFoundException for a symbol that Configure did not
			// register, which surfaces as e.Error in RunWorkerCompleted.
			Instrument instrument = this.symbolProvider[symbol];
			instrument.Add(new Trade(datetime, price, (int)size));
			this.trades += 1L;
		}

		public void OnQuote(string symbol, DateTime datetime, double bidPrice, int bidSize, double askPrice, int askSize)
		{
			Instrument instrument = this.symbolProvider[symbol];
			instrument.Add(new Quote(datetime, bidPrice, bidSize, askPrice, askSize));
			this.quotes += 1L;
		}

		private void InvokeIfRequired(Action action)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(action);
				return;
			}
			action();
		}

		public void Configure(string fileName, Instrument[] instruments, bool trades, bool quotes, TimeSpan? beginTime, TimeSpan? endTime)
		{
			this.tapeFile = new TapeFile(fileName);
			this.symbolProvider = new Dictionary<string, Instrument>();
			foreach (Instrument instrument in instruments)
			{
				// Keys carry this prefix, and the same keys become PlaybackOptions.Symbols, so
				// callbacks must report symbols in the prefixed form. Two instruments with the
				// same symbol make Add throw.
				this.symbolProvider.Add("1890_" + ((FIXInstrument)instrument).Symbol, instrument);
			}
			this.importTrades = trades;
			this.importQuotes = quotes;
			this.beginTime = beginTime;
			this.endTime = endTime;
			this.trades = 0L;
			this.quotes = 0L;
		}

		private void DoWork(object sender, DoWorkEventArgs e)
		{
			PlaybackOptions options = new PlaybackOptions
			{
				Symbols = new List<string>(this.symbolProvider.Keys).ToArray(),
				Trades = this.importTrades,
				Quotes = this.importQuotes,
				BeginTime = this.beginTime,
				EndTime = this.endTime
			};
			this.tapeFile.Play(this, options);
			// Runs only after Play returns, whether the tape ended or was stopped.
			DataManager.Server.Flush();
		}

		private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				MessageBox.Show(this, "Import completed", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// By the time this handler runs the worker is no longer busy, so OnFormClosing lets
			// this close go through.
			base.Close();
		}

		protected override void OnShown(EventArgs e)
		{
			this.backgroundWorker1.RunWorkerAsync();
			base.OnShown(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (this.backgroundWorker1.IsBusy)
			{
				if (MessageBox.Show(this, "Stop import process ?", "Statistics", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.tapeFile.Stop();
				}
				// The close is always cancelled while the worker runs; after Stop, the worker
				// finishes and RunWorkerCompleted closes the form.
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.progressBar1 = new ProgressBar();
			this.cancelButton = new Button();
			this.backgroundWorker1 = new BackgroundWorker();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label6 = new Label();
			base.SuspendLayout();
			this.label1.Location = new Point(20, 24);
			this.label1.Name = "label1";
			this.label1.Size = new Size(55, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Time";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.label4.Location = new Point(20, 80);
			this.label4.Name = "label4";
			this.label4.Size = new Size(55, 20);
			this.label4.TabIndex = 1;
			this.label4.Text = "Progress";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			this.label5.Location = new Point(80, 24);
			this.label5.Name = "label5";
			this.label5.Size = new Size(217, 20);
			this.label5.TabIndex = 2;
			this.label5.Text = "-";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			this.progressBar1.Location = new Point(83, 80);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(316, 20);
			this.progressBar1.TabIndex = 3;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(210, 119);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(81, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.backgroundWorker1.DoWork += this.DoWork;
			this.backgroundWorker1.RunWorkerCompleted += this.RunWorkerCompleted;
			this.label2.Location = new Point(20, 44);
			this.label2.Name = "label2";
			this.label2.Size = new Size(55, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "Trades";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			this.label3.Location = new Point(80, 44);
			this.label3.Name = "label3";
			this.label3.Size = new Size(217, 20);
			this.label3.TabIndex = 6;
			this.label3.Text = "-";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			this.label6.Location = new Point(405, 80);
			this.label6.Name = "label6";
			this.label6.Size = new Size(62, 20);
			this.label6.TabIndex = 7;
			this.label6.Text = "57%";
			this.label6.TextAlign = ContentAlignment.MiddleLeft;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new Size(472, 159);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.progressBar1);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ProgressForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import tapes";
			base.ResumeLayout(false);
		}
	}
}

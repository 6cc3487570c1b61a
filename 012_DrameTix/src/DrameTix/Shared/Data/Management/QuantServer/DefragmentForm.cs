/*
 * Lets the user pick an optional zip level and index block size, then runs the file's
 * defragmentation on a worker thread while showing progress. OK locks the options, disables
 * Cancel, puts Yes in OK's place, subscribes to the file's three events and starts the thread.
 * Handlers may be raised off the UI thread, so UI updates are marshalled through Invoke. Yes only
 * sets a flag that the file reads back through the cancel-request event. The worker's finally
 * block unsubscribes the handlers, reports the outcome and re-enables Cancel so the dialog can be
 * closed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class DefragmentForm : Form
	{
		private DataFile _file;
		/// <summary>
		/// Count of series reported finished; it drives both the "n of total" text and the progress
		/// percentage.
		/// </summary>
		private int idx;
		/// <summary>
		/// Series count taken once at construction and used as the progress denominator.
		/// </summary>
		private int total;
		/// <summary>
		/// Set on the UI thread by Yes, and read by the cancel-request handler and the worker's
		/// finally block.
		/// </summary>
		private bool cancel;
		private Button buttonCancel;
		private Label labelStatus;
		private ProgressBar progressBar;
		private Container components;
		private Button buttonOK;
		private GroupBox groupBoxZipLevel;
		private Panel panelZipLevel;
		private NumericUpDown numericUpDownZipLevel;
		private CheckBox checkBoxZipButton;
		private Panel grouBoxIndexBlockSize;
		private NumericUpDown numericUpDownIndexBlockSize;
		private CheckBox checkBoxIndexBlockSize;
		private Button buttonYes;

		public DefragmentForm(DataFile file)
		{
			InitializeComponent();
			_file = file;
			total = file.Series.Count;
			// NumericUpDown throws if Value falls outside its range, so the file defaults must fit
			// 0 to 9 and 2 to 1,000,000.
			numericUpDownZipLevel.Value = file.DefaultZipLevel;
			numericUpDownIndexBlockSize.Value = file.DefaultBlockSize;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer

		private void InitializeComponent()
		{
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBoxZipLevel = new System.Windows.Forms.GroupBox();
            this.grouBoxIndexBlockSize = new System.Windows.Forms.Panel();
            this.checkBoxIndexBlockSize = new System.Windows.Forms.CheckBox();
            this.numericUpDownIndexBlockSize = new System.Windows.Forms.NumericUpDown();
            this.panelZipLevel = new System.Windows.Forms.Panel();
            this.checkBoxZipButton = new System.Windows.Forms.CheckBox();
            this.numericUpDownZipLevel = new System.Windows.Forms.NumericUpDown();
            this.buttonYes = new System.Windows.Forms.Button();
            this.groupBoxZipLevel.SuspendLayout();
            this.grouBoxIndexBlockSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIndexBlockSize)).BeginInit();
            this.panelZipLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZipLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(160, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(238, 184);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(16, 120);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(288, 16);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 144);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(304, 20);
            this.progressBar.TabIndex = 4;
            // 
            // groupBoxZipLevel
            // 
            this.groupBoxZipLevel.Controls.Add(this.grouBoxIndexBlockSize);
            this.groupBoxZipLevel.Controls.Add(this.panelZipLevel);
            this.groupBoxZipLevel.Location = new System.Drawing.Point(8, 8);
            this.groupBoxZipLevel.Name = "groupBoxZipLevel";
            this.groupBoxZipLevel.Size = new System.Drawing.Size(304, 96);
            this.groupBoxZipLevel.TabIndex = 9;
            this.groupBoxZipLevel.TabStop = false;
            this.groupBoxZipLevel.Text = "ZIP Level";
            // 
            // grouBoxIndexBlockSize
            // 
            this.grouBoxIndexBlockSize.Controls.Add(this.checkBoxIndexBlockSize);
            this.grouBoxIndexBlockSize.Controls.Add(this.numericUpDownIndexBlockSize);
            this.grouBoxIndexBlockSize.Location = new System.Drawing.Point(32, 56);
            this.grouBoxIndexBlockSize.Name = "grouBoxIndexBlockSize";
            this.grouBoxIndexBlockSize.Size = new System.Drawing.Size(240, 24);
            this.grouBoxIndexBlockSize.TabIndex = 1;
            // 
            // checkBoxIndexBlockSize
            // 
            this.checkBoxIndexBlockSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxIndexBlockSize.Location = new System.Drawing.Point(0, 0);
            this.checkBoxIndexBlockSize.Name = "checkBoxIndexBlockSize";
            this.checkBoxIndexBlockSize.Size = new System.Drawing.Size(168, 24);
            this.checkBoxIndexBlockSize.TabIndex = 10;
            this.checkBoxIndexBlockSize.Text = "Set custom zip level";
            this.checkBoxIndexBlockSize.CheckedChanged += new System.EventHandler(this.checkBoxIndexBlockSize_CheckedChanged);
            // 
            // numericUpDownIndexBlockSize
            // 
            this.numericUpDownIndexBlockSize.Dock = System.Windows.Forms.DockStyle.Right;
            this.numericUpDownIndexBlockSize.Enabled = false;
            this.numericUpDownIndexBlockSize.Location = new System.Drawing.Point(168, 0);
            this.numericUpDownIndexBlockSize.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownIndexBlockSize.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownIndexBlockSize.Name = "numericUpDownIndexBlockSize";
            this.numericUpDownIndexBlockSize.Size = new System.Drawing.Size(72, 20);
            this.numericUpDownIndexBlockSize.TabIndex = 9;
            this.numericUpDownIndexBlockSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownIndexBlockSize.ThousandsSeparator = true;
            this.numericUpDownIndexBlockSize.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // panelZipLevel
            // 
            this.panelZipLevel.Controls.Add(this.checkBoxZipButton);
            this.panelZipLevel.Controls.Add(this.numericUpDownZipLevel);
            this.panelZipLevel.Location = new System.Drawing.Point(32, 24);
            this.panelZipLevel.Name = "panelZipLevel";
            this.panelZipLevel.Size = new System.Drawing.Size(240, 24);
            this.panelZipLevel.TabIndex = 0;
            // 
            // checkBoxZipButton
            // 
            this.checkBoxZipButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxZipButton.Location = new System.Drawing.Point(0, 0);
            this.checkBoxZipButton.Name = "checkBoxZipButton";
            this.checkBoxZipButton.Size = new System.Drawing.Size(168, 24);
            this.checkBoxZipButton.TabIndex = 9;
            this.checkBoxZipButton.Text = "Set custom zip level";
            this.checkBoxZipButton.CheckedChanged += new System.EventHandler(this.checkBoxZipButton_CheckedChanged);
            // 
            // numericUpDownZipLevel
            // 
            this.numericUpDownZipLevel.Dock = System.Windows.Forms.DockStyle.Right;
            this.numericUpDownZipLevel.Enabled = false;
            this.numericUpDownZipLevel.Location = new System.Drawing.Point(168, 0);
            this.numericUpDownZipLevel.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericUpDownZipLevel.Name = "numericUpDownZipLevel";
            this.numericUpDownZipLevel.Size = new System.Drawing.Size(72, 20);
            this.numericUpDownZipLevel.TabIndex = 8;
            this.numericUpDownZipLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownZipLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonYes
            // 
            this.buttonYes.Location = new System.Drawing.Point(56, 184);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(72, 24);
            this.buttonYes.TabIndex = 10;
            this.buttonYes.Text = "Yes";
            this.buttonYes.Visible = false;
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            // 
            // DefragmentForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 223);
            this.ControlBox = false;
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.groupBoxZipLevel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DefragmentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "File Defragmentation";
            this.groupBoxZipLevel.ResumeLayout(false);
            this.grouBoxIndexBlockSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownIndexBlockSize)).EndInit();
            this.panelZipLevel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZipLevel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void checkBoxZipButton_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownZipLevel.Enabled = checkBoxZipButton.Checked;
		}

		private void checkBoxIndexBlockSize_CheckedChanged(object sender, EventArgs e)
		{
			numericUpDownIndexBlockSize.Enabled = checkBoxIndexBlockSize.Checked;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			buttonOK.Visible = false;
			buttonCancel.Enabled = false;
			// While Cancel is disabled, Yes in OK's spot is the only way to ask for cancellation.
			buttonYes.Location = buttonOK.Location;
			buttonYes.Visible = true;
			groupBoxZipLevel.Enabled = false;

			// Subscribing before the thread starts makes sure the earliest events are caught.
			_file.SeriesDefragmentStarted += new SeriesEventHandler(OnSeriesDefragmentStarted);
			_file.SeriesDefragmentFinished += new SeriesEventHandler(OnSeriesDefragmentFinished);
			_file.DefragmentCancelRequest += new DefragmentCancelEventHandler(OnDefragmentCancelRequest);

			Thread thread = new Thread(new ThreadStart(Defragment));
			thread.Name = "OK";
			thread.Start();
		}

		private void buttonYes_Click(object sender, EventArgs e)
		{
			SetLableText(labelStatus, "Please wait, cancelling...");
			buttonYes.Visible = false;
			// This does not stop work at once; the file sees the flag the next time it raises its
			// cancel request.
			cancel = true;
		}

		private void Defragment()
		{
			try
			{
				// An unchecked option is passed as -1 instead of the spinner's value.
				int zipLevel = checkBoxZipButton.Checked ? (int)numericUpDownZipLevel.Value : -1;
				int indexBlockSize = checkBoxIndexBlockSize.Checked ? (int)numericUpDownIndexBlockSize.Value : -1;
				_file.Defragment(zipLevel, indexBlockSize);
			}
			catch (Exception ex)
			{
				ShowMessageBox(ex.ToString());
			}
			finally
			{
				// Removing a new delegate instance works because delegates compare equal by target
				// and method.
				_file.SeriesDefragmentStarted -= new SeriesEventHandler(OnSeriesDefragmentStarted);
				_file.SeriesDefragmentFinished -= new SeriesEventHandler(OnSeriesDefragmentFinished);
				_file.DefragmentCancelRequest -= new DefragmentCancelEventHandler(OnDefragmentCancelRequest);

				if (cancel)
					SetLableText(labelStatus, "Cancelled");
				else
					SetLableText(labelStatus, "Completed");

				HideButtonOK();
				HideButtonYes();
				EnableButtonCancel();
			}
		}

		private void OnSeriesDefragmentStarted(SeriesEventArgs e)
		{
			// The clone is writable, whereas CurrentInfo may be read-only and throw when
			// NumberDecimalDigits is set.
			NumberFormatInfo nfi = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
			nfi.NumberDecimalDigits = 0;
			// idx + 1 gives a 1-based position, because idx only rises when a series finishes.
			SetLableText(labelStatus, String.Format(nfi, "Defragmenting {0} ({1} of {2})", e.Series.Name, idx + 1, total));
		}
		
		private void OnSeriesDefragmentFinished(SeriesEventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new SeriesEventHandler(OnSeriesDefragmentFinished), new object[] {e});
				return;
			}

			idx++;
			// Multiplying before dividing keeps integer precision: with total 4, after the third
			// series 3 * 100 / 4 = 75.
			progressBar.Value = idx * 100 / total;
		}

		private void OnDefragmentCancelRequest(DefragmentCancelEventArgs e)
		{
			e.Cancel = cancel;
		}


		private delegate void SetLabelTextHandler(Label label, string text); 
		private void SetLableText(Label label, string text)
		{
			if (InvokeRequired)
			{
				// Invoke blocks the calling thread until the UI thread has run the same method
				// with the same arguments.
				Invoke(new SetLabelTextHandler(this.SetLableText), new object[] {label, text});
				return;
			}
			label.Text = text;
		}

		private void EnableButtonCancel()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(this.EnableButtonCancel));
				return;
			}
			buttonCancel.Enabled = true;
		}

		private void HideButtonOK()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(this.HideButtonOK));
				return;
			}
			buttonOK.Visible = false;
		}

		private void HideButtonYes()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(this.HideButtonYes));
				return;
			}
			buttonYes.Visible = false;
		}

		private delegate void ShowErrorHandler(string value); 
		private void ShowMessageBox(string message)
		{
			if (InvokeRequired)
			{
				Invoke(new ShowErrorHandler(this.ShowMessageBox), new object[] {message} );	
				return;
			}

			MessageBox.Show(this, message, "Defragmentation", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
	}
}

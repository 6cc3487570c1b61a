/*
 * A dialog that exports one data series to a CSV file. The caller gives it the series through
 * SetDataSeries before showing it. Browse fills the read-only path box, and OK copies the path and
 * kind into fields, then starts a worker thread running save. That thread writes a header and then
 * one row per item. It reports progress and the final outcome through updateProgressBar and
 * message, which both re-run themselves on the UI thread. Abort only clears the run flag, and
 * Cancel stays disabled until message re-enables it just before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DrameTix;
using DrameTix.Data;
using Callbacks;
using CsvFormat;

namespace DrameTix.Shared.Data.Export.CSV
{
	public class ExportSingleSeriesForm : Form
	{
		private IDataSeries dataSeries;
		private string path;
		/// <summary>
		/// Copied from the combo box when OK is clicked, so the worker thread reads this field
		/// instead of the control.
		/// </summary>
		private DataSeriesKind type;
		/// <summary>
		/// Set true by OK and false by Abort. The worker checks it before each item, and again at
		/// the end to choose between the success and aborted messages.
		/// </summary>
		private bool run;

		private Container components;
		private GroupBox groupBox1;
		private Label label1;
		private Button btnBrowse;
		private TextBox tbPath;
		private ComboBox comboBox;
		private Label label2;
		private GroupBox groupBox2;
		private ProgressBar progressBar;
		private Button btnOk;
		private Button btnCancel;
		private Button btnAbort;
		
		/// <summary>
		/// Only the four exportable kinds are listed, in this order; None is never offered.
		/// </summary>
		public ExportSingleSeriesForm ()
		{
			InitializeComponent ();
			this.comboBox.Items.Add (DataSeriesKind.Trade);
			this.comboBox.Items.Add (DataSeriesKind.Quote);
			this.comboBox.Items.Add (DataSeriesKind.Bar);
			this.comboBox.Items.Add (DataSeriesKind.Daily);
		}

		/// <summary>
		/// Call this before the user can press Browse, because Browse reads the series name for its
		/// default file name. The kind guessed from the name is preselected, and the user can
		/// change it.
		/// </summary>
		public void SetDataSeries (IDataSeries series)
		{
			this.dataSeries = series;
			this.comboBox.SelectedItem = CsvValueFormatter.ToDataSeriesKind (series);
			this.Text = string.Format ("Export {0}", series.Name);
		}

		/// <summary>
		/// Closing is refused while Cancel is disabled, that is from OK until message re-enables
		/// it, so the window stays open during an export.
		/// </summary>
		protected override void OnFormClosing (FormClosingEventArgs e)
		{
			e.Cancel = !this.btnCancel.Enabled;
			base.OnFormClosing (e);
		}
		
		/// <summary>
		/// The path box is read-only, so this dialog is the only way to set the path. If the box is
		/// empty, it suggests the series name plus ".csv".
		/// </summary>
		private void btnBrowse_Click (object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog ();
			dialog.Title = "Export";
			dialog.Filter = "CSV Files (.csv)|*.csv|All Files (*.*)|*.*";
			dialog.DefaultExt = "csv";
			// Asks the user before a file that does not exist yet is created.
			dialog.CreatePrompt = true;
			if (this.tbPath.Text == "")
			{
				dialog.FileName = this.dataSeries.Name + ".csv";
			}
			else
			{
				dialog.FileName = this.tbPath.Text;
			}
			if (dialog.ShowDialog (this) == DialogResult.OK)
			{
				this.tbPath.Text = dialog.FileName.Trim ();
			}
			dialog.Dispose ();
		}

		/// <summary>
		/// Locks the inputs and Cancel, then shows Abort where OK was. Path and kind are copied
		/// into fields before the thread starts.
		/// </summary>
		private void btnOK_Click (object sender, EventArgs e)
		{
			this.groupBox1.Enabled = false;
			this.btnOk.Visible = false;
			this.btnCancel.Enabled = false;
			this.btnAbort.Location = this.btnOk.Location;
			this.btnAbort.Visible = true;
			this.path = this.tbPath.Text;
			this.type = (DataSeriesKind) this.comboBox.SelectedItem;
			this.run = true;
			// The export runs off the UI thread, so the form keeps handling Abort clicks and
			// progress updates.
			new System.Threading.Thread (new System.Threading.ThreadStart (save)) { Name = "Save" }.Start ();
		}

		private void btnAbort_Click (object sender, EventArgs e)
		{
			this.run = false;
		}

		private void tbPath_TextChanged (object sender, EventArgs e)
		{
			this.OnTextChanged ();
		}

		private void comboBox_SelectedIndexChanged (object sender, EventArgs e)
		{
			this.OnTextChanged ();
		}

		/// <summary>
		/// OK is enabled only when a path has been chosen and a kind is selected.
		/// </summary>
		private void OnTextChanged ()
		{
			this.btnOk.Enabled = (this.tbPath.Text != "") && (this.comboBox.SelectedIndex != -1);
		}

		/// <summary>
		/// args[0] is the message text and args[1] is a MessageBoxIcon. When called from the
		/// worker, it re-invokes itself on the UI thread. The args are wrapped in an outer array so
		/// they arrive as this method's single params array.
		/// </summary>
		private void message (params object[] args)
		{
			if (this.InvokeRequired)
			{ this.Invoke (new ArgsCallback (message), new object[]{ args }); return; }
			MessageBox.Show (this, (string)args[0], "", MessageBoxButtons.OK, (MessageBoxIcon)args[1]);
			// Cancel must be enabled before Close, or OnFormClosing would cancel the close.
			this.btnCancel.Enabled = true;
			this.Close ();
		}

		/// <summary>
		/// Takes the percentage in args[0]. It is marshalled to the UI thread the same way as
		/// message, since controls may only be touched there.
		/// </summary>
		private void updateProgressBar (params object[] args)
		{
			if (this.InvokeRequired)
			{ this.Invoke (new ArgsCallback (updateProgressBar), new object[]{ args }); return; }
			this.progressBar.Value = (int)args[0];
		}

		/// <summary>
		/// Each item is cast to the class that matches the chosen kind. An item of another class
		/// throws, and the catch below reports that as an error.
		/// </summary>
		private void save ()
		{
			bool error = false;
			try
			{
				StreamWriter writer = new StreamWriter (this.path);
				switch (this.type)
				{
					case DataSeriesKind.Trade:
						writer.WriteLine ("Timestamp,Price,Size");
						break;
					case DataSeriesKind.Quote:
						writer.WriteLine ("Timestamp,Bid,BidSize,Ask,AskSize");
						break;
					case DataSeriesKind.Bar:
						writer.WriteLine ("Timestamp,Open,High,Low,Close,Volume,OpenInt,Size");
						break;
					case DataSeriesKind.Daily:
						writer.WriteLine ("Timestamp,Open,High,Low,Close,Volume,OpenInt");
						break;
				}

				// Last percentage sent to the bar, used so the UI is only called when the
				// whole-number value rises.
				int percent = 0;
				for (int i = 0; i < this.dataSeries.Count; i++)
				{
					if (!this.run) break;
					switch (this.type)
					{
						case DataSeriesKind.Trade:
							Trade trade = (Trade) this.dataSeries[i];
							// Timestamps use "yyyy/MM/dd HH:mm:ss.fff" and the price uses two
							// decimals; the size is written as is.
							writer.WriteLine (CsvValueFormatter.BuildFormatString (3), CsvValueFormatter.FormatDateTime (trade.DateTime, true, true), CsvValueFormatter.FormatDouble (trade.Price), trade.Size);
							break;
						case DataSeriesKind.Quote:
							Quote quote = (Quote) this.dataSeries[i];
							writer.WriteLine (CsvValueFormatter.BuildFormatString (5), CsvValueFormatter.FormatDateTime (quote.DateTime, true, true), CsvValueFormatter.FormatDouble (quote.Bid), quote.BidSize, CsvValueFormatter.FormatDouble (quote.Ask), quote.AskSize);
							break;
						case DataSeriesKind.Bar:
							Bar bar = (Bar) this.dataSeries[i];
							// A bar of any other type throws, which ends the export with the error
							// message.
							if (bar.BarType != BarType.Time) throw new Exception ("Only time bars are currently supported. Support for other bar-types is coming soon.");
							// Bars are stamped to the second without milliseconds, and Daily rows
							// below carry only the date.
							writer.WriteLine (CsvValueFormatter.BuildFormatString (8), CsvValueFormatter.FormatDateTime (bar.DateTime, true, false), CsvValueFormatter.FormatDouble (bar.Open), CsvValueFormatter.FormatDouble (bar.High), CsvValueFormatter.FormatDouble (bar.Low), CsvValueFormatter.FormatDouble (bar.Close), bar.Volume, bar.OpenInt, bar.Size);
							break;
						case DataSeriesKind.Daily:
							Daily daily = (Daily) this.dataSeries[i];
							writer.WriteLine (CsvValueFormatter.BuildFormatString (7), CsvValueFormatter.FormatDateTime (daily.DateTime, false, false), CsvValueFormatter.FormatDouble (daily.Open), CsvValueFormatter.FormatDouble (daily.High), CsvValueFormatter.FormatDouble (daily.Low), CsvValueFormatter.FormatDouble (daily.Close), daily.Volume, daily.OpenInt);
							break;
					}
					// With Count 200 and i 3, this gives 1.5, truncated to 1. Because i stays
					// below Count, the bar's last value is 99 rather than 100.
					int newProgress = (int) ((double) i / (double) this.dataSeries.Count * 100);
					if (newProgress > percent)
					{ 
						percent = newProgress;
						this.updateProgressBar (newProgress);
					}
				}
				writer.Close ();
			}
			catch (Exception x)
			{
				error = true;
				string text = "An error occurred:" + Environment.NewLine + x.Message;
				this.message (text, MessageBoxIcon.Hand);
			}
			finally
			{
				// After an error the message has already been shown, so only the success or abort
				// message is chosen here, based on whether run is still set.
				if (!error)
				{
					if (this.run)
						this.message ("The file saving has been successfully completed.", MessageBoxIcon.Information);
					else
						this.message ("The file saving has been aborted.", MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Disposes the components container when one exists, then lets the base form release its
		/// controls.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if(disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			this.groupBox1 = new GroupBox ();
			this.btnBrowse = new Button ();
			this.tbPath = new TextBox ();
			this.label1 = new Label ();
			this.label2 = new Label ();
			this.comboBox = new ComboBox ();
			this.groupBox2 = new GroupBox ();
			this.progressBar = new ProgressBar ();
			this.btnOk = new Button ();
			this.btnCancel = new Button ();
			this.btnAbort = new Button ();
			this.groupBox1.SuspendLayout ();
			this.groupBox2.SuspendLayout ();
			this.SuspendLayout ();

			this.groupBox1.Controls.Add (this.comboBox);
			this.groupBox1.Controls.Add (this.label2);
			this.groupBox1.Controls.Add (this.btnBrowse);
			this.groupBox1.Controls.Add (this.tbPath);
			this.groupBox1.Controls.Add (this.label1);
			this.groupBox1.Location = new Point (8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size (424, 132);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Save CSV File";
			
			this.btnBrowse.Location = new Point (358, 43);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size (61, 20);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new EventHandler (btnBrowse_Click);
			
			this.tbPath.Location = new Point (16, 43);
			this.tbPath.Name = "tbPath";
			this.tbPath.ReadOnly = true;
			this.tbPath.Size = new Size (337, 20);
			this.tbPath.TabIndex = 1;
			this.tbPath.TextChanged += new EventHandler (tbPath_TextChanged);
			
			this.label1.Location = new Point (16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new Size (62, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Save As";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;

			this.label2.Location = new Point (16, 72);
			this.label2.Name = "label2";
			this.label2.Size = new Size (62, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Save data as";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;

			this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox.FormattingEnabled = true;
			this.comboBox.Location = new Point (16, 97);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new Size(113, 21);
			this.comboBox.TabIndex = 4;
			this.comboBox.SelectedIndexChanged += new EventHandler (comboBox_SelectedIndexChanged);

			this.groupBox2.Controls.Add (this.progressBar);
			this.groupBox2.Location = new Point (8, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size (424, 52);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;

			this.progressBar.Location = new Point (8, 19);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size (408, 22);
			this.progressBar.TabIndex = 0;

			this.btnOk.Location = new Point (260, 210);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size (74, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Enabled = false;
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler (btnOK_Click);

			// As the form's CancelButton, this closes the dialog with a Cancel result, including
			// on Esc, but only while it is enabled.
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point (340, 210);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size (74, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			// Starts hidden at its own spot; btnOK_Click moves it to OK's location and shows it.
			this.btnAbort.Location = new Point (137, 210);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new Size (74, 24);
			this.btnAbort.TabIndex = 4;
			this.btnAbort.Text = "Abort";
			this.btnAbort.UseVisualStyleBackColor = true;
			this.btnAbort.Visible = false;
			this.btnAbort.Click += new EventHandler (btnAbort_Click);

			this.AutoScaleDimensions = new SizeF (6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size (440, 244);
			this.Controls.Add (this.btnAbort);
			this.Controls.Add (this.btnCancel);
			this.Controls.Add (this.btnOk);
			this.Controls.Add (this.groupBox2);
			this.Controls.Add (this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OfflineTickDataFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "OfflineTickDataFilter";
			this.groupBox1.ResumeLayout (false);
			this.groupBox1.PerformLayout ();
			this.groupBox2.ResumeLayout (false);
			this.ResumeLayout (false);
		}
	}
}

/*
 * Writes each series of a DataSeriesList to CSV text files, one file per series in a subfolder
 * named after its kind, with a header row and then one line per item. SetDataSeriesList must be
 * called before the form loads. The Export button starts a background thread that reads the
 * checkboxes and the directory box. That thread reports back through helper methods that marshal
 * onto the UI thread. The shared stop field is set true at start and cleared by Stop, and both
 * export loops check it before each step.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DrameTix;
using DrameTix.File;
using DrameTix.Data;
using DrameTix.Instruments;

using Callbacks;
using CsvFormat;

namespace DrameTix.Shared.Data.Export.CSV
{
	public class ExportSeriesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// OnLoad reads Count from this list, so it must be assigned before the form is shown.
		/// </summary>
		private DataSeriesList series;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelDir;
		private System.Windows.Forms.TextBox textBoxDir;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button buttonExport;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonStop;
		private System.Windows.Forms.Label labelSeriesName;
		private System.Windows.Forms.Label labelProgressText;
		private System.Windows.Forms.ProgressBar progressBarExport;
		private System.Windows.Forms.Label labelProgress;
		private System.Windows.Forms.Label labelItemText;
		private System.Windows.Forms.ProgressBar progressBarSeries;
		private System.Windows.Forms.CheckBox checkBoxTrade;
		private System.Windows.Forms.CheckBox checkBoxQuote;
		private System.Windows.Forms.CheckBox checkBoxBar;
		private System.Windows.Forms.CheckBox checkBoxDaily;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True means keep exporting: buttonExport_Click sets it true, buttonStop_Click clears it,
		/// and ExportSeries breaks out of both loops once it is false.
		/// </summary>
		private bool stop = false;

		public ExportSeriesForm()
		{
			InitializeComponent();
		}

		public void SetDataSeriesList( DataSeriesList series)
		{
			this.series = series;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// The series bar counts whole series, so reporting i + 1 after series i fills it
			// exactly at Count.
			progressBarSeries.Maximum = series.Count;
			UpdateSeriesProgress( 0);
			base.OnLoad(e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Close is disabled only while the worker runs, so any close attempt is refused until
			// the worker's finally block re-enables it. This includes the title bar and Escape,
			// since buttonCancel is the CancelButton.
			if( !buttonCancel.Enabled)
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing( e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelDir = new System.Windows.Forms.Label();
			this.textBoxDir = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxTrade = new System.Windows.Forms.CheckBox();
			this.checkBoxQuote = new System.Windows.Forms.CheckBox();
			this.checkBoxBar = new System.Windows.Forms.CheckBox();
			this.checkBoxDaily = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.progressBarExport = new System.Windows.Forms.ProgressBar();
			this.labelProgress = new System.Windows.Forms.Label();
			this.labelItemText = new System.Windows.Forms.Label();
			this.labelSeriesName = new System.Windows.Forms.Label();
			this.labelProgressText = new System.Windows.Forms.Label();
			this.progressBarSeries = new System.Windows.Forms.ProgressBar();
			this.buttonExport = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.buttonBrowse);
			this.groupBox1.Controls.Add(this.textBoxDir);
			this.groupBox1.Controls.Add(this.labelDir);
			this.groupBox1.Location = new System.Drawing.Point( 8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 488, 112);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Export settings";
			this.labelDir.Location = new System.Drawing.Point( 16, 24);
			this.labelDir.Name = "labelDir";
			this.labelDir.Size = new System.Drawing.Size( 88, 16);
			this.labelDir.TabIndex = 0;
			this.labelDir.Text = "Export directory :";
			this.labelDir.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.textBoxDir.Location = new System.Drawing.Point( 104, 24);
			this.textBoxDir.Name = "textBoxDir";
			this.textBoxDir.ReadOnly = true;
			this.textBoxDir.Size = new System.Drawing.Size( 296, 20);
			this.textBoxDir.TabIndex = 1;
			this.textBoxDir.Text = "";
			this.textBoxDir.TextChanged += new System.EventHandler(this.textBoxDir_TextChanged);
			this.buttonBrowse.Location = new System.Drawing.Point( 408, 24);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size( 64, 20);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			this.groupBox2.Controls.Add(this.checkBoxDaily);
			this.groupBox2.Controls.Add(this.checkBoxBar);
			this.groupBox2.Controls.Add(this.checkBoxQuote);
			this.groupBox2.Controls.Add(this.checkBoxTrade);
			this.groupBox2.Location = new System.Drawing.Point( 8, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size( 472, 48);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Export data types";
			this.checkBoxTrade.Checked = true;
			this.checkBoxTrade.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxTrade.Location = new System.Drawing.Point( 16, 24);
			this.checkBoxTrade.Name = "checkBoxTrade";
			this.checkBoxTrade.Size = new System.Drawing.Size( 64, 16);
			this.checkBoxTrade.TabIndex = 0;
			this.checkBoxTrade.Text = "Trade";
			this.checkBoxQuote.Checked = true;
			this.checkBoxQuote.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxQuote.Location = new System.Drawing.Point( 88, 24);
			this.checkBoxQuote.Name = "checkBoxQuote";
			this.checkBoxQuote.Size = new System.Drawing.Size( 64, 16);
			this.checkBoxQuote.TabIndex = 1;
			this.checkBoxQuote.Text = "Quote";
			this.checkBoxBar.Checked = true;
			this.checkBoxBar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxBar.Location = new System.Drawing.Point( 160, 24);
			this.checkBoxBar.Name = "checkBoxBar";
			this.checkBoxBar.Size = new System.Drawing.Size( 64, 16);
			this.checkBoxBar.TabIndex = 2;
			this.checkBoxBar.Text = "Bar";
			this.checkBoxDaily.Checked = true;
			this.checkBoxDaily.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDaily.Location = new System.Drawing.Point( 232, 24);
			this.checkBoxDaily.Name = "checkBoxDaily";
			this.checkBoxDaily.Size = new System.Drawing.Size( 64, 16);
			this.checkBoxDaily.TabIndex = 3;
			this.checkBoxDaily.Text = "Daily";
			this.groupBox3.Controls.Add(this.progressBarSeries);
			this.groupBox3.Controls.Add(this.labelItemText);
			this.groupBox3.Controls.Add(this.labelProgress);
			this.groupBox3.Controls.Add(this.progressBarExport);
			this.groupBox3.Controls.Add(this.labelSeriesName);
			this.groupBox3.Controls.Add(this.labelProgressText);
			this.groupBox3.Location = new System.Drawing.Point( 8, 136);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size( 488, 104);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Export progress";
			this.buttonExport.Enabled = false;
			this.buttonExport.Location = new System.Drawing.Point( 328, 256);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size( 72, 24);
			this.buttonExport.TabIndex = 2;
			this.buttonExport.Text = "Export";
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point( 416, 256);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size( 72, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Close";
			this.buttonStop.Location = new System.Drawing.Point( 217, 256);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size( 72, 24);
			this.buttonStop.TabIndex = 4;
			this.buttonStop.Text = "Stop";
			this.buttonStop.Visible = false;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			this.labelProgressText.Location = new System.Drawing.Point( 16, 24);
			this.labelProgressText.Name = "labelProgressText";
			this.labelProgressText.Size = new System.Drawing.Size( 56, 16);
			this.labelProgressText.TabIndex = 0;
			this.labelProgressText.Text = "Exporting :";
			this.labelProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelSeriesName.Location = new System.Drawing.Point( 80, 24);
			this.labelSeriesName.Name = "labelSeriesName";
			this.labelSeriesName.Size = new System.Drawing.Size( 304, 16);
			this.labelSeriesName.TabIndex = 1;
			this.labelSeriesName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.progressBarExport.Location = new System.Drawing.Point( 16, 40);
			this.progressBarExport.Name = "progressBarExport";
			this.progressBarExport.Size = new System.Drawing.Size( 456, 16);
			this.progressBarExport.TabIndex = 2;
			this.labelProgress.Location = new System.Drawing.Point( 16, 56);
			this.labelProgress.Name = "labelProgress";
			this.labelProgress.Size = new System.Drawing.Size( 40, 16);
			this.labelProgress.TabIndex = 3;
			this.labelProgress.Text = "Series :";
			this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelItemText.Location = new System.Drawing.Point( 64, 56);
			this.labelItemText.Name = "labelItemText";
			this.labelItemText.Size = new System.Drawing.Size( 176, 16);
			this.labelItemText.TabIndex = 4;
			this.labelItemText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.progressBarSeries.Location = new System.Drawing.Point( 16, 72);
			this.progressBarSeries.Name = "progressBarSeries";
			this.progressBarSeries.Size = new System.Drawing.Size( 456, 16);
			this.progressBarSeries.TabIndex = 5;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size( 506, 295);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportSeriesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExportSeriesForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = this.textBoxDir.Text;
			dlg.ShowNewFolderButton = true;

			dlg.Description = "Select directory to export data series to.";

			if( dlg.ShowDialog( this) == DialogResult.OK)
			{
				this.textBoxDir.Text = dlg.SelectedPath;
			}
			dlg.Dispose();
		}

		private void buttonExport_Click(object sender, System.EventArgs e)
		{
			// Stop takes the Export button's place on screen, while Close and the settings group
			// are locked for the run.
			buttonStop.Location = buttonExport.Location;
			buttonStop.Visible = true;
			buttonExport.Visible = false;
			buttonCancel.Enabled = false;
			groupBox1.Enabled = false;

			this.stop = true;

			Thread thread = new Thread( new ThreadStart(ExportSeries));
			thread.Name = "Exporting thread";
			thread.Start();
		}

		private void buttonStop_Click(object sender, System.EventArgs e)
		{
			this.stop = false;
		}

		private void textBoxDir_TextChanged(object sender, System.EventArgs e)
		{
			// textBoxDir is read-only and only Browse fills it, so Export becomes available once a
			// directory has been picked.
			buttonExport.Enabled = textBoxDir.Text != "";
		}

		private void UpdateSeriesProgress( params object[] args)
		{
			if( this.InvokeRequired)
			{
				// On the worker thread, the method re-runs itself on the UI thread through Invoke,
				// which blocks the worker until the update is done. args is wrapped in an outer
				// array so the delegate receives the original array as its single parameter.
				this.Invoke( new ArgsCallback( UpdateSeriesProgress), new object[]{ args});
				return;
			}
			// args[0] must be a boxed int from 0 to series.Count, or the cast or the progress
			// bar's Value setter throws.
			int index = (int)args[0];
			this.labelItemText.Text = String.Format( "({0}/{1})", index, this.series.Count);
			this.progressBarSeries.Value = index;
		}

		private void UpdateExportProgress( params object[] args)
		{
			if( this.InvokeRequired)
			{
				this.Invoke( new ArgsCallback( UpdateExportProgress), new object[]{ args});
				return;
			}
			this.progressBarExport.Value = (int)args[0];
		}

		private void UpdateSeriesItemText( params object[] args)
		{
			if( this.InvokeRequired)
			{
				this.Invoke( new ArgsCallback( this.UpdateSeriesItemText), new object[]{ args});
				return;
			}
			this.labelSeriesName.Text = (string)args[0];
		}


		private void ShowError(params object[] args)
		{
			if( this.InvokeRequired)
			{
				this.Invoke( new ArgsCallback( this.ShowError), new object[]{ args});
				return;
			}
			MessageBox.Show( this, (string)args[0], "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void EnableButtonCancel()
		{
			if( this.InvokeRequired)
			{
				this.Invoke( new MethodInvoker( this.EnableButtonCancel));
				return;
			}
			this.buttonCancel.Enabled = true;
		}


		private void HideStopButton()
		{
			if( this.InvokeRequired)
			{
				this.Invoke( new MethodInvoker( this.HideStopButton));
				return;
			}
			this.buttonStop.Visible = false;
		}


		private void ExportSeries()
		{
			try
			{
				for( int i=0; i<series.Count; i++)
				{
					// Checked before each series, so Stop takes effect between series as well as
					// inside the item loop.
					if( !this.stop)
						break;

					IDataSeries s = series[i];

					UpdateSeriesItemText( s.Name);
					UpdateExportProgress( 0);

					// A kind whose checkbox is cleared becomes NONE, so that series writes no file
					// but still advances the series progress.
					DataSeriesKind type = CsvValueFormatter.ToDataSeriesKind( s);
					
					if( type == DataSeriesKind.Trade && !checkBoxTrade.Checked)
						type = DataSeriesKind.NONE;

					if( type == DataSeriesKind.Quote && !checkBoxQuote.Checked)
						type = DataSeriesKind.NONE;

					if( type == DataSeriesKind.Bar && !checkBoxBar.Checked)
						type = DataSeriesKind.NONE;

					if( type == DataSeriesKind.Daily && !checkBoxDaily.Checked)
						type = DataSeriesKind.NONE;

					if( type != DataSeriesKind.NONE)
					{
						// For example, directory C:\out and a Trade series named X give
						// C:\out\Trade\X.txt. An existing file of that name is overwritten.
						DirectoryInfo dir = new DirectoryInfo( Path.Combine( this.textBoxDir.Text, type.ToString()));
						if( !dir.Exists)
							dir.Create();

						StreamWriter swriter = new StreamWriter( Path.Combine( dir.FullName, s.Name + ".txt"));

						// Each header lists the same columns, in the same order, as the values
						// written per item below.
						switch( type)
						{
							case DataSeriesKind.Trade:
								swriter.WriteLine( "DATETIME,PRICE,SIZE");
								break;

							case DataSeriesKind.Quote:
								swriter.WriteLine("DATETIME,BID,BIDSIZE,ASK,ASKSIZE");
								break;

							case DataSeriesKind.Bar:
								swriter.WriteLine("DATETIME,OPEN,HIGH,LOW,CLOSE,VOLUME,OPENINT,SIZE");
								break;

							case DataSeriesKind.Daily:
								swriter.WriteLine("DATE,OPEN,HIGH,LOW,CLOSE,VOLUME,OPENINT");
								break;
						}


						int lastProgress = 0;

						for( int j=0; j<s.Count; j++)
						{
							if( !this.stop)
								break;

							switch( type)
							{
								case DataSeriesKind.Trade:
									Trade t = (Trade)s[j];
									// The count passed to BuildFormatString equals the number of
									// values that follow: 3 here, 5 for Quote, 8 for Bar and 7 for
									// Daily.
									swriter.WriteLine( CsvValueFormatter.BuildFormatString( 3), CsvValueFormatter.FormatDateTime( t.DateTime, true, true), CsvValueFormatter.FormatDouble( t.Price), t.Size);
									break;

								case DataSeriesKind.Quote:
									Quote q = (Quote)s[j];
									swriter.WriteLine( CsvValueFormatter.BuildFormatString( 5), CsvValueFormatter.FormatDateTime( q.DateTime, true, true), CsvValueFormatter.FormatDouble( q.Bid), q.BidSize, CsvValueFormatter.FormatDouble( q.Ask), q.AskSize);
									break;

								case DataSeriesKind.Bar:
									Bar b = (Bar)s[j];
									swriter.WriteLine( CsvValueFormatter.BuildFormatString( 8), CsvValueFormatter.FormatDateTime( b.DateTime, true, false), CsvValueFormatter.FormatDouble( b.Open), CsvValueFormatter.FormatDouble( b.High), CsvValueFormatter.FormatDouble( b.Low), CsvValueFormatter.FormatDouble( b.Close), b.Volume, b.OpenInt, b.Size);
									break;

								case DataSeriesKind.Daily:
									Daily d = (Daily)s[j];
									swriter.WriteLine( CsvValueFormatter.BuildFormatString( 7), CsvValueFormatter.FormatDateTime( d.DateTime, false, false), CsvValueFormatter.FormatDouble( d.Open), CsvValueFormatter.FormatDouble( d.High), CsvValueFormatter.FormatDouble( d.Low), CsvValueFormatter.FormatDouble( d.Close), d.Volume, d.OpenInt);
									break;
							}

							// For example, j = 50 of 200 items gives 25. The value is only sent
							// when it rises, so a series makes at most about a hundred
							// cross-thread calls however long it is.
							int percent = (int)((double)j / s.Count * 100);

							if( percent > lastProgress)
							{
								lastProgress = percent;
								UpdateExportProgress( percent);
							}
						}
						swriter.Close();
					}
					UpdateSeriesProgress( i + 1);
				}
			}
			catch( Exception e)
			{
				// Any exception ends the whole export, and its text is shown in a message box on
				// the UI thread.
				this.ShowError( e.ToString());
			}
			finally
			{
				// Runs on every exit, whether finished, stopped or failed, so the form can be
				// closed again afterwards.
				this.EnableButtonCancel();
				this.HideStopButton();
			}
		}
	}
}

/*
 * Lets the user pick a TAQ data file, its format version, quote or trade data and a symbol choice,
 * then starts and tracks an import through Importer. Choosing a data file fills in the index path
 * and enables Import. Starting an import locks the inputs and Cancel until Importer raises
 * Stopped. The Progress and Stopped handlers re-enter through Invoke before touching controls, and
 * closing is refused while an import runs.
 */
#region Using directives
using System;
using System.Windows.Forms;
#endregion

namespace DrameTix.Shared.Data.Import.TAQ
{
    public class TAQImportForm : Form
    {
		/// <summary>
		/// Symbols chosen in BrowseSymbolForm; starts empty so Length never sees null, and is
		/// passed into the settings even when User Defined is not checked.
		/// </summary>
		string[] symbols;

		private Label label1;
		private TextBox tbTAQDataFile;
		private Button bnTAQDataFile;
		private GroupBox groupBox1;
		private RadioButton rbVersion1;
		private RadioButton rbVersion2;
		private TextBox tbTAQIndexFile;
		private Label label4;
		private GroupBox groupBox2;
		private ProgressBar progressBar;
		private GroupBox groupBox3;
		private RadioButton rbQuotes;
		private RadioButton rbTrades;
		private Button buttonImport;
		private Button buttonStop;
		private Button buttonCancel;
		private GroupBox groupBox4;
		private Button button4;
		private RadioButton rbCustom;
		private RadioButton rbExistents;
		private RadioButton rbAll;
		private System.ComponentModel.Container components = null;

        public TAQImportForm()
        {
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();

			symbols = new string[0];

            //
            // Import events
            //
			Importer.Stopped += new EventHandler(onStopped);
            Importer.Progress += new EventHandler(onProgress);
        }

        //
        // Clean up any resources being used.
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancel is disabled only while an import runs, so its state serves as the idle flag;
			// closing mid-import is refused rather than leaving Importer working.
			if (buttonCancel.Enabled)
			{
				Importer.Stopped -= new EventHandler(onStopped);
				Importer.Progress -= new EventHandler(onProgress);

				Importer.Dispose();
			}
			else
			{
				e.Cancel = true;
			}

			base.OnClosing(e);
		}

		//
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		//
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TAQImportForm));
			this.label1 = new System.Windows.Forms.Label();
			this.tbTAQDataFile = new System.Windows.Forms.TextBox();
			this.bnTAQDataFile = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbVersion2 = new System.Windows.Forms.RadioButton();
			this.rbVersion1 = new System.Windows.Forms.RadioButton();
			this.tbTAQIndexFile = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rbQuotes = new System.Windows.Forms.RadioButton();
			this.rbTrades = new System.Windows.Forms.RadioButton();
			this.buttonImport = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.button4 = new System.Windows.Forms.Button();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.rbExistents = new System.Windows.Forms.RadioButton();
			this.rbAll = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "TAQ File";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTAQDataFile
			// 
			this.tbTAQDataFile.Location = new System.Drawing.Point(104, 16);
			this.tbTAQDataFile.Name = "tbTAQDataFile";
			this.tbTAQDataFile.ReadOnly = true;
			this.tbTAQDataFile.Size = new System.Drawing.Size(272, 20);
			this.tbTAQDataFile.TabIndex = 2;
			this.tbTAQDataFile.Text = "";
			// 
			// bnTAQDataFile
			// 
			this.bnTAQDataFile.Location = new System.Drawing.Point(392, 16);
			this.bnTAQDataFile.Name = "bnTAQDataFile";
			this.bnTAQDataFile.Size = new System.Drawing.Size(64, 20);
			this.bnTAQDataFile.TabIndex = 4;
			this.bnTAQDataFile.Text = "Browse";
			this.bnTAQDataFile.Click += new System.EventHandler(this.OnBrowseTAQDataFile);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbVersion2);
			this.groupBox1.Controls.Add(this.rbVersion1);
			this.groupBox1.Location = new System.Drawing.Point(240, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(216, 80);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Trade File Format";
			// 
			// rbVersion2
			// 
			this.rbVersion2.Location = new System.Drawing.Point(16, 48);
			this.rbVersion2.Name = "rbVersion2";
			this.rbVersion2.Size = new System.Drawing.Size(56, 16);
			this.rbVersion2.TabIndex = 1;
			this.rbVersion2.Text = "Ver. 2";
			// 
			// rbVersion1
			// 
			this.rbVersion1.Checked = true;
			this.rbVersion1.Location = new System.Drawing.Point(16, 24);
			this.rbVersion1.Name = "rbVersion1";
			this.rbVersion1.Size = new System.Drawing.Size(48, 16);
			this.rbVersion1.TabIndex = 0;
			this.rbVersion1.TabStop = true;
			this.rbVersion1.Text = "Ver. 1";
			// 
			// tbTAQIndexFile
			// 
			this.tbTAQIndexFile.Location = new System.Drawing.Point(104, 40);
			this.tbTAQIndexFile.Name = "tbTAQIndexFile";
			this.tbTAQIndexFile.ReadOnly = true;
			this.tbTAQIndexFile.Size = new System.Drawing.Size(272, 20);
			this.tbTAQIndexFile.TabIndex = 10;
			this.tbTAQIndexFile.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 11;
			this.label4.Text = "Index File";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.progressBar);
			this.groupBox2.Location = new System.Drawing.Point(8, 280);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 48);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 16);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(440, 20);
			this.progressBar.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rbQuotes);
			this.groupBox3.Controls.Add(this.rbTrades);
			this.groupBox3.Location = new System.Drawing.Point(16, 72);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(208, 80);
			this.groupBox3.TabIndex = 15;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Data Type";
			// 
			// rbTrades
			// 
			this.rbTrades.Location = new System.Drawing.Point(16, 48);
			this.rbTrades.Name = "rbTrades";
			this.rbTrades.Size = new System.Drawing.Size(64, 16);
			this.rbTrades.TabIndex = 0;
			this.rbTrades.Text = "Trades";
			// 
			// rbQuotes
			// 
			this.rbQuotes.Checked = true;
			this.rbQuotes.Location = new System.Drawing.Point(16, 24);
			this.rbQuotes.Name = "rbQuotes";
			this.rbQuotes.Size = new System.Drawing.Size(56, 16);
			this.rbQuotes.TabIndex = 1;
			this.rbQuotes.TabStop = true;
			this.rbQuotes.Text = "Quotes";
			// 
			// buttonImport
			// 
			this.buttonImport.Enabled = false;
			this.buttonImport.Location = new System.Drawing.Point(160, 336);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(72, 24);
			this.buttonImport.TabIndex = 16;
			this.buttonImport.Text = "Import";
			this.buttonImport.Click += new System.EventHandler(this.OnImport);
			// 
			// buttonStop
			// 
			this.buttonStop.Enabled = false;
			this.buttonStop.Location = new System.Drawing.Point(240, 336);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(72, 24);
			this.buttonStop.TabIndex = 17;
			this.buttonStop.Text = "Stop";
			this.buttonStop.Click += new System.EventHandler(this.OnStop);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(384, 336);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.button4);
			this.groupBox4.Controls.Add(this.rbCustom);
			this.groupBox4.Controls.Add(this.rbExistents);
			this.groupBox4.Controls.Add(this.rbAll);
			this.groupBox4.Location = new System.Drawing.Point(16, 160);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(440, 104);
			this.groupBox4.TabIndex = 20;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Symbols";
			// 
			// button4
			// 
			this.button4.Enabled = false;
			this.button4.Location = new System.Drawing.Point(160, 68);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(168, 20);
			this.button4.TabIndex = 3;
			this.button4.Text = "Browse";
			this.button4.Click += new System.EventHandler(this.OnBrowseSymbols);
			// 
			// rbCustom
			// 
			this.rbCustom.Location = new System.Drawing.Point(16, 72);
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.Size = new System.Drawing.Size(136, 16);
			this.rbCustom.TabIndex = 2;
			this.rbCustom.Text = "User Defined";
			this.rbCustom.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// rbExistents
			// 
			this.rbExistents.Checked = true;
			this.rbExistents.Location = new System.Drawing.Point(16, 48);
			this.rbExistents.Name = "rbExistents";
			this.rbExistents.Size = new System.Drawing.Size(136, 16);
			this.rbExistents.TabIndex = 1;
			this.rbExistents.TabStop = true;
			this.rbExistents.Text = "Existents in Data File";
			this.rbExistents.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// rbAll
			// 
			this.rbAll.Location = new System.Drawing.Point(16, 24);
			this.rbAll.Name = "rbAll";
			this.rbAll.Size = new System.Drawing.Size(136, 16);
			this.rbAll.TabIndex = 0;
			this.rbAll.Text = "All TAQ Symbols";
			this.rbAll.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// TAQImportForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(474, 375);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.tbTAQIndexFile);
			this.Controls.Add(this.tbTAQDataFile);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.bnTAQDataFile);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TAQImportForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TAQ Import ";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void OnBrowseTAQDataFile(object sender, EventArgs o)
		{
			OpenFileDialog dialog = new OpenFileDialog();

			dialog.Multiselect = false;
			dialog.Filter = "TAQ Data File (*.dat)|*.dat";

			if (tbTAQDataFile.Text != "")
			{
				dialog.FileName = tbTAQDataFile.Text;
			}

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				string fileName = dialog.FileName;
				tbTAQDataFile.Text = fileName;
				// Derives the index path by swapping the last DAT, in any case, for IDX: Q0101.dat
				// gives Q0101.IDX, while a name with no DAT just gets IDX appended.
				int index = fileName.LastIndexOf("DAT", StringComparison.OrdinalIgnoreCase);
				tbTAQIndexFile.Text = (index < 0 ? fileName : fileName.Substring(0, index)) + "IDX";
			}

			UpdateGUI();
		}

		private void OnStop(object sender, EventArgs o)
		{
			Importer.Stop();
		}

		private void OnCheckedChanged(object sender, EventArgs o)
		{
			UpdateGUI();
		}

		private void OnBrowseSymbols(object sender, EventArgs o)
		{
			BrowseSymbolForm dialog = new BrowseSymbolForm();
			dialog.SelectedSymbols = symbols;

			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				symbols = dialog.SelectedSymbols;
			}

			dialog.Dispose();

			// The caption shows the count whether or not the dialog was accepted, e.g. Browse (3).
			button4.Text = String.Format("Browse ({0})", symbols.Length);
		}

		private void onStopped(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				// Stopped may be raised on another thread; Invoke replays the call on the UI
				// thread so controls are only touched there.
				this.Invoke(new EventHandler(onStopped), new object[]{sender,e});
			}
			else
			{
				SetControlsDefaultState(true);
			}
		}

		private void onProgress(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(onProgress), new object[]{sender,e});
			}
			else
			{
				// PercentDone must stay within the bar's default 0 to 100 range, or setting Value
				// throws.
				progressBar.Value = Importer.PercentDone;
			}
		}

		private void UpdateGUI()
		{
			// Import needs only a data file, because the index path is always derived alongside
			// it.
			buttonImport.Enabled = (tbTAQDataFile.Text != "");
			button4.Enabled = rbCustom.Checked;
		}

		/// <summary>
		/// Passing false while importing locks the inputs and Cancel and enables Stop; passing true
		/// restores them. Disabling groupBox4 also disables button4 inside it.
		/// </summary>
		private void SetControlsDefaultState(bool enabled)
		{
			bnTAQDataFile.Enabled = enabled;
			groupBox3.Enabled = enabled;
			groupBox1.Enabled = enabled;
			groupBox4.Enabled = enabled;
			buttonImport.Enabled = enabled;
			buttonStop.Enabled = !enabled;
			buttonCancel.Enabled = enabled;
		}

		private void OnImport(object sender, EventArgs o)
		{
			progressBar.Value = 0; 
			// Locking the controls before Start keeps the settings from changing and the form from
			// closing while Importer runs.
			SetControlsDefaultState(false);
			Importer.SetSettings(GetImportSettings());
			Importer.Start();
		}

		private ImportSettings GetImportSettings()
		{
			ImportSettings settings = new ImportSettings();

			settings.TAQDataFile  = new System.IO.FileInfo(tbTAQDataFile.Text);
			settings.TAQIndexFile = new System.IO.FileInfo(tbTAQIndexFile.Text);

			// Radio buttons in one GroupBox are mutually exclusive, so only the checked one in
			// each group assigns its field.
			if (rbVersion1.Checked)
			{
				settings.DataFormatVersion = DataFormatVersion.Version1;
			}

			if (rbVersion2.Checked)
			{
				settings.DataFormatVersion = DataFormatVersion.Version2;
			}

			if (rbQuotes.Checked)
			{
				settings.DataType = DataType.Quotes; 
			}

			if (rbTrades.Checked)
			{
				settings.DataType = DataType.Trades;
			}

			if (rbAll.Checked)
			{
				settings.SymbolOption = SymbolOption.All;
			}

			if (rbExistents.Checked)
			{
				settings.SymbolOption = SymbolOption.Existents;
			}

			if (rbCustom.Checked)
			{
				settings.SymbolOption = SymbolOption.Custom;
			}

			settings.Symbols = symbols;

			return settings;
		}
	}
}

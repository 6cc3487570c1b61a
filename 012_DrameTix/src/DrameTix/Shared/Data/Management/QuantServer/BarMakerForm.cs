/*
 * Shows a dialog that builds a bar series from a trade series held in a data file. The user picks
 * a bar type and size, and the form proposes a destination name from the source name and those
 * choices. OK copies the inputs into fields on the UI thread and starts a worker thread running
 * MakeBars. MakeBars finds or adds the destination series, calls BarMaker.MakeBars and flushes the
 * result. It reports status, progress and errors through helpers that marshal onto the UI thread
 * with Invoke. Cancel stays disabled until the worker's finally block re-enables it, and OnClosing
 * uses that state to keep the form open mid-run.
 */
namespace DrameTix.Shared.Data.Management.QuantServer
{
    using DrameTix;
    using DrameTix.Data;
    using DrameTix.File;
    using DrameTix.Instruments;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class BarMakerForm : Form
    {
        private Button buttonOk;
        private Button buttonCancel;
        private ComboBox comboBoxBarType;
        private Container components;
        private DataFile dataFile;
        private FileSeries tradeSeries;
        private GroupBox groupBoxSource;
        private GroupBox groupBoxDestination;
        private GroupBox groupBoxParameters;
        private Label labelDestinationCaption;
        private Label labelSourceCaption;
        private Label labelSourceName;
        private Label labelBarType;
        private Label labelBarSize;
        private Label labelStatus;
        private NumericUpDown numericUpDownBarSize;
        private ProgressBar progressBar;
        private TextBox textBoxDestinationName;
        private BarType barType;
        private string destinationName;
        private long barSize;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BarMakerForm(DataFile file, FileSeries tradeSeries)
        {
            this.InitializeComponent();
            this.dataFile = file;
            // Must be assigned before the loop, because setting SelectedIndex raises
            // SelectedIndexChanged, whose handler reads tradeSeries.Name.
            this.tradeSeries = tradeSeries;
            foreach (BarType type in Enum.GetValues(typeof(BarType)))
            {
                int num = this.comboBoxBarType.Items.Add(type);
                if (type == DataManager.DefaultBarType)
                {
                    this.comboBoxBarType.SelectedIndex = num;
                }
            }
            // NumericUpDown throws if the default lies outside the range set in
            // InitializeComponent, which is 1 to 1,000,000.
            this.numericUpDownBarSize.Value = (decimal) DataManager.DefaultBarSize;
            // Called directly because the change events do not fire when the values are unchanged,
            // for example when the default size is already 60.
            this.UpdateDestinationName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.groupBoxSource = new GroupBox();
            this.labelSourceName = new Label();
            this.labelSourceCaption = new Label();
            this.groupBoxDestination = new GroupBox();
            this.textBoxDestinationName = new TextBox();
            this.labelDestinationCaption = new Label();
            this.groupBoxParameters = new GroupBox();
            this.comboBoxBarType = new ComboBox();
            this.labelBarType = new Label();
            this.numericUpDownBarSize = new NumericUpDown();
            this.labelBarSize = new Label();
            this.progressBar = new ProgressBar();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.labelStatus = new Label();
            this.groupBoxSource.SuspendLayout();
            this.groupBoxDestination.SuspendLayout();
            this.groupBoxParameters.SuspendLayout();
            this.numericUpDownBarSize.BeginInit();
            base.SuspendLayout();
            this.groupBoxSource.Controls.Add(this.labelSourceName);
            this.groupBoxSource.Controls.Add(this.labelSourceCaption);
            this.groupBoxSource.Location = new Point(8, 8);
            this.groupBoxSource.Name = "groupBox1";
            this.groupBoxSource.Size = new Size(0xd0, 0x38);
            this.groupBoxSource.TabIndex = 0;
            this.groupBoxSource.TabStop = false;
            this.groupBoxSource.Text = "Source series";
            this.labelSourceName.Location = new Point(0x48, 0x18);
            this.labelSourceName.Name = "label2";
            this.labelSourceName.Size = new Size(120, 0x10);
            this.labelSourceName.TabIndex = 3;
            this.labelSourceName.TextAlign = ContentAlignment.MiddleLeft;
            this.labelSourceCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
            this.labelSourceCaption.Location = new Point(0x10, 0x18);
            this.labelSourceCaption.Name = "label1";
            this.labelSourceCaption.Size = new Size(40, 0x10);
            this.labelSourceCaption.TabIndex = 1;
            this.labelSourceCaption.Text = "Name:";
            this.labelSourceCaption.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBoxDestination.Controls.Add(this.textBoxDestinationName);
            this.groupBoxDestination.Controls.Add(this.labelDestinationCaption);
            this.groupBoxDestination.Location = new Point(0xe0, 8);
            this.groupBoxDestination.Name = "groupBox2";
            this.groupBoxDestination.Size = new Size(0xe8, 0x38);
            this.groupBoxDestination.TabIndex = 1;
            this.groupBoxDestination.TabStop = false;
            this.groupBoxDestination.Text = "Destination series";
            this.textBoxDestinationName.Location = new Point(0x38, 0x18);
            this.textBoxDestinationName.Name = "textBox1";
            this.textBoxDestinationName.Size = new Size(160, 20);
            this.textBoxDestinationName.TabIndex = 4;
            this.textBoxDestinationName.Text = "";
            this.labelDestinationCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xcc);
            this.labelDestinationCaption.Location = new Point(8, 0x18);
            this.labelDestinationCaption.Name = "label3";
            this.labelDestinationCaption.Size = new Size(40, 0x10);
            this.labelDestinationCaption.TabIndex = 3;
            this.labelDestinationCaption.Text = "Name:";
            this.labelDestinationCaption.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBoxParameters.Controls.Add(this.comboBoxBarType);
            this.groupBoxParameters.Controls.Add(this.labelBarType);
            this.groupBoxParameters.Controls.Add(this.numericUpDownBarSize);
            this.groupBoxParameters.Controls.Add(this.labelBarSize);
            this.groupBoxParameters.Location = new Point(8, 80);
            this.groupBoxParameters.Name = "groupBox3";
            this.groupBoxParameters.Size = new Size(0x1c0, 0x40);
            this.groupBoxParameters.TabIndex = 2;
            this.groupBoxParameters.TabStop = false;
            this.groupBoxParameters.Text = "Parameters";
            this.comboBoxBarType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBarType.Location = new Point(0x58, 0x16);
            this.comboBoxBarType.Name = "comboBox1";
            this.comboBoxBarType.Size = new Size(80, 0x15);
            this.comboBoxBarType.TabIndex = 3;
            this.comboBoxBarType.SelectedIndexChanged += new EventHandler(this.comboBoxBarType_SelectedIndexChanged);
            this.labelBarType.Location = new Point(0x10, 0x18);
            this.labelBarType.Name = "label6";
            this.labelBarType.Size = new Size(0x40, 0x10);
            this.labelBarType.TabIndex = 2;
            this.labelBarType.Text = "Bar Type:";
            this.labelBarType.TextAlign = ContentAlignment.MiddleLeft;
            this.numericUpDownBarSize.Location = new Point(0x150, 0x16);
            NumericUpDown downdown1 = this.numericUpDownBarSize;
            int[] numArray1 = new int[] { 0xf4240, 0, 0, 0 };
            downdown1.Maximum = new decimal(numArray1);
            NumericUpDown downdown = this.numericUpDownBarSize;
            int[] numArray2 = new int[4];
            numArray2[0] = 1;
            downdown.Minimum = new decimal(numArray2);
            this.numericUpDownBarSize.Name = "numericUpDown1";
            this.numericUpDownBarSize.Size = new Size(80, 20);
            this.numericUpDownBarSize.TabIndex = 1;
            this.numericUpDownBarSize.TextAlign = HorizontalAlignment.Right;
            NumericUpDown downdown2 = this.numericUpDownBarSize;
            int[] numArray3 = new int[4];
            numArray3[0] = 60;
            downdown2.Value = new decimal(numArray3);
            this.numericUpDownBarSize.ValueChanged += new EventHandler(this.numericUpDownBarSize_ValueChanged);
            this.labelBarSize.Location = new Point(0x110, 0x18);
            this.labelBarSize.Name = "label4";
            this.labelBarSize.Size = new Size(0x38, 0x10);
            this.labelBarSize.TabIndex = 0;
            this.labelBarSize.Text = "Bar Size:";
            this.labelBarSize.TextAlign = ContentAlignment.MiddleLeft;
            this.progressBar.Location = new Point(8, 0xb8);
            this.progressBar.Name = "progressBar1";
            this.progressBar.Size = new Size(0x1c0, 20);
            this.progressBar.TabIndex = 3;
            this.buttonOk.Location = new Point(0x110, 0xd8);
            this.buttonOk.Name = "button1";
            this.buttonOk.Size = new Size(80, 0x18);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(0x170, 0xd8);
            this.buttonCancel.Name = "button2";
            this.buttonCancel.Size = new Size(80, 0x18);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.labelStatus.Location = new Point(8, 160);
            this.labelStatus.Name = "label7";
            this.labelStatus.Size = new Size(0x1c0, 0x10);
            this.labelStatus.TabIndex = 7;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(0x1d2, 0xff);
            base.Controls.Add(this.labelStatus);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.groupBoxParameters);
            base.Controls.Add(this.groupBoxDestination);
            base.Controls.Add(this.groupBoxSource);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Form1";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Bar Maker";
            this.groupBoxSource.ResumeLayout(false);
            this.groupBoxDestination.ResumeLayout(false);
            this.groupBoxParameters.ResumeLayout(false);
            this.numericUpDownBarSize.EndInit();
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Cancel is disabled too, so OnClosing refuses to close until the worker finishes; OK
            // is never re-enabled, so one run is possible per opening.
            this.textBoxDestinationName.Enabled = false;
            this.groupBoxParameters.Enabled = false;
            this.buttonOk.Enabled = false;
            this.buttonCancel.Enabled = false;
            // The bar type, name and size are read here on the UI thread, so the worker uses those
            // chosen at click time.
            this.barType = (BarType) this.comboBoxBarType.SelectedItem;
            this.destinationName = this.textBoxDestinationName.Text.Trim();
            // The control has no decimal places, so this cast drops nothing.
            this.barSize = (long) this.numericUpDownBarSize.Value;
            Thread thread1 = new Thread(new ThreadStart(this.MakeBars));
            thread1.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void comboBoxBarType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateDestinationName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateDestinationName()
        {
            string name = this.tradeSeries.Name;
            this.labelSourceName.Text = name;
            try
            {
                // For source name "A.B", bar size 60 and the selected type T, this yields
                // "A.XXX.T.60". Before any item is selected, SelectedItem is null and ToString
                // throws, so the catch falls back to the plain source name.
                this.textBoxDestinationName.Text = string.Concat(new object[] { name.Split(new char[] { '.' })[0], '.', "XXX", '.', this.comboBoxBarType.SelectedItem.ToString(), '.', (long) this.numericUpDownBarSize.Value });
            }
            catch
            {
                this.textBoxDestinationName.Text = name;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeBars()
        {
            try
            {
                // A type no bars can be made of is refused before the destination is made.
                BarMaker.CheckBarType(this.barType);
                string name = this.destinationName;
                // The indexer's null result means no such series exists; otherwise bars go into
                // the existing series.
                FileSeries series1 = this.dataFile.Series[name];
                if (series1 == null)
                {
                    series1 = this.dataFile.Series.Add(name);
                }
                this.SetStatus(new object[] { this.tradeSeries.Name + " -> " + series1.Name });
                // Progress is coarse: 50 before the single BarMaker call and 100 after it, with no
                // steps in between.
                this.SetProgress(new object[] { 50 });
                BarMaker.MakeBars(this.tradeSeries, series1, this.barType, this.barSize);
                this.SetProgress(new object[] { 100 });
                series1.Flush();
            }
            catch (Exception exception)
            {
                // Only the message reaches the user; the full exception text goes to the trace log
                // when error tracing is on.
                if (Trace.IsLevelEnabled(TraceLevel.Error))
                {
                    Trace.WriteLine(exception.ToString());
                }
                this.ShowError(new object[] { "Error while making bars!" + Environment.NewLine + Environment.NewLine + exception.Message + Environment.NewLine + Environment.NewLine + "See trace error log for details." });
            }
            finally
            {
                // Runs after success and after failure alike, so the dialog can always be closed
                // again; the progress bar keeps its last value.
                this.SetStatus(new object[] { "" });
                this.EnableCancel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetStatus(params object[] args)
        {
            if (base.InvokeRequired)
            {
                // Wrapping args in a new array makes the whole params array arrive as the
                // callback's single argument, instead of being spread over it.
                base.Invoke(new UiCallback(this.SetStatus), new object[] { args });
            }
            else
            {
                this.labelStatus.Text = (string) args[0];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgress(params object[] args)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new UiCallback(this.SetProgress), new object[] { args });
            }
            else
            {
                // Must lie within the ProgressBar's Minimum and Maximum, which keep their defaults
                // of 0 and 100 here.
                this.progressBar.Value = (int) args[0];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowError(params object[] args)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new UiCallback(this.ShowError), new object[] { args });
            }
            else
            {
                // Shown on the UI thread with this form as owner, so the dialog is modal to it.
                MessageBox.Show(this, (string) args[0], "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableCancel()
        {
            if (base.InvokeRequired)
            {
                // MethodInvoker suffices here because the call takes no arguments.
                base.Invoke(new MethodInvoker(this.EnableCancel));
            }
            else
            {
                this.buttonCancel.Enabled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void numericUpDownBarSize_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateDestinationName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(CancelEventArgs e)
        {
            // A disabled Cancel means a run is in progress, so every close request is refused,
            // including the title bar's close button.
            if (!this.buttonCancel.Enabled)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);
            }
        }

        /// <summary>
        /// Shared signature for the three helpers that marshal themselves onto the UI thread with
        /// arguments.
        /// </summary>
        private delegate void UiCallback(params object[] args);
    }
}

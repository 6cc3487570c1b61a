/*
 * Shows a check report's failing series as ticked rows and turns the ticks into the series to
 * repair. Init must run before the dialog is shown. Repair sets DialogResult to OK, which closes
 * the modal dialog; Close leaves SeriesToRecovery as the empty array set in the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DrameTix.File;

namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    /// <summary>
    /// Lists the series a check found errors in, each ticked for repair. SeriesToRecovery holds
    /// the ticked series after Repair, and none after Close.
    /// </summary>
    class CheckReportForm : Form
    {
        private Label messageLabel;
        private ListView errorList;
        private Button repairButton;
        private Button closeButton;

        public CheckReportForm()
        {
            InitializeComponent();
            // An empty array rather than null, so callers can read it after Close.
            SeriesToRecovery = new FileSeries[0];
        }

        public FileSeries[] SeriesToRecovery { get; private set; }

        public void Init(CheckReport report)
        {
            messageLabel.Text = string.Format("Errors were found in {0} series. Tick the series to repair.", report.Errors.Length);
            foreach (DataSeriesError error in report.Errors)
            {
                DataSeriesErrorViewItem item = new DataSeriesErrorViewItem(error);
                item.Checked = true;
                errorList.Items.Add(item);
            }
        }

        private void Repair()
        {
            List<FileSeries> series = new List<FileSeries>();
            // Rows were added in report order and never sorted, so the array keeps that order,
            // less the unticked rows.
            foreach (DataSeriesErrorViewItem item in errorList.CheckedItems)
                series.Add(item.Error.Series);
            SeriesToRecovery = series.ToArray();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            messageLabel = new Label();
            errorList = new ListView();
            repairButton = new Button();
            closeButton = new Button();
            // Set first, so the anchored controls keep their distances from this size.
            ClientSize = new Size(760, 300);

            messageLabel.Location = new Point(12, 9);
            messageLabel.Size = new Size(736, 20);
            messageLabel.TextAlign = ContentAlignment.MiddleLeft;

            errorList.Location = new Point(12, 34);
            errorList.Size = new Size(736, 220);
            errorList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            errorList.View = View.Details;
            errorList.CheckBoxes = true;
            errorList.FullRowSelect = true;
            errorList.Columns.Add("Series", 130);
            errorList.Columns.Add("Error", 330);
            errorList.Columns.Add("Recoverable", 270);

            repairButton.Location = new Point(592, 264);
            repairButton.Size = new Size(75, 24);
            repairButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            repairButton.Text = "Repair";
            repairButton.Click += delegate { Repair(); };

            closeButton.Location = new Point(673, 264);
            closeButton.Size = new Size(75, 24);
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.Text = "Close";
            closeButton.DialogResult = DialogResult.Cancel;

            Controls.Add(messageLabel);
            Controls.Add(errorList);
            Controls.Add(repairButton);
            Controls.Add(closeButton);
            AcceptButton = repairButton;
            CancelButton = closeButton;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Check report";
        }
    }
}

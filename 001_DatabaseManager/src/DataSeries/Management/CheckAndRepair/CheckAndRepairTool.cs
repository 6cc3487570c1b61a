/*
 * Drives a check-then-repair workflow for data series through a chain of modal dialogs. A check
 * form runs over the given series and yields a report; a failure, a cancellation or a clean result
 * ends the run with a message box. Otherwise a report form lets the user pick series to repair.
 * After a data-loss warning, a repair form processes them against the data file, and its result is
 * then reported.
 */
using System;
using System.Windows.Forms;
using DrameTix.File;


namespace DatabaseManager.DataSeries.Management.CheckAndRepair
{
    class CheckAndRepairTool
    {
        public CheckAndRepairTool()
        {
        }

        public void Run(DataFile file, FileSeries[] series, Form parentForm)
        {
            CheckDataSeriesForm checkForm = new CheckDataSeriesForm();
            checkForm.Init(series);
            checkForm.ShowDialog(parentForm);
            CheckReport report = checkForm.Report;
            // Error is tested before Cancelled, so a run that both failed and was cancelled
            // reports only the error.
            if (report.Error != null)
            {
                MessageBox.Show(parentForm, report.Error.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (report.Cancelled)
            {
                MessageBox.Show(parentForm, "Operation was cancelled", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (report.Errors.Length == 0)
            {
                MessageBox.Show(parentForm, "No errors found", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CheckReportForm repForm = new CheckReportForm();
            repForm.Init(report);
            repForm.ShowDialog(parentForm);

            FileSeries[] seriesToRecovery = repForm.SeriesToRecovery;
            // The Length test comes first, so an empty selection skips the warning; when no series
            // were picked or the user answers No, the method ends with no message.
            if (seriesToRecovery.Length > 0 && (MessageBox.Show(parentForm, "Some data will be lost!" + Environment.NewLine + Environment.NewLine + "Do you really want to continue?", "Repair", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes))
            {
                RepairDataSeriesForm recForm = new RepairDataSeriesForm();
                recForm.Init(file, seriesToRecovery);
                recForm.ShowDialog(parentForm);

                OperationResult result = recForm.Result;
                if (result.Error != null)
                {
                    MessageBox.Show(parentForm, result.Error.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (result.Cancelled)
                {
                    MessageBox.Show(parentForm, "Operation was cancelled", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                MessageBox.Show(parentForm, "Operation completed", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
    }
}

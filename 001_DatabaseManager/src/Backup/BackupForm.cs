/*
 * Drives one backup or restore run from a dialog. The constructor fixes the action, and
 * UpdateButtons keeps the controls in step with the form's state. Start builds a BackupInfo from
 * the ticked groups and hands it to a new worker. The worker's progress, action text, errors and
 * end are passed to the window's thread with BeginInvoke, where errors collect and OnFinished
 * clears the worker and reports the outcome. A non-null worker field is the one mark of a running
 * job, so Running, the enabled controls and closing all depend on Start setting it and OnFinished
 * clearing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using static DrameTix.Framework;

namespace DatabaseManager.Backup
{
    /// <summary>
    /// The backup or the restore dialog, as the action given chooses. Backup writes the ticked
    /// groups of the store into an .oqb file; restore opens an .oqb file and writes the ticked
    /// groups back into the store's folder. The worker's events come on its own thread and are
    /// shown on the window's.
    /// </summary>
    class BackupForm : Form
    {
        /// <summary>
        /// Fixed at construction; it chooses the layout, the start button's text, which file dialog
        /// Browse shows and which worker Start builds.
        /// </summary>
        private BackupAction action;
        /// <summary>
        /// Set only by OpenBackup; it stays null until a backup file has been read, which keeps the
        /// restore start button disabled.
        /// </summary>
        private BackupInfo backupInfo;
        private Worker worker;
        /// <summary>
        /// Set by Stop and cleared by Start, so OnFinished can tell a cancelled run from one that
        /// failed without errors.
        /// </summary>
        private bool stopped;
        /// <summary>
        /// Filled from the worker's Error events on the window's thread; only the first entry is
        /// shown when the run fails.
        /// </summary>
        private List<BackupError> errors = new List<BackupError>();

        private Label fileLabel;
        private TextBox fileBox;
        private Button browseButton;
        private Label dateLabel;
        private Label dateValueLabel;
        private Label descriptionLabel;
        private TextBox descriptionBox;
        private Label compressionLabel;
        private NumericUpDown compressionBox;
        private Label compressionHintLabel;
        private ListView entryList;
        private Label actionLabel;
        private ProgressBar progressBar;
        private Button startButton;
        private Button closeButton;

        public BackupForm(BackupAction action)
        {
            this.action = action;
            InitializeComponent();

            // Backup lists the store's current groups; restore starts empty and lists the groups
            // read from the chosen file.
            if (action == BackupAction.Backup)
            {
                foreach (DatabaseEntry entry in DatabaseInfo.GetDatabase().Entries)
                    entryList.Items.Add(new EntryViewItem(entry, -1));
            }
            UpdateButtons();
        }

        private bool Running
        {
            get { return worker != null; }
        }

        /// <summary>
        /// Collects the ticked rows in list order; used both to enable the start button and to
        /// build the BackupInfo the worker gets.
        /// </summary>
        private List<DatabaseEntry> GetCheckedEntries()
        {
            List<DatabaseEntry> entries = new List<DatabaseEntry>();
            foreach (EntryViewItem item in entryList.Items)
            {
                if (item.Checked)
                    entries.Add(item.Entry);
            }
            return entries;
        }

        private void UpdateButtons()
        {
            // Backup needs a non-blank path and restore needs an opened backup; for example, a
            // path of three spaces trims to length 0, so start stays off.
            bool ready = action == BackupAction.Backup ? fileBox.Text.Trim().Length > 0 : backupInfo != null;
            // Start also needs at least one ticked group and no running job.
            startButton.Enabled = !Running && ready && GetCheckedEntries().Count > 0;
            browseButton.Enabled = !Running;
            entryList.Enabled = !Running;
            descriptionBox.Enabled = !Running;
            compressionBox.Enabled = !Running;
            fileBox.Enabled = !Running;
            // While a job runs, the close button reads Cancel, and its click handler calls Stop
            // instead of Close.
            closeButton.Text = Running ? "Cancel" : "Close";
        }

        private void Browse()
        {
            if (action == BackupAction.Backup)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Backup files (*.oqb)|*.oqb";
                    dialog.DefaultExt = BackupFile.BACKUP_FILE_EXTENSION;
                    dialog.FileName = "backup." + BackupFile.BACKUP_FILE_EXTENSION;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        fileBox.Text = dialog.FileName;
                }
            }
            else
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Filter = "Backup files (*.oqb)|*.oqb|All files (*.*)|*.*";
                    // A file picked for restore is read at once, so its date, description and
                    // groups show before Start.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        OpenBackup(new FileInfo(dialog.FileName));
                }
            }
        }

        /// <summary>
        /// Reads the backup's info and lists its groups; a file that is not a backup shows the
        /// error reading it gave.
        /// </summary>
        private void OpenBackup(FileInfo file)
        {
            BackupInfo info;
            try
            {
                // The info is read into a local first, so a file that can't be read leaves the
                // previous backupInfo and list in place.
                info = new BackupFile(file).GetBackupInfo();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, String.Format("Cannot open {0}: {1}", file.Name, e.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            backupInfo = info;
            fileBox.Text = file.FullName;
            dateValueLabel.Text = info.DateTime.ToString();
            descriptionBox.Text = info.Description;
            entryList.Items.Clear();
            foreach (DatabaseEntry entry in info.Entries)
                entryList.Items.Add(new EntryViewItem(entry, -1));
            // Clears the outcome of an earlier run so it isn't taken for this file's.
            actionLabel.Text = "";
            progressBar.Value = 0;
            UpdateButtons();
        }

        private void Start()
        {
            if (action == BackupAction.Backup)
            {
                BackupInfo info = new BackupInfo(new FileInfo(fileBox.Text.Trim()), DateTime.Now, descriptionBox.Text, (int)compressionBox.Value, GetCheckedEntries());
                worker = new BackupWorker(info);
            }
            else
            {
                // Restore keeps the file, time, description and compression read from the backup
                // and narrows only the groups to the ticked ones.
                BackupInfo info = new BackupInfo(backupInfo.File, backupInfo.DateTime, backupInfo.Description, backupInfo.Compression, GetCheckedEntries());
                worker = new RestoreWorker(Installation.QUANTDAT, info);
            }

            // Per-run state is reset before the handlers are attached, so a second run starts with
            // no errors and no cancel mark.
            stopped = false;
            errors.Clear();
            progressBar.Value = 0;
            // Each handler runs on the worker's thread, and BeginInvoke queues the change onto the
            // window's thread. Progress is capped at 100, so a report of 104 shows as 100.
            worker.ProgressChanged += delegate(object sender, ProgressEventArgs e) { BeginInvoke((MethodInvoker)delegate { progressBar.Value = Math.Min(e.Progress, 100); }); };
            worker.CurrentActionChanged += delegate(object sender, TextEventArgs e) { BeginInvoke((MethodInvoker)delegate { actionLabel.Text = e.Text; }); };
            worker.Error += delegate(object sender, BackupErrorEventArgs e) { BeginInvoke((MethodInvoker)delegate { errors.Add(e.Error); }); };
            worker.Finished += delegate(object sender, FinishedEventArgs e) { BeginInvoke((MethodInvoker)delegate { OnFinished(e.Successfully); }); };
            UpdateButtons();
            // Started last, after the handlers are attached and the controls are disabled, so no
            // early event is missed.
            worker.Start();
        }

        private void OnFinished(bool successfully)
        {
            // Clearing the worker first makes Running false, so UpdateButtons re-enables the
            // controls and closing the window works again.
            worker = null;
            UpdateButtons();

            string name = action == BackupAction.Backup ? "Backup" : "Restore";
            // Success is checked before errors, and errors before cancel; with none of these, the
            // label keeps its last text.
            if (successfully)
            {
                progressBar.Value = 100;
                actionLabel.Text = name + " completed.";
            }
            else if (errors.Count > 0)
            {
                actionLabel.Text = name + " failed.";
                MessageBox.Show(this, errors[0].Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (stopped)
            {
                actionLabel.Text = name + " cancelled.";
            }
        }

        private void Stop()
        {
            stopped = true;
            actionLabel.Text = "Cancelling...";
            // Only asks the worker to stop; the form counts as running until the worker's Finished
            // event arrives.
            worker.Stop();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window stays until the worker has ended; closing it asks the worker to stop.
            if (Running)
            {
                // Refusing the close keeps the form alive for the worker's queued BeginInvoke
                // calls.
                e.Cancel = true;
                Stop();
            }
            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            bool backup = action == BackupAction.Backup;

            fileLabel = new Label();
            fileBox = new TextBox();
            browseButton = new Button();
            dateLabel = new Label();
            dateValueLabel = new Label();
            descriptionLabel = new Label();
            descriptionBox = new TextBox();
            compressionLabel = new Label();
            compressionBox = new NumericUpDown();
            compressionHintLabel = new Label();
            entryList = new ListView();
            actionLabel = new Label();
            progressBar = new ProgressBar();
            startButton = new Button();
            closeButton = new Button();

            fileLabel.Text = "Backup file:";
            fileLabel.SetBounds(12, 15, 88, 20);
            fileBox.SetBounds(100, 12, 262, 22);
            fileBox.ReadOnly = !backup;
            fileBox.TextChanged += delegate { UpdateButtons(); };
            browseButton.Text = "Browse...";
            browseButton.SetBounds(370, 11, 78, 24);
            browseButton.Click += delegate { Browse(); };

            descriptionLabel.Text = "Description:";
            descriptionLabel.SetBounds(12, backup ? 47 : 71, 88, 20);
            descriptionBox.SetBounds(100, backup ? 44 : 68, 348, 22);
            descriptionBox.ReadOnly = !backup;

            compressionLabel.Text = "Compression:";
            compressionLabel.SetBounds(12, 79, 88, 20);
            compressionBox.SetBounds(100, 76, 50, 22);
            compressionBox.Minimum = 0;
            compressionBox.Maximum = 9;
            compressionBox.Value = 6;
            compressionHintLabel.Text = "0 (none) to 9 (best)";
            compressionHintLabel.SetBounds(158, 79, 200, 20);

            dateLabel.Text = "Date:";
            dateLabel.SetBounds(12, 44, 88, 20);
            dateValueLabel.SetBounds(100, 44, 348, 20);

            entryList.SetBounds(12, 108, 436, 170);
            entryList.View = View.Details;
            entryList.CheckBoxes = true;
            entryList.FullRowSelect = true;
            entryList.Columns.Add("Group", 220);
            entryList.Columns.Add("Size, bytes", 160, HorizontalAlignment.Right);
            entryList.ItemChecked += delegate { UpdateButtons(); };

            actionLabel.SetBounds(12, 288, 436, 20);
            progressBar.SetBounds(12, 310, 436, 20);
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;

            startButton.Text = backup ? "&Backup" : "&Restore";
            startButton.SetBounds(292, 344, 75, 26);
            startButton.Click += delegate { Start(); };
            closeButton.Text = "Close";
            closeButton.SetBounds(373, 344, 75, 26);
            closeButton.Click += delegate { if (Running) Stop(); else Close(); };

            Controls.Add(fileLabel);
            Controls.Add(fileBox);
            Controls.Add(browseButton);
            Controls.Add(descriptionLabel);
            Controls.Add(descriptionBox);
            if (backup)
            {
                Controls.Add(compressionLabel);
                Controls.Add(compressionBox);
                Controls.Add(compressionHintLabel);
            }
            else
            {
                Controls.Add(dateLabel);
                Controls.Add(dateValueLabel);
            }
            Controls.Add(entryList);
            Controls.Add(actionLabel);
            Controls.Add(progressBar);
            Controls.Add(startButton);
            Controls.Add(closeButton);

            AcceptButton = startButton;
            ClientSize = new Size(460, 382);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = backup ? "Backup" : "Restore";
        }
    }
}

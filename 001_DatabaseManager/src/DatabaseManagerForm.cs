/*
 * The main window reads the store's groups and files into a grouped list and offers a menu whose
 * handlers open modal dialogs on the store. ShowOverview rebuilds the list from scratch. It runs
 * at startup, on Refresh, and after restore, series and defragment, since these can change the
 * files. The series and defragment handlers catch exceptions and show their message, so a failure
 * there keeps the main window running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DatabaseManager
{
    /// <summary>
    /// The main window: the overview of the data store, and the menu of the jobs that act on it.
    /// </summary>
    public class DatabaseManagerForm : Form
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem databaseMenu;
        private ToolStripMenuItem refreshItem;
        private ToolStripMenuItem backupItem;
        private ToolStripMenuItem restoreItem;
        private ToolStripMenuItem dataSeriesItem;
        private ToolStripMenuItem defragmentItem;
        private ToolStripMenuItem changeLocationItem;
        private ToolStripMenuItem exitItem;
        private Label folderLabel;
        private ListView fileList;
        private Label totalLabel;

        public DatabaseManagerForm()
        {
            InitializeComponent();
            ShowOverview();
        }

        /// <summary>
        /// Reads the store anew and lists each group's files with their sizes, and the total.
        /// </summary>
        public void ShowOverview()
        {
            // The store is read fresh on each call; nothing from the last overview is kept.
            DatabaseInfo database = DatabaseInfo.GetDatabase();
            folderLabel.Text = "Data folder: " + database.Directory.FullName;
            // BeginUpdate holds repainting until EndUpdate, so clearing and refilling shows as one
            // change.
            fileList.BeginUpdate();
            // Groups and items are both cleared, so a refresh doesn't pile rows onto the previous
            // ones.
            fileList.Groups.Clear();
            fileList.Items.Clear();
            foreach (DatabaseEntry entry in database.Entries)
            {
                // The group type's name is the group's key, and the header adds the group's total
                // size.
                ListViewGroup group = new ListViewGroup(entry.GroupType.ToString(), entry.GroupType + " (" + Helper.ToXXXString(entry.TotalSize) + " bytes)");
                fileList.Groups.Add(group);
                foreach (DatabaseFileInfo file in entry.Files)
                {
                    // A file that doesn't exist shows "-" instead of a size, but its row still
                    // appears.
                    ListViewItem item = new ListViewItem(new string[] { file.Name, file.Exists ? Helper.ToXXXString(file.Length) : "-" }, group);
                    fileList.Items.Add(item);
                }
            }
            fileList.EndUpdate();
            totalLabel.Text = "Total: " + Helper.ToXXXString(database.TotalSize) + " bytes";
        }

        /// <summary>
        /// Opens the backup or the restore dialog; after a restore the overview is read anew.
        /// </summary>
        private void ShowBackupForm(Backup.BackupAction action)
        {
            using (Backup.BackupForm form = new Backup.BackupForm(action))
                form.ShowDialog(this);
            // Only a restore changes the store's files; a backup writes only its chosen archive
            // file, so the list stays as it was.
            if (action == Backup.BackupAction.Restore)
                ShowOverview();
        }

        /// <summary>
        /// Opens the list of series with its check and repair; the overview is read anew afterwards.
        /// </summary>
        private void ShowDataSeries()
        {
            try
            {
                using (DataSeries.Management.DataSeriesForm form = new DataSeries.Management.DataSeriesForm())
                    form.ShowDialog(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs whether the dialog closed normally or threw, so the list shows the store's
            // state after any repair.
            ShowOverview();
        }

        /// <summary>
        /// Opens the defragmentation dialog on the store; the overview is read anew afterwards.
        /// </summary>
        private void Defragment()
        {
            try
            {
                // The file is opened here and handed to the dialog, then closed after the dialog
                // returns.
                DrameTix.File.DataFile file = new DrameTix.File.DataFile(DrameTix.Framework.Installation.QUANTDAT.FullName);
                using (DrameTix.Shared.Data.Management.QuantServer.DefragmentForm form = new DrameTix.Shared.Data.Management.QuantServer.DefragmentForm(file))
                    form.ShowDialog(this);
                file.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            ShowOverview();
        }

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            databaseMenu = new ToolStripMenuItem("&Database");
            refreshItem = new ToolStripMenuItem("&Refresh", null, delegate { ShowOverview(); }, Keys.F5);
            backupItem = new ToolStripMenuItem("&Backup...", null, delegate { ShowBackupForm(Backup.BackupAction.Backup); });
            restoreItem = new ToolStripMenuItem("Re&store...", null, delegate { ShowBackupForm(Backup.BackupAction.Restore); });
            dataSeriesItem = new ToolStripMenuItem("Data &series...", null, delegate { ShowDataSeries(); });
            defragmentItem = new ToolStripMenuItem("&Defragment...", null, delegate { Defragment(); });
            changeLocationItem = new ToolStripMenuItem("Change &location...", null, delegate { DatabaseManager.Location.ChangeLocationTool.Run(this); });
            exitItem = new ToolStripMenuItem("E&xit", null, delegate { Close(); });
            folderLabel = new Label();
            fileList = new ListView();
            totalLabel = new Label();

            databaseMenu.DropDownItems.Add(refreshItem);
            databaseMenu.DropDownItems.Add(new ToolStripSeparator());
            databaseMenu.DropDownItems.Add(dataSeriesItem);
            databaseMenu.DropDownItems.Add(defragmentItem);
            databaseMenu.DropDownItems.Add(changeLocationItem);
            databaseMenu.DropDownItems.Add(new ToolStripSeparator());
            databaseMenu.DropDownItems.Add(backupItem);
            databaseMenu.DropDownItems.Add(restoreItem);
            databaseMenu.DropDownItems.Add(new ToolStripSeparator());
            databaseMenu.DropDownItems.Add(exitItem);
            menuStrip.Items.Add(databaseMenu);

            folderLabel.Dock = DockStyle.Top;
            folderLabel.Height = 24;
            folderLabel.TextAlign = ContentAlignment.MiddleLeft;

            fileList.Name = "fileList";
            fileList.Dock = DockStyle.Fill;
            fileList.View = View.Details;
            fileList.FullRowSelect = true;
            fileList.Columns.Add("File", 240);
            fileList.Columns.Add("Size, bytes", 140, HorizontalAlignment.Right);

            totalLabel.Name = "totalLabel";
            totalLabel.Dock = DockStyle.Bottom;
            totalLabel.Height = 24;
            totalLabel.TextAlign = ContentAlignment.MiddleRight;

            Controls.Add(fileList);
            Controls.Add(folderLabel);
            Controls.Add(totalLabel);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new Size(560, 420);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Database Manager";
        }
    }
}

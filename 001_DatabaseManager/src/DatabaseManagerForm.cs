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
            DatabaseInfo database = DatabaseInfo.GetDatabase();
            folderLabel.Text = "Data folder: " + database.Directory.FullName;
            fileList.BeginUpdate();
            fileList.Groups.Clear();
            fileList.Items.Clear();
            foreach (DatabaseEntry entry in database.Entries)
            {
                ListViewGroup group = new ListViewGroup(entry.GroupType.ToString(), entry.GroupType + " (" + Helper.ToXXXString(entry.TotalSize) + " bytes)");
                fileList.Groups.Add(group);
                foreach (DatabaseFileInfo file in entry.Files)
                {
                    ListViewItem item = new ListViewItem(new string[] { file.Name, file.Exists ? Helper.ToXXXString(file.Length) : "-" }, group);
                    fileList.Items.Add(item);
                }
            }
            fileList.EndUpdate();
            totalLabel.Text = "Total: " + Helper.ToXXXString(database.TotalSize) + " bytes";
        }

        internal ListView FileList
        {
            get { return fileList; }
        }

        internal Label TotalLabel
        {
            get { return totalLabel; }
        }

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            databaseMenu = new ToolStripMenuItem("&Database");
            refreshItem = new ToolStripMenuItem("&Refresh", null, delegate { ShowOverview(); }, Keys.F5);
            exitItem = new ToolStripMenuItem("E&xit", null, delegate { Close(); });
            folderLabel = new Label();
            fileList = new ListView();
            totalLabel = new Label();

            databaseMenu.DropDownItems.Add(refreshItem);
            databaseMenu.DropDownItems.Add(new ToolStripSeparator());
            databaseMenu.DropDownItems.Add(exitItem);
            menuStrip.Items.Add(databaseMenu);

            folderLabel.Dock = DockStyle.Top;
            folderLabel.Height = 24;
            folderLabel.TextAlign = ContentAlignment.MiddleLeft;

            fileList.Dock = DockStyle.Fill;
            fileList.View = View.Details;
            fileList.FullRowSelect = true;
            fileList.Columns.Add("File", 240);
            fileList.Columns.Add("Size, bytes", 140, HorizontalAlignment.Right);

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

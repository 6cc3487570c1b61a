/*
 * Modal dialog that shows the store's current folder and takes a new folder, typed or picked by
 * browsing, plus a choice between copying the files and only changing the folder; Info is set, and
 * the dialog closes with OK, only once a non-blank folder is accepted.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DatabaseManager.Location
{
    /// <summary>
    /// Asks for the store's new folder and whether its files are copied there. Info holds the
    /// answer after OK.
    /// </summary>
    class ChangeLocationForm : Form
    {
        private Label currentLabel;
        private Label newLabel;
        private TextBox folderBox;
        private Button browseButton;
        private RadioButton copyButton;
        private RadioButton changeOnlyButton;
        private Button okButton;
        private Button cancelButton;

        public ChangeLocationForm(DirectoryInfo current)
        {
            InitializeComponent();
            currentLabel.Text = "Current folder: " + current.FullName;
        }

        public ChangeLocationInfo Info { get; private set; }

        private void Browse()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Opens the browser at the typed path; cancelling the browser leaves the box
                // unchanged.
                dialog.SelectedPath = folderBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    folderBox.Text = dialog.SelectedPath;
            }
        }

        private void Accept()
        {
            // A blank entry keeps the dialog open with Info still null.
            if (folderBox.Text.Trim().Length == 0)
                return;
            Info = new ChangeLocationInfo(new DirectoryInfo(folderBox.Text.Trim()), copyButton.Checked ? ChangeLocationAction.CopyFiles : ChangeLocationAction.ChangeOnly);
            // Setting DialogResult closes the form, so Info is assigned first.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            currentLabel = new Label();
            newLabel = new Label();
            folderBox = new TextBox();
            browseButton = new Button();
            copyButton = new RadioButton();
            changeOnlyButton = new RadioButton();
            okButton = new Button();
            cancelButton = new Button();

            currentLabel.Location = new Point(12, 12);
            currentLabel.Size = new Size(456, 20);
            currentLabel.TextAlign = ContentAlignment.MiddleLeft;

            newLabel.Location = new Point(12, 42);
            newLabel.Size = new Size(80, 20);
            newLabel.Text = "New folder:";
            newLabel.TextAlign = ContentAlignment.MiddleLeft;

            folderBox.Location = new Point(92, 42);
            folderBox.Size = new Size(290, 20);

            browseButton.Location = new Point(392, 40);
            browseButton.Size = new Size(75, 24);
            browseButton.Text = "Browse...";
            browseButton.Click += delegate { Browse(); };

            copyButton.Location = new Point(12, 74);
            copyButton.Size = new Size(456, 20);
            copyButton.Text = "Copy the store's files to the new folder";
            copyButton.Checked = true;

            changeOnlyButton.Location = new Point(12, 98);
            changeOnlyButton.Size = new Size(456, 20);
            changeOnlyButton.Text = "Only change the folder";

            okButton.Location = new Point(311, 132);
            okButton.Size = new Size(75, 24);
            okButton.Text = "OK";
            okButton.Click += delegate { Accept(); };

            cancelButton.Location = new Point(392, 132);
            cancelButton.Size = new Size(75, 24);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;

            Controls.Add(currentLabel);
            Controls.Add(newLabel);
            Controls.Add(folderBox);
            Controls.Add(browseButton);
            Controls.Add(copyButton);
            Controls.Add(changeOnlyButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(480, 168);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Change location";
        }
    }
}

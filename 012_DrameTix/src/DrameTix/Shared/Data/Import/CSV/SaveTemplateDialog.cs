/*
 * Dialog that asks for a template name, with the existing names offered in a drop-down. SetNames
 * must run before the dialog closes, because OnClosing compares the trimmed text against that
 * stored array. If the user accepts a name already in the array, the dialog asks whether to
 * overwrite, and answering No keeps it open. The OK button is enabled only while the trimmed text
 * is non-empty.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    /// <summary>
    /// Asks for a template name. Accepting with a name already in the list set by SetNames asks
    /// before overwriting.
    /// </summary>
    public class SaveTemplateDialog : Form
    {
        /// <summary>
        /// The array passed to SetNames. OnClosing reads it to detect an overwrite.
        /// </summary>
        private string[] names;
        private Label label;
        private ComboBox nameComboBox;
        private Button okButton;
        private Button cancelButton;
        private Container components;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SaveTemplateDialog()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            label = new Label();
            nameComboBox = new ComboBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();

            label.Location = new System.Drawing.Point(8, 8);
            label.Name = StringTable.StringLookup.GetString(3586);
            label.Size = new System.Drawing.Size(152, 24);
            label.TabIndex = 0;
            label.Text = StringTable.StringLookup.GetString(14848);

            nameComboBox.Location = new System.Drawing.Point(32, 32);
            nameComboBox.Name = StringTable.StringLookup.GetString(14908);
            nameComboBox.Size = new System.Drawing.Size(160, 21);
            nameComboBox.TabIndex = 1;
            nameComboBox.Text = StringTable.StringLookup.GetString(14928);
            nameComboBox.TextChanged += OnNameTextChanged;

            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(40, 64);
            okButton.Name = StringTable.StringLookup.GetString(2822);
            okButton.Size = new System.Drawing.Size(72, 24);
            okButton.TabIndex = 2;
            okButton.Text = StringTable.StringLookup.GetString(2836);

            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(120, 64);
            cancelButton.Name = StringTable.StringLookup.GetString(2784);
            cancelButton.Size = new System.Drawing.Size(64, 24);
            cancelButton.TabIndex = 3;
            cancelButton.Text = StringTable.StringLookup.GetString(2806);

            AcceptButton = okButton;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(226, 103);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(nameComboBox);
            Controls.Add(label);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.StringLookup.GetString(14950);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringTable.StringLookup.GetString(14990);
            ResumeLayout(false);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNames(string[] names)
        {
            // The array is kept as given, so the overwrite check sees the same names that fill the
            // list.
            this.names = names;
            nameComboBox.BeginUpdate();
            nameComboBox.Items.Clear();
            foreach (string item in names)
            {
                nameComboBox.Items.Add(item);
            }
            nameComboBox.Text = "";
            nameComboBox.EndUpdate();
        }

        /// <summary>
        /// Surrounding spaces are stripped, so " Daily " is treated as "Daily" by both the
        /// overwrite check and the OK-button rule.
        /// </summary>
        public string TemplateName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return nameComboBox.Text.Trim(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(CancelEventArgs e)
        {
            string name = TemplateName;
            bool flag = false;
            string[] names = this.names;
            int i = 0;
            // The match is an exact, case-sensitive equality, so "daily" does not match "Daily".
            // The loop stops at the first match.
            while (i < names.Length)
            {
                string text = names[i];
                if (text == name)
                {
                    flag = true;
                    break;
                }
                i++;
            }
            // The prompt appears only on an OK close. Cancel, Esc or the close box dismiss the
            // dialog without asking.
            if (flag && DialogResult == DialogResult.OK && MessageBox.Show(StringTable.StringLookup.GetString(15032) + name + StringTable.StringLookup.GetString(15076) + Environment.NewLine + StringTable.StringLookup.GetString(15114), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnNameTextChanged(object sender, EventArgs e)
        {
            // Text made only of spaces trims to "" and disables OK.
            okButton.Enabled = TemplateName != "";
        }
    }
}

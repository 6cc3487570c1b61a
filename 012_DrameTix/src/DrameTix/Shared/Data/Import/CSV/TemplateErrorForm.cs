/*
 * Modal window that lists template error messages in a read-only, scrolling, non-wrapping text
 * box. Its single button closes it through both Enter and Esc.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    public class TemplateErrorForm : Form
    {
        private TextBox errorTextBox;
        private Button okButton;
        private Container components;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TemplateErrorForm()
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
            errorTextBox = new TextBox();
            okButton = new Button();
            SuspendLayout();

            errorTextBox.BackColor = System.Drawing.SystemColors.Window;
            errorTextBox.Location = new System.Drawing.Point(8, 8);
            errorTextBox.Multiline = true;
            errorTextBox.Name = StringTable.StringLookup.GetString(15616);
            errorTextBox.ReadOnly = true;
            errorTextBox.ScrollBars = ScrollBars.Both;
            errorTextBox.Size = new System.Drawing.Size(440, 216);
            errorTextBox.TabIndex = 0;
            errorTextBox.Text = "";
            errorTextBox.WordWrap = false;

            okButton.DialogResult = DialogResult.Cancel;
            okButton.Location = new System.Drawing.Point(200, 232);
            okButton.Name = StringTable.StringLookup.GetString(2822);
            okButton.Size = new System.Drawing.Size(72, 24);
            okButton.TabIndex = 1;
            okButton.Text = StringTable.StringLookup.GetString(2836);

            AcceptButton = okButton;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = okButton;
            ClientSize = new System.Drawing.Size(458, 269);
            Controls.Add(okButton);
            Controls.Add(errorTextBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.StringLookup.GetString(15638);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = StringTable.StringLookup.GetString(15676);
            ResumeLayout(false);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetErrors(string[] lines)
        {
            // Clearing first means each call replaces the previous list instead of adding to it.
            // Each line, the last included, ends with a newline.
            errorTextBox.Clear();
            foreach (string item in lines)
            {
                errorTextBox.AppendText(item + Environment.NewLine);
            }
        }
    }
}

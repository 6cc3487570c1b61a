/*
 * A modal dialog that lists the assemblies reported by GAC.Assemblies, one GacViewItem per row,
 * sorted by name because the name is each item's text. OK, Enter or a double-click close it with
 * DialogResult.OK. The caller then reads SelectedAssemblies for the highlighted rows.
 */
namespace DrameTix.Shared.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class GacBrowserForm : Form
    {
        private Panel panel1;
        private ListView listView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button btnOK;
        private Button btnCancel;
        private ColumnHeader columnHeader3;
        private Container components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GacBrowserForm()
        {
            this.InitializeComponent();
            // BeginUpdate and EndUpdate bracket the loop so the list repaints once rather than
            // once per added item.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            foreach (AssemblyName name in GAC.Assemblies)
            {
                this.listView.Items.Add(new GacViewItem(name));
            }
            this.listView.EndUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK, the same as pressing
            // the OK button.
            base.DialogResult = DialogResult.OK;
            base.Close();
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
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.listView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x11f);
            this.panel1.Name = StringTable.StringLookup.GetString(0x2a);
            this.panel1.Size = new Size(0x1c5, 40);
            this.panel1.TabIndex = 0;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0xe0, 8);
            this.btnCancel.Name = StringTable.StringLookup.GetString(0xae0);
            this.btnCancel.Size = new Size(0x48, 0x18);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = StringTable.StringLookup.GetString(0xaf6);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x8f, 8);
            this.btnOK.Name = StringTable.StringLookup.GetString(0xb06);
            this.btnOK.Size = new Size(0x48, 0x18);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = StringTable.StringLookup.GetString(0xb14);
            this.listView.BorderStyle = BorderStyle.None;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.Location = new Point(0, 0);
            this.listView.Name = StringTable.StringLookup.GetString(0x37c);
            this.listView.ShowGroups = false;
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new Size(0x1c5, 0x11f);
            this.listView.Sorting = SortOrder.Ascending;
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
            this.columnHeader1.Text = StringTable.StringLookup.GetString(750);
            this.columnHeader1.Width = 0xb8;
            this.columnHeader2.Text = StringTable.StringLookup.GetString(0x2fa);
            this.columnHeader2.Width = 0x6d;
            this.columnHeader3.Text = StringTable.StringLookup.GetString(0xb1c);
            this.columnHeader3.TextAlign = HorizontalAlignment.Right;
            this.columnHeader3.Width = 130;
            base.AcceptButton = this.btnOK;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x1c5, 0x147);
            base.Controls.Add(this.listView);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.StringLookup.GetString(0xb4a);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.StringLookup.GetString(0x34e);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public AssemblyName[] SelectedAssemblies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                List<AssemblyName> list = new List<AssemblyName>();
                // The cast holds because the constructor adds only GacViewItem rows; when nothing
                // is selected the result is an empty array.
                foreach (GacViewItem item in this.listView.SelectedItems)
                {
                    list.Add(item.AssemblyName);
                }
                return list.ToArray();
            }
        }
    }
}

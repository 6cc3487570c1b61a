/*
 * Dialog that lists a RandomDataProvider's market data records in a single details-view list.
 * SetProvider must be called before the form is shown, because OnShown reads the provider's
 * records and fills the list with one item per record.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DrameTix.Providers;
using DrameTix.Providers.Records;
using DrameTix.Simulation;
using DrameTix.Simulation.Design;
using RecordViewItems;

namespace RandomDataProviderDialog
{
    internal class RandomDataProviderForm : Form
    {
        private RandomDataProvider fProvider;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private ListView listView2;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        #region Constructors
        public RandomDataProviderForm()
        {
            this.InitializeComponent();
        }
        #endregion

        public void SetProvider(RandomDataProvider provider)
        {
            this.fProvider = provider;
        }

        protected override void OnShown(EventArgs e)
        {
            // Loading on show rather than in the constructor leaves room for SetProvider to run
            // first; with no provider set, this throws.
            this.UpdateRecords();
            base.OnShown(e);
        }

        private void UpdateRecords()
        {
            // BeginUpdate and EndUpdate suppress redraws while the list is rebuilt, and Clear
            // keeps repeated calls from duplicating rows.
            this.listView2.BeginUpdate();
            this.listView2.Items.Clear();

            // The list shows only what this call returns and is not refreshed while the form stays
            // open.
            foreach (MarketDataRecord record in this.fProvider.GetRecordsSnapshot())
                this.listView2.Items.Add((ListViewItem)new RandomMarketDataRecordListViewItem(record));

            this.listView2.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, not from a finalizer.
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.listView2 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();

            this.tabControl1.Controls.Add((Control)this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = HiddenStrings.ResourceStrings.GetString(180);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(495, 378);
            this.tabControl1.TabIndex = 0;

            this.tabPage1.Controls.Add((Control)this.listView2);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = HiddenStrings.ResourceStrings.GetString(206);
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(487, 352);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = HiddenStrings.ResourceStrings.GetString(226);
            this.tabPage1.UseVisualStyleBackColor = true;

            this.listView2.Columns.AddRange(new ColumnHeader[3]
            {
        this.columnHeader1,
        this.columnHeader2,
        this.columnHeader3
            });
            this.listView2.Dock = DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView2.LabelWrap = false;
            this.listView2.Location = new Point(3, 3);
            this.listView2.Name = HiddenStrings.ResourceStrings.GetString(246);
            this.listView2.ShowGroups = false;
            this.listView2.ShowItemToolTips = true;
            this.listView2.Size = new Size(481, 346);
            this.listView2.TabIndex = 0;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = View.Details;

            this.columnHeader1.Text = HiddenStrings.ResourceStrings.GetString(272);
            this.columnHeader1.Width = 124;
            this.columnHeader2.Text = HiddenStrings.ResourceStrings.GetString(296);
            this.columnHeader2.TextAlign = HorizontalAlignment.Center;
            this.columnHeader2.Width = 80;
            this.columnHeader3.Text = HiddenStrings.ResourceStrings.GetString(312);
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 80;

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(495, 378);
            this.Controls.Add((Control)this.tabControl1);
            this.MinimizeBox = false;
            this.Name = HiddenStrings.ResourceStrings.GetString(328);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = HiddenStrings.ResourceStrings.GetString(348);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

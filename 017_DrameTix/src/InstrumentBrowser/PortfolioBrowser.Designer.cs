namespace InstrumentBrowser
{
    partial class PortfolioBrowser
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortfolioBrowser));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.OpenOrderInstrumentGroupBox = new System.Windows.Forms.GroupBox();
            this.orderTreeView = new System.Windows.Forms.TreeView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenOrdersGroupBox = new System.Windows.Forms.GroupBox();
            this.orderListView = new System.Windows.Forms.ListView();
            this.sessionOrderIdColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.instrumentIdColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.orderTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.sideColumnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.OpenOrderListStatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.OpenOrderListContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.replaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.OpenOrderInstrumentGroupBox.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.OpenOrdersGroupBox.SuspendLayout();
            this.OpenOrderListContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.OpenOrderInstrumentGroupBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.OpenOrdersGroupBox);
            this.splitContainer1.Size = new System.Drawing.Size(733, 366);
            this.splitContainer1.SplitterDistance = 244;
            this.splitContainer1.TabIndex = 0;
            // 
            // OpenOrderInstrumentGroupBox
            // 
            this.OpenOrderInstrumentGroupBox.Controls.Add(this.orderTreeView);
            this.OpenOrderInstrumentGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OpenOrderInstrumentGroupBox.Location = new System.Drawing.Point(0, 0);
            this.OpenOrderInstrumentGroupBox.Name = "OpenOrderInstrumentGroupBox";
            this.OpenOrderInstrumentGroupBox.Size = new System.Drawing.Size(244, 366);
            this.OpenOrderInstrumentGroupBox.TabIndex = 2;
            this.OpenOrderInstrumentGroupBox.TabStop = false;
            this.OpenOrderInstrumentGroupBox.Text = "Active Orders";
            // 
            // orderTreeView
            // 
            this.orderTreeView.ContextMenuStrip = this.contextMenuStrip2;
            this.orderTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderTreeView.HideSelection = false;
            this.orderTreeView.ImageIndex = 0;
            this.orderTreeView.ImageList = this.OpenOrderListStatusImageList;
            this.orderTreeView.Location = new System.Drawing.Point(3, 16);
            this.orderTreeView.Name = "orderTreeView";
            this.orderTreeView.SelectedImageIndex = 0;
            this.orderTreeView.ShowNodeToolTips = true;
            this.orderTreeView.ShowRootLines = false;
            this.orderTreeView.Size = new System.Drawing.Size(238, 347);
            this.orderTreeView.TabIndex = 0;
            this.orderTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.orderTreeView_BeforeCollapse);
            this.orderTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.orderTreeView_AfterSelect);
            this.orderTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.orderTreeView_MouseDown);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replaceToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(128, 26);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_OnOpening);
            // 
            // replaceToolStripMenuItem
            // 
            this.replaceToolStripMenuItem.Image = global::DrameTix.RTS.Properties.Resources.GetImage();
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            this.replaceToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.replaceToolStripMenuItem.Text = "Replace...";
            this.replaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            // 
            // OpenOrdersGroupBox
            // 
            this.OpenOrdersGroupBox.Controls.Add(this.orderListView);
            this.OpenOrdersGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OpenOrdersGroupBox.Location = new System.Drawing.Point(0, 0);
            this.OpenOrdersGroupBox.Name = "OpenOrdersGroupBox";
            this.OpenOrdersGroupBox.Size = new System.Drawing.Size(485, 366);
            this.OpenOrdersGroupBox.TabIndex = 2;
            this.OpenOrdersGroupBox.TabStop = false;
            this.OpenOrdersGroupBox.Text = "Active Orders";
            // 
            // orderListView
            // 
            this.orderListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.sessionOrderIdColumnHeader,
            this.instrumentIdColumnHeader,
            this.orderTypeColumnHeader,
            this.sideColumnHeader9});
            this.orderListView.ContextMenuStrip = this.OpenOrderListContextMenuStrip;
            this.orderListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.orderListView.FullRowSelect = true;
            this.orderListView.GridLines = true;
            this.orderListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.orderListView.HideSelection = false;
            this.orderListView.LabelEdit = true;
            this.orderListView.Location = new System.Drawing.Point(3, 16);
            this.orderListView.MultiSelect = false;
            this.orderListView.Name = "orderListView";
            this.orderListView.ShowGroups = false;
            this.orderListView.ShowItemToolTips = true;
            this.orderListView.Size = new System.Drawing.Size(479, 347);
            this.orderListView.SmallImageList = this.imageList1;
            this.orderListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.orderListView.TabIndex = 0;
            this.orderListView.UseCompatibleStateImageBehavior = false;
            this.orderListView.View = System.Windows.Forms.View.Details;
            // 
            // sessionOrderIdColumnHeader
            // 
            this.sessionOrderIdColumnHeader.Text = "securityDescription";
            this.sessionOrderIdColumnHeader.Width = 96;
            // 
            // instrumentIdColumnHeader
            // 
            this.instrumentIdColumnHeader.Text = "Instrument Id";
            this.instrumentIdColumnHeader.Width = 130;
            // 
            // orderTypeColumnHeader
            // 
            this.orderTypeColumnHeader.Text = "Side";
            this.orderTypeColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.orderTypeColumnHeader.Width = 90;
            // 
            // sideColumnHeader9
            // 
            this.sideColumnHeader9.Text = "Mnemo";
            this.sideColumnHeader9.Width = 220;
            // 
            // OpenOrderListStatusImageList
            // 
            this.OpenOrderListStatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OpenOrderListStatusImageList.ImageStream")));
            this.OpenOrderListStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.OpenOrderListStatusImageList.Images.SetKeyName(0, "OPEN");
            this.OpenOrderListStatusImageList.Images.SetKeyName(1, "PENDING_NEW");
            this.OpenOrderListStatusImageList.Images.SetKeyName(2, "NEW");
            this.OpenOrderListStatusImageList.Images.SetKeyName(3, "PARTIALLY_FILLED");
            // 
            // OpenOrderListContextMenuStrip
            // 
            this.OpenOrderListContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replaceToolStripMenuItem1});
            this.OpenOrderListContextMenuStrip.Name = "contextMenuStrip1";
            this.OpenOrderListContextMenuStrip.Size = new System.Drawing.Size(128, 26);
            this.OpenOrderListContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.OpenOrderListContextMenuStrip_Opening);
            // 
            // replaceToolStripMenuItem1
            // 
            this.replaceToolStripMenuItem1.Image = global::DrameTix.RTS.Properties.Resources.GetImage();
            this.replaceToolStripMenuItem1.Name = "replaceToolStripMenuItem1";
            this.replaceToolStripMenuItem1.Size = new System.Drawing.Size(127, 22);
            this.replaceToolStripMenuItem1.Text = "Replace...";
            this.replaceToolStripMenuItem1.Click += new System.EventHandler(this.replaceToolStripMenuItem1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "REJECTED");
            // 
            // OpenOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "OpenOrderForm";
            this.Size = new System.Drawing.Size(733, 366);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.OpenOrderInstrumentGroupBox.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.OpenOrdersGroupBox.ResumeLayout(false);
            this.OpenOrderListContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox OpenOrderInstrumentGroupBox;
        private System.Windows.Forms.TreeView orderTreeView;
        private System.Windows.Forms.GroupBox OpenOrdersGroupBox;
        private System.Windows.Forms.ListView orderListView;
        private System.Windows.Forms.ColumnHeader sessionOrderIdColumnHeader;
        private System.Windows.Forms.ColumnHeader instrumentIdColumnHeader;
        private System.Windows.Forms.ColumnHeader orderTypeColumnHeader;
        private System.Windows.Forms.ColumnHeader sideColumnHeader9;
        private System.Windows.Forms.ImageList OpenOrderListStatusImageList;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip OpenOrderListContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem1;

    }
}

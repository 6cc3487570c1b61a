/*
 * A WinForms user control that shows markets and their boards as a tree on the left and a detailed
 * list of securities on the right. PopulateTree builds one root node, adds markets under it,
 * places each board under the market whose id it carries, then files each security under the root,
 * its market and its board. Selecting a node refills the list from that node's Securities
 * collection. Both panes have a Properties context menu that opens an AccountSelectionForm for the
 * selected node or item. Each menu's Opening handler enables Properties only when that action has
 * a target.
 */
namespace SecuritiesBrowser
{
    using BoardModel;
    using SecurityItems;
    using MarketModel;
    using Securities;
    using SelectionDialogs;
    using DrameTix.RTS.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class SecurityBrowserControl : UserControl
    {
        private ColumnHeader symbolColumn;
        private ListView listView;
        private GroupBox securitiesGroupBox;
        private IContainer components;
        private ContextMenuStrip listContextMenu;
        private ContextMenuStrip treeContextMenu;
        private GroupBox instrumentsGroupBox;
        private ColumnHeader futuresColumn;
        private ColumnHeader typeColumn;
        private ColumnHeader descriptionColumn;
        private ToolStripMenuItem treePropertiesMenuItem;
        private ToolStripMenuItem listPropertiesMenuItem;
        private TreeView treeView;
        private ImageList treeImageList;
        private ImageList listImageList;
        private SplitContainer splitContainer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityBrowserControl()
        {
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopulateTree(MarketRecord[] markets, BoardRecord[] boards, SecurityInfo[] securities)
        {
            MarketNodes.MarketNode root = new MarketNodes.MarketNode();
            foreach (MarketRecord market in markets)
            {
                root.AddMarket(market);
            }
            foreach (BoardRecord board in boards)
            {
                ProviderNodes.ProviderNode marketNode;
                // A board whose MARKETID matches no added market is dropped without notice.
                if (root.TryGetMarket(board.MARKETID, out marketNode))
                {
                    marketNode.AddBoard(board);
                }
            }
            foreach (SecurityInfo security in securities)
            {
                ProviderNodes.ProviderNode securityMarketNode;
                BoardNodes.BoardNode boardNode;
                // The security goes on the root before any lookup, so the root lists every
                // security, even one with an unknown market code or board.
                root.Securities.Add(security);
                if (root.TryGetMarket(security.MARKETCODE, out securityMarketNode))
                {
                    securityMarketNode.Securities.Add(security);
                    // The board is looked up only within the matched market, so a security with an
                    // unknown market never reaches a board node.
                    if (securityMarketNode.TryGetBoard(security.SECBOARD, out boardNode))
                    {
                        boardNode.Securities.Add(security);
                    }
                }
            }
            // The whole tree is replaced between BeginUpdate and EndUpdate, so it is not redrawn
            // at each step. Sort uses the TreeView's default order, which is alphabetical by node
            // text.
            this.treeView.BeginUpdate();
            this.treeView.Nodes.Clear();
            this.treeView.Nodes.Add(root);
            this.treeView.Sort();
            this.treeView.EndUpdate();
            root.Expand();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreeView_MouseDown(object o, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click moves the selection to the node under the cursor, so the context
                // menu acts on that node. Clicking empty space selects nothing, and the Opening
                // handler then disables Properties.
                this.treeView.SelectedNode = this.treeView.GetNodeAt(e.Location);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreeView_BeforeCollapse(object o, TreeViewCancelEventArgs e)
        {
            // Cancelling the collapse of the parentless root keeps the top level always open.
            if (e.Node.Parent == null)
            {
                e.Cancel = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool o)
        {
            // Disposing the container also releases the context menus and image lists that were
            // created with it.
            if (o && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SecurityBrowserControl));
            this.splitContainer = new SplitContainer();
            this.instrumentsGroupBox = new GroupBox();
            this.treeView = new TreeView();
            this.treeContextMenu = new ContextMenuStrip(this.components);
            this.treePropertiesMenuItem = new ToolStripMenuItem();
            this.treeImageList = new ImageList(this.components);
            this.securitiesGroupBox = new GroupBox();
            this.listView = new ListView();
            this.symbolColumn = new ColumnHeader();
            this.descriptionColumn = new ColumnHeader();
            this.typeColumn = new ColumnHeader();
            this.futuresColumn = new ColumnHeader();
            this.listContextMenu = new ContextMenuStrip(this.components);
            this.listPropertiesMenuItem = new ToolStripMenuItem();
            this.listImageList = new ImageList(this.components);
            ((ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.instrumentsGroupBox.SuspendLayout();
            this.treeContextMenu.SuspendLayout();
            this.securitiesGroupBox.SuspendLayout();
            this.listContextMenu.SuspendLayout();
            base.SuspendLayout();
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.instrumentsGroupBox);
            this.splitContainer.Panel2.Controls.Add(this.securitiesGroupBox);
            this.splitContainer.Size = new Size(0x2db, 0x14b);
            this.splitContainer.SplitterDistance = 0xf2;
            this.splitContainer.TabIndex = 0;
            this.instrumentsGroupBox.Controls.Add(this.treeView);
            this.instrumentsGroupBox.Dock = DockStyle.Fill;
            this.instrumentsGroupBox.Location = new Point(0, 0);
            this.instrumentsGroupBox.Name = "_instruments";
            this.instrumentsGroupBox.Size = new Size(0xf2, 0x14b);
            this.instrumentsGroupBox.TabIndex = 0;
            this.instrumentsGroupBox.TabStop = false;
            this.instrumentsGroupBox.Text = "Instruments";
            this.treeView.ContextMenuStrip = this.treeContextMenu;
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.treeImageList;
            this.treeView.Location = new Point(3, 0x10);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new Size(0xec, 0x138);
            this.treeView.TabIndex = 0;
            this.treeView.BeforeCollapse += new TreeViewCancelEventHandler(this.TreeView_BeforeCollapse);
            this.treeView.AfterSelect += new TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeView.MouseDown += new MouseEventHandler(this.TreeView_MouseDown);
            this.treeContextMenu.Items.AddRange(new ToolStripItem[] { this.treePropertiesMenuItem });
            this.treeContextMenu.Name = "_contextMenuStrip1";
            this.treeContextMenu.Size = new Size(0x80, 0x1a);
            this.treeContextMenu.Opening += new CancelEventHandler(this.TreeContextMenu_Opening);
            this.treePropertiesMenuItem.Image = Resources.GetImage();
            this.treePropertiesMenuItem.Name = "toolStripMenuItem1";
            this.treePropertiesMenuItem.Size = new Size(0x7f, 0x16);
            this.treePropertiesMenuItem.Text = "Properties";
            this.treePropertiesMenuItem.Click += new EventHandler(this.TreePropertiesMenuItem_Click);
            this.treeImageList.ImageStream = (ImageListStreamer)resources.GetObject("_imageList.ImageStream");
            this.treeImageList.TransparentColor = Color.Transparent;
            this.treeImageList.Images.SetKeyName(0, "folder.png");
            this.treeImageList.Images.SetKeyName(1, "folder_instrument.png");
            this.treeImageList.Images.SetKeyName(2, "instrument.png");
            this.securitiesGroupBox.Controls.Add(this.listView);
            this.securitiesGroupBox.Dock = DockStyle.Fill;
            this.securitiesGroupBox.Location = new Point(0, 0);
            this.securitiesGroupBox.Name = "_securities";
            this.securitiesGroupBox.Size = new Size(0x1e5, 0x14b);
            this.securitiesGroupBox.TabIndex = 0;
            this.securitiesGroupBox.TabStop = false;
            this.securitiesGroupBox.Text = "Securities";
            this.listView.Columns.AddRange(new ColumnHeader[] { this.symbolColumn, this.descriptionColumn, this.typeColumn, this.futuresColumn });
            this.listView.ContextMenuStrip = this.listContextMenu;
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.LabelWrap = false;
            this.listView.Location = new Point(3, 0x10);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowGroups = false;
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new Size(0x1df, 0x138);
            this.listView.SmallImageList = this.listImageList;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            this.symbolColumn.Text = "Symbol";
            this.symbolColumn.Width = 0x70;
            this.descriptionColumn.Text = "Description";
            this.descriptionColumn.Width = 0x71;
            this.typeColumn.Text = "Type";
            this.typeColumn.TextAlign = HorizontalAlignment.Right;
            this.typeColumn.Width = 0x58;
            this.futuresColumn.Text = "DrameTix.Futures";
            this.futuresColumn.TextAlign = HorizontalAlignment.Right;
            this.futuresColumn.Width = 0x68;
            this.listContextMenu.Items.AddRange(new ToolStripItem[] { this.listPropertiesMenuItem });
            this.listContextMenu.Name = "_contextMenuStrip2";
            this.listContextMenu.Size = new Size(0x80, 0x1a);
            this.listContextMenu.Opening += new CancelEventHandler(this.ListContextMenu_Opening);
            this.listPropertiesMenuItem.Image = Resources.GetImage();
            this.listPropertiesMenuItem.Name = "_toolStripMenuItem2";
            this.listPropertiesMenuItem.Size = new Size(0x98, 0x16);
            this.listPropertiesMenuItem.Text = "Properties";
            this.listPropertiesMenuItem.Click += new EventHandler(this.ListPropertiesMenuItem_Click);
            this.listImageList.ImageStream = (ImageListStreamer)resources.GetObject("_imageList1.ImageStream");
            this.listImageList.TransparentColor = Color.Transparent;
            this.listImageList.Images.SetKeyName(0, "instrument.png");
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.splitContainer);
            base.Name = "InstrumentManager";
            base.Size = new Size(0x2db, 0x14b);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.instrumentsGroupBox.ResumeLayout(false);
            this.treeContextMenu.ResumeLayout(false);
            this.securitiesGroupBox.ResumeLayout(false);
            this.listContextMenu.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreeView_AfterSelect(object o, TreeViewEventArgs e)
        {
            base.Cursor = Cursors.WaitCursor;
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            // Sorting stays off while items are added and is switched to Ascending afterwards, so
            // the list is sorted once and not on every insert.
            this.listView.Sorting = SortOrder.None;
            if (this.treeView.SelectedNode is SecurityTree.SecurityNode)
            {
                foreach (SecurityInfo security in ((SecurityTree.SecurityNode) this.treeView.SelectedNode).Securities)
                {
                    this.listView.Items.Add(new SecurityListItem(security));
                }
                // The title shows the count, for example 12 securities gives "Securities [12]",
                // while an empty node shows the plain title.
                this.securitiesGroupBox.Text = (((SecurityTree.SecurityNode) this.treeView.SelectedNode).Securities.Count == 0) ? "Securities" : ("Securities [" + ((SecurityTree.SecurityNode) this.treeView.SelectedNode).Securities.Count + "]");
            }
            else
            {
                // Any node that is not a SecurityNode leaves the list empty.
                this.securitiesGroupBox.Text = "Securities";
            }
            this.listView.Sorting = SortOrder.Ascending;
            this.listView.EndUpdate();
            base.Cursor = Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreePropertiesMenuItem_Click(object o, EventArgs e)
        {
            // This cast relies on TreeContextMenu_Opening, which enables this item only for a
            // SecurityNode with a non-null owner.
            SecurityTree.SecurityNode node = (SecurityTree.SecurityNode) this.treeView.SelectedNode;
            AccountSelectionForm form = new AccountSelectionForm();
            form.LoadAccounts(node.Text, node.GetOwner());
            // ShowDialog blocks until the form closes. A form shown modally is not disposed on
            // close, so it is disposed here.
            form.ShowDialog(this);
            form.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListPropertiesMenuItem_Click(object o, EventArgs e)
        {
            // Indexing item 0 relies on ListContextMenu_Opening, which enables this item only when
            // exactly one row is selected.
            SecurityListItem item = (SecurityListItem) this.listView.SelectedItems[0];
            AccountSelectionForm form = new AccountSelectionForm();
            form.LoadAccounts(item.Security().SECNAME, item.Security());
            form.ShowDialog(this);
            form.Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreeContextMenu_Opening(object o, CancelEventArgs e)
        {
            if (this.treeView.SelectedNode is SecurityTree.SecurityNode)
            {
                SecurityTree.SecurityNode node = (SecurityTree.SecurityNode) this.treeView.SelectedNode;
                this.treePropertiesMenuItem.Enabled = node.GetOwner() != null;
            }
            else
            {
                this.treePropertiesMenuItem.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListContextMenu_Opening(object o, CancelEventArgs e)
        {
            // MultiSelect is off, so the count can only be 0 or 1.
            this.listPropertiesMenuItem.Enabled = this.listView.SelectedItems.Count == 1;
        }
    }
}

/*
 * Shows a connected client's contracts and accounts in a window with two tabs. LoadFromConnection
 * fills a tree of contract groups and a flat account list. Selecting a tree node refills the
 * contract list and the status count from that node's contracts. Double-clicking a contract row,
 * or the context menu items when exactly one row is selected, opens a modal detail dialog for that
 * contract or account. The constructor runs InitializeComponent first, because every handler uses
 * the controls it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OecContractBrowser
{
    class ContractBrowserForm : Form
    {
        /// <summary>
        /// Owns the context menus and image lists created with it, so Dispose frees them together.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem closeMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private TabControl tabControl;
        private TabPage contractsTabPage;
        private ListView contractListView;
        private ColumnHeader contractColumnHeader1;
        private ColumnHeader contractColumnHeader2;
        private ColumnHeader contractColumnHeader3;
        private ColumnHeader contractColumnHeader4;
        private ColumnHeader contractColumnHeader5;
        private ImageList contractImageList;
        private ContextMenuStrip contractContextMenu;
        private ToolStripMenuItem showContractMenuItem;
        private Splitter splitter;
        private TreeView contractTreeView;
        private ImageList treeImageList;
        private TabPage accountsTabPage;
        private ListView accountListView;
        private ColumnHeader accountColumnHeader1;
        private ColumnHeader accountColumnHeader2;
        private ColumnHeader accountColumnHeader3;
        private ColumnHeader accountColumnHeader4;
        private ContextMenuStrip accountContextMenu;
        private ToolStripMenuItem showAccountMenuItem;
        private ImageList accountImageList;

        public ContractBrowserForm()
        {
            InitializeComponent();
        }

        public void LoadFromConnection(DrameTix.OEC.OpenECry connection)
        {
            // When not connected, neither view is cleared or refilled; only a resource string is
            // appended to the title, and it is appended again on each such call.
            if (connection.IsConnected)
            {
                // BeginUpdate and EndUpdate make the tree redraw once for the whole load rather
                // than once per node.
                contractTreeView.BeginUpdate();
                contractTreeView.Nodes.Clear();
                // Every contract is handed to one root node whose AddContract builds the subtree;
                // the root is then expanded so its children show at once.
                DataSourceNodes.DataSourceNode dataSourceNode = new DataSourceNodes.DataSourceNode();
                foreach (OEC.API.Contract contract in connection.GetOecClient().Contracts.Values)
                {
                    dataSourceNode.AddContract(contract);
                }
                contractTreeView.Nodes.Add(dataSourceNode);
                dataSourceNode.Expand();
                // The comparer is set after all nodes exist, and Sort then reorders the whole
                // tree.
                contractTreeView.TreeViewNodeSorter = new TreeNodeSorting.TreeNodeComparer();
                contractTreeView.Sort();
                contractTreeView.EndUpdate();
                accountListView.BeginUpdate();
                accountListView.Items.Clear();
                foreach (OEC.API.Account account in ((OEC.API.Bases.IDKeyList<int, string, OEC.API.Account>)connection.GetOecClient().Accounts).Values)
                {
                    accountListView.Items.Add(new AccountListItems.AccountListItem(account));
                }
                accountListView.EndUpdate();
                return;
            }
            Text += HiddenStrings.ResourceStrings.GetString(1142);
        }

        private void closeMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void contractTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The cast requires the selected node, the root included, to be a ContractTreeNode;
            // any other node type throws InvalidCastException here.
            ContractTreeNodes.ContractTreeNode node = (ContractTreeNodes.ContractTreeNode)e.Node;
            FillContractList(node.Contracts);
            UpdateStatus(node.Contracts);
        }

        private void contractTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicking selects the node under the pointer, so AfterSelect refills the list
            // for that node; on empty space GetNodeAt returns null.
            if (e.Button == MouseButtons.Right)
            {
                contractTreeView.SelectedNode = contractTreeView.GetNodeAt(e.Location);
            }
        }

        private void contractContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // With exactly one row selected, SelectedItems[0] is sure to exist when the menu item
            // calls ShowSelectedContract.
            showContractMenuItem.Enabled = (contractListView.SelectedItems.Count == 1);
        }

        private void showContractMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedContract();
        }

        private void contractListView_DoubleClick(object sender, EventArgs e)
        {
            ShowSelectedContract();
        }

        private void accountContextMenu_Opening(object sender, CancelEventArgs e)
        {
            showAccountMenuItem.Enabled = (accountListView.SelectedItems.Count == 1);
        }

        private void showAccountMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedAccount();
        }

        /// <summary>
        /// ShowDialog does not dispose a form when it closes, so the dialog is disposed once it
        /// returns.
        /// </summary>
        private void ShowSelectedContract()
        {
            OEC.API.Contract contract = (contractListView.SelectedItems[0] as App.Contracts.Views.ContractListItem).GetContract();
            ContractDetails.ContractForm dialog = new ContractDetails.ContractForm();
            dialog.ShowContract(contract);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void ShowSelectedAccount()
        {
            OEC.API.Account account = (accountListView.SelectedItems[0] as AccountListItems.AccountListItem).GetAccount();
            AccountBalances.AccountBalanceForm dialog = new AccountBalances.AccountBalanceForm();
            dialog.LoadAccount(account);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void FillContractList(List<OEC.API.Contract> contracts)
        {
            // The wait cursor covers only the refill and is reset to the default afterwards.
            Cursor = Cursors.WaitCursor;
            contractListView.BeginUpdate();
            contractListView.Items.Clear();
            foreach (OEC.API.Contract contract in contracts)
            {
                contractListView.Items.Add(new App.Contracts.Views.ContractListItem(contract));
            }
            contractListView.EndUpdate();
            Cursor = Cursors.Default;
        }

        private void UpdateStatus(List<OEC.API.Contract> contracts)
        {
            // The contract count is the single format argument, so a node holding 12 contracts
            // passes 12.
            statusStrip.Items[0].Text = string.Format(HiddenStrings.ResourceStrings.GetString(1178), contracts.Count);
        }

        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs from the last-added control to the first, so within the contracts tab the
        /// tree docks left, the splitter sits beside it to resize it, and the list fills what is
        /// left.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContractBrowserForm));
            menuStrip = new MenuStrip();
            fileMenuItem = new ToolStripMenuItem();
            closeMenuItem = new ToolStripMenuItem();
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            tabControl = new TabControl();
            contractsTabPage = new TabPage();
            contractListView = new ListView();
            contractColumnHeader1 = new ColumnHeader();
            contractColumnHeader2 = new ColumnHeader();
            contractColumnHeader3 = new ColumnHeader();
            contractColumnHeader4 = new ColumnHeader();
            contractColumnHeader5 = new ColumnHeader();
            contractContextMenu = new ContextMenuStrip(components);
            showContractMenuItem = new ToolStripMenuItem();
            splitter = new Splitter();
            contractTreeView = new TreeView();
            treeImageList = new ImageList(components);
            accountsTabPage = new TabPage();
            accountListView = new ListView();
            accountColumnHeader1 = new ColumnHeader();
            accountColumnHeader2 = new ColumnHeader();
            accountColumnHeader3 = new ColumnHeader();
            accountColumnHeader4 = new ColumnHeader();
            accountContextMenu = new ContextMenuStrip(components);
            showAccountMenuItem = new ToolStripMenuItem();
            contractImageList = new ImageList(components);
            accountImageList = new ImageList(components);
            menuStrip.SuspendLayout();
            statusStrip.SuspendLayout();
            tabControl.SuspendLayout();
            contractsTabPage.SuspendLayout();
            contractContextMenu.SuspendLayout();
            accountsTabPage.SuspendLayout();
            accountContextMenu.SuspendLayout();
            SuspendLayout();
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenuItem });
            menuStrip.Location = new Point(0, 0);
            menuStrip.Name = HiddenStrings.ResourceStrings.GetString(1210);
            menuStrip.Size = new Size(723, 24);
            menuStrip.TabIndex = 0;
            menuStrip.Text = HiddenStrings.ResourceStrings.GetString(1232);
            fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { closeMenuItem });
            fileMenuItem.Name = HiddenStrings.ResourceStrings.GetString(1256);
            fileMenuItem.Size = new Size(35, 20);
            fileMenuItem.Text = HiddenStrings.ResourceStrings.GetString(1276);
            closeMenuItem.Name = HiddenStrings.ResourceStrings.GetString(1288);
            closeMenuItem.Size = new Size(111, 22);
            closeMenuItem.Text = HiddenStrings.ResourceStrings.GetString(190);
            closeMenuItem.Click += closeMenuItem_Click;
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel });
            statusStrip.Location = new Point(0, 377);
            statusStrip.Name = HiddenStrings.ResourceStrings.GetString(1320);
            statusStrip.Size = new Size(723, 22);
            statusStrip.TabIndex = 1;
            statusStrip.Text = HiddenStrings.ResourceStrings.GetString(1346);
            statusLabel.Name = HiddenStrings.ResourceStrings.GetString(1374);
            statusLabel.Size = new Size(0, 17);
            tabControl.Controls.Add(contractsTabPage);
            tabControl.Controls.Add(accountsTabPage);
            tabControl.Dock = DockStyle.Fill;
            tabControl.ImageList = treeImageList;
            tabControl.Location = new Point(0, 24);
            tabControl.Multiline = true;
            tabControl.Name = HiddenStrings.ResourceStrings.GetString(1420);
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(723, 353);
            tabControl.TabIndex = 2;
            contractsTabPage.Controls.Add(contractListView);
            contractsTabPage.Controls.Add(splitter);
            contractsTabPage.Controls.Add(contractTreeView);
            contractsTabPage.ImageIndex = 2;
            contractsTabPage.Location = new Point(4, 23);
            contractsTabPage.Name = HiddenStrings.ResourceStrings.GetString(1444);
            contractsTabPage.Padding = new Padding(3);
            contractsTabPage.Size = new Size(715, 326);
            contractsTabPage.TabIndex = 0;
            contractsTabPage.Text = HiddenStrings.ResourceStrings.GetString(1464);
            contractsTabPage.UseVisualStyleBackColor = true;
            contractListView.Columns.AddRange(new ColumnHeader[] { contractColumnHeader1, contractColumnHeader2, contractColumnHeader3, contractColumnHeader4, contractColumnHeader5 });
            contractListView.ContextMenuStrip = contractContextMenu;
            contractListView.Dock = DockStyle.Fill;
            contractListView.FullRowSelect = true;
            contractListView.GridLines = true;
            contractListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            contractListView.HideSelection = false;
            contractListView.Location = new Point(191, 3);
            contractListView.MultiSelect = false;
            contractListView.Name = HiddenStrings.ResourceStrings.GetString(1486);
            contractListView.ShowGroups = false;
            contractListView.ShowItemToolTips = true;
            contractListView.Size = new Size(521, 320);
            contractListView.SmallImageList = contractImageList;
            contractListView.TabIndex = 2;
            contractListView.UseCompatibleStateImageBehavior = false;
            contractListView.View = View.Details;
            contractListView.DoubleClick += contractListView_DoubleClick;
            contractColumnHeader1.Text = HiddenStrings.ResourceStrings.GetString(1514);
            contractColumnHeader1.Width = 74;
            contractColumnHeader2.Text = HiddenStrings.ResourceStrings.GetString(602);
            contractColumnHeader2.TextAlign = HorizontalAlignment.Right;
            contractColumnHeader2.Width = 84;
            contractColumnHeader3.Text = HiddenStrings.ResourceStrings.GetString(666);
            contractColumnHeader3.TextAlign = HorizontalAlignment.Right;
            contractColumnHeader3.Width = 69;
            contractColumnHeader4.Text = HiddenStrings.ResourceStrings.GetString(42);
            contractColumnHeader4.TextAlign = HorizontalAlignment.Right;
            contractColumnHeader4.Width = 64;
            contractColumnHeader5.Text = HiddenStrings.ResourceStrings.GetString(1538);
            contractColumnHeader5.TextAlign = HorizontalAlignment.Right;
            contractColumnHeader5.Width = 107;
            contractContextMenu.Items.AddRange(new ToolStripItem[] { showContractMenuItem });
            contractContextMenu.Name = HiddenStrings.ResourceStrings.GetString(1566);
            contractContextMenu.Size = new Size(155, 26);
            contractContextMenu.Opening += contractContextMenu_Opening;
            showContractMenuItem.Name = HiddenStrings.ResourceStrings.GetString(1594);
            showContractMenuItem.Size = new Size(154, 22);
            showContractMenuItem.Text = HiddenStrings.ResourceStrings.GetString(1638);
            showContractMenuItem.Click += showContractMenuItem_Click;
            splitter.Location = new Point(187, 3);
            splitter.Name = HiddenStrings.ResourceStrings.GetString(1672);
            splitter.Size = new Size(4, 320);
            splitter.TabIndex = 1;
            splitter.TabStop = false;
            contractTreeView.Dock = DockStyle.Left;
            contractTreeView.HideSelection = false;
            contractTreeView.ImageIndex = 0;
            contractTreeView.ImageList = treeImageList;
            contractTreeView.Location = new Point(3, 3);
            contractTreeView.Name = HiddenStrings.ResourceStrings.GetString(1694);
            contractTreeView.SelectedImageIndex = 0;
            contractTreeView.ShowLines = false;
            contractTreeView.ShowRootLines = false;
            contractTreeView.Size = new Size(184, 320);
            contractTreeView.TabIndex = 0;
            contractTreeView.AfterSelect += contractTreeView_AfterSelect;
            contractTreeView.MouseDown += contractTreeView_MouseDown;
            treeImageList.ImageStream = (ImageListStreamer)resources.GetObject(HiddenStrings.ResourceStrings.GetString(1722));
            treeImageList.TransparentColor = Color.Transparent;
            treeImageList.Images.SetKeyName(0, HiddenStrings.ResourceStrings.GetString(1762));
            treeImageList.Images.SetKeyName(1, HiddenStrings.ResourceStrings.GetString(1824));
            treeImageList.Images.SetKeyName(2, HiddenStrings.ResourceStrings.GetString(1872));
            treeImageList.Images.SetKeyName(3, HiddenStrings.ResourceStrings.GetString(1898));
            accountsTabPage.Controls.Add(accountListView);
            accountsTabPage.ImageIndex = 3;
            accountsTabPage.Location = new Point(4, 23);
            accountsTabPage.Name = HiddenStrings.ResourceStrings.GetString(1934);
            accountsTabPage.Size = new Size(715, 326);
            accountsTabPage.TabIndex = 1;
            accountsTabPage.Text = HiddenStrings.ResourceStrings.GetString(1954);
            accountsTabPage.UseVisualStyleBackColor = true;
            accountListView.Columns.AddRange(new ColumnHeader[] { accountColumnHeader1, accountColumnHeader2, accountColumnHeader3, accountColumnHeader4 });
            accountListView.ContextMenuStrip = accountContextMenu;
            accountListView.Dock = DockStyle.Fill;
            accountListView.FullRowSelect = true;
            accountListView.GridLines = true;
            accountListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            accountListView.HideSelection = false;
            accountListView.Location = new Point(0, 0);
            accountListView.MultiSelect = false;
            accountListView.Name = HiddenStrings.ResourceStrings.GetString(1974);
            accountListView.ShowGroups = false;
            accountListView.ShowItemToolTips = true;
            accountListView.Size = new Size(715, 326);
            accountListView.SmallImageList = accountImageList;
            accountListView.TabIndex = 0;
            accountListView.UseCompatibleStateImageBehavior = false;
            accountListView.View = View.Details;
            accountColumnHeader1.Text = HiddenStrings.ResourceStrings.GetString(638);
            accountColumnHeader1.Width = 76;
            accountColumnHeader2.Text = HiddenStrings.ResourceStrings.GetString(602);
            accountColumnHeader2.Width = 86;
            accountColumnHeader3.Text = HiddenStrings.ResourceStrings.GetString(740);
            accountColumnHeader3.Width = 96;
            accountColumnHeader4.Text = HiddenStrings.ResourceStrings.GetString(2000);
            accountColumnHeader4.Width = 96;
            accountContextMenu.Items.AddRange(new ToolStripItem[] { showAccountMenuItem });
            accountContextMenu.Name = HiddenStrings.ResourceStrings.GetString(2012);
            accountContextMenu.Size = new Size(165, 26);
            accountContextMenu.Opening += accountContextMenu_Opening;
            showAccountMenuItem.Name = HiddenStrings.ResourceStrings.GetString(2038);
            showAccountMenuItem.Size = new Size(164, 22);
            showAccountMenuItem.Text = HiddenStrings.ResourceStrings.GetString(2082);
            showAccountMenuItem.Click += showAccountMenuItem_Click;
            contractImageList.ImageStream = (ImageListStreamer)resources.GetObject(HiddenStrings.ResourceStrings.GetString(2118));
            contractImageList.TransparentColor = Color.Transparent;
            contractImageList.Images.SetKeyName(0, HiddenStrings.ResourceStrings.GetString(2170));
            accountImageList.ColorDepth = ColorDepth.Depth32Bit;
            accountImageList.ImageSize = new Size(16, 16);
            accountImageList.TransparentColor = Color.Transparent;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(723, 399);
            Controls.Add(tabControl);
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            Icon = (Icon)resources.GetObject(HiddenStrings.ResourceStrings.GetString(2214));
            MainMenuStrip = menuStrip;
            MinimizeBox = false;
            Name = HiddenStrings.ResourceStrings.GetString(2238);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = HiddenStrings.ResourceStrings.GetString(2272);
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            tabControl.ResumeLayout(false);
            contractsTabPage.ResumeLayout(false);
            contractContextMenu.ResumeLayout(false);
            accountsTabPage.ResumeLayout(false);
            accountContextMenu.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

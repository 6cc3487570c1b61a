/*
 * A Windows Forms browser that loads exchanges, commodities and contracts from a provider into a
 * tree, and trader accounts into a list, when it is first shown. Callers must hand over the
 * provider with SetProvider before showing the form, because OnShown reads it without a null
 * check. Choosing a tree node raises AfterSelect, and UpdateDetails then rebuilds the columns and
 * rows of the details list for that node's type. The status strip shows three totals, and
 * InitializeComponent builds the layout with texts looked up from ResourceLookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DrameTix.PS;
using System.Runtime.CompilerServices;

namespace Instruments.Browser
{
	internal class MainForm : Form
	{
		/// <summary>
		/// Set only through SetProvider; OnShown dereferences it directly, so it must not be null
		/// by then.
		/// </summary>
		private PATSAPI provider;

		private IContainer components;

		private MenuStrip menuStrip;

		private StatusStrip statusStrip;

		private ToolStripMenuItem fileMenuItem;

		private ToolStripMenuItem exitMenuItem;

		private TabControl mainTabControl;

		private TabPage instrumentsTabPage;

		private TreeView exchangeTreeView;

		private TabPage accountsTabPage;

		private TabControl detailsTabControl;

		private TabPage detailsTabPage;

		private Splitter splitter;

		private ListView detailsListView;

		private ImageList treeImageList;

		/// <summary>
		/// These three labels are added to the status strip in this order, and OnShown writes to
		/// them by index 0, 1 and 2.
		/// </summary>
		private ToolStripStatusLabel exchangesStatusLabel;

		private ToolStripStatusLabel commoditiesStatusLabel;

		private ToolStripStatusLabel contractsStatusLabel;

		private ListView accountsListView;

		private ColumnHeader accountColumnHeader1;

		private ColumnHeader accountColumnHeader2;

		private ColumnHeader accountColumnHeader3;

		private ColumnHeader accountColumnHeader4;

		private ImageList accountImageList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MainForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only stores the reference; nothing loads until OnShown, so calling this after the form
		/// is shown has no visible effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProvider(PATSAPI provider)
		{
			this.provider = provider;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnShown(EventArgs e)
		{
			// The title is taken from the provider even when it is not connected; only the loading
			// below depends on IsConnected.
			this.Text = this.provider.Title;
			if (this.provider.IsConnected)
			{
				base.Cursor = Cursors.WaitCursor;
				// Pumps pending messages so the wait cursor appears before the long load blocks
				// the UI thread.
				Application.DoEvents();
				this.exchangeTreeView.BeginUpdate();
				this.exchangeTreeView.Nodes.Clear();
				ExchangeTreeNodes.ExchangeRootNode rootNode = new ExchangeTreeNodes.ExchangeRootNode();
				this.exchangeTreeView.Nodes.Add(rootNode);
				// Exchanges are added first, commodities then go under the node found by their
				// ExchangeName, and contracts go under the node found by exchange and then
				// ContractName. Reordering these three loops would ask for nodes that do not exist
				// yet.
				foreach (ExchangeStruct exchangeStruct in this.provider.Exchanges)
				{
					rootNode.AddExchange(exchangeStruct);
				}
				foreach (CommodityStruct commodityStruct in this.provider.GetCommodities())
				{
					rootNode.GetExchangeNode(commodityStruct.ExchangeName).AddCommodity(commodityStruct);
				}
				foreach (ContractStruct contractStruct in this.provider.GetContracts())
				{
					rootNode.GetExchangeNode(contractStruct.ExchangeName).GetContractNode(contractStruct.ContractName).AddContract(contractStruct);
				}
				// Sorting happens once, after every node is in place and before EndUpdate, so the
				// tree redraws only once.
				this.exchangeTreeView.Sort();
				rootNode.Expand();
				this.exchangeTreeView.EndUpdate();
				this.accountsListView.BeginUpdate();
				this.accountsListView.Items.Clear();
				foreach (TraderAcctStruct traderAcctStruct in this.provider.GetTraderAccounts())
				{
					this.accountsListView.Items.Add(new AccountListItem(traderAcctStruct));
				}
				this.accountsListView.EndUpdate();
				// The commodity and contract lists are fetched from the provider again just to
				// count them.
				this.statusStrip.Items[0].Text = string.Format(ResourceLookup.Messages.GetString(206), this.provider.Exchanges.Count);
				this.statusStrip.Items[1].Text = string.Format(ResourceLookup.Messages.GetString(244), this.provider.GetCommodities().Count);
				this.statusStrip.Items[2].Text = string.Format(ResourceLookup.Messages.GetString(286), this.provider.GetContracts().Count);
				base.Cursor = Cursors.Default;
			}
			else
			{
				// When not connected, the tree and account list are not filled, the status labels
				// keep their designer texts, and only this warning is shown; base.OnShown still
				// runs below.
				MessageBox.Show(this, ResourceLookup.Messages.GetString(324), ResourceLookup.Messages.GetString(380), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			base.OnShown(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExitMenuItem_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExchangeTreeView_MouseClick(object sender, MouseEventArgs e)
		{
			// A right click does not select a node by default, so the node under the pointer is
			// selected here. That raises AfterSelect and refreshes the details, just as a left
			// click does.
			if (e.Button == MouseButtons.Right)
			{
				this.exchangeTreeView.SelectedNode = this.exchangeTreeView.GetNodeAt(e.X, e.Y);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExchangeTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Every selection change rebuilds the details list from scratch.
			this.UpdateDetails();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExchangeTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// The root is expanded in OnShown and can never be collapsed, so the exchanges under
			// it stay visible.
			if (e.Node is ExchangeTreeNodes.ExchangeRootNode)
			{
				e.Cancel = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateDetails()
		{
			base.Cursor = Cursors.WaitCursor;
			this.detailsListView.BeginUpdate();
			// ListView.Clear removes the columns as well as the items, so each branch below starts
			// from an empty header row. If the selection matches none of the four node types (for
			// example, nothing is selected), the list and tab title stay empty.
			this.detailsListView.Clear();
			this.detailsTabPage.Text = "";
			TreeNode selectedNode = this.exchangeTreeView.SelectedNode;
			// Each of these type tests adds its own set of columns and rows, then sets the details
			// tab title, some of which are formatted with the node's names.
			if (selectedNode is ExchangeTreeNodes.ExchangeRootNode)
			{
				ExchangeTreeNodes.ExchangeRootNode rootNode = selectedNode as ExchangeTreeNodes.ExchangeRootNode;
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(410), HorizontalAlignment.Left);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(422), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(450), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(478), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(498), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(522), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(542), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(566), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(578), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(590), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(616), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(642), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(662), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(688), HorizontalAlignment.Right);
				foreach (ExchangeStruct exchangeStruct in rootNode.Exchanges)
				{
					this.detailsListView.Items.Add(new ExchangeListItem(exchangeStruct));
				}
				this.detailsTabPage.Text = ResourceLookup.Messages.GetString(184);
			}
			if (selectedNode is ExchangeTree.ExchangeNode)
			{
				ExchangeTree.ExchangeNode exchangeNode = selectedNode as ExchangeTree.ExchangeNode;
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(708), HorizontalAlignment.Left);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(736), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(756), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(770), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(790), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(820), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(688), HorizontalAlignment.Right);
				foreach (CommodityStruct commodityStruct in exchangeNode.Commodities())
				{
					this.detailsListView.Items.Add(new CommodityListItem(commodityStruct));
				}
				this.detailsTabPage.Text = string.Format(ResourceLookup.Messages.GetString(840), exchangeNode.Exchange().Name);
			}
			if (selectedNode is CommodityTree.CommodityNode)
			{
				CommodityTree.CommodityNode commodityNode = selectedNode as CommodityTree.CommodityNode;
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(878), HorizontalAlignment.Left);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(906), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(930), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(960), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(790), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(820), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(988), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(688), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1010), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1026), HorizontalAlignment.Center);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1052), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1074), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1106), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1138), HorizontalAlignment.Right);
				foreach (ContractStruct contractStruct in commodityNode.Contracts())
				{
					this.detailsListView.Items.Add(new ContractListItem(contractStruct));
				}
				this.detailsTabPage.Text = string.Format(ResourceLookup.Messages.GetString(1170), commodityNode.Commodity().ExchangeName, commodityNode.Commodity().ContractName);
			}
			if (selectedNode is ContractTree.ContractNode)
			{
				ContractTree.ContractNode contractNode = selectedNode as ContractTree.ContractNode;
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1212), HorizontalAlignment.Left);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1240), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1286), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1330), HorizontalAlignment.Right);
				this.AddColumn(this.detailsListView, ResourceLookup.Messages.GetString(1356), HorizontalAlignment.Right);
				// One row per leg, stopping at whichever is smaller, NumberOfLegs or the length of
				// ExternalID. With NumberOfLegs 3 and two ExternalID entries, two rows are added
				// and no index goes out of range.
				int i = 0;
				while (i < contractNode.Contract().NumberOfLegs)
				{
					if (i >= contractNode.Contract().ExternalID.Length)
					{
						break;
					}
					this.detailsListView.Items.Add(new LegListItem(contractNode.Contract().ExternalID[i]));
					i++;
				}
				this.detailsTabPage.Text = string.Format(ResourceLookup.Messages.GetString(1364), new object[]
				{
					contractNode.Contract().ExchangeName,
					contractNode.Contract().ContractName,
					contractNode.Contract().ContractDate
				});
			}
			this.detailsListView.EndUpdate();
			base.Cursor = Cursors.Default;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddColumn(ListView listView, string text, HorizontalAlignment alignment)
		{
			// Width is the measured header text plus 8 pixels, with 20 more for the first column,
			// where a Details view draws the SmallImageList icon. The result is never below 60.
			// Text measuring 30.6 wide gives 38, which becomes 58 as the first column and is then
			// raised to 60. Text measuring 70.2 in a later column gives 78.
			int width = (int)listView.CreateGraphics().MeasureString(text, listView.Font).Width + 8;
			if (listView.Columns.Count == 0)
			{
				width += 20;
			}
			if (width < 60)
			{
				width = 60;
			}
			listView.Columns.Add(text, width, alignment);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// components owns the two image lists created in InitializeComponent, so disposing it
			// releases them with the form.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The tree view is added last among the instruments tab's children, so
		/// it docks left first, the splitter (which docks left by default) sits beside it, and the
		/// details tab control fills the remaining space. Control names, texts and resource keys
		/// come from ResourceLookup. Both image lists and the form icon are read from the form's
		/// resources, and the tree view's event handlers are attached here. The accounts list gets
		/// four fixed-width columns, while the details list gets its columns at run time from
		/// UpdateDetails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			this.menuStrip = new MenuStrip();
			this.fileMenuItem = new ToolStripMenuItem();
			this.exitMenuItem = new ToolStripMenuItem();
			this.statusStrip = new StatusStrip();
			this.exchangesStatusLabel = new ToolStripStatusLabel();
			this.commoditiesStatusLabel = new ToolStripStatusLabel();
			this.contractsStatusLabel = new ToolStripStatusLabel();
			this.mainTabControl = new TabControl();
			this.instrumentsTabPage = new TabPage();
			this.detailsTabControl = new TabControl();
			this.detailsTabPage = new TabPage();
			this.detailsListView = new ListView();
			this.treeImageList = new ImageList(this.components);
			this.splitter = new Splitter();
			this.exchangeTreeView = new TreeView();
			this.accountsTabPage = new TabPage();
			this.accountsListView = new ListView();
			this.accountColumnHeader1 = new ColumnHeader();
			this.accountColumnHeader2 = new ColumnHeader();
			this.accountColumnHeader3 = new ColumnHeader();
			this.accountColumnHeader4 = new ColumnHeader();
			this.accountImageList = new ImageList(this.components);
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.mainTabControl.SuspendLayout();
			this.instrumentsTabPage.SuspendLayout();
			this.detailsTabControl.SuspendLayout();
			this.detailsTabPage.SuspendLayout();
			this.accountsTabPage.SuspendLayout();
			base.SuspendLayout();
			this.menuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.fileMenuItem
			});
			this.menuStrip.Location = new Point(0, 0);
			this.menuStrip.Name = ResourceLookup.Messages.GetString(1404);
			this.menuStrip.Size = new Size(883, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = ResourceLookup.Messages.GetString(1426);
			this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.exitMenuItem
			});
			this.fileMenuItem.Name = ResourceLookup.Messages.GetString(1450);
			this.fileMenuItem.Size = new Size(37, 20);
			this.fileMenuItem.Text = ResourceLookup.Messages.GetString(1470);
			this.exitMenuItem.Name = ResourceLookup.Messages.GetString(1482);
			this.exitMenuItem.Size = new Size(103, 22);
			this.exitMenuItem.Text = ResourceLookup.Messages.GetString(1514);
			this.exitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);
			this.statusStrip.Items.AddRange(new ToolStripItem[]
			{
				this.exchangesStatusLabel,
				this.commoditiesStatusLabel,
				this.contractsStatusLabel
			});
			this.statusStrip.Location = new Point(0, 392);
			this.statusStrip.Name = ResourceLookup.Messages.GetString(1528);
			this.statusStrip.Size = new Size(883, 24);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = ResourceLookup.Messages.GetString(1554);
			this.exchangesStatusLabel.Name = ResourceLookup.Messages.GetString(1582);
			this.exchangesStatusLabel.Size = new Size(74, 19);
			this.exchangesStatusLabel.Text = ResourceLookup.Messages.GetString(1628);
			this.commoditiesStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
			this.commoditiesStatusLabel.Name = ResourceLookup.Messages.GetString(1656);
			this.commoditiesStatusLabel.Size = new Size(95, 19);
			this.commoditiesStatusLabel.Text = ResourceLookup.Messages.GetString(1702);
			this.contractsStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
			this.contractsStatusLabel.Name = ResourceLookup.Messages.GetString(1734);
			this.contractsStatusLabel.Size = new Size(74, 19);
			this.contractsStatusLabel.Text = ResourceLookup.Messages.GetString(1780);
			this.mainTabControl.Controls.Add(this.instrumentsTabPage);
			this.mainTabControl.Controls.Add(this.accountsTabPage);
			this.mainTabControl.Dock = DockStyle.Fill;
			this.mainTabControl.Location = new Point(0, 24);
			this.mainTabControl.Name = ResourceLookup.Messages.GetString(1808);
			this.mainTabControl.SelectedIndex = 0;
			this.mainTabControl.Size = new Size(883, 368);
			this.mainTabControl.TabIndex = 2;
			this.instrumentsTabPage.Controls.Add(this.detailsTabControl);
			this.instrumentsTabPage.Controls.Add(this.splitter);
			this.instrumentsTabPage.Controls.Add(this.exchangeTreeView);
			this.instrumentsTabPage.Location = new Point(4, 22);
			this.instrumentsTabPage.Name = ResourceLookup.Messages.GetString(1834);
			this.instrumentsTabPage.Padding = new Padding(3);
			this.instrumentsTabPage.Size = new Size(875, 342);
			this.instrumentsTabPage.TabIndex = 0;
			this.instrumentsTabPage.Text = ResourceLookup.Messages.GetString(1854);
			this.instrumentsTabPage.UseVisualStyleBackColor = true;
			this.detailsTabControl.Controls.Add(this.detailsTabPage);
			this.detailsTabControl.Dock = DockStyle.Fill;
			this.detailsTabControl.Location = new Point(210, 3);
			this.detailsTabControl.Name = ResourceLookup.Messages.GetString(1870);
			this.detailsTabControl.SelectedIndex = 0;
			this.detailsTabControl.Size = new Size(662, 336);
			this.detailsTabControl.TabIndex = 2;
			this.detailsTabPage.Controls.Add(this.detailsListView);
			this.detailsTabPage.Location = new Point(4, 22);
			this.detailsTabPage.Name = ResourceLookup.Messages.GetString(1896);
			this.detailsTabPage.Padding = new Padding(3);
			this.detailsTabPage.Size = new Size(654, 310);
			this.detailsTabPage.TabIndex = 0;
			this.detailsTabPage.Text = ResourceLookup.Messages.GetString(1914);
			this.detailsTabPage.UseVisualStyleBackColor = true;
			this.detailsListView.Dock = DockStyle.Fill;
			this.detailsListView.FullRowSelect = true;
			this.detailsListView.GridLines = true;
			this.detailsListView.Location = new Point(3, 3);
			this.detailsListView.MultiSelect = false;
			this.detailsListView.Name = ResourceLookup.Messages.GetString(1926);
			this.detailsListView.ShowGroups = false;
			this.detailsListView.ShowItemToolTips = true;
			this.detailsListView.Size = new Size(648, 304);
			this.detailsListView.SmallImageList = this.treeImageList;
			this.detailsListView.Sorting = SortOrder.Ascending;
			this.detailsListView.TabIndex = 0;
			this.detailsListView.UseCompatibleStateImageBehavior = false;
			this.detailsListView.View = View.Details;
			this.treeImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(ResourceLookup.Messages.GetString(1944));
			this.treeImageList.TransparentColor = Color.Transparent;
			this.treeImageList.Images.SetKeyName(0, ResourceLookup.Messages.GetString(1990));
			this.treeImageList.Images.SetKeyName(1, ResourceLookup.Messages.GetString(2020));
			this.treeImageList.Images.SetKeyName(2, ResourceLookup.Messages.GetString(2048));
			this.treeImageList.Images.SetKeyName(3, ResourceLookup.Messages.GetString(2078));
			this.treeImageList.Images.SetKeyName(4, ResourceLookup.Messages.GetString(2106));
			this.splitter.Location = new Point(206, 3);
			this.splitter.Name = ResourceLookup.Messages.GetString(2124);
			this.splitter.Size = new Size(4, 336);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			this.exchangeTreeView.Dock = DockStyle.Left;
			this.exchangeTreeView.HideSelection = false;
			this.exchangeTreeView.ImageIndex = 0;
			this.exchangeTreeView.ImageList = this.treeImageList;
			this.exchangeTreeView.Location = new Point(3, 3);
			this.exchangeTreeView.Name = ResourceLookup.Messages.GetString(2146);
			this.exchangeTreeView.SelectedImageIndex = 0;
			this.exchangeTreeView.ShowNodeToolTips = true;
			this.exchangeTreeView.ShowRootLines = false;
			this.exchangeTreeView.Size = new Size(203, 336);
			this.exchangeTreeView.TabIndex = 0;
			this.exchangeTreeView.BeforeCollapse += new TreeViewCancelEventHandler(this.ExchangeTreeView_BeforeCollapse);
			this.exchangeTreeView.AfterSelect += new TreeViewEventHandler(this.ExchangeTreeView_AfterSelect);
			this.exchangeTreeView.MouseClick += new MouseEventHandler(this.ExchangeTreeView_MouseClick);
			this.accountsTabPage.Controls.Add(this.accountsListView);
			this.accountsTabPage.Location = new Point(4, 22);
			this.accountsTabPage.Name = ResourceLookup.Messages.GetString(2168);
			this.accountsTabPage.Padding = new Padding(3);
			this.accountsTabPage.Size = new Size(875, 342);
			this.accountsTabPage.TabIndex = 1;
			this.accountsTabPage.Text = ResourceLookup.Messages.GetString(2188);
			this.accountsTabPage.UseVisualStyleBackColor = true;
			this.accountsListView.Columns.AddRange(new ColumnHeader[]
			{
				this.accountColumnHeader1,
				this.accountColumnHeader2,
				this.accountColumnHeader3,
				this.accountColumnHeader4
			});
			this.accountsListView.Dock = DockStyle.Fill;
			this.accountsListView.FullRowSelect = true;
			this.accountsListView.GridLines = true;
			this.accountsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.accountsListView.HideSelection = false;
			this.accountsListView.Location = new Point(3, 3);
			this.accountsListView.MultiSelect = false;
			this.accountsListView.Name = ResourceLookup.Messages.GetString(2222);
			this.accountsListView.ShowGroups = false;
			this.accountsListView.ShowItemToolTips = true;
			this.accountsListView.Size = new Size(869, 336);
			this.accountsListView.SmallImageList = this.accountImageList;
			this.accountsListView.TabIndex = 0;
			this.accountsListView.UseCompatibleStateImageBehavior = false;
			this.accountsListView.View = View.Details;
			this.accountColumnHeader1.Text = ResourceLookup.Messages.GetString(2254);
			this.accountColumnHeader1.Width = 110;
			this.accountColumnHeader2.Text = ResourceLookup.Messages.GetString(2284);
			this.accountColumnHeader2.TextAlign = HorizontalAlignment.Right;
			this.accountColumnHeader2.Width = 113;
			this.accountColumnHeader3.Text = ResourceLookup.Messages.GetString(988);
			this.accountColumnHeader3.TextAlign = HorizontalAlignment.Center;
			this.accountColumnHeader3.Width = 79;
			this.accountColumnHeader4.Text = ResourceLookup.Messages.GetString(2312);
			this.accountColumnHeader4.TextAlign = HorizontalAlignment.Right;
			this.accountColumnHeader4.Width = 124;
			this.accountImageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(ResourceLookup.Messages.GetString(2334));
			this.accountImageList.TransparentColor = Color.Transparent;
			this.accountImageList.Images.SetKeyName(0, ResourceLookup.Messages.GetString(2390));
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(883, 416);
			base.Controls.Add(this.mainTabControl);
			base.Controls.Add(this.statusStrip);
			base.Controls.Add(this.menuStrip);
			base.Icon = (Icon)componentResourceManager.GetObject(ResourceLookup.Messages.GetString(2410));
			base.MainMenuStrip = this.menuStrip;
			this.MinimizeBox = false;
			base.Name = ResourceLookup.Messages.GetString(2434);
			this.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = ResourceLookup.Messages.GetString(2434);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.mainTabControl.ResumeLayout(false);
			this.instrumentsTabPage.ResumeLayout(false);
			this.detailsTabControl.ResumeLayout(false);
			this.detailsTabPage.ResumeLayout(false);
			this.accountsTabPage.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}

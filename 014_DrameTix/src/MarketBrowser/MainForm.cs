/*
 * Shows a snapshot of market and account data taken from a connection's store, and lets the
 * instrument part of it be exported to and imported from an XML file. RefreshData takes a fresh
 * snapshot into the cache field and rebuilds every view from it: three instrument trees whose
 * selected node drives a details list, a cascade of accounts, sub-accounts and balances lists, and
 * a list of document templates. The showExpired flag is bound to a checkable menu item, and the
 * views that check it leave out expired actives and papers. Export and import run inside a
 * progress dialog, and an import hands the parsed rows back to the store and then refreshes.
 * SetConnection must be called before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DrameTix.AD;
using DrameTix.AD.API;
using DrameTix.AD.Properties;
using AccountViews;
using ActiveViews;
using BalanceViews;
using Dialogs;
using DocTemplateViews;
using EmitentNodes;
using EmitentViews;
using ExchangeNodes;
using ListItems;
using MarketIndex;
using NamedNodes;
using NameNodes;
using PaperNumberViews;
using PaperViews;
using ProgressDialogs;
using ResourceStrings;
using Sorting;
using TreeViews;
using Ui.SubAccounts;
using Ui.TradePlaces;
using Ui.TradePlaces.Items;

namespace MarketBrowser {
	internal class MainForm : Form {
		/// <summary>
		/// Supplied by SetConnection. OnShown, RefreshData and ImportData all dereference it, so it
		/// has to be set before the form is first shown.
		/// </summary>
		private AlfaDirect connection;
		/// <summary>
		/// Replaced with a new snapshot on each refresh. Every fill and Show method reads only from
		/// it, so the views show the store as of the last refresh, not live data.
		/// </summary>
		private InstrumentCache cache;
		/// <summary>
		/// Mirrors the menu item's check state. When false, expired actives and papers are left out
		/// of the trees, the detail lists and the status counts. Exchanges and trade places are
		/// never filtered.
		/// </summary>
		private bool showExpired;
		private IContainer components;
		private MenuStrip menuStrip;
		private StatusStrip statusStrip;
		private TabControl mainTabControl;
		private TabPage instrumentsTabPage;
		private Splitter instrumentsSplitter;
		private TabControl treeTabControl;
		private TabPage emitentsTabPage;
		private TreeView emitentsTreeView;
		private TabPage activeTypesTabPage;
		private TabPage exchangesTabPage;
		private TabControl detailsTabControl;
		private TabPage detailsTabPage;
		private ImageList detailsImageList;
		private ListView detailsListView;
		private ColumnHeader accountColumnHeader1;
		private ColumnHeader accountColumnHeader2;
		private ColumnHeader accountColumnHeader3;
		private ColumnHeader accountColumnHeader4;
		private ColumnHeader accountColumnHeader5;
		private TabPage accountsTabPage;
		private TabControl subAccountsTabControl;
		private TabPage subAccountsTabPage;
		private Splitter accountsSplitter;
		private ListView accountsListView;
		private ColumnHeader subAccountColumnHeader1;
		private ColumnHeader subAccountColumnHeader2;
		private ColumnHeader subAccountColumnHeader3;
		private ColumnHeader subAccountColumnHeader4;
		private ColumnHeader subAccountColumnHeader5;
		private ImageList accountsImageList;
		private ListView subAccountsListView;
		private ColumnHeader balanceColumnHeader5;
		private ToolStripStatusLabel emitentsStatusLabel;
		private ToolStripStatusLabel activesStatusLabel;
		private ToolStripStatusLabel papersStatusLabel;
		private ToolStripStatusLabel exchangesStatusLabel;
		private ToolStripStatusLabel accountsStatusLabel;
		private ToolStripStatusLabel subAccountsStatusLabel;
		private TabPage templatesTabPage;
		private TreeView templatesTreeView;
		private TabControl templateTabControl;
		private TabPage templateTabPage;
		private TextBox templateTextBox;
		private Splitter templatesSplitter;
		private ImageList balancesImageList;
		private TreeView activeTypesTreeView;
		private TreeView exchangesTreeView;
		private TabControl balancesTabControl;
		private TabPage balancesTabPage;
		private ListView balancesListView;
		private Splitter subAccountsSplitter;
		private ColumnHeader balanceColumnHeader1;
		private ColumnHeader balanceColumnHeader2;
		private ColumnHeader balanceColumnHeader3;
		private ColumnHeader balanceColumnHeader4;
		private ToolStripMenuItem fileMenuItem;
		private ToolStripMenuItem exitMenuItem;
		private ToolStripMenuItem viewMenuItem;
		private ToolStripMenuItem refreshMenuItem;
		private ToolStripMenuItem instrumentsMenuItem;
		private ToolStripMenuItem importMenuItem;
		private ToolStripMenuItem exportMenuItem;
		private SaveFileDialog saveFileDialog;
		private OpenFileDialog openFileDialog;
		private ToolStripMenuItem showExpiredMenuItem;
		private ToolStripSeparator toolStripSeparator;
		private ColumnHeader balanceColumnHeader6;
		private ColumnHeader balanceColumnHeader7;

		public MainForm() {
			InitializeComponent();
			// The designer checks this item, so expired entries are shown until the user unchecks
			// it.
			showExpired = showExpiredMenuItem.Checked;
			emitentsTreeView.TreeViewNodeSorter = new TreeNodeComparer();
			activeTypesTreeView.TreeViewNodeSorter = new TreeNodeComparer();
			exchangesTreeView.TreeViewNodeSorter = new TreeNodeComparer();
			// Clears the designer's placeholder texts. RefreshData fills these labels with counts
			// once the form is shown.
			emitentsStatusLabel.Text = string.Empty;
			activesStatusLabel.Text = string.Empty;
			papersStatusLabel.Text = string.Empty;
			exchangesStatusLabel.Text = string.Empty;
			accountsStatusLabel.Text = string.Empty;
			subAccountsStatusLabel.Text = string.Empty;
		}

		public void SetConnection(AlfaDirect connection) {
			this.connection = connection;
		}

		protected override void OnShown(EventArgs e) {
			// This only warns. The refresh below still runs and reads whatever the store holds,
			// even without a live connection.
			if (!connection.IsConnected) {
				MessageBox.Show(this, StringTable.GetResource(1472), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			RefreshData();
			base.OnShown(e);
		}

		private void ExitMenuItem_Click(object sender, EventArgs e) {
			Close();
		}

		private void RefreshMenuItem_Click(object sender, EventArgs e) {
			RefreshData();
		}

		private void ShowExpiredMenuItem_CheckedChanged(object sender, EventArgs e) {
			// Toggling the filter needs a full rebuild, because the trees and counts are built
			// once per refresh with the flag already applied.
			showExpired = showExpiredMenuItem.Checked;
			RefreshData();
		}

		private void ImportMenuItem_Click(object sender, EventArgs e) {
			Import();
		}

		private void ExportMenuItem_Click(object sender, EventArgs e) {
			Export();
		}

		/// <summary>
		/// Each tree keeps its own selected node, so switching tabs points the details pane at the
		/// selection of the tree now visible. A tab that matches none of the three clears the pane.
		/// </summary>
		private void TreeTabControl_Selected(object sender, TabControlEventArgs e) {
			if (treeTabControl.SelectedTab == emitentsTabPage) {
				ShowDetails(emitentsTreeView.SelectedNode);
				return;
			}
			if (treeTabControl.SelectedTab == activeTypesTabPage) {
				ShowDetails(activeTypesTreeView.SelectedNode);
				return;
			}
			if (treeTabControl.SelectedTab == exchangesTabPage) {
				ShowDetails(exchangesTreeView.SelectedNode);
				return;
			}
			ShowDetails(null);
		}

		private void EmitentsTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			ShowDetails(emitentsTreeView.SelectedNode);
		}

		private void ActiveTypesTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			ShowDetails(activeTypesTreeView.SelectedNode);
		}

		private void ExchangesTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			ShowDetails(exchangesTreeView.SelectedNode);
		}

		private void DetailsListView_DoubleClick(object sender, EventArgs e) {
			ShowItemDetails(detailsListView);
		}

		/// <summary>
		/// Anything other than exactly one selected item passes null, which empties both the
		/// sub-account and the balance panes.
		/// </summary>
		private void AccountsListView_SelectedIndexChanged(object sender, EventArgs e) {
			Account account = null;
			if (accountsListView.SelectedItems.Count == 1) {
				account = ((AccountListItem)accountsListView.SelectedItems[0]).GetAccount();
			}
			ShowSubAccounts(account);
		}

		private void AccountsListView_DoubleClick(object sender, EventArgs e) {
			ShowItemDetails(accountsListView);
		}

		private void SubAccountsListView_SelectedIndexChanged(object sender, EventArgs e) {
			SubAccount subAccount = null;
			if (subAccountsListView.SelectedItems.Count == 1) {
				subAccount = ((SubAccountListItem)subAccountsListView.SelectedItems[0]).GetSubAccount();
			}
			ShowBalances(subAccount);
		}

		private void SubAccountsListView_DoubleClick(object sender, EventArgs e) {
			ShowItemDetails(subAccountsListView);
		}

		private void BalancesListView_DoubleClick(object sender, EventArgs e) {
			ShowItemDetails(balancesListView);
		}

		private void TemplatesTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			// A null selection clears the template pane. The cast relies on FillTemplates adding
			// only DocTemplateTreeNode items to this tree.
			if (templatesTreeView.SelectedNode == null) {
				ShowTemplate(null);
				return;
			}
			DocTemplate template = ((DocTemplateTreeNode)templatesTreeView.SelectedNode).GetTemplate();
			ShowTemplate(template);
		}

		private void RefreshData() {
			// The snapshot must be in place before the Fill methods run, because they all read
			// cache.
			cache = connection.GetStore().Snapshot();
			FillTrees();
			FillAccounts();
			FillTemplates();
			int activeCount = 0;
			int paperCount = 0;
			// When expired entries are shown, the counts are the raw array lengths; otherwise each
			// entry is tested. For example, 5 actives with 2 expired give 5 when shown and 3 when
			// hidden.
			if (showExpired) {
				activeCount = cache.Actives.Length;
				paperCount = cache.Papers.Length;
			} else {
				Active[] actives = cache.Actives;
				foreach (Active active in actives) {
					if (!active.IsExpired) {
						activeCount++;
					}
				}
				Paper[] papers = cache.Papers;
				foreach (Paper paper in papers) {
					if (!paper.IsExpired) {
						paperCount++;
					}
				}
			}
			// The emitent, exchange, account and sub-account counts are never filtered by the
			// expiry flag.
			emitentsStatusLabel.Text = string.Format(StringTable.GetResource(1528), FormatCount(cache.Emitents.Length));
			activesStatusLabel.Text = string.Format(StringTable.GetResource(1558), FormatCount(activeCount));
			papersStatusLabel.Text = string.Format(StringTable.GetResource(1586), FormatCount(paperCount));
			exchangesStatusLabel.Text = string.Format(StringTable.GetResource(1612), FormatCount(cache.Exchanges.Length));
			accountsStatusLabel.Text = string.Format(StringTable.GetResource(1644), FormatCount(cache.Accounts.Length));
			subAccountsStatusLabel.Text = string.Format(StringTable.GetResource(1674), FormatCount(cache.SubAccounts.Length));
		}

		private void FillTrees() {
			// The wait cursor covers the three rebuilds. ShowDetails(null) then empties the
			// details pane, because the nodes selected before the rebuild no longer exist.
			Cursor = Cursors.WaitCursor;
			FillEmitentsTree();
			FillActiveTypesTree();
			FillExchangesTree();
			ShowDetails(null);
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Builds three levels: industry, then emitent, then active. The dictionary holds one group
		/// node per ind_code, created at the first emitent with that code. For example, emitents A
		/// (code X), B (code Y) and C (code X) give two group nodes: X holding A and C, and Y
		/// holding B. An emitent whose actives are all hidden still appears, just with no children.
		/// </summary>
		private void FillEmitentsTree() {
			emitentsTreeView.BeginUpdate();
			emitentsTreeView.Nodes.Clear();
			Dictionary<string, NameTreeNode> dictionary = new Dictionary<string, NameTreeNode>();
			NameTreeNode industryNode;
			Emitent[] emitents = cache.Emitents;
			foreach (Emitent emitent in emitents) {
				if (!dictionary.TryGetValue(emitent.ind_code, out industryNode)) {
					industryNode = new NameTreeNode(emitent.ind_code);
					dictionary.Add(emitent.ind_code, industryNode);
					emitentsTreeView.Nodes.Add(industryNode);
				}
				EmitentTreeNode emitentNode = new EmitentTreeNode(emitent);
				industryNode.Nodes.Add(emitentNode);
				Active[] actives = cache.GetActivesByEmitent(emitent.em_code);
				foreach (Active active in actives) {
					if (!active.IsExpired || showExpired) {
						ActiveTreeNode activeNode = new ActiveTreeNode(active);
						emitentNode.Nodes.Add(activeNode);
					}
				}
			}
			emitentsTreeView.EndUpdate();
		}

		/// <summary>
		/// Groups actives by at_code. A type node is created only when a visible active of that
		/// type exists, and it takes its label from the at_name of the first such active. A type
		/// whose actives are all hidden therefore does not appear at all.
		/// </summary>
		private void FillActiveTypesTree() {
			activeTypesTreeView.BeginUpdate();
			activeTypesTreeView.Nodes.Clear();
			Dictionary<string, KeyedTreeNode> dictionary = new Dictionary<string, KeyedTreeNode>();
			KeyedTreeNode typeNode;
			Active[] actives = cache.Actives;
			foreach (Active active in actives) {
				if (!active.IsExpired || showExpired) {
					if (!dictionary.TryGetValue(active.at_code, out typeNode)) {
						typeNode = new KeyedTreeNode(active.at_code, active.at_name);
						dictionary.Add(active.at_code, typeNode);
						activeTypesTreeView.Nodes.Add(typeNode);
					}
					ActiveTreeNode activeNode = new ActiveTreeNode(active);
					typeNode.Nodes.Add(activeNode);
				}
			}
			activeTypesTreeView.EndUpdate();
		}

		/// <summary>
		/// Builds two levels, each exchange and then its trade places, with no expiry filter.
		/// </summary>
		private void FillExchangesTree() {
			exchangesTreeView.BeginUpdate();
			exchangesTreeView.Nodes.Clear();
			Exchange[] exchanges = cache.Exchanges;
			foreach (Exchange exchange in exchanges) {
				ExchangeTreeNode exchangeNode = new ExchangeTreeNode(exchange);
				exchangesTreeView.Nodes.Add(exchangeNode);
				TradePlace[] array = cache.GetTradePlacesByExchange(exchange.ex_code);
				foreach (TradePlace tradePlace in array) {
					exchangeNode.Nodes.Add(new TradePlaceTreeNode(tradePlace));
				}
			}
			exchangesTreeView.EndUpdate();
		}

		private void FillAccounts() {
			accountsListView.BeginUpdate();
			accountsListView.Items.Clear();
			// The items are sorted in a list and added with a single AddRange, so their order
			// follows treaty rather than any sorting set on the view.
			List<AccountListItem> list = new List<AccountListItem>();
			Account[] accounts = cache.Accounts;
			foreach (Account account in accounts) {
				list.Add(new AccountListItem(account));
			}
			list.Sort(CompareAccounts);
			accountsListView.Items.AddRange(list.ToArray());
			accountsListView.EndUpdate();
			// The previously selected account's item is gone, so the dependent panes are reset.
			// Through ShowSubAccounts this also clears the balances.
			ShowSubAccounts(null);
		}

		private int CompareAccounts(AccountListItem x, AccountListItem y) {
			// Orders accounts by their treaty value using its CompareTo. Accounts with equal
			// treaties may land in either order, since List.Sort is not stable.
			return x.GetAccount().treaty.CompareTo(y.GetAccount().treaty);
		}

		/// <summary>
		/// Scans all sub-accounts of the snapshot and keeps those whose treaty matches; passing
		/// null just empties the pane. It always ends by clearing the balances, because no
		/// sub-account is selected in the refilled list.
		/// </summary>
		private void ShowSubAccounts(Account account) {
			subAccountsListView.BeginUpdate();
			subAccountsListView.Items.Clear();
			if (account == null) {
				subAccountsTabPage.Text = string.Empty;
			} else {
				subAccountsTabPage.Text = string.Format(StringTable.GetResource(1710), account.treaty);
				SubAccount[] subAccounts = cache.SubAccounts;
				foreach (SubAccount subAccount in subAccounts) {
					if (subAccount.treaty == account.treaty) {
						subAccountsListView.Items.Add(new SubAccountListItem(subAccount));
					}
				}
			}
			subAccountsListView.EndUpdate();
			ShowBalances(null);
		}

		/// <summary>
		/// Follows the same pattern one level down: balances are matched to the sub-account by
		/// acc_code, scanning every balance in the snapshot.
		/// </summary>
		private void ShowBalances(SubAccount subAccount) {
			balancesListView.BeginUpdate();
			balancesListView.Items.Clear();
			if (subAccount == null) {
				balancesTabPage.Text = string.Empty;
			} else {
				balancesTabPage.Text = string.Format(StringTable.GetResource(1748), subAccount.acc_code);
				Balance[] array = cache.get_Balances();
				foreach (Balance balance in array) {
					if (balance.acc_code == subAccount.acc_code) {
						balancesListView.Items.Add(new BalanceListItem(balance));
					}
				}
			}
			balancesListView.EndUpdate();
		}

		private void FillTemplates() {
			templatesTreeView.BeginUpdate();
			templatesTreeView.Nodes.Clear();
			DocTemplate[] docTemplates = cache.DocTemplates;
			foreach (DocTemplate template in docTemplates) {
				templatesTreeView.Nodes.Add(new DocTemplateTreeNode(template));
			}
			// This tree has no custom sorter, so Sort orders the template nodes by their text.
			templatesTreeView.Sort();
			templatesTreeView.EndUpdate();
			ShowTemplate(null);
		}

		private void ShowTemplate(DocTemplate template) {
			if (template == null) {
				templateTabPage.Text = string.Empty;
				templateTextBox.Text = string.Empty;
				return;
			}
			// Unless the text already contains one marker string from the resource table, every
			// occurrence of a second string is replaced by a third before display. The template's
			// own data is left as it is, because Replace returns a new string.
			string text = template.data;
			if (!text.Contains(StringTable.GetResource(1780))) {
				text = text.Replace(StringTable.GetResource(318), StringTable.GetResource(0));
			}
			templateTabPage.Text = template.doc_id;
			templateTextBox.Text = text;
		}

		private void ShowDetails(TreeNode node) {
			detailsListView.BeginUpdate();
			// Clear removes both the columns and the items, so each Show method below must add its
			// own set of columns before it adds rows.
			detailsListView.Clear();
			if (node != null) {
				string title = string.Empty;
				// These are separate checks, each pairing a node class with a handler and a title.
				// The tab text is then formatted from that title and the node text. A node that
				// matches none of them keeps an empty title and gets no columns.
				if (node is NameTreeNode) {
					ShowIndustry((NameTreeNode)node);
					title = StringTable.GetResource(1786);
				}
				if (node is EmitentTreeNode) {
					ShowEmitent((EmitentTreeNode)node);
					title = StringTable.GetResource(1806);
				}
				if (node is ActiveTreeNode) {
					ShowActive((ActiveTreeNode)node);
					title = StringTable.GetResource(1824);
				}
				if (node is KeyedTreeNode) {
					ShowActiveType((KeyedTreeNode)node);
					title = StringTable.GetResource(1806);
				}
				if (node is ExchangeTreeNode) {
					ShowExchange((ExchangeTreeNode)node);
					title = StringTable.GetResource(1840);
				}
				if (node is TradePlaceTreeNode) {
					ShowTradePlace((TradePlaceTreeNode)node);
					title = StringTable.GetResource(1824);
				}
				detailsTabPage.Text = string.Format(StringTable.GetResource(1166), title, node.Text);
			} else {
				detailsTabPage.Text = string.Empty;
			}
			detailsListView.EndUpdate();
		}

		private void ShowIndustry(NameTreeNode node) {
			detailsListView.Columns.Add(StringTable.GetResource(1868), 80, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(1886), 100, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(1910), 100, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(1932), 80, HorizontalAlignment.Right);
			List<EmitentListItem> list = new List<EmitentListItem>();
			// Emitents are taken from the cache by the node's industry name and sorted by em_code
			// using the culture-sensitive string.Compare.
			Emitent[] array = cache.GetEmitentsByIndustry(node.GetName());
			foreach (Emitent emitent in array) {
				list.Add(new EmitentListItem(emitent));
			}
			list.Sort(CompareEmitents);
			detailsListView.Items.AddRange(list.ToArray());
		}

		private int CompareEmitents(EmitentListItem x, EmitentListItem y) {
			return string.Compare(x.GetEmitent().em_code, y.GetEmitent().em_code);
		}

		private void ShowEmitent(EmitentTreeNode node) {
			ShowActives(cache.GetActivesByEmitent(node.GetEmitent().em_code));
		}

		private void ShowActive(ActiveTreeNode node) {
			detailsListView.Columns.Add(StringTable.GetResource(1950), 80, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(382), 120, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(1970), 100, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(1990), 80, HorizontalAlignment.Center);
			detailsListView.Columns.Add(StringTable.GetResource(2016), 80, HorizontalAlignment.Right);
			// The active's papers are listed in the order the cache returns them; unlike the other
			// lists, no sort is applied here.
			Paper[] array = cache.GetPapersByCode(node.GetActive().p_code);
			foreach (Paper paper in array) {
				if (!paper.IsExpired || showExpired) {
					detailsListView.Items.Add(new PaperNumberListItem(paper));
				}
			}
		}

		private void ShowActiveType(KeyedTreeNode node) {
			ShowActives(cache.GetActivesByType(node.Key()));
		}

		private void ShowExchange(ExchangeTreeNode node) {
			detailsListView.Columns.Add(StringTable.GetResource(382), 100, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(2040), 80, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(2064), 60, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(2080), 60, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(2102), 60, HorizontalAlignment.Center);
			detailsListView.Columns.Add(StringTable.GetResource(2128), 60, HorizontalAlignment.Center);
			detailsListView.Columns.Add(StringTable.GetResource(2170), 60, HorizontalAlignment.Center);
			// Trade places are listed in cache order and are not filtered by expiry.
			TradePlace[] array = cache.GetTradePlacesByExchange(node.GetExchange().ex_code);
			foreach (TradePlace tradePlace in array) {
				detailsListView.Items.Add(new TradePlaceListItem(tradePlace));
			}
		}

		private void ShowTradePlace(TradePlaceTreeNode node) {
			detailsListView.Columns.Add(StringTable.GetResource(406), 80, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(1950), 80, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(1970), 100, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(1990), 80, HorizontalAlignment.Center);
			detailsListView.Columns.Add(StringTable.GetResource(2016), 80, HorizontalAlignment.Right);
			List<PaperListItem> list = new List<PaperListItem>();
			// Papers are first filtered by expiry and then sorted by p_code, culture-sensitively.
			Paper[] array = cache.GetPapersByPlace(node.GetTradePlace().place_code);
			foreach (Paper paper in array) {
				if (!paper.IsExpired || showExpired) {
					list.Add(new PaperListItem(paper));
				}
			}
			list.Sort(ComparePapers);
			detailsListView.Items.AddRange(list.ToArray());
		}

		private int ComparePapers(PaperListItem x, PaperListItem y) {
			return string.Compare(x.GetPaper().p_code, y.GetPaper().p_code);
		}

		/// <summary>
		/// Shared by the emitent view and the active-type view, so both show the same four columns.
		/// Expired actives are dropped unless showExpired is set, and the remaining rows are sorted
		/// by p_code.
		/// </summary>
		private void ShowActives(Active[] actives) {
			detailsListView.Columns.Add(StringTable.GetResource(406), 80, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(2216), 120, HorizontalAlignment.Left);
			detailsListView.Columns.Add(StringTable.GetResource(2232), 80, HorizontalAlignment.Right);
			detailsListView.Columns.Add(StringTable.GetResource(2260), 80, HorizontalAlignment.Right);
			List<ActiveListItem> list = new List<ActiveListItem>();
			foreach (Active active in actives) {
				if (!active.IsExpired || showExpired) {
					list.Add(new ActiveListItem(active));
				}
			}
			list.Sort(CompareActives);
			detailsListView.Items.AddRange(list.ToArray());
		}

		private int CompareActives(ActiveListItem x, ActiveListItem y) {
			return string.Compare(x.GetActive().p_code, y.GetActive().p_code);
		}

		private void ShowItemDetails(ListView listView) {
			// Does nothing unless exactly one item is selected and it is a DetailsListItem with a
			// non-null Details object. The modal dialog is disposed once it closes.
			if (listView.SelectedItems.Count == 1) {
				DetailsListItem item = listView.SelectedItems[0] as DetailsListItem;
				if (item != null && item.Details != null) {
					PropertyDialog dialog = new PropertyDialog();
					dialog.ShowObject(item.Details);
					dialog.ShowDialog(this);
					dialog.Dispose();
				}
			}
		}

		private void Export() {
			// Proposes a file name formatted from the current time. ExportData later reads
			// saveFileDialog.FileName, so the dialog must be confirmed before the work starts.
			saveFileDialog.FileName = string.Format(StringTable.GetResource(2276), DateTime.Now);
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK) {
				ProgressForm progressForm = new ProgressForm();
				// Start registers the work callback, and ShowDialog blocks this form until the
				// progress form closes. The progress form is disposed afterwards.
				progressForm.Start(StringTable.GetResource(2322), ExportData);
				progressForm.ShowDialog(this);
				progressForm.Dispose();
			}
		}

		/// <summary>
		/// Builds one column for every readable and writable instance property, public or not,
		/// typed by the property's type. Each item then becomes one row whose cells are filled by
		/// property name. ReadTable picks properties by the same rule, which is what lets an
		/// exported table map back onto the same type.
		/// </summary>
		private void FillTable(DataTable table, Type type, object[] items) {
			List<PropertyInfo> list = new List<PropertyInfo>();
			BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo[] properties = type.GetProperties(bindingAttr);
			foreach (PropertyInfo propertyInfo in properties) {
				if (propertyInfo.CanRead && propertyInfo.CanWrite) {
					list.Add(propertyInfo);
				}
			}
			foreach (PropertyInfo propertyInfo2 in list) {
				table.Columns.Add(propertyInfo2.Name, propertyInfo2.PropertyType);
			}
			foreach (object item in items) {
				DataRow dataRow = table.NewRow();
				table.Rows.Add(dataRow);
				foreach (PropertyInfo propertyInfo3 in list) {
					dataRow[propertyInfo3.Name] = propertyInfo3.GetValue(item, null);
				}
			}
		}

		private void Import() {
			if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
				ProgressForm progressForm = new ProgressForm();
				progressForm.Start(StringTable.GetResource(2376), ImportData);
				progressForm.ShowDialog(this);
				progressForm.Dispose();
				// Refreshes only after the progress form has closed, so the views pick up the data
				// the store was reloaded with.
				RefreshData();
			}
		}

		/// <summary>
		/// The type needs a parameterless constructor. Each row becomes a new object, and every
		/// readable and writable property is set from the column of the same name, with DBNull
		/// turned into null. The table must have a column for each such property.
		/// </summary>
		private object[] ReadTable(DataTable table, Type type) {
			List<PropertyInfo> list = new List<PropertyInfo>();
			BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo[] properties = type.GetProperties(bindingAttr);
			foreach (PropertyInfo propertyInfo in properties) {
				if (propertyInfo.CanRead && propertyInfo.CanWrite) {
					list.Add(propertyInfo);
				}
			}
			List<object> list2 = new List<object>();
			foreach (DataRow row in table.Rows) {
				object obj = Activator.CreateInstance(type);
				foreach (PropertyInfo propertyInfo2 in list) {
					object value = row[propertyInfo2.Name];
					propertyInfo2.SetValue(obj, value is DBNull ? null : value, null);
				}
				list2.Add(obj);
			}
			return list2.ToArray();
		}

		private string FormatCount(int value) {
			// Formats the count with a pattern from the resource table, using a culture copy set
			// to zero decimal digits.
			return value.ToString(StringTable.GetResource(2432), GetNumberFormat());
		}

		private IFormatProvider GetNumberFormat() {
			// The current culture can be read-only, so it is cloned first, giving a writable copy
			// whose NumberDecimalDigits can be changed.
			CultureInfo cultureInfo = (CultureInfo)CultureInfo.CurrentCulture.Clone();
			cultureInfo.NumberFormat.NumberDecimalDigits = 0;
			return cultureInfo;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Within each container, the Fill control is added first and the Left- or Top-docked
		/// controls after it. WinForms docks controls in reverse order of addition, so the edge
		/// controls take their strip first and the Fill control gets the space that remains. Event
		/// handlers are attached here too.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			menuStrip = new MenuStrip();
			fileMenuItem = new ToolStripMenuItem();
			exitMenuItem = new ToolStripMenuItem();
			viewMenuItem = new ToolStripMenuItem();
			refreshMenuItem = new ToolStripMenuItem();
			instrumentsMenuItem = new ToolStripMenuItem();
			showExpiredMenuItem = new ToolStripMenuItem();
			toolStripSeparator = new ToolStripSeparator();
			importMenuItem = new ToolStripMenuItem();
			exportMenuItem = new ToolStripMenuItem();
			statusStrip = new StatusStrip();
			emitentsStatusLabel = new ToolStripStatusLabel();
			activesStatusLabel = new ToolStripStatusLabel();
			papersStatusLabel = new ToolStripStatusLabel();
			exchangesStatusLabel = new ToolStripStatusLabel();
			accountsStatusLabel = new ToolStripStatusLabel();
			subAccountsStatusLabel = new ToolStripStatusLabel();
			mainTabControl = new TabControl();
			instrumentsTabPage = new TabPage();
			detailsTabControl = new TabControl();
			detailsTabPage = new TabPage();
			detailsListView = new ListView();
			detailsImageList = new ImageList(components);
			instrumentsSplitter = new Splitter();
			treeTabControl = new TabControl();
			emitentsTabPage = new TabPage();
			emitentsTreeView = new TreeView();
			activeTypesTabPage = new TabPage();
			activeTypesTreeView = new TreeView();
			exchangesTabPage = new TabPage();
			exchangesTreeView = new TreeView();
			accountsTabPage = new TabPage();
			balancesTabControl = new TabControl();
			balancesTabPage = new TabPage();
			balancesListView = new ListView();
			balanceColumnHeader1 = new ColumnHeader();
			balanceColumnHeader2 = new ColumnHeader();
			balanceColumnHeader3 = new ColumnHeader();
			balanceColumnHeader4 = new ColumnHeader();
			balancesImageList = new ImageList(components);
			subAccountsSplitter = new Splitter();
			subAccountsTabControl = new TabControl();
			subAccountsTabPage = new TabPage();
			subAccountsListView = new ListView();
			subAccountColumnHeader1 = new ColumnHeader();
			subAccountColumnHeader2 = new ColumnHeader();
			subAccountColumnHeader3 = new ColumnHeader();
			subAccountColumnHeader4 = new ColumnHeader();
			subAccountColumnHeader5 = new ColumnHeader();
			accountsImageList = new ImageList(components);
			accountsSplitter = new Splitter();
			accountsListView = new ListView();
			accountColumnHeader1 = new ColumnHeader();
			accountColumnHeader2 = new ColumnHeader();
			accountColumnHeader3 = new ColumnHeader();
			accountColumnHeader4 = new ColumnHeader();
			accountColumnHeader5 = new ColumnHeader();
			templatesTabPage = new TabPage();
			templateTabControl = new TabControl();
			templateTabPage = new TabPage();
			templateTextBox = new TextBox();
			templatesSplitter = new Splitter();
			templatesTreeView = new TreeView();
			saveFileDialog = new SaveFileDialog();
			openFileDialog = new OpenFileDialog();
			balanceColumnHeader5 = new ColumnHeader();
			balanceColumnHeader6 = new ColumnHeader();
			balanceColumnHeader7 = new ColumnHeader();
			menuStrip.SuspendLayout();
			statusStrip.SuspendLayout();
			mainTabControl.SuspendLayout();
			instrumentsTabPage.SuspendLayout();
			detailsTabControl.SuspendLayout();
			detailsTabPage.SuspendLayout();
			treeTabControl.SuspendLayout();
			emitentsTabPage.SuspendLayout();
			activeTypesTabPage.SuspendLayout();
			exchangesTabPage.SuspendLayout();
			accountsTabPage.SuspendLayout();
			balancesTabControl.SuspendLayout();
			balancesTabPage.SuspendLayout();
			subAccountsTabControl.SuspendLayout();
			subAccountsTabPage.SuspendLayout();
			templatesTabPage.SuspendLayout();
			templateTabControl.SuspendLayout();
			templateTabPage.SuspendLayout();
			SuspendLayout();
			menuStrip.Items.AddRange(new ToolStripItem[3] { fileMenuItem, viewMenuItem, instrumentsMenuItem });
			menuStrip.Location = new Point(0, 0);
			menuStrip.Name = StringTable.GetResource(2438);
			menuStrip.Size = new Size(715, 24);
			menuStrip.TabIndex = 0;
			menuStrip.Text = StringTable.GetResource(2460);
			fileMenuItem.DropDownItems.AddRange(new ToolStripItem[1] { exitMenuItem });
			fileMenuItem.Name = StringTable.GetResource(2484);
			fileMenuItem.Size = new Size(35, 20);
			fileMenuItem.Text = StringTable.GetResource(2504);
			exitMenuItem.Name = StringTable.GetResource(2516);
			exitMenuItem.Size = new Size(111, 22);
			exitMenuItem.Text = StringTable.GetResource(1224);
			exitMenuItem.Click += ExitMenuItem_Click;
			viewMenuItem.DropDownItems.AddRange(new ToolStripItem[1] { refreshMenuItem });
			viewMenuItem.Name = StringTable.GetResource(2548);
			viewMenuItem.Size = new Size(41, 20);
			viewMenuItem.Text = StringTable.GetResource(2568);
			refreshMenuItem.Image = Resources.LoadBitmap();
			refreshMenuItem.Name = StringTable.GetResource(2580);
			refreshMenuItem.ShortcutKeys = Keys.F5;
			refreshMenuItem.Size = new Size(142, 22);
			refreshMenuItem.Text = StringTable.GetResource(2616);
			refreshMenuItem.Click += RefreshMenuItem_Click;
			instrumentsMenuItem.DropDownItems.AddRange(new ToolStripItem[4] { showExpiredMenuItem, toolStripSeparator, importMenuItem, exportMenuItem });
			instrumentsMenuItem.Name = StringTable.GetResource(2634);
			instrumentsMenuItem.Size = new Size(77, 20);
			instrumentsMenuItem.Text = StringTable.GetResource(2668);
			showExpiredMenuItem.Checked = true;
			showExpiredMenuItem.CheckOnClick = true;
			showExpiredMenuItem.CheckState = CheckState.Checked;
			showExpiredMenuItem.Name = StringTable.GetResource(2694);
			showExpiredMenuItem.Size = new Size(166, 22);
			showExpiredMenuItem.Text = StringTable.GetResource(2752);
			showExpiredMenuItem.CheckedChanged += ShowExpiredMenuItem_CheckedChanged;
			toolStripSeparator.Name = StringTable.GetResource(2780);
			toolStripSeparator.Size = new Size(163, 6);
			importMenuItem.Name = StringTable.GetResource(2822);
			importMenuItem.Size = new Size(166, 22);
			importMenuItem.Text = StringTable.GetResource(2882);
			importMenuItem.Click += ImportMenuItem_Click;
			exportMenuItem.Name = StringTable.GetResource(2920);
			exportMenuItem.Size = new Size(166, 22);
			exportMenuItem.Text = StringTable.GetResource(2976);
			exportMenuItem.Click += ExportMenuItem_Click;
			statusStrip.Items.AddRange(new ToolStripItem[6] { emitentsStatusLabel, activesStatusLabel, papersStatusLabel, exchangesStatusLabel, accountsStatusLabel, subAccountsStatusLabel });
			statusStrip.Location = new Point(0, 393);
			statusStrip.Name = StringTable.GetResource(3010);
			statusStrip.Size = new Size(715, 22);
			statusStrip.TabIndex = 1;
			statusStrip.Text = StringTable.GetResource(3036);
			emitentsStatusLabel.Name = StringTable.GetResource(3064);
			emitentsStatusLabel.Size = new Size(48, 17);
			emitentsStatusLabel.Text = StringTable.GetResource(1786);
			activesStatusLabel.Name = StringTable.GetResource(3090);
			activesStatusLabel.Size = new Size(42, 17);
			activesStatusLabel.Text = StringTable.GetResource(1806);
			papersStatusLabel.Name = StringTable.GetResource(3114);
			papersStatusLabel.Size = new Size(40, 17);
			papersStatusLabel.Text = StringTable.GetResource(1824);
			exchangesStatusLabel.Name = StringTable.GetResource(3136);
			exchangesStatusLabel.Size = new Size(59, 17);
			exchangesStatusLabel.Text = StringTable.GetResource(3164);
			accountsStatusLabel.Name = StringTable.GetResource(3186);
			accountsStatusLabel.Size = new Size(51, 17);
			accountsStatusLabel.Text = StringTable.GetResource(3212);
			subAccountsStatusLabel.Name = StringTable.GetResource(3232);
			subAccountsStatusLabel.Size = new Size(69, 17);
			subAccountsStatusLabel.Text = StringTable.GetResource(3264);
			mainTabControl.Controls.Add(instrumentsTabPage);
			mainTabControl.Controls.Add(accountsTabPage);
			mainTabControl.Controls.Add(templatesTabPage);
			mainTabControl.Dock = DockStyle.Fill;
			mainTabControl.Location = new Point(0, 24);
			mainTabControl.Name = StringTable.GetResource(3290);
			mainTabControl.SelectedIndex = 0;
			mainTabControl.Size = new Size(715, 369);
			mainTabControl.TabIndex = 2;
			instrumentsTabPage.Controls.Add(detailsTabControl);
			instrumentsTabPage.Controls.Add(instrumentsSplitter);
			instrumentsTabPage.Controls.Add(treeTabControl);
			instrumentsTabPage.Location = new Point(4, 22);
			instrumentsTabPage.Name = StringTable.GetResource(3316);
			instrumentsTabPage.Size = new Size(707, 343);
			instrumentsTabPage.TabIndex = 0;
			instrumentsTabPage.Text = StringTable.GetResource(2668);
			instrumentsTabPage.UseVisualStyleBackColor = true;
			detailsTabControl.Controls.Add(detailsTabPage);
			detailsTabControl.Dock = DockStyle.Fill;
			detailsTabControl.Location = new Point(224, 0);
			detailsTabControl.Name = StringTable.GetResource(3336);
			detailsTabControl.SelectedIndex = 0;
			detailsTabControl.Size = new Size(483, 343);
			detailsTabControl.TabIndex = 2;
			detailsTabPage.Controls.Add(detailsListView);
			detailsTabPage.Location = new Point(4, 22);
			detailsTabPage.Name = StringTable.GetResource(3362);
			detailsTabPage.Padding = new Padding(3);
			detailsTabPage.Size = new Size(475, 317);
			detailsTabPage.TabIndex = 0;
			detailsTabPage.UseVisualStyleBackColor = true;
			detailsListView.Dock = DockStyle.Fill;
			detailsListView.FullRowSelect = true;
			detailsListView.GridLines = true;
			detailsListView.HideSelection = false;
			detailsListView.Location = new Point(3, 3);
			detailsListView.MultiSelect = false;
			detailsListView.Name = StringTable.GetResource(3380);
			detailsListView.ShowGroups = false;
			detailsListView.ShowItemToolTips = true;
			detailsListView.Size = new Size(469, 311);
			detailsListView.SmallImageList = detailsImageList;
			detailsListView.TabIndex = 0;
			detailsListView.UseCompatibleStateImageBehavior = false;
			detailsListView.View = View.Details;
			detailsListView.DoubleClick += DetailsListView_DoubleClick;
			detailsImageList.ColorDepth = ColorDepth.Depth32Bit;
			detailsImageList.ImageSize = new Size(16, 16);
			detailsImageList.TransparentColor = Color.Transparent;
			instrumentsSplitter.Location = new Point(220, 0);
			instrumentsSplitter.Name = StringTable.GetResource(3398);
			instrumentsSplitter.Size = new Size(4, 343);
			instrumentsSplitter.TabIndex = 1;
			instrumentsSplitter.TabStop = false;
			treeTabControl.Controls.Add(emitentsTabPage);
			treeTabControl.Controls.Add(activeTypesTabPage);
			treeTabControl.Controls.Add(exchangesTabPage);
			treeTabControl.Dock = DockStyle.Left;
			treeTabControl.Location = new Point(0, 0);
			treeTabControl.Name = StringTable.GetResource(3420);
			treeTabControl.SelectedIndex = 0;
			treeTabControl.Size = new Size(220, 343);
			treeTabControl.TabIndex = 0;
			treeTabControl.Selected += TreeTabControl_Selected;
			emitentsTabPage.Controls.Add(emitentsTreeView);
			emitentsTabPage.Location = new Point(4, 22);
			emitentsTabPage.Name = StringTable.GetResource(3452);
			emitentsTabPage.Padding = new Padding(3);
			emitentsTabPage.Size = new Size(212, 317);
			emitentsTabPage.TabIndex = 0;
			emitentsTabPage.Text = StringTable.GetResource(1786);
			emitentsTabPage.UseVisualStyleBackColor = true;
			emitentsTreeView.Dock = DockStyle.Fill;
			emitentsTreeView.FullRowSelect = true;
			emitentsTreeView.HideSelection = false;
			emitentsTreeView.Location = new Point(3, 3);
			emitentsTreeView.Name = StringTable.GetResource(3478);
			emitentsTreeView.ShowNodeToolTips = true;
			emitentsTreeView.Size = new Size(206, 311);
			emitentsTreeView.TabIndex = 0;
			emitentsTreeView.AfterSelect += EmitentsTreeView_AfterSelect;
			activeTypesTabPage.Controls.Add(activeTypesTreeView);
			activeTypesTabPage.Location = new Point(4, 22);
			activeTypesTabPage.Name = StringTable.GetResource(3504);
			activeTypesTabPage.Padding = new Padding(3);
			activeTypesTabPage.Size = new Size(212, 317);
			activeTypesTabPage.TabIndex = 1;
			activeTypesTabPage.Text = StringTable.GetResource(1806);
			activeTypesTabPage.UseVisualStyleBackColor = true;
			activeTypesTreeView.Dock = DockStyle.Fill;
			activeTypesTreeView.FullRowSelect = true;
			activeTypesTreeView.HideSelection = false;
			activeTypesTreeView.Location = new Point(3, 3);
			activeTypesTreeView.Name = StringTable.GetResource(3528);
			activeTypesTreeView.ShowNodeToolTips = true;
			activeTypesTreeView.Size = new Size(206, 311);
			activeTypesTreeView.TabIndex = 0;
			activeTypesTreeView.AfterSelect += ActiveTypesTreeView_AfterSelect;
			exchangesTabPage.Controls.Add(exchangesTreeView);
			exchangesTabPage.Location = new Point(4, 22);
			exchangesTabPage.Name = StringTable.GetResource(3552);
			exchangesTabPage.Size = new Size(212, 317);
			exchangesTabPage.TabIndex = 2;
			exchangesTabPage.Text = StringTable.GetResource(3576);
			exchangesTabPage.UseVisualStyleBackColor = true;
			exchangesTreeView.Dock = DockStyle.Fill;
			exchangesTreeView.FullRowSelect = true;
			exchangesTreeView.HideSelection = false;
			exchangesTreeView.Location = new Point(0, 0);
			exchangesTreeView.Name = StringTable.GetResource(3594);
			exchangesTreeView.ShowNodeToolTips = true;
			exchangesTreeView.Size = new Size(212, 317);
			exchangesTreeView.TabIndex = 0;
			exchangesTreeView.AfterSelect += ExchangesTreeView_AfterSelect;
			accountsTabPage.Controls.Add(balancesTabControl);
			accountsTabPage.Controls.Add(subAccountsSplitter);
			accountsTabPage.Controls.Add(subAccountsTabControl);
			accountsTabPage.Controls.Add(accountsSplitter);
			accountsTabPage.Controls.Add(accountsListView);
			accountsTabPage.Location = new Point(4, 22);
			accountsTabPage.Name = StringTable.GetResource(3618);
			accountsTabPage.Size = new Size(707, 343);
			accountsTabPage.TabIndex = 1;
			accountsTabPage.Text = StringTable.GetResource(3638);
			accountsTabPage.UseVisualStyleBackColor = true;
			balancesTabControl.Controls.Add(balancesTabPage);
			balancesTabControl.Dock = DockStyle.Fill;
			balancesTabControl.Location = new Point(0, 227);
			balancesTabControl.Name = StringTable.GetResource(3680);
			balancesTabControl.SelectedIndex = 0;
			balancesTabControl.Size = new Size(707, 116);
			balancesTabControl.TabIndex = 4;
			balancesTabPage.Controls.Add(balancesListView);
			balancesTabPage.Location = new Point(4, 22);
			balancesTabPage.Name = StringTable.GetResource(3706);
			balancesTabPage.Padding = new Padding(3);
			balancesTabPage.Size = new Size(699, 90);
			balancesTabPage.TabIndex = 0;
			balancesTabPage.UseVisualStyleBackColor = true;
			balancesListView.Columns.AddRange(new ColumnHeader[7] { balanceColumnHeader1, balanceColumnHeader2, balanceColumnHeader3, balanceColumnHeader4, balanceColumnHeader5, balanceColumnHeader6, balanceColumnHeader7 });
			balancesListView.Dock = DockStyle.Fill;
			balancesListView.FullRowSelect = true;
			balancesListView.GridLines = true;
			balancesListView.HideSelection = false;
			balancesListView.Location = new Point(3, 3);
			balancesListView.MultiSelect = false;
			balancesListView.Name = StringTable.GetResource(3732);
			balancesListView.ShowGroups = false;
			balancesListView.ShowItemToolTips = true;
			balancesListView.Size = new Size(693, 84);
			balancesListView.SmallImageList = balancesImageList;
			balancesListView.Sorting = SortOrder.Ascending;
			balancesListView.TabIndex = 0;
			balancesListView.UseCompatibleStateImageBehavior = false;
			balancesListView.View = View.Details;
			balancesListView.DoubleClick += BalancesListView_DoubleClick;
			balanceColumnHeader1.Text = StringTable.GetResource(406);
			balanceColumnHeader1.Width = 102;
			balanceColumnHeader2.Text = StringTable.GetResource(382);
			balanceColumnHeader2.Width = 125;
			balanceColumnHeader3.Text = StringTable.GetResource(3758);
			balanceColumnHeader3.TextAlign = HorizontalAlignment.Right;
			balanceColumnHeader3.Width = 91;
			balanceColumnHeader4.Text = StringTable.GetResource(3786);
			balanceColumnHeader4.TextAlign = HorizontalAlignment.Right;
			balanceColumnHeader4.Width = 95;
			balancesImageList.ColorDepth = ColorDepth.Depth32Bit;
			balancesImageList.ImageSize = new Size(16, 16);
			balancesImageList.TransparentColor = Color.Transparent;
			subAccountsSplitter.Dock = DockStyle.Top;
			subAccountsSplitter.Location = new Point(0, 223);
			subAccountsSplitter.Name = StringTable.GetResource(3812);
			subAccountsSplitter.Size = new Size(707, 4);
			subAccountsSplitter.TabIndex = 3;
			subAccountsSplitter.TabStop = false;
			subAccountsTabControl.Controls.Add(subAccountsTabPage);
			subAccountsTabControl.Dock = DockStyle.Top;
			subAccountsTabControl.Location = new Point(0, 97);
			subAccountsTabControl.Name = StringTable.GetResource(3834);
			subAccountsTabControl.SelectedIndex = 0;
			subAccountsTabControl.Size = new Size(707, 126);
			subAccountsTabControl.TabIndex = 2;
			subAccountsTabPage.Controls.Add(subAccountsListView);
			subAccountsTabPage.Location = new Point(4, 22);
			subAccountsTabPage.Name = StringTable.GetResource(3860);
			subAccountsTabPage.Padding = new Padding(3);
			subAccountsTabPage.Size = new Size(699, 100);
			subAccountsTabPage.TabIndex = 0;
			subAccountsTabPage.UseVisualStyleBackColor = true;
			subAccountsListView.Columns.AddRange(new ColumnHeader[5] { subAccountColumnHeader1, subAccountColumnHeader2, subAccountColumnHeader3, subAccountColumnHeader4, subAccountColumnHeader5 });
			subAccountsListView.Dock = DockStyle.Fill;
			subAccountsListView.FullRowSelect = true;
			subAccountsListView.GridLines = true;
			subAccountsListView.HideSelection = false;
			subAccountsListView.Location = new Point(3, 3);
			subAccountsListView.MultiSelect = false;
			subAccountsListView.Name = StringTable.GetResource(3892);
			subAccountsListView.ShowGroups = false;
			subAccountsListView.ShowItemToolTips = true;
			subAccountsListView.Size = new Size(693, 94);
			subAccountsListView.SmallImageList = accountsImageList;
			subAccountsListView.Sorting = SortOrder.Ascending;
			subAccountsListView.TabIndex = 0;
			subAccountsListView.UseCompatibleStateImageBehavior = false;
			subAccountsListView.View = View.Details;
			subAccountsListView.SelectedIndexChanged += SubAccountsListView_SelectedIndexChanged;
			subAccountsListView.DoubleClick += SubAccountsListView_DoubleClick;
			subAccountColumnHeader1.Text = StringTable.GetResource(362);
			subAccountColumnHeader1.Width = 128;
			subAccountColumnHeader2.Text = StringTable.GetResource(3924);
			subAccountColumnHeader2.Width = 108;
			subAccountColumnHeader3.Text = StringTable.GetResource(3946);
			subAccountColumnHeader3.TextAlign = HorizontalAlignment.Center;
			subAccountColumnHeader4.Text = StringTable.GetResource(3956);
			subAccountColumnHeader4.TextAlign = HorizontalAlignment.Center;
			subAccountColumnHeader4.Width = 82;
			subAccountColumnHeader5.Text = StringTable.GetResource(3982);
			subAccountColumnHeader5.TextAlign = HorizontalAlignment.Right;
			subAccountColumnHeader5.Width = 142;
			accountsImageList.ColorDepth = ColorDepth.Depth32Bit;
			accountsImageList.ImageSize = new Size(16, 16);
			accountsImageList.TransparentColor = Color.Transparent;
			accountsSplitter.Dock = DockStyle.Top;
			accountsSplitter.Location = new Point(0, 93);
			accountsSplitter.Name = StringTable.GetResource(4016);
			accountsSplitter.Size = new Size(707, 4);
			accountsSplitter.TabIndex = 1;
			accountsSplitter.TabStop = false;
			accountsListView.Columns.AddRange(new ColumnHeader[5] { accountColumnHeader1, accountColumnHeader2, accountColumnHeader3, accountColumnHeader4, accountColumnHeader5 });
			accountsListView.Dock = DockStyle.Top;
			accountsListView.FullRowSelect = true;
			accountsListView.GridLines = true;
			accountsListView.HideSelection = false;
			accountsListView.Location = new Point(0, 0);
			accountsListView.MultiSelect = false;
			accountsListView.Name = StringTable.GetResource(4038);
			accountsListView.ShowGroups = false;
			accountsListView.ShowItemToolTips = true;
			accountsListView.Size = new Size(707, 93);
			accountsListView.SmallImageList = accountsImageList;
			accountsListView.TabIndex = 0;
			accountsListView.UseCompatibleStateImageBehavior = false;
			accountsListView.View = View.Details;
			accountsListView.SelectedIndexChanged += AccountsListView_SelectedIndexChanged;
			accountsListView.DoubleClick += AccountsListView_DoubleClick;
			accountColumnHeader1.Text = StringTable.GetResource(4064);
			accountColumnHeader1.Width = 90;
			accountColumnHeader2.Text = StringTable.GetResource(1910);
			accountColumnHeader2.Width = 169;
			accountColumnHeader3.Text = StringTable.GetResource(4080);
			accountColumnHeader3.TextAlign = HorizontalAlignment.Right;
			accountColumnHeader3.Width = 112;
			accountColumnHeader4.Text = StringTable.GetResource(4108);
			accountColumnHeader4.TextAlign = HorizontalAlignment.Right;
			accountColumnHeader4.Width = 108;
			accountColumnHeader5.Text = StringTable.GetResource(4132);
			accountColumnHeader5.TextAlign = HorizontalAlignment.Right;
			accountColumnHeader5.Width = 111;
			templatesTabPage.Controls.Add(templateTabControl);
			templatesTabPage.Controls.Add(templatesSplitter);
			templatesTabPage.Controls.Add(templatesTreeView);
			templatesTabPage.Location = new Point(4, 22);
			templatesTabPage.Name = StringTable.GetResource(4156);
			templatesTabPage.Size = new Size(707, 343);
			templatesTabPage.TabIndex = 2;
			templatesTabPage.Text = StringTable.GetResource(4176);
			templatesTabPage.UseVisualStyleBackColor = true;
			templateTabControl.Controls.Add(templateTabPage);
			templateTabControl.Dock = DockStyle.Fill;
			templateTabControl.Location = new Point(175, 0);
			templateTabControl.Name = StringTable.GetResource(4204);
			templateTabControl.SelectedIndex = 0;
			templateTabControl.Size = new Size(532, 343);
			templateTabControl.TabIndex = 2;
			templateTabPage.Controls.Add(templateTextBox);
			templateTabPage.Location = new Point(4, 22);
			templateTabPage.Name = StringTable.GetResource(4230);
			templateTabPage.Padding = new Padding(3);
			templateTabPage.Size = new Size(524, 317);
			templateTabPage.TabIndex = 0;
			templateTabPage.UseVisualStyleBackColor = true;
			templateTextBox.BackColor = SystemColors.Window;
			templateTextBox.Dock = DockStyle.Fill;
			templateTextBox.Location = new Point(3, 3);
			templateTextBox.Multiline = true;
			templateTextBox.Name = StringTable.GetResource(4262);
			templateTextBox.ReadOnly = true;
			templateTextBox.ScrollBars = ScrollBars.Both;
			templateTextBox.Size = new Size(518, 311);
			templateTextBox.TabIndex = 0;
			templateTextBox.WordWrap = false;
			templatesSplitter.Location = new Point(171, 0);
			templatesSplitter.Name = StringTable.GetResource(4294);
			templatesSplitter.Size = new Size(4, 343);
			templatesSplitter.TabIndex = 1;
			templatesSplitter.TabStop = false;
			templatesTreeView.Dock = DockStyle.Left;
			templatesTreeView.FullRowSelect = true;
			templatesTreeView.HideSelection = false;
			templatesTreeView.Location = new Point(0, 0);
			templatesTreeView.Name = StringTable.GetResource(4316);
			templatesTreeView.ShowNodeToolTips = true;
			templatesTreeView.ShowPlusMinus = false;
			templatesTreeView.Size = new Size(171, 343);
			templatesTreeView.TabIndex = 0;
			templatesTreeView.AfterSelect += TemplatesTreeView_AfterSelect;
			saveFileDialog.DefaultExt = StringTable.GetResource(4350);
			saveFileDialog.Filter = StringTable.GetResource(4360);
			saveFileDialog.Title = StringTable.GetResource(4394);
			openFileDialog.Filter = StringTable.GetResource(4360);
			balanceColumnHeader5.Text = StringTable.GetResource(4434);
			balanceColumnHeader5.TextAlign = HorizontalAlignment.Right;
			balanceColumnHeader5.Width = 86;
			balanceColumnHeader6.Text = StringTable.GetResource(4458);
			balanceColumnHeader6.TextAlign = HorizontalAlignment.Right;
			balanceColumnHeader6.Width = 63;
			balanceColumnHeader7.Text = StringTable.GetResource(4474);
			balanceColumnHeader7.TextAlign = HorizontalAlignment.Right;
			balanceColumnHeader7.Width = 62;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(715, 415);
			Controls.Add(mainTabControl);
			Controls.Add(statusStrip);
			Controls.Add(menuStrip);
			base.MainMenuStrip = menuStrip;
			MinimizeBox = false;
			Name = StringTable.GetResource(4486);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = StringTable.GetResource(4520);
			menuStrip.ResumeLayout(false);
			menuStrip.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			mainTabControl.ResumeLayout(false);
			instrumentsTabPage.ResumeLayout(false);
			detailsTabControl.ResumeLayout(false);
			detailsTabPage.ResumeLayout(false);
			treeTabControl.ResumeLayout(false);
			emitentsTabPage.ResumeLayout(false);
			activeTypesTabPage.ResumeLayout(false);
			exchangesTabPage.ResumeLayout(false);
			accountsTabPage.ResumeLayout(false);
			balancesTabControl.ResumeLayout(false);
			balancesTabPage.ResumeLayout(false);
			subAccountsTabControl.ResumeLayout(false);
			subAccountsTabPage.ResumeLayout(false);
			templatesTabPage.ResumeLayout(false);
			templateTabControl.ResumeLayout(false);
			templateTabPage.ResumeLayout(false);
			templateTabPage.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Writes five tables (exchanges, trade places, emitents, actives and papers) into one
		/// DataSet; accounts, balances and templates are not exported. The table names used here
		/// are the keys ImportData looks up.
		/// </summary>
		private void ExportData() {
			DataSet dataSet = new DataSet(StringTable.GetResource(4574));
			FillTable(dataSet.Tables.Add(StringTable.GetResource(4600)), typeof(Exchange), cache.Exchanges);
			FillTable(dataSet.Tables.Add(StringTable.GetResource(4620)), typeof(TradePlace), cache.get_TradePlaces());
			FillTable(dataSet.Tables.Add(StringTable.GetResource(4646)), typeof(Emitent), cache.Emitents);
			FillTable(dataSet.Tables.Add(StringTable.GetResource(4664)), typeof(Active), cache.Actives);
			FillTable(dataSet.Tables.Add(StringTable.GetResource(4680)), typeof(Paper), cache.Papers);
			MemoryStream memoryStream = new MemoryStream();
			// WriteSchema embeds the column types in the file, which is what lets ReadSchema in
			// ImportData rebuild typed columns.
			dataSet.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
			// The XML is buffered in memory, decoded as UTF-8 and written out with a UTF-8 writer.
			// The false argument means an existing file is overwritten.
			string text = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
			StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8);
			streamWriter.Write(text);
			streamWriter.Close();
		}

		private void ImportData() {
			DataSet dataSet = new DataSet();
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are refused and no resolver is set, so the reader neither processes document
			// type declarations nor fetches external resources.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(openFileDialog.FileName, settings)) {
				dataSet.ReadXml(reader, XmlReadMode.ReadSchema);
			}
			// Each table is looked up by the name ExportData gave it and converted into a typed
			// array; CopyTo casts each object to the array's element type.
			object[] array = ReadTable(dataSet.Tables[StringTable.GetResource(4646)], typeof(Emitent));
			Emitent[] emitents = new Emitent[array.Length];
			array.CopyTo(emitents, 0);
			array = ReadTable(dataSet.Tables[StringTable.GetResource(4664)], typeof(Active));
			Active[] actives = new Active[array.Length];
			array.CopyTo(actives, 0);
			array = ReadTable(dataSet.Tables[StringTable.GetResource(4680)], typeof(Paper));
			Paper[] papers = new Paper[array.Length];
			array.CopyTo(papers, 0);
			array = ReadTable(dataSet.Tables[StringTable.GetResource(4600)], typeof(Exchange));
			Exchange[] exchanges = new Exchange[array.Length];
			array.CopyTo(exchanges, 0);
			array = ReadTable(dataSet.Tables[StringTable.GetResource(4620)], typeof(TradePlace));
			TradePlace[] tradePlaces = new TradePlace[array.Length];
			array.CopyTo(tradePlaces, 0);
			// The store is reloaded with the five arrays in this order. The cache keeps the old
			// snapshot until Import calls RefreshData.
			connection.GetStore().Reload(emitents, actives, papers, exchanges, tradePlaces);
		}
	}
}

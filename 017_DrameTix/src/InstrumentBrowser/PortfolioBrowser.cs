/*
 * Fills a session tree with futures and options records, grouped by session, then account code,
 * then category. Selecting a category node lists that node's records in the right-hand list.
 * Right-clicking a tree node or a list row opens a context menu. Its Replace item is enabled only
 * for a session node or a single selected row, and it opens an account selection dialog for that
 * session or record. The click handlers rely on the Opening handlers having checked the selection
 * first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AccountTreeNodes;
using ExpiringInstruments;
using InstrumentModel;
using InstrumentTreeNodes;
using ListItems;
using OptionModel;
using SelectionDialogs;
using SessionNodes;
using Sessions;
using SessionViews;

namespace InstrumentBrowser
{
    internal partial class PortfolioBrowser : UserControl
    {
        public PortfolioBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the whole tree. Sessions are registered on a fresh root first, because
        /// AddInstruments places records only under sessions the root can find. Redraw is suspended
        /// while the old nodes are replaced and the tree is sorted.
        /// </summary>
        public void LoadTree(TradingSession[] sessions, ExpiringInstrument[] expiringInstruments, OptionRecord[] options)
        {
            SessionTreeNode root = new SessionTreeNode();
            foreach (TradingSession session in sessions)
            {
                root.AddSession(session);
            }
            AddInstruments(root, "Futures", expiringInstruments);
            AddInstruments(root, "Options", options);
            orderTreeView.BeginUpdate();
            orderTreeView.Nodes.Clear();
            orderTreeView.Nodes.Add(root);
            orderTreeView.Sort();
            orderTreeView.EndUpdate();
            root.Expand();
        }

        /// <summary>
        /// Each record whose session is found goes under an account node keyed by code_vcb, created
        /// once per session. Under that account there is one node per category. A record whose
        /// session lookup fails is skipped without notice.
        /// </summary>
        private void AddInstruments(SessionTreeNode root, string category, InstrumentRecord[] instruments)
        {
            SessionNode sessionNode;
            AccountTreeNode accountNode;
            InstrumentTreeNode instrumentNode;
            foreach (InstrumentRecord instrument in instruments)
            {
                if (root.TryGetSession(instrument.sess_id, category, out sessionNode))
                {
                    if (!sessionNode.Instruments.TryGetValue(instrument.code_vcb, out accountNode))
                    {
                        accountNode = new AccountTreeNode(instrument.code_vcb);
                        sessionNode.Instruments.Add(instrument.code_vcb, accountNode);
                        sessionNode.Nodes.Add(accountNode);
                    }
                    if (!accountNode.GetAccounts().TryGetValue(category, out instrumentNode))
                    {
                        instrumentNode = new InstrumentTreeNode(category);
                        accountNode.GetAccounts().Add(category, instrumentNode);
                        accountNode.Nodes.Add(instrumentNode);
                    }
                    instrumentNode.GetInstruments().Add(instrument);
                }
            }
        }

        /// <summary>
        /// A null array empties the list and resets the title. An array of three records shows the
        /// title "Active Orders (3)".
        /// </summary>
        private void ShowInstruments(InstrumentRecord[] instruments)
        {
            this.Cursor = Cursors.WaitCursor;
            orderListView.BeginUpdate();
            orderListView.Items.Clear();
            if (instruments != null)
            {
                foreach (InstrumentRecord instrument in instruments)
                {
                    orderListView.Items.Add(new OrderListItem(instrument));
                }
                OpenOrdersGroupBox.Text = string.Format("Active Orders ({0})", instruments.Length);
            }
            else
            {
                OpenOrdersGroupBox.Text = "Active Orders";
            }
            orderListView.EndUpdate();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// A right-click selects the node under the pointer so that contextMenu_OnOpening sees it.
        /// Clicking empty space leaves no node selected, and the Replace item is then disabled.
        /// </summary>
        private void orderTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                orderTreeView.SelectedNode = orderTreeView.GetNodeAt(e.Location);
            }
        }

        private void orderTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Top-level nodes cannot be collapsed.
            if (e.Node.Parent == null)
            {
                e.Cancel = true;
            }
        }

        private void orderTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (orderTreeView.SelectedNode is InstrumentTreeNode)
            {
                InstrumentRecord[] instruments = ((InstrumentTreeNode)orderTreeView.SelectedNode).GetInstruments().ToArray();
                ShowInstruments(instruments);
                return;
            }
            // Selecting a node that is not a category node empties the list.
            ShowInstruments(null);
        }

        private void contextMenu_OnOpening(object sender, CancelEventArgs e)
        {
            if (orderTreeView.SelectedNode is SessionNode)
            {
                replaceToolStripMenuItem.Enabled = true;
                return;
            }
            replaceToolStripMenuItem.Enabled = false;
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The cast holds because contextMenu_OnOpening enables this item only while a
            // SessionNode is selected.
            SessionNode node = (SessionNode)orderTreeView.SelectedNode;
            AccountSelectionForm form = new AccountSelectionForm();
            form.LoadAccounts(node.Text, node.GetSession());
            form.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            form.Dispose();
        }

        private void OpenOrderListContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (orderListView.SelectedItems.Count == 1)
            {
                replaceToolStripMenuItem1.Enabled = true;
                return;
            }
            replaceToolStripMenuItem1.Enabled = false;
        }

        private void replaceToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Index 0 exists because the item is enabled only when exactly one row is selected.
            // The cast holds because ShowInstruments adds only OrderListItem rows.
            OrderListItem item = (OrderListItem)orderListView.SelectedItems[0];
            AccountSelectionForm form = new AccountSelectionForm();
            form.LoadAccounts(item.GetOrder().isin, item.GetOrder());
            form.ShowDialog(this);
            form.Dispose();
        }
    }
}

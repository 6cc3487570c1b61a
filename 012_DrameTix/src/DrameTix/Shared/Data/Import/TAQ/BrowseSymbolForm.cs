/*
 * Shows a dialog where the user picks instrument symbols from a checkbox tree built from
 * InstrumentManager.Instruments, under a single root node. The tree is either flat or grouped by
 * security type, depending on the toolbar toggle. Checking a node also checks or clears everything
 * below it. The check flag turns that cascading off whenever the code sets check marks itself.
 * SelectedSymbols reads and writes the checked set by symbol, and RefreshList uses it to keep the
 * selection when the grouping changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DrameTix.FIX;
using DrameTix.Instruments;

namespace DrameTix.Shared.Data.Import.TAQ
{
	public class BrowseSymbolForm : Form
	{
		private bool check;
		private IContainer components;
		private ImageList imageList1;
		private Button button1;
		private Panel panel1;
		private Button button2;
		private TreeView treeView1;
		private ToolBar toolBar1;
		private ToolBarButton toolBarButton1;

		/// <summary>
		/// Both accessors walk the tree from Nodes[0], so the tree must already hold the root node,
		/// which the constructor guarantees by calling RefreshList.
		/// </summary>
		public string[] SelectedSymbols
		{
			get
			{
				ArrayList list = new ArrayList();
				GetCheckedSymbols(this.treeView1.Nodes[0], list);
				return (string[])list.ToArray(typeof(string));
			}
			set
			{
				// Clearing the flag stops OnAfterCheck from cascading, so only the matching
				// instrument nodes get checked and group nodes stay as they are.
				this.check = false;
				this.SetCheck(this.treeView1.Nodes[0], value);
				this.check = true;
			}
		}

		public BrowseSymbolForm()
		{
			this.InitializeComponent();
			this.RefreshList();
			this.check = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The toggle starts pushed, so the first list built by the constructor is grouped by
		/// security type.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ResourceManager resources = new ResourceManager(typeof(BrowseSymbolForm));
			this.toolBar1 = new ToolBar();
			this.toolBarButton1 = new ToolBarButton();
			this.imageList1 = new ImageList(this.components);
			this.panel1 = new Panel();
			this.button2 = new Button();
			this.button1 = new Button();
			this.treeView1 = new TreeView();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.toolBar1.Appearance = ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new ToolBarButton[]
			{
				this.toolBarButton1
			});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Location = new Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new Size(218, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += this.OnToolBarClick;
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.Style = ToolBarButtonStyle.ToggleButton;
			this.toolBarButton1.ToolTipText = "Group by security type";
			this.imageList1.ImageSize = new Size(16, 16);
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 375);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(218, 40);
			this.panel1.TabIndex = 1;
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(112, 8);
			this.button2.Name = "button2";
			this.button2.Size = new Size(64, 24);
			this.button2.TabIndex = 1;
			this.button2.Text = "&Cancel";
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(40, 8);
			this.button1.Name = "button1";
			this.button1.Size = new Size(64, 24);
			this.button1.TabIndex = 0;
			this.button1.Text = "&OK";
			this.treeView1.BorderStyle = BorderStyle.None;
			this.treeView1.CheckBoxes = true;
			this.treeView1.Dock = DockStyle.Fill;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new Point(0, 28);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new Size(218, 347);
			this.treeView1.Sorted = true;
			this.treeView1.TabIndex = 2;
			this.treeView1.AfterCheck += this.OnAfterCheck;
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.button2;
			base.ClientSize = new Size(218, 415);
			base.Controls.Add(this.treeView1);
			base.Controls.Add(this.panel1);
			base.Controls.Add(this.toolBar1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ListSymbolForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Choose symbols";
			this.panel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private void OnToolBarClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.toolBarButton1)
			{
				this.RefreshList();
				return;
			}
			throw new ArgumentException();
		}

		/// <summary>
		/// Setting Checked on child nodes fires AfterCheck again; clearing the flag first keeps
		/// that from recursing through the handler for every descendant.
		/// </summary>
		private void OnAfterCheck(object sender, TreeViewEventArgs e)
		{
			if (this.check)
			{
				this.check = false;
				this.CheckNode(e.Node, e.Node.Checked);
				this.check = true;
			}
		}

		private void RefreshList()
		{
			// On the first call from the constructor the tree is empty, so there is no selection
			// to restore; on later calls the checked symbols are saved before Clear and checked
			// again afterwards.
			string[] selectedSymbols = (this.treeView1.Nodes.Count == 0) ? null : this.SelectedSymbols;
			this.Cursor = Cursors.WaitCursor;
			this.treeView1.BeginUpdate();
			this.treeView1.Nodes.Clear();
			this.treeView1.Nodes.Add(new TreeNode("Symbols", 0, 0));
			foreach (Instrument instrument in InstrumentManager.Instruments)
			{
				this.AddInstrument(instrument);
			}
			this.treeView1.Nodes[0].Expand();
			if (selectedSymbols != null)
			{
				this.SelectedSymbols = selectedSymbols;
			}
			this.treeView1.EndUpdate();
			this.Cursor = Cursors.Default;
		}

		private void AddInstrument(Instrument instrument)
		{
			// Every instrument must be a FIXInstrument or these casts throw. Each instrument scans
			// the existing group nodes for its security type and creates the group only on first
			// sight.
			if (this.toolBarButton1.Pushed)
			{
				SecurityTypeNode securityTypeNode = null;
				foreach (object obj in this.treeView1.Nodes[0].Nodes)
				{
					SecurityTypeNode securityTypeNode2 = (SecurityTypeNode)obj;
					if (securityTypeNode2.SecurityType == ((FIXInstrument)instrument).SecurityType)
					{
						securityTypeNode = securityTypeNode2;
						break;
					}
				}
				if (securityTypeNode == null)
				{
					securityTypeNode = new SecurityTypeNode(((FIXInstrument)instrument).SecurityType);
					this.treeView1.Nodes[0].Nodes.Add(securityTypeNode);
				}
				securityTypeNode.Nodes.Add(new InstrumentNode(instrument));
				return;
			}
			this.treeView1.Nodes[0].Nodes.Add(new InstrumentNode(instrument));
		}

		private void CheckNode(TreeNode node, bool check)
		{
			foreach (object obj in node.Nodes)
			{
				TreeNode treeNode = (TreeNode)obj;
				treeNode.Checked = check;
				if (treeNode.GetNodeCount(false) > 0)
				{
					this.CheckNode(treeNode, check);
				}
			}
		}

		/// <summary>
		/// Only InstrumentNode leaves add symbols; root and group nodes are just recursed into, so
		/// a checked group whose leaves are unchecked adds nothing.
		/// </summary>
		private void GetCheckedSymbols(TreeNode node, ArrayList list)
		{
			InstrumentNode instrumentNode = node as InstrumentNode;
			if (instrumentNode == null)
			{
				foreach (object obj in node.Nodes)
				{
					TreeNode node2 = (TreeNode)obj;
					this.GetCheckedSymbols(node2, list);
				}
				return;
			}
			if (instrumentNode.Checked)
			{
				list.Add(((FIXInstrument)instrumentNode.Instrument).Symbol);
			}
		}

		private void SetCheck(TreeNode node, string[] symbols)
		{
			InstrumentNode instrumentNode = node as InstrumentNode;
			if (instrumentNode == null)
			{
				foreach (object obj in node.Nodes)
				{
					TreeNode node2 = (TreeNode)obj;
					this.SetCheck(node2, symbols);
				}
				return;
			}
			// A match only sets a check mark; a leaf whose symbol is absent keeps its current
			// state rather than being cleared.
			foreach (string text in symbols)
			{
				if (((FIXInstrument)instrumentNode.Instrument).Symbol == text)
				{
					instrumentNode.Checked = true;
					return;
				}
			}
		}
	}
}

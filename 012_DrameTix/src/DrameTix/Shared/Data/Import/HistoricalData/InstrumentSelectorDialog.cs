/*
 * Shows every instrument from InstrumentManager in a checkable tree and reports back which ones
 * are checked. Each distinct security type gets one root node, with the instrument symbols beneath
 * it. The constructor builds the tree once. SelectedInstruments reads and writes check states
 * through the instrumentNodes map. The AfterCheck handler keeps parent and child boxes consistent,
 * and the expand and collapse handlers swap the root node's image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DrameTix.Instruments;
using DrameTix.FIX;

namespace DrameTix.Shared.Data.Import.HistoricalData
{
	public class InstrumentSelectorDialog : Form
    {
        /// <summary>
        /// One root node per distinct SecurityType string, so instruments with the same type share
        /// a node.
        /// </summary>
        private Dictionary<string, TreeNode> securityTypeNodes;
        /// <summary>
        /// Keyed by instrument; a repeated instrument in InstrumentManager.Instruments makes Add
        /// throw ArgumentException.
        /// </summary>
        private Dictionary<Instrument, TreeNode> instrumentNodes;
        /// <summary>
        /// Set while AfterCheck changes Checked itself, because each such change raises AfterCheck
        /// again and would otherwise recurse.
        /// </summary>
        private bool updatingChecks;
        private IContainer components;
        private Panel buttonPanel;
        private Button okButton;
        private TreeView treeView;
        private Button cancelButton;
        private ImageList imageList;

		public InstrumentSelectorDialog()
		{
			this.InitializeComponent();
			this.securityTypeNodes = new Dictionary<string, TreeNode>();
			this.instrumentNodes = new Dictionary<Instrument, TreeNode>();
			this.updatingChecks = false;
			this.treeView.BeginUpdate(); 
            
           foreach (Instrument instrument in InstrumentManager.Instruments)
			{
				string securityType = instrument.SecurityType;
                TreeNode value = null;
				if (!this.securityTypeNodes.TryGetValue(securityType, out value))
				{
					value = new TreeNode(securityType, 0, 0);
					this.securityTypeNodes.Add(securityType, value);
					this.treeView.Nodes.Add(value);
				}
				// Image 2 marks a leaf; roots start at 0 and switch between 0 and 1 in
				// UpdateNodeImage.
				TreeNode treeNode = new TreeNode(instrument.Symbol, 2, 2);
				this.instrumentNodes.Add(instrument, treeNode);
				value.Nodes.Add(treeNode);
			}
			this.treeView.Sort();
            this.treeView.EndUpdate();
		}

		public Instrument[] SelectedInstruments
		{
			get
			{
				List<Instrument> list = new List<Instrument>();
				foreach (KeyValuePair<Instrument, TreeNode> keyValuePair in this.instrumentNodes)
				{
					if (keyValuePair.Value.Checked)
					{
						list.Add(keyValuePair.Key);
					}
				}
				return list.ToArray();
			}
			set
			{
				foreach (Instrument key in value)
				{
					// The indexer throws KeyNotFoundException for an instrument that was not in
					// the tree when the dialog was built. Setting Checked raises AfterCheck, which
					// also updates the parent's box.
					TreeNode treeNode = this.instrumentNodes[key];
					treeNode.Checked = true;
					treeNode.Parent.Expand();
				}
			}
		}

        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this.updatingChecks)
            {
                return;
            }
            this.updatingChecks = true;
            // The node's state is pushed to its children, and the parent becomes checked only when
            // all its children are. For example, checking 2 of 3 symbols leaves the type
            // unchecked.
            foreach (TreeNode treeNode in e.Node.Nodes)
            {
                treeNode.Checked = e.Node.Checked;
            }
            if (e.Node.Parent != null)
            {
                bool flag = true;
                foreach (TreeNode treeNode2 in e.Node.Parent.Nodes)
                {
                    if (!treeNode2.Checked)
                    {
                        flag = false;
                        break;
                    }
                }
                e.Node.Parent.Checked = flag;
            }
            this.updatingChecks = false;
        }

		private void TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			this.UpdateNodeImage(e.Node);
		}

		private void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			this.UpdateNodeImage(e.Node);
		}

		private void UpdateNodeImage(TreeNode node)
		{
			// Expanded roots show image 1 and collapsed ones image 0. SelectedImageIndex is set
			// too, so a selected node shows the same image.
			node.ImageIndex = node.SelectedImageIndex = (node.IsExpanded ? 1 : 0);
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
		/// Enter and Esc trigger the OK and Cancel buttons, whose DialogResult values close the
		/// dialog when it is shown modally.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentSelectorDialog));
			this.buttonPanel = new Panel();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.treeView = new TreeView();
			this.imageList = new ImageList(this.components);
			this.buttonPanel.SuspendLayout();
			base.SuspendLayout();
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Location = new Point(4, 300);
			this.buttonPanel.Name = StringTable.StringLookup.GetString(42);
			this.buttonPanel.Size = new System.Drawing.Size(218, 40);
			this.buttonPanel.TabIndex = 0;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(117, 11);
			this.cancelButton.Name = StringTable.StringLookup.GetString(2784);
			this.cancelButton.Size = new System.Drawing.Size(57, 22);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = StringTable.StringLookup.GetString(2806);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(54, 11);
			this.okButton.Name = StringTable.StringLookup.GetString(2822);
			this.okButton.Size = new System.Drawing.Size(57, 22);
			this.okButton.TabIndex = 0;
			this.okButton.Text = StringTable.StringLookup.GetString(2836);
			this.okButton.UseVisualStyleBackColor = true;
			this.treeView.CheckBoxes = true;
			this.treeView.Dock = DockStyle.Fill;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageList;
			this.treeView.Indent = 19;
			this.treeView.Location = new Point(4, 4);
			this.treeView.Name = StringTable.StringLookup.GetString(19920);
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(218, 296);
			this.treeView.TabIndex = 1;
			this.treeView.AfterCheck += new TreeViewEventHandler(this.TreeView_AfterCheck);
			this.treeView.AfterCollapse += new TreeViewEventHandler(this.TreeView_AfterCollapse);
			this.treeView.AfterExpand += new TreeViewEventHandler(this.TreeView_AfterExpand);
			this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringTable.StringLookup.GetString(10024));
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, StringTable.StringLookup.GetString(19952));
			this.imageList.Images.SetKeyName(1, StringTable.StringLookup.GetString(19990));
			this.imageList.Images.SetKeyName(2, StringTable.StringLookup.GetString(20014));
			base.AcceptButton = this.okButton;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new System.Drawing.Size(226, 340);
			base.Controls.Add(this.treeView);
			base.Controls.Add(this.buttonPanel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = StringTable.StringLookup.GetString(20046);
			base.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.StringLookup.GetString(20098);
			this.buttonPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
    }
}

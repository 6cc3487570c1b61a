/*
 * A modal dialog that lists order entries in a checkbox list view and lets the user add, edit,
 * delete and enable or disable them. LoadEntries fills the view and pairs each entry with its row
 * in a dictionary. Add and edit go through EditOrderForm, and deletion asks for confirmation
 * first. GetEntries builds a new collection from the dictionary keys. Ticking a checkbox writes
 * Enabled straight onto the entry object, so that change is made before the dialog's OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Demo.Properties;
using OrderComparers;
using OrderEntryUi;
using OrderListItems;
using HiddenStrings;
using DrameTix.Simulation;

namespace OrderEntryDialogs
{
	internal class OrderEntryListForm : Form
	{
		/// <summary>
		/// Links each entry to its row so it can be removed and refreshed. Its keys decide what
		/// GetEntries returns, so it must stay in step with StandardList.Items.
		/// </summary>
		private readonly Dictionary<OrderEntry, OrderListViewItem> m_items;
		private IContainer components;
		private Panel bottomPanel;
		private TabControl tabControl;
		private TabPage ordersTabPage;
		private ListView StandardList;
		private ImageList imageList;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private Panel buttonsPanel;
		private Button cancelButton;
		private Button okButton;
		private ToolStrip toolStrip;
		private ToolStripButton AddButton;
		private ContextMenuStrip Options;
		private ToolStripMenuItem AddToolStripMenuItem;
		private ToolStripMenuItem EditToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator;
		private ToolStripMenuItem DeleteToolStripMenuItem;
		
		public OrderEntryListForm()
		{
			this.InitializeComponent();
			this.m_items = new Dictionary<OrderEntry, OrderListViewItem>();
		}
		
		public OrderEntryList GetEntries()
		{
			OrderEntryList orderEntryList = new OrderEntryList();
			// The order follows the dictionary, not the date-sorted order shown on screen.
			foreach (OrderEntry current in this.m_items.Keys)
			{
				orderEntryList.Add(current);
			}
			return orderEntryList;
		}
		
		public void LoadEntries(OrderEntryList OrderEntryCollection)
		{
			// The view and the dictionary are both cleared so that no old pairs survive.
			// BeginUpdate holds off redrawing until EndUpdate.
			this.StandardList.BeginUpdate();
			this.StandardList.Items.Clear();
			this.m_items.Clear();
			foreach (OrderEntry o in OrderEntryCollection)
			{
				this.AddItem(o);
			}
			// Sorting happens once, after every row is in, using the order date comparer.
			this.StandardList.ListViewItemSorter = new OrderDateComparer();
			this.StandardList.Sort();
			this.StandardList.EndUpdate();
		}
		
		private void AddItem(OrderEntry orderEntry)
		{
			OrderListViewItem orderListViewItem = new OrderListViewItem(orderEntry);
			this.StandardList.Items.Add(orderListViewItem);
			// The row is already in the view before this call, so a duplicate entry throws here
			// and leaves an extra row behind.
			this.m_items.Add(orderEntry, orderListViewItem);
		}
		
		private void RemoveItem(OrderEntry order)
		{
			// The indexer throws KeyNotFoundException for an entry that was never added.
			OrderListViewItem orderListViewItem = this.m_items[order];
			this.m_items.Remove(order);
			orderListViewItem.Remove();
		}
		
		private void Add()
		{
			EditOrderForm editOrderForm = new EditOrderForm();
			// Passing null rather than an existing entry is what separates adding from Edit.
			editOrderForm.SetOrderEntry(null);
			if (editOrderForm.ShowDialog(this) == DialogResult.OK)
			{
				this.AddItem(editOrderForm.GetOrderEntry());
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			editOrderForm.Dispose();
		}
		
		private void Edit(OrderEntry order)
		{
			EditOrderForm editOrderForm = new EditOrderForm();
			editOrderForm.SetOrderEntry(order);
			if (editOrderForm.ShowDialog(this) == DialogResult.OK)
			{
				// The entry object stays the same key, so only the row text is refreshed. The list
				// is sorted again because the edit may have changed the date.
				this.m_items[order].RefreshSubItems();
				this.StandardList.Sort();
			}
			editOrderForm.Dispose();
		}
		
		private void AddButton_Click(object sender, EventArgs e)
		{
			this.Add();
		}
		
		private void Options_Opening(object sender, CancelEventArgs e)
		{
			// With no rows selected, only Add is enabled. With one row, all items are enabled.
			// With two or more, Add and Delete are enabled but not Edit, which works on a single
			// entry.
			int count = this.StandardList.SelectedItems.Count;
			if (count == 0)
			{
				this.AddToolStripMenuItem.Enabled = true;
				this.EditToolStripMenuItem.Enabled = false;
				this.DeleteToolStripMenuItem.Enabled = false;
				return;
			}
			if (count == 1)
			{
				this.AddToolStripMenuItem.Enabled = true;
				this.EditToolStripMenuItem.Enabled = true;
				this.DeleteToolStripMenuItem.Enabled = true;
				return;
			}
			this.AddToolStripMenuItem.Enabled = true;
			this.EditToolStripMenuItem.Enabled = false;
			this.DeleteToolStripMenuItem.Enabled = true;
		}
		
		private void AddToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Add();
		}
		
		private void EditToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// This relies on Options_Opening enabling Edit only when exactly one row is selected.
			OrderEntry orderEntry = (this.StandardList.SelectedItems[0] as OrderListViewItem).GetOrderEntry();
			this.Edit(orderEntry);
		}
		
		private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, Resources.DeleteSelected, Resources.ConfirmDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The entries are copied out first, because removing rows while looping over
				// SelectedItems would change that collection during the loop.
				List<OrderEntry> list = new List<OrderEntry>();
				foreach (OrderListViewItem orderListViewItem in this.StandardList.SelectedItems)
				{
					list.Add(orderListViewItem.GetOrderEntry());
				}
				foreach (OrderEntry current in list)
				{
					this.RemoveItem(current);
				}
			}
		}
		
		private void StandardList_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			OrderListViewItem orderListViewItem = (OrderListViewItem)e.Item;
			// The checkbox state is copied onto the entry, then the row text is refreshed to show
			// it.
			orderListViewItem.GetOrderEntry().Enabled = orderListViewItem.Checked;
			orderListViewItem.RefreshSubItems();
		}
		
		protected override void Dispose(bool disposing)
		{
			// The image list and the context menu were created inside components, so they are
			// released here.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OrderEntryListForm));
			this.imageList = new ImageList(this.components);
			this.bottomPanel = new Panel();
			this.buttonsPanel = new Panel();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.tabControl = new TabControl();
			this.ordersTabPage = new TabPage();
			this.StandardList = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.columnHeader6 = new ColumnHeader();
			this.columnHeader7 = new ColumnHeader();
			this.columnHeader8 = new ColumnHeader();
			this.Options = new ContextMenuStrip(this.components);
			this.AddToolStripMenuItem = new ToolStripMenuItem();
			this.EditToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator = new ToolStripSeparator();
			this.DeleteToolStripMenuItem = new ToolStripMenuItem();
			this.toolStrip = new ToolStrip();
			this.AddButton = new ToolStripButton();
			this.bottomPanel.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.ordersTabPage.SuspendLayout();
			this.Options.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(ResourceStrings.GetString(1332));
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, ResourceStrings.GetString(1380));
			this.bottomPanel.Controls.Add(this.buttonsPanel);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new Point(0, 253);
			this.bottomPanel.Name = ResourceStrings.GetString(1416);
			this.bottomPanel.Size = new Size(730, 46);
			this.bottomPanel.TabIndex = 1;
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Controls.Add(this.okButton);
			this.buttonsPanel.Dock = DockStyle.Right;
			this.buttonsPanel.Location = new Point(525, 0);
			this.buttonsPanel.Name = ResourceStrings.GetString(360);
			this.buttonsPanel.Size = new Size(205, 46);
			this.buttonsPanel.TabIndex = 2;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(126, 12);
			this.cancelButton.Name = ResourceStrings.GetString(376);
			this.cancelButton.Size = new Size(62, 22);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = ResourceStrings.GetString(398);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(58, 12);
			this.okButton.Name = ResourceStrings.GetString(414);
			this.okButton.Size = new Size(62, 22);
			this.okButton.TabIndex = 1;
			this.okButton.Text = ResourceStrings.GetString(428);
			this.okButton.UseVisualStyleBackColor = true;
			this.tabControl.Controls.Add(this.ordersTabPage);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new Point(0, 25);
			this.tabControl.Name = ResourceStrings.GetString(180);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(730, 228);
			this.tabControl.TabIndex = 2;
			this.ordersTabPage.Controls.Add(this.StandardList);
			this.ordersTabPage.Location = new Point(4, 22);
			this.ordersTabPage.Name = ResourceStrings.GetString(206);
			this.ordersTabPage.Padding = new Padding(3);
			this.ordersTabPage.Size = new Size(722, 202);
			this.ordersTabPage.TabIndex = 0;
			this.ordersTabPage.Text = ResourceStrings.GetString(1430);
			this.ordersTabPage.UseVisualStyleBackColor = true;
			this.StandardList.CheckBoxes = true;
			this.StandardList.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6,
				this.columnHeader7,
				this.columnHeader8
			});
			this.StandardList.ContextMenuStrip = this.Options;
			this.StandardList.Dock = DockStyle.Fill;
			this.StandardList.FullRowSelect = true;
			this.StandardList.GridLines = true;
			this.StandardList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.StandardList.HideSelection = false;
			this.StandardList.Location = new Point(3, 3);
			this.StandardList.Name = ResourceStrings.GetString(1460);
			this.StandardList.ShowGroups = false;
			this.StandardList.ShowItemToolTips = true;
			this.StandardList.Size = new Size(716, 196);
			this.StandardList.TabIndex = 0;
			this.StandardList.UseCompatibleStateImageBehavior = false;
			this.StandardList.View = View.Details;
			this.StandardList.ItemChecked += new ItemCheckedEventHandler(this.StandardList_ItemChecked);
			this.columnHeader1.Text = ResourceStrings.GetString(1150);
			this.columnHeader1.Width = 137;
			this.columnHeader2.Text = ResourceStrings.GetString(272);
			this.columnHeader2.TextAlign = HorizontalAlignment.Right;
			this.columnHeader2.Width = 77;
			this.columnHeader3.Text = ResourceStrings.GetString(1106);
			this.columnHeader3.TextAlign = HorizontalAlignment.Right;
			this.columnHeader3.Width = 64;
			this.columnHeader4.Text = ResourceStrings.GetString(1072);
			this.columnHeader4.TextAlign = HorizontalAlignment.Right;
			this.columnHeader4.Width = 73;
			this.columnHeader5.Text = ResourceStrings.GetString(1042);
			this.columnHeader5.TextAlign = HorizontalAlignment.Right;
			this.columnHeader5.Width = 66;
			this.columnHeader6.Text = ResourceStrings.GetString(1010);
			this.columnHeader6.TextAlign = HorizontalAlignment.Right;
			this.columnHeader6.Width = 70;
			this.columnHeader7.Text = ResourceStrings.GetString(974);
			this.columnHeader7.TextAlign = HorizontalAlignment.Right;
			this.columnHeader7.Width = 69;
			this.columnHeader8.Text = ResourceStrings.GetString(946);
			this.columnHeader8.Width = 128;
			this.Options.Items.AddRange(new ToolStripItem[]
			{
				this.AddToolStripMenuItem,
				this.EditToolStripMenuItem,
				this.toolStripSeparator,
				this.DeleteToolStripMenuItem
			});
			this.Options.Name = ResourceStrings.GetString(1484);
			this.Options.Size = new Size(125, 76);
			this.Options.Opening += new CancelEventHandler(this.Options_Opening);
			this.AddToolStripMenuItem.Image = (Image)resources.GetObject(ResourceStrings.GetString(1508));
			this.AddToolStripMenuItem.Name = ResourceStrings.GetString(1552);
			this.AddToolStripMenuItem.Size = new Size(124, 22);
			this.AddToolStripMenuItem.Text = ResourceStrings.GetString(1584);
			this.AddToolStripMenuItem.Click += new EventHandler(this.AddToolStripMenuItem_Click);
			this.EditToolStripMenuItem.Image = (Image)resources.GetObject(ResourceStrings.GetString(1600));
			this.EditToolStripMenuItem.Name = ResourceStrings.GetString(1646);
			this.EditToolStripMenuItem.Size = new Size(124, 22);
			this.EditToolStripMenuItem.Text = ResourceStrings.GetString(1680);
			this.EditToolStripMenuItem.Click += new EventHandler(this.EditToolStripMenuItem_Click);
			this.toolStripSeparator.Name = ResourceStrings.GetString(1698);
			this.toolStripSeparator.Size = new Size(121, 6);
			this.DeleteToolStripMenuItem.Image = (Image)resources.GetObject(ResourceStrings.GetString(1740));
			this.DeleteToolStripMenuItem.Name = ResourceStrings.GetString(1790);
			this.DeleteToolStripMenuItem.Size = new Size(124, 22);
			this.DeleteToolStripMenuItem.Text = Resources.ConfirmDelete;
			this.DeleteToolStripMenuItem.Click += new EventHandler(this.DeleteToolStripMenuItem_Click);
			this.toolStrip.Items.AddRange(new ToolStripItem[]
			{
				this.AddButton
			});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = ResourceStrings.GetString(1828);
			this.toolStrip.Size = new Size(730, 25);
			this.toolStrip.TabIndex = 3;
			this.toolStrip.Text = ResourceStrings.GetString(1850);
			this.AddButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.AddButton.Image = (Image)resources.GetObject(ResourceStrings.GetString(1874));
			this.AddButton.ImageTransparentColor = Color.Magenta;
			this.AddButton.Name = ResourceStrings.GetString(1912);
			this.AddButton.Size = new Size(23, 22);
			this.AddButton.Text = ResourceStrings.GetString(1938);
			this.AddButton.ToolTipText = ResourceStrings.GetString(658);
			this.AddButton.Click += new EventHandler(this.AddButton_Click);
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(730, 299);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.bottomPanel);
			this.MinimizeBox = false;
			this.Name = ResourceStrings.GetString(1974);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = ResourceStrings.GetString(2026);
			this.bottomPanel.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ordersTabPage.ResumeLayout(false);
			this.Options.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

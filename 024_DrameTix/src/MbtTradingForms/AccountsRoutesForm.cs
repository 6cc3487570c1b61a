/*
 * Shows a read-only snapshot of an MBTrading connection. ShowTradingData fills one list with an
 * AccountListItem per account and another with a RouteListItem per route, then writes the counts
 * and a version string into the status strip. Only ShowTradingData changes content, and File >
 * Exit closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AccountItems;
using RouteItems;
using DrameTix.MBT;

namespace MbtTradingForms
{
	internal class AccountsRoutesForm : Form
	{
		public AccountsRoutesForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// TradingFormEditor calls this before ShowDialog, and mbtrading must not be null because
		/// IsConnected is read directly.
		/// </summary>
		public void ShowTradingData(MBTrading mbtrading)
		{
			if (mbtrading.IsConnected)
			{
				// BeginUpdate and EndUpdate stop the list repainting for each added item, and the
				// list sorts items ascending as they arrive.
				this.accountsListView.BeginUpdate();
				this.accountsListView.Items.Clear();
				foreach (MBTORDERSLib.MbtAccount mbtAccount in mbtrading.GetOrderClient().Accounts)
				{
					this.accountsListView.Items.Add(new AccountListItem(mbtAccount));
				}
				this.accountsListView.EndUpdate();
				this.routesListView.BeginUpdate();
				this.routesListView.Items.Clear();
				foreach (MBTORDERSLib.MbtRoute mbtRoute in mbtrading.GetOrderClient().Routes)
				{
					this.routesListView.Items.Add(new RouteListItem(mbtRoute));
				}
				this.routesListView.EndUpdate();
				// These indices follow the AddRange order in InitializeComponent: 1 is
				// accountsCountLabel, 3 is routesCountLabel, and 5 is userIdLabel, which here
				// receives NavVersion. Reordering those items changes which label gets each value.
				this.statusStrip.Items[1].Text = mbtrading.GetOrderClient().Accounts.Count.ToString();
				this.statusStrip.Items[3].Text = mbtrading.GetOrderClient().Routes.Count.ToString();
				this.statusStrip.Items[5].Text = mbtrading.GetComManager().NavVersion;
				return;
			}
			// When not connected, the lists stay empty and the count labels keep their designer
			// default of 0.
			this.Text += "Not Connected";
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AccountsRoutesForm));
			this.menuStrip = new MenuStrip();
			this.fileMenuItem = new ToolStripMenuItem();
			this.exitMenuItem = new ToolStripMenuItem();
			this.statusStrip = new StatusStrip();
			this.accountsLabel = new ToolStripStatusLabel();
			this.accountsCountLabel = new ToolStripStatusLabel();
			this.routesLabel = new ToolStripStatusLabel();
			this.routesCountLabel = new ToolStripStatusLabel();
			this.tabControl = new TabControl();
			this.accountsTabPage = new TabPage();
			this.accountsListView = new ListView();
			this.accountNameColumn = new ColumnHeader();
			this.fundsColumn = new ColumnHeader();
			this.buyingPowerColumn = new ColumnHeader();
			this.equityColumn = new ColumnHeader();
			this.dayEquityColumn = new ColumnHeader();
			this.dayPnLColumn = new ColumnHeader();
			this.openPnLColumn = new ColumnHeader();
			this.routesTabPage = new TabPage();
			this.routesListView = new ListView();
			this.routeNameColumn = new ColumnHeader();
			this.routeColumn = new ColumnHeader();
			this.connectColumn = new ColumnHeader();
			this.confirmCancelColumn = new ColumnHeader();
			this.sendDessColumn = new ColumnHeader();
			this.receiveDessColumn = new ColumnHeader();
			this.receiveLocateColumn = new ColumnHeader();
			this.infoLabel = new ToolStripStatusLabel();
			this.userIdLabel = new ToolStripStatusLabel();
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.accountsTabPage.SuspendLayout();
			this.routesTabPage.SuspendLayout();
			base.SuspendLayout();
			this.menuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.fileMenuItem
			});
			this.menuStrip.Location = new global::System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new global::System.Drawing.Size(792, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip1";
			this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.exitMenuItem
			});
			this.fileMenuItem.Name = "fileMenuItem";
			this.fileMenuItem.Size = new global::System.Drawing.Size(35, 20);
			this.fileMenuItem.Text = "&File";
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.Size = new global::System.Drawing.Size(111, 22);
			this.exitMenuItem.Text = "E&xit";
			this.exitMenuItem.Click += this.exitMenuItem_Click;
			this.statusStrip.Items.AddRange(new ToolStripItem[]
			{
				this.accountsLabel,
				this.accountsCountLabel,
				this.routesLabel,
				this.routesCountLabel,
				this.infoLabel,
				this.userIdLabel
			});
			this.statusStrip.Location = new global::System.Drawing.Point(0, 323);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new global::System.Drawing.Size(792, 22);
			this.statusStrip.TabIndex = 1;
			this.statusStrip.Text = "statusBar1";
			this.accountsLabel.Name = "accountsLabel";
			this.accountsLabel.Size = new global::System.Drawing.Size(55, 17);
			this.accountsLabel.Text = "Accounts";
			this.accountsCountLabel.Name = "accountsCountLabel";
			this.accountsCountLabel.Size = new global::System.Drawing.Size(13, 17);
			this.accountsCountLabel.Text = "0";
			this.routesLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
			this.routesLabel.Name = "routesLabel";
			this.routesLabel.Size = new global::System.Drawing.Size(49, 17);
			this.routesLabel.Text = "Routes";
			this.routesCountLabel.Name = "routesCountLabel";
			this.routesCountLabel.Size = new global::System.Drawing.Size(13, 17);
			this.routesCountLabel.Text = "0";
			this.tabControl.Controls.Add(this.accountsTabPage);
			this.tabControl.Controls.Add(this.routesTabPage);
			this.tabControl.Dock = DockStyle.Fill;
			this.tabControl.Location = new global::System.Drawing.Point(0, 24);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new global::System.Drawing.Size(792, 299);
			this.tabControl.TabIndex = 2;
			this.accountsTabPage.Controls.Add(this.accountsListView);
			this.accountsTabPage.Location = new global::System.Drawing.Point(4, 22);
			this.accountsTabPage.Name = "accountsTabPage";
			this.accountsTabPage.Padding = new Padding(3);
			this.accountsTabPage.Size = new global::System.Drawing.Size(784, 273);
			this.accountsTabPage.TabIndex = 0;
			this.accountsTabPage.Text = "Accounts";
			this.accountsTabPage.UseVisualStyleBackColor = true;
			this.accountsListView.Columns.AddRange(new ColumnHeader[]
			{
				this.accountNameColumn,
				this.fundsColumn,
				this.buyingPowerColumn,
				this.equityColumn,
				this.dayEquityColumn,
				this.dayPnLColumn,
				this.openPnLColumn
			});
			this.accountsListView.Dock = DockStyle.Fill;
			this.accountsListView.FullRowSelect = true;
			this.accountsListView.GridLines = true;
			this.accountsListView.HideSelection = false;
			this.accountsListView.Location = new global::System.Drawing.Point(3, 3);
			this.accountsListView.MultiSelect = false;
			this.accountsListView.Name = "accountsListView";
			this.accountsListView.ShowGroups = false;
			this.accountsListView.Size = new global::System.Drawing.Size(778, 267);
			this.accountsListView.Sorting = SortOrder.Ascending;
			this.accountsListView.TabIndex = 0;
			this.accountsListView.UseCompatibleStateImageBehavior = false;
			this.accountsListView.View = View.Details;
			this.accountNameColumn.Text = "Name";
			this.accountNameColumn.Width = 172;
			this.fundsColumn.Text = "Funds";
			this.fundsColumn.TextAlign = HorizontalAlignment.Right;
			this.fundsColumn.Width = 85;
			this.buyingPowerColumn.Text = "Buying Power";
			this.buyingPowerColumn.TextAlign = HorizontalAlignment.Right;
			this.buyingPowerColumn.Width = 101;
			this.equityColumn.Text = "Equity";
			this.equityColumn.TextAlign = HorizontalAlignment.Right;
			this.equityColumn.Width = 98;
			this.dayEquityColumn.Text = "Day Equity";
			this.dayEquityColumn.TextAlign = HorizontalAlignment.Right;
			this.dayEquityColumn.Width = 100;
			this.dayPnLColumn.Text = "Day P&&L";
			this.dayPnLColumn.TextAlign = HorizontalAlignment.Right;
			this.dayPnLColumn.Width = 99;
			this.openPnLColumn.Text = "Open P&&L";
			this.openPnLColumn.TextAlign = HorizontalAlignment.Right;
			this.openPnLColumn.Width = 103;
			this.routesTabPage.Controls.Add(this.routesListView);
			this.routesTabPage.Location = new global::System.Drawing.Point(4, 22);
			this.routesTabPage.Name = "routesTabPage";
			this.routesTabPage.Padding = new Padding(3);
			this.routesTabPage.Size = new global::System.Drawing.Size(784, 273);
			this.routesTabPage.TabIndex = 1;
			this.routesTabPage.Text = "Routes";
			this.routesTabPage.UseVisualStyleBackColor = true;
			this.routesListView.Columns.AddRange(new ColumnHeader[]
			{
				this.routeNameColumn,
				this.routeColumn,
				this.connectColumn,
				this.confirmCancelColumn,
				this.sendDessColumn,
				this.receiveDessColumn,
				this.receiveLocateColumn
			});
			this.routesListView.Dock = DockStyle.Fill;
			this.routesListView.FullRowSelect = true;
			this.routesListView.GridLines = true;
			this.routesListView.HideSelection = false;
			this.routesListView.Location = new global::System.Drawing.Point(3, 3);
			this.routesListView.MultiSelect = false;
			this.routesListView.Name = "routesListView";
			this.routesListView.ShowGroups = false;
			this.routesListView.Size = new global::System.Drawing.Size(778, 267);
			this.routesListView.Sorting = SortOrder.Ascending;
			this.routesListView.TabIndex = 0;
			this.routesListView.UseCompatibleStateImageBehavior = false;
			this.routesListView.View = View.Details;
			this.routeNameColumn.Text = "Name";
			this.routeNameColumn.Width = 71;
			this.routeColumn.Text = "Route";
			this.routeColumn.TextAlign = HorizontalAlignment.Center;
			this.routeColumn.Width = 78;
			this.connectColumn.Text = "Connect";
			this.connectColumn.TextAlign = HorizontalAlignment.Center;
			this.connectColumn.Width = 73;
			this.confirmCancelColumn.Text = "Confirm Cancel";
			this.confirmCancelColumn.TextAlign = HorizontalAlignment.Center;
			this.confirmCancelColumn.Width = 88;
			this.sendDessColumn.Text = "Send DESSz";
			this.sendDessColumn.TextAlign = HorizontalAlignment.Center;
			this.sendDessColumn.Width = 71;
			this.receiveDessColumn.Text = "Rec. DESSz";
			this.receiveDessColumn.TextAlign = HorizontalAlignment.Center;
			this.receiveDessColumn.Width = 70;
			this.receiveLocateColumn.Text = "Rec. LOCATE";
			this.receiveLocateColumn.TextAlign = HorizontalAlignment.Center;
			this.receiveLocateColumn.Width = 74;
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new global::System.Drawing.Size(565, 17);
			this.infoLabel.Spring = true;
			this.infoLabel.Text = "Info";
			this.infoLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.userIdLabel.Name = "userIdLabel";
			this.userIdLabel.Size = new global::System.Drawing.Size(51, 17);
			this.userIdLabel.Text = "User ID";
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new global::System.Drawing.Size(792, 345);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.statusStrip);
			base.Controls.Add(this.menuStrip);
			base.Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MainMenuStrip = this.menuStrip;
			base.MinimizeBox = false;
			base.Name = "AccountsRoutesForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "MBTrading Properties";
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.accountsTabPage.ResumeLayout(false);
			this.routesTabPage.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components;

		private MenuStrip menuStrip;

		private StatusStrip statusStrip;

		private TabControl tabControl;

		private TabPage accountsTabPage;

		private TabPage routesTabPage;

		private ListView routesListView;

		private ToolStripMenuItem fileMenuItem;

		private ToolStripMenuItem exitMenuItem;

		private ColumnHeader routeNameColumn;

		private ColumnHeader routeColumn;

		private ColumnHeader connectColumn;

		private ColumnHeader confirmCancelColumn;

		private ListView accountsListView;

		private ColumnHeader accountNameColumn;

		private ColumnHeader fundsColumn;

		private ColumnHeader buyingPowerColumn;

		private ColumnHeader equityColumn;

		private ColumnHeader dayEquityColumn;

		private ColumnHeader dayPnLColumn;

		private ColumnHeader openPnLColumn;

		private ToolStripStatusLabel accountsLabel;

		private ToolStripStatusLabel accountsCountLabel;

		private ToolStripStatusLabel routesLabel;

		private ToolStripStatusLabel routesCountLabel;

		private ColumnHeader sendDessColumn;

		private ColumnHeader receiveDessColumn;

		private ColumnHeader receiveLocateColumn;

		private ToolStripStatusLabel infoLabel;

		private ToolStripStatusLabel userIdLabel;
	}
}

/*
 * Shows one account's balances in a fixed-size dialog. LoadAccount fills a five-column details
 * list with one row per balance, then a blank row, then a row for the account's total. The close
 * button is also the dialog's cancel button, so pressing Escape closes it too.
 */
namespace AccountBalances
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using BalanceListItems;
	using HiddenStrings;
	using global::OEC.API;

	internal class AccountBalanceForm : Form
	{
		private IContainer components;

		private Panel bottomPanel;

		private ListView balanceListView;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private ColumnHeader columnHeader4;

		private ColumnHeader columnHeader5;

		private Button closeButton;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccountBalanceForm()
		{
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadAccount(Account account)
		{
			// BeginUpdate stops redrawing while the list is rebuilt. Clearing the list first means
			// a second call replaces the rows instead of adding to them.
			this.balanceListView.BeginUpdate();
			this.balanceListView.Items.Clear();
			foreach (Balance balance in account.Balances.Values)
			{
				this.balanceListView.Items.Add(new BalanceListItem(balance));
			}
			// The empty row separates the per-balance rows from the total row below it.
			this.balanceListView.Items.Add("");
			this.balanceListView.Items.Add(new BalanceListItem(account.TotalBalance));
			this.balanceListView.EndUpdate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.bottomPanel = new Panel();
			this.balanceListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.closeButton = new Button();
			this.bottomPanel.SuspendLayout();
			base.SuspendLayout();
			this.bottomPanel.Controls.Add(this.closeButton);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new Point(0, 202);
			this.bottomPanel.Name = ResourceStrings.GetString(0);
			this.bottomPanel.Size = new Size(467, 37);
			this.bottomPanel.TabIndex = 0;
			this.balanceListView.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5
			});
			this.balanceListView.Dock = DockStyle.Fill;
			this.balanceListView.FullRowSelect = true;
			this.balanceListView.GridLines = true;
			this.balanceListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.balanceListView.HideSelection = false;
			this.balanceListView.Location = new Point(0, 0);
			this.balanceListView.MultiSelect = false;
			this.balanceListView.Name = ResourceStrings.GetString(16);
			this.balanceListView.ShowGroups = false;
			this.balanceListView.Size = new Size(467, 202);
			this.balanceListView.TabIndex = 1;
			this.balanceListView.UseCompatibleStateImageBehavior = false;
			this.balanceListView.View = View.Details;
			this.columnHeader1.Text = ResourceStrings.GetString(42);
			this.columnHeader1.Width = 72;
			this.columnHeader2.Text = ResourceStrings.GetString(62);
			this.columnHeader2.TextAlign = HorizontalAlignment.Right;
			this.columnHeader2.Width = 112;
			this.columnHeader3.Text = ResourceStrings.GetString(104);
			this.columnHeader3.TextAlign = HorizontalAlignment.Right;
			this.columnHeader3.Width = 80;
			this.columnHeader4.Text = ResourceStrings.GetString(122);
			this.columnHeader4.TextAlign = HorizontalAlignment.Right;
			this.columnHeader4.Width = 80;
			this.columnHeader5.Text = ResourceStrings.GetString(148);
			this.columnHeader5.TextAlign = HorizontalAlignment.Right;
			this.columnHeader5.Width = 80;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(376, 8);
			this.closeButton.Name = ResourceStrings.GetString(170);
			this.closeButton.Size = new Size(75, 22);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = ResourceStrings.GetString(190);
			this.closeButton.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.closeButton;
			base.ClientSize = new Size(467, 239);
			base.Controls.Add(this.balanceListView);
			base.Controls.Add(this.bottomPanel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = ResourceStrings.GetString(204);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = ResourceStrings.GetString(246);
			this.bottomPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}

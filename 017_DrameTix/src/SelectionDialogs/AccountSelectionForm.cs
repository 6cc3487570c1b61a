/*
 * A sizable tool window that lists every field of one record as a name and value row, sorted
 * ascending, with a single Close button acting as Cancel. Each LoadAccounts call replaces all rows
 * and the title.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RecordModel;
using FieldModel;
using AccountItems;

namespace SelectionDialogs
{
	internal class AccountSelectionForm : Form
	{
		private IContainer components;

		private Panel bottomPanel;

		private Button closeButton;

		private ListView listView;

		private ColumnHeader nameColumn;

		private ColumnHeader valueColumn;

		private ImageList imageList;

		public AccountSelectionForm()
		{
			InitializeComponent();
		}

		public void LoadAccounts(string title, RecordBase record)
		{
			// Batching the clear and adds lets the list repaint once, not per row.
			listView.BeginUpdate();
			listView.Items.Clear();
			// With Sorting set to Ascending, rows appear in first-column order, not field order.
			foreach (FieldEntry entry in record.ToFieldArray())
			{
				listView.Items.Add(new AccountListItem(entry));
			}
			listView.EndUpdate();
			Text = title;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AccountSelectionForm));
			bottomPanel = new Panel();
			closeButton = new Button();
			listView = new ListView();
			nameColumn = new ColumnHeader();
			valueColumn = new ColumnHeader();
			imageList = new ImageList(components);
			bottomPanel.SuspendLayout();
			SuspendLayout();
			bottomPanel.Controls.Add(closeButton);
			bottomPanel.Dock = DockStyle.Bottom;
			bottomPanel.Location = new Point(0, 479);
			bottomPanel.Name = Lookup.StringTable.GetString(5938);
			bottomPanel.Size = new Size(301, 50);
			bottomPanel.TabIndex = 0;
			closeButton.Anchor = AnchorStyles.None;
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(115, 14);
			closeButton.Name = Lookup.StringTable.GetString(5954);
			closeButton.Size = new Size(73, 24);
			closeButton.TabIndex = 0;
			closeButton.Text = Lookup.StringTable.GetString(5974);
			closeButton.UseVisualStyleBackColor = true;
			listView.Columns.AddRange(new ColumnHeader[2]
			{
				nameColumn,
				valueColumn
			});
			listView.Dock = DockStyle.Fill;
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.Location = new Point(0, 0);
			listView.MultiSelect = false;
			listView.Name = Lookup.StringTable.GetString(5988);
			listView.ShowGroups = false;
			listView.ShowItemToolTips = true;
			listView.Size = new Size(301, 479);
			listView.SmallImageList = imageList;
			listView.Sorting = SortOrder.Ascending;
			listView.TabIndex = 1;
			listView.UseCompatibleStateImageBehavior = false;
			listView.View = View.Details;
			nameColumn.Text = Lookup.StringTable.GetString(6010);
			nameColumn.Width = 113;
			valueColumn.Text = Lookup.StringTable.GetString(6022);
			valueColumn.TextAlign = HorizontalAlignment.Right;
			valueColumn.Width = 129;
			imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(Lookup.StringTable.GetString(6036));
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0, Lookup.StringTable.GetString(6082));
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeButton;
			ClientSize = new Size(301, 529);
			Controls.Add(listView);
			Controls.Add(bottomPanel);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			Name = Lookup.StringTable.GetString(6104);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Lookup.StringTable.GetString(6134);
			bottomPanel.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}

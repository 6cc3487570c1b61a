/*
 * Shows a fixed dialog listing a data file's registered types, one row per id with the type's full
 * name; the constructor fills the list once, after InitializeComponent has built the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DrameTix.File;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	/// <summary>
	/// Lists the object types a data file can hold, with the id its records carry.
	/// </summary>
	public class RegisteredTypesForm : Form
	{
		private ListView listView;
		private Button buttonClose;

		public RegisteredTypesForm(DataFile file)
		{
			InitializeComponent();
			IDictionary<int, Type> types = file.RegisteredTypes;
			// The ids are copied and sorted so the rows run in ascending id order: ids 7, 2 and 5
			// list as 2, 5, 7.
			List<int> ids = new List<int>(types.Keys);
			ids.Sort();
			foreach (int id in ids)
			{
				listView.Items.Add(new ListViewItem(new string[] { id.ToString(), types[id].FullName }));
			}
		}

		private void InitializeComponent()
		{
			this.listView = new ListView();
			this.buttonClose = new Button();
			this.SuspendLayout();
			this.listView.Columns.Add("Id", 50, HorizontalAlignment.Right);
			this.listView.Columns.Add("Type", 240, HorizontalAlignment.Left);
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.Location = new Point(8, 8);
			this.listView.Name = "listView";
			this.listView.Size = new Size(312, 184);
			this.listView.TabIndex = 0;
			this.listView.View = View.Details;
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new Point(240, 200);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(80, 24);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(328, 232);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.listView);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisteredTypesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Registered types";
			this.ResumeLayout(false);
		}
	}
}

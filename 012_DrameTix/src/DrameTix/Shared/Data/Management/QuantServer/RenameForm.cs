/*
 * Asks for a series' new name. SeriesName returns the text trimmed, and OK stays disabled until
 * that trimmed text is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	/// <summary>
	/// Asks for a series' new name; OK needs a name that is not blank.
	/// </summary>
	public class RenameForm : Form
	{
		private Label labelName;
		private TextBox textBoxName;
		private Button buttonOK;
		private Button buttonCancel;

		public RenameForm()
		{
			InitializeComponent();
		}

		public string SeriesName
		{
			get { return textBoxName.Text.Trim(); }
			set { textBoxName.Text = value; }
		}

		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			this.labelName.Location = new Point(8, 16);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(72, 20);
			this.labelName.Text = "New name:";
			this.labelName.TextAlign = ContentAlignment.MiddleLeft;
			this.textBoxName.Location = new Point(88, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(184, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new Point(104, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(80, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(192, 52);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(80, 24);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(282, 88);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelName);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Rename series";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Setting SeriesName also raises TextChanged, so a preset name that isn't blank enables OK
		/// at once, while "   " leaves it disabled.
		/// </summary>
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			buttonOK.Enabled = SeriesName != "";
		}
	}
}

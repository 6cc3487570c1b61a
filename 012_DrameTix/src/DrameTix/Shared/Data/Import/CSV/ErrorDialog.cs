/*
 * Shows one unreadable line: its file, line number and message above its fields, one per row, each
 * labelled with the template's column kind. It records which of the three buttons closed the
 * window as a Result, and all three share one click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// Shows a line the import engine could not read, with its fields under the columns of the
	/// template, and asks whether to skip the line, skip the rest of the file or stop the import.
	/// </summary>
	public class ErrorDialog : Form
	{
		public enum Result
		{
			SkipLine,
			SkipFile,
			Stop
		}

		/// <summary>
		/// Never set until a button is clicked, so it keeps SkipLine, the enum's 0 value.
		/// </summary>
		private Result result;

		private Label errorLabel;
		private TextBox lineTextBox;
		private Button skipLineButton;
		private Button skipFileButton;
		private Button stopButton;

		public ErrorDialog()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.errorLabel = new Label();
			this.lineTextBox = new TextBox();
			this.skipLineButton = new Button();
			this.skipFileButton = new Button();
			this.stopButton = new Button();
			this.SuspendLayout();
			this.errorLabel.Location = new Point(8, 8);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new Size(392, 40);
			this.lineTextBox.Location = new Point(8, 56);
			this.lineTextBox.Multiline = true;
			this.lineTextBox.Name = "lineTextBox";
			this.lineTextBox.ReadOnly = true;
			this.lineTextBox.ScrollBars = ScrollBars.Both;
			this.lineTextBox.TabStop = false;
			this.lineTextBox.Size = new Size(392, 160);
			this.lineTextBox.WordWrap = false;
			this.skipLineButton.Location = new Point(88, 224);
			this.skipLineButton.Name = "skipLineButton";
			this.skipLineButton.Size = new Size(96, 24);
			this.skipLineButton.Text = "Skip Line";
			this.skipLineButton.Click += new EventHandler(this.button_Click);
			this.skipFileButton.Location = new Point(192, 224);
			this.skipFileButton.Name = "skipFileButton";
			this.skipFileButton.Size = new Size(96, 24);
			this.skipFileButton.Text = "Skip File";
			this.skipFileButton.Click += new EventHandler(this.button_Click);
			this.stopButton.Location = new Point(296, 224);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new Size(96, 24);
			this.stopButton.Text = "Stop";
			this.stopButton.Click += new EventHandler(this.button_Click);
			this.AcceptButton = this.skipLineButton;
			this.ClientSize = new Size(408, 256);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.lineTextBox);
			this.Controls.Add(this.skipLineButton);
			this.Controls.Add(this.skipFileButton);
			this.Controls.Add(this.stopButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Import Error";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// What the user chose; closing the window skips the line.
		/// </summary>
		public new Result DialogResult
		{
			get { return this.result; }
		}

		public void SetError(Template template, ErrorEventArgs e)
		{
			this.errorLabel.Text = e.File.Name + ", line " + e.LineNumber + ": " + e.Message;
			// A field past the template's last column is labelled "?"; with three columns and five
			// fields, the last two rows read "? = ...".
			string[] fields = e.Line.Split((char[])template.CSVOptions.Separator);
			string[] lines = new string[fields.Length];
			for (int i = 0; i < fields.Length; i++)
				lines[i] = (i < template.Columns.Count ? Column.ToString(template.Columns[i].ColumnType) : "?") + " = " + fields[i];
			this.lineTextBox.Lines = lines;
		}

		private void button_Click(object sender, EventArgs e)
		{
			// Matches the sender by reference; any sender other than the stop or skip-file button
			// yields SkipLine.
			this.result = sender == this.stopButton ? Result.Stop : sender == this.skipFileButton ? Result.SkipFile : Result.SkipLine;
			this.Close();
		}
	}
}

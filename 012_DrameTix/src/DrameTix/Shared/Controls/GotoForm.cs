/*
 * Modal dialog that lets the user pick a jump target either as a date and time or as a zero-based
 * index. The caller calls SetRange to bound both inputs, shows the dialog, then reads
 * GetSelectedValue. The two radio buttons drive UpdateControls so that only the matching input is
 * enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix;
using DrameTix.Shared.Controls;

namespace DrameTix.Shared.Controls
{
	public class GotoForm : Form
	{
		private Button okButton;

		private Button cancelButton;

		private RadioButton timeRadioButton;

		private RadioButton indexRadioButton;

		private NumericUpDown indexNumericUpDown;

		private DateTimePicker timePicker;

		private global::System.ComponentModel.Container components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GotoForm()
		{
			this.InitializeComponent();
			// Joins the current culture's short date and long time patterns with two spaces; the
			// picker uses this string because InitializeComponent sets Format to Custom.
			this.timePicker.CustomFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + "  " + DateTimeFormatInfo.CurrentInfo.LongTimePattern;
			// Raises CheckedChanged, which runs UpdateControls and disables the index box before
			// the form is shown.
			this.timeRadioButton.Checked = true;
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
			global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager(typeof(GotoForm));
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.timeRadioButton = new RadioButton();
			this.timePicker = new DateTimePicker();
			this.indexRadioButton = new RadioButton();
			this.indexNumericUpDown = new NumericUpDown();
			((global::System.ComponentModel.ISupportInitialize) this.indexNumericUpDown).BeginInit();
			base.SuspendLayout();
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(136, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(72, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(216, 80);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(72, 24);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.timeRadioButton.Location = new Point(24, 18);
			this.timeRadioButton.Name = "timeRadioButton";
			this.timeRadioButton.Size = new Size(80, 16);
			this.timeRadioButton.TabIndex = 2;
			this.timeRadioButton.Text = "Time";
			this.timeRadioButton.CheckedChanged += new EventHandler(this.timeRadioButton_CheckedChanged);
			this.timePicker.Format = DateTimePickerFormat.Custom;
			this.timePicker.Location = new Point(112, 16);
			this.timePicker.Name = "timePicker";
			this.timePicker.Size = new Size(160, 20);
			this.timePicker.TabIndex = 3;
			this.indexRadioButton.Location = new Point(24, 48);
			this.indexRadioButton.Name = "indexRadioButton";
			this.indexRadioButton.Size = new Size(72, 16);
			this.indexRadioButton.TabIndex = 5;
			this.indexRadioButton.Text = "Index";
			this.indexRadioButton.CheckedChanged += new EventHandler(this.indexRadioButton_CheckedChanged);
			this.indexNumericUpDown.Location = new Point(112, 46);
			this.indexNumericUpDown.Name = "indexNumericUpDown";
			this.indexNumericUpDown.Size = new Size(160, 20);
			this.indexNumericUpDown.TabIndex = 6;
			this.indexNumericUpDown.TextAlign = HorizontalAlignment.Right;
			this.indexNumericUpDown.ThousandsSeparator = true;
			base.AcceptButton = this.okButton;
			base.AutoScaleBaseSize = new Size(5, 13);
			base.CancelButton = this.cancelButton;
			base.ClientSize = new Size(306, 111);
			base.Controls.Add(this.indexNumericUpDown);
			base.Controls.Add(this.indexRadioButton);
			base.Controls.Add(this.timePicker);
			base.Controls.Add(this.timeRadioButton);
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.okButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon) resourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "GotoForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Goto";
			((global::System.ComponentModel.ISupportInitialize) this.indexNumericUpDown).EndInit();
			base.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetRange(DateTime minDate, DateTime maxDate, int count)
		{
			this.timePicker.MinDate = minDate;
			this.timePicker.MaxDate = maxDate;
			// Set after the bounds so that the starting value lies inside them.
			this.timePicker.Value = minDate;
			this.indexNumericUpDown.Minimum = 0m;
			// Indices are zero-based: a count of 10 allows 0 through 9.
			this.indexNumericUpDown.Maximum = (decimal) (count - 1);
			this.indexNumericUpDown.Value = 0m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal object GetSelectedValue()
		{
			// Returns a boxed DateTime or int, so callers must test the type; it stays null only
			// if neither button is checked.
			object result = null;
			if (this.timeRadioButton.Checked)
			{
				result = this.timePicker.Value;
			}
			if (this.indexRadioButton.Checked)
			{
				result = (int) this.indexNumericUpDown.Value;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void timeRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void indexRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateControls()
		{
			if (this.timeRadioButton.Checked)
			{
				this.timePicker.Enabled = true;
				this.indexNumericUpDown.Enabled = false;
			}
			if (this.indexRadioButton.Checked)
			{
				this.timePicker.Enabled = false;
				this.indexNumericUpDown.Enabled = true;
			}
		}
	}
}

namespace DrameTix.Shared.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using DrameTix.Data;
	using DrameTix.FIX;
	using DrameTix.Instruments;

	public class NewTradeForm : Form
	{
		private IContainer components = null;

		private Label lblTime;

		private Label lblTradePrice;

		private Label lblTradeSize;

		private DateTimePicker dtpDateTime;

		private NumericUpDown nudTradePrice;

		private NumericUpDown nudTradeSize;

		private Button btnOK;

		private Button btnCancel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewTradeForm()
		{
			this.InitializeComponent();
			DateTimeFormatInfo currentInfo = DateTimeFormatInfo.CurrentInfo;
			this.dtpDateTime.CustomFormat = string.Concat(currentInfo.ShortDatePattern, " ", currentInfo.LongTimePattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInstrument(Instrument instrument)
		{
			this.Text = string.Format("New Trade - {0}", ((FIXInstrument)instrument).Symbol);
			int num = 2;
			try
			{
				num = int.Parse(instrument.PriceDisplay[1].ToString());
			}
			catch
			{
			}
			this.nudTradePrice.DecimalPlaces = num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Trade GetTrade()
		{
			return new Trade(this.dtpDateTime.Value, (double)this.nudTradePrice.Value, (int)this.nudTradeSize.Value);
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
			this.lblTime = new Label();
			this.lblTradePrice = new Label();
			this.lblTradeSize = new Label();
			this.dtpDateTime = new DateTimePicker();
			this.nudTradePrice = new NumericUpDown();
			this.nudTradeSize = new NumericUpDown();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)this.nudTradePrice).BeginInit();
			((ISupportInitialize)this.nudTradeSize).BeginInit();
			base.SuspendLayout();
			this.lblTime.Location = new Point(15, 19);
			this.lblTime.Name = "Label6";
			this.lblTime.Size = new Size(63, 19);
			this.lblTime.TabIndex = 0;
			this.lblTime.Text = "Time:";
			this.lblTime.TextAlign = ContentAlignment.MiddleLeft;
			this.lblTradePrice.Location = new Point(15, 45);
			this.lblTradePrice.Name = "Label7";
			this.lblTradePrice.Size = new Size(63, 19);
			this.lblTradePrice.TabIndex = 1;
			this.lblTradePrice.Text = "Trade Price:";
			this.lblTradePrice.TextAlign = ContentAlignment.MiddleLeft;
			this.lblTradeSize.Location = new Point(15, 71);
			this.lblTradeSize.Name = "Label8";
			this.lblTradeSize.Size = new Size(63, 19);
			this.lblTradeSize.TabIndex = 2;
			this.lblTradeSize.Text = "Trade Size:";
			this.lblTradeSize.TextAlign = ContentAlignment.MiddleLeft;
			this.dtpDateTime.Format = DateTimePickerFormat.Custom;
			this.dtpDateTime.Location = new Point(80, 19);
			this.dtpDateTime.Name = "DateTime";
			this.dtpDateTime.Size = new Size(176, 20);
			this.dtpDateTime.TabIndex = 3;
			this.nudTradePrice.Location = new Point(80, 44);
			NumericUpDown numericUpDown = this.nudTradePrice;
			int[] array = new int[4];
			array[0] = 10000000;
			numericUpDown.Maximum = new decimal(array);
			this.nudTradePrice.Name = "TradePrice";
			this.nudTradePrice.Size = new Size(86, 20);
			this.nudTradePrice.TabIndex = 4;
			this.nudTradePrice.TextAlign = HorizontalAlignment.Right;
			this.nudTradePrice.ThousandsSeparator = true;
			this.nudTradeSize.Location = new Point(80, 70);
			NumericUpDown numericUpDown2 = this.nudTradeSize;
			int[] array2 = new int[4];
			array2[0] = 10000000;
			numericUpDown2.Maximum = new decimal(array2);
			this.nudTradeSize.Name = "TradeSize";
			this.nudTradeSize.Size = new Size(86, 20);
			this.nudTradeSize.TabIndex = 5;
			this.nudTradeSize.TextAlign = HorizontalAlignment.Right;
			this.nudTradeSize.ThousandsSeparator = true;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(166, 102);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(66, 22);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(236, 102);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(67, 22);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(315, 135);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.nudTradeSize);
			base.Controls.Add(this.nudTradePrice);
			base.Controls.Add(this.dtpDateTime);
			base.Controls.Add(this.lblTradeSize);
			base.Controls.Add(this.lblTradePrice);
			base.Controls.Add(this.lblTime);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "NewTradeForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Trade";
			((ISupportInitialize)this.nudTradePrice).EndInit();
			((ISupportInitialize)this.nudTradeSize).EndInit();
			base.ResumeLayout(false);
		}
	}
}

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

	public class NewQuoteForm : Form
	{
		private IContainer components = null;

		private Label lblTime;

		private Label lblBidPrice;

		private Label lblBidSize;

		private Label lblAskPrice;

		private Label lblAskSize;

		private DateTimePicker dtpDateTime;

		private NumericUpDown nudBidPrice;

		private NumericUpDown nudBidSize;

		private NumericUpDown nudAskPrice;

		private NumericUpDown nudAskSize;

		private Button btnOK;

		private Button btnCancel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NewQuoteForm()
		{
			this.InitializeComponent();
			DateTimeFormatInfo currentInfo = DateTimeFormatInfo.CurrentInfo;
			this.dtpDateTime.CustomFormat = string.Concat(currentInfo.ShortDatePattern, " ", currentInfo.LongTimePattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInstrument(Instrument instrument)
		{
			this.Text = string.Format("New Quote - {0}", ((FIXInstrument)instrument).Symbol);
			int num = 2;
			try
			{
				num = int.Parse(instrument.PriceDisplay[1].ToString());
			}
			catch
			{
			}
			this.nudBidPrice.DecimalPlaces = num;
			this.nudAskPrice.DecimalPlaces = num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Quote GetQuote()
		{
			return new Quote(this.dtpDateTime.Value, (double)this.nudBidPrice.Value, (int)this.nudBidSize.Value, (double)this.nudAskPrice.Value, (int)this.nudAskSize.Value);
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
			this.lblBidPrice = new Label();
			this.lblBidSize = new Label();
			this.lblAskPrice = new Label();
			this.lblAskSize = new Label();
			this.dtpDateTime = new DateTimePicker();
			this.nudBidPrice = new NumericUpDown();
			this.nudBidSize = new NumericUpDown();
			this.nudAskPrice = new NumericUpDown();
			this.nudAskSize = new NumericUpDown();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)this.nudBidPrice).BeginInit();
			((ISupportInitialize)this.nudBidSize).BeginInit();
			((ISupportInitialize)this.nudAskPrice).BeginInit();
			((ISupportInitialize)this.nudAskSize).BeginInit();
			base.SuspendLayout();
			this.lblTime.Location = new Point(14, 16);
			this.lblTime.Name = "Label5";
			this.lblTime.Size = new Size(62, 19);
			this.lblTime.TabIndex = 0;
			this.lblTime.Text = "Time:";
			this.lblTime.TextAlign = ContentAlignment.MiddleLeft;
			this.lblBidPrice.Location = new Point(14, 40);
			this.lblBidPrice.Name = "Label6";
			this.lblBidPrice.Size = new Size(62, 19);
			this.lblBidPrice.TabIndex = 1;
			this.lblBidPrice.Text = "Bid Price:";
			this.lblBidPrice.TextAlign = ContentAlignment.MiddleLeft;
			this.lblBidSize.Location = new Point(14, 64);
			this.lblBidSize.Name = "Label7";
			this.lblBidSize.Size = new Size(62, 19);
			this.lblBidSize.TabIndex = 2;
			this.lblBidSize.Text = "Bid Size:";
			this.lblBidSize.TextAlign = ContentAlignment.MiddleLeft;
			this.lblAskPrice.Location = new Point(14, 88);
			this.lblAskPrice.Name = "Label8";
			this.lblAskPrice.Size = new Size(62, 19);
			this.lblAskPrice.TabIndex = 3;
			this.lblAskPrice.Text = "Ask Price:";
			this.lblAskPrice.TextAlign = ContentAlignment.MiddleLeft;
			this.lblAskSize.Location = new Point(14, 112);
			this.lblAskSize.Name = "Label9";
			this.lblAskSize.Size = new Size(62, 19);
			this.lblAskSize.TabIndex = 4;
			this.lblAskSize.Text = "Ask Size:";
			this.lblAskSize.TextAlign = ContentAlignment.MiddleLeft;
			this.dtpDateTime.Format = DateTimePickerFormat.Custom;
			this.dtpDateTime.Location = new Point(88, 16);
			this.dtpDateTime.Name = "DateTime";
			this.dtpDateTime.Size = new Size(172, 20);
			this.dtpDateTime.TabIndex = 5;
			this.nudBidPrice.Location = new Point(88, 40);
			NumericUpDown numericUpDown = this.nudBidPrice;
			int[] array = new int[4];
			array[0] = 10000000;
			numericUpDown.Maximum = new decimal(array);
			this.nudBidPrice.Name = "BidPrice";
			this.nudBidPrice.Size = new Size(76, 20);
			this.nudBidPrice.TabIndex = 6;
			this.nudBidPrice.TextAlign = HorizontalAlignment.Right;
			this.nudBidPrice.ThousandsSeparator = true;
			this.nudBidSize.Location = new Point(88, 64);
			NumericUpDown numericUpDown2 = this.nudBidSize;
			int[] array2 = new int[4];
			array2[0] = 10000000;
			numericUpDown2.Maximum = new decimal(array2);
			this.nudBidSize.Name = "BidSize";
			this.nudBidSize.Size = new Size(76, 20);
			this.nudBidSize.TabIndex = 7;
			this.nudBidSize.TextAlign = HorizontalAlignment.Right;
			this.nudBidSize.ThousandsSeparator = true;
			this.nudAskPrice.Location = new Point(88, 88);
			NumericUpDown numericUpDown3 = this.nudAskPrice;
			int[] array3 = new int[4];
			array3[0] = 10000000;
			numericUpDown3.Maximum = new decimal(array3);
			this.nudAskPrice.Name = "AskPrice";
			this.nudAskPrice.Size = new Size(76, 20);
			this.nudAskPrice.TabIndex = 8;
			this.nudAskPrice.TextAlign = HorizontalAlignment.Right;
			this.nudAskPrice.ThousandsSeparator = true;
			this.nudAskSize.Location = new Point(88, 112);
			NumericUpDown numericUpDown4 = this.nudAskSize;
			int[] array4 = new int[4];
			array4[0] = 10000000;
			numericUpDown4.Maximum = new decimal(array4);
			this.nudAskSize.Name = "AskSize";
			this.nudAskSize.Size = new Size(76, 20);
			this.nudAskSize.TabIndex = 9;
			this.nudAskSize.TextAlign = HorizontalAlignment.Right;
			this.nudAskSize.ThousandsSeparator = true;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(108, 144);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(73, 22);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(187, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(73, 22);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(280, 178);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.nudAskSize);
			base.Controls.Add(this.nudAskPrice);
			base.Controls.Add(this.nudBidSize);
			base.Controls.Add(this.nudBidPrice);
			base.Controls.Add(this.dtpDateTime);
			base.Controls.Add(this.lblAskSize);
			base.Controls.Add(this.lblAskPrice);
			base.Controls.Add(this.lblBidSize);
			base.Controls.Add(this.lblBidPrice);
			base.Controls.Add(this.lblTime);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "NewQuoteForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Quote";
			((ISupportInitialize)this.nudBidPrice).EndInit();
			((ISupportInitialize)this.nudBidSize).EndInit();
			((ISupportInitialize)this.nudAskPrice).EndInit();
			((ISupportInitialize)this.nudAskSize).EndInit();
			base.ResumeLayout(false);
		}
	}
}

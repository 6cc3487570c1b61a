/*
 * Dialog for entering one daily price record (date, open, high, low, close, volume, open interest)
 * and returning it as a Daily. SetInstrument puts the instrument's symbol in the title and sets
 * the decimal places of the four price fields. GetDaily builds a new Daily from the controls'
 * current values. The OK and Cancel buttons close the form with DialogResult OK or Cancel, and
 * Enter and Escape trigger them.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Instruments;
using DrameTix.Data;
using System.ComponentModel;
using DrameTix.FIX;

namespace DrameTix.Shared.Controls
{
    public class NewDailyForm : Form
    {
        private IContainer components;
        private Label openLabel;
        private Label highLabel;
        private Label lowLabel;
        private Label closeLabel;
        private Label volumeLabel;
        private Label oiLabel;
        private Label dateLabel;
        private DateTimePicker datePicker;
        private NumericUpDown openNumericUpDown;
        private NumericUpDown highNumericUpDown;
        private NumericUpDown lowNumericUpDown;
        private NumericUpDown closeNumericUpDown;
        private NumericUpDown volumeNumericUpDown;
        private NumericUpDown oiNumericUpDown;
        private Button okButton;
        private Button cancelButton;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewDailyForm()
        {
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInstrument(Instrument instrument)
        {
            // The cast throws InvalidCastException if the instrument is not a FIXInstrument.
            this.Text = string.Format(StringTable.StringLookup.GetString(4124), ((FIXInstrument)instrument).Symbol);
            // Fallback precision, kept when the parse below throws for any reason, such as a
            // missing element or non-numeric text.
            int result = 2;
            try
            {
                // Reads the second element of PriceDisplay: text "4" gives four decimal places.
                result = int.Parse(instrument.PriceDisplay[1].ToString());
            }
            catch
            {
            }
            // Only the price fields get this precision; volume and open interest keep whole
            // numbers.
            this.openNumericUpDown.DecimalPlaces = result;
            this.highNumericUpDown.DecimalPlaces = result;
            this.lowNumericUpDown.DecimalPlaces = result;
            this.closeNumericUpDown.DecimalPlaces = result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Daily GetDaily()
        {
            // Date drops the time of day. Volume and open interest are whole numbers from 0 to
            // 1000000, so the casts to long keep their values.
            return new Daily(this.datePicker.Value.Date, 
                                (double)this.openNumericUpDown.Value,
                                 (double)this.highNumericUpDown.Value,
                                  (double)this.lowNumericUpDown.Value,
                                   (double)this.closeNumericUpDown.Value,
                                    (long)this.volumeNumericUpDown.Value,
                                     (long)this.oiNumericUpDown.Value);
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

        /// <summary>
        /// BeginInit and SuspendLayout here pair with EndInit and ResumeLayout at the end, so
        /// control settings and layout are applied together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.dateLabel = new Label();
            this.openLabel = new Label();
            this.highLabel = new Label();
            this.lowLabel = new Label();
            this.closeLabel = new Label();
            this.volumeLabel = new Label();
            this.oiLabel = new Label();
            this.datePicker = new DateTimePicker();
            this.openNumericUpDown = new NumericUpDown();
            this.highNumericUpDown = new NumericUpDown();
            this.lowNumericUpDown = new NumericUpDown();
            this.closeNumericUpDown = new NumericUpDown();
            this.volumeNumericUpDown = new NumericUpDown();
            this.oiNumericUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.openNumericUpDown.BeginInit();
            this.highNumericUpDown.BeginInit();
            this.lowNumericUpDown.BeginInit();
            this.closeNumericUpDown.BeginInit();
            this.volumeNumericUpDown.BeginInit();
            this.oiNumericUpDown.BeginInit();
            this.SuspendLayout();
            this.dateLabel.Location = new System.Drawing.Point(12, 16);
            this.dateLabel.Name = StringTable.StringLookup.GetString(3586);
            this.dateLabel.Size = new System.Drawing.Size(79, 20);
            this.dateLabel.TabIndex = 0;
            this.dateLabel.Text = StringTable.StringLookup.GetString(4166);
            this.dateLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.openLabel.Location = new System.Drawing.Point(12, 40);
            this.openLabel.Name = StringTable.StringLookup.GetString(3620);
            this.openLabel.Size = new System.Drawing.Size(79, 20);
            this.openLabel.TabIndex = 1;
            this.openLabel.Text = StringTable.StringLookup.GetString(3736);
            this.openLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.highLabel.Location = new System.Drawing.Point(12, 64);
            this.highLabel.Name = StringTable.StringLookup.GetString(3648);
            this.highLabel.Size = new System.Drawing.Size(79, 20);
            this.highLabel.TabIndex = 2;
            this.highLabel.Text = StringTable.StringLookup.GetString(3764);
            this.highLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.lowLabel.Location = new System.Drawing.Point(12, 88);
            this.lowLabel.Name = StringTable.StringLookup.GetString(3686);
            this.lowLabel.Size = new System.Drawing.Size(79, 20);
            this.lowLabel.TabIndex = 3;
            this.lowLabel.Text = StringTable.StringLookup.GetString(3792);
            this.lowLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.closeLabel.Location = new System.Drawing.Point(12, 112);
            this.closeLabel.Name = StringTable.StringLookup.GetString(3720);
            this.closeLabel.Size = new System.Drawing.Size(79, 20);
            this.closeLabel.TabIndex = 4;
            this.closeLabel.Text = StringTable.StringLookup.GetString(94);
            this.closeLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.volumeLabel.Location = new System.Drawing.Point(12, 136);
            this.volumeLabel.Name = StringTable.StringLookup.GetString(3748);
            this.volumeLabel.Size = new System.Drawing.Size(79, 20);
            this.volumeLabel.TabIndex = 5;
            this.volumeLabel.Text = StringTable.StringLookup.GetString(3834);
            this.volumeLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.oiLabel.Location = new System.Drawing.Point(12, 160);
            this.oiLabel.Name = StringTable.StringLookup.GetString(3776);
            this.oiLabel.Size = new System.Drawing.Size(79, 20);
            this.oiLabel.TabIndex = 6;
            this.oiLabel.Text = StringTable.StringLookup.GetString(3868);
            this.oiLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.datePicker.Format = DateTimePickerFormat.Short;
            this.datePicker.Location = new System.Drawing.Point(76, 16);
            this.datePicker.Name = StringTable.StringLookup.GetString(4178);
            this.datePicker.Size = new System.Drawing.Size(115, 20);
            this.datePicker.TabIndex = 7;
            this.openNumericUpDown.Location = new System.Drawing.Point(76, 40);
            this.openNumericUpDown.Maximum = 1000000;
            this.openNumericUpDown.Name = StringTable.StringLookup.GetString(3982);
            this.openNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.openNumericUpDown.TabIndex = 12;
            this.openNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.openNumericUpDown.ThousandsSeparator = true;
            this.highNumericUpDown.Location = new System.Drawing.Point(76, 64);
            this.highNumericUpDown.Maximum = 1000000;
            this.highNumericUpDown.Name = StringTable.StringLookup.GetString(4000);
            this.highNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.highNumericUpDown.TabIndex = 13;
            this.highNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.highNumericUpDown.ThousandsSeparator = true;
            this.lowNumericUpDown.Location = new System.Drawing.Point(76, 88);
            this.lowNumericUpDown.Maximum = 1000000;
            this.lowNumericUpDown.Name = StringTable.StringLookup.GetString(4018);
            this.lowNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.lowNumericUpDown.TabIndex = 14;
            this.lowNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.lowNumericUpDown.ThousandsSeparator = true;
            this.closeNumericUpDown.Location = new System.Drawing.Point(76, 112);
            this.closeNumericUpDown.Maximum = 1000000;
            this.closeNumericUpDown.Name = StringTable.StringLookup.GetString(4034);
            this.closeNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.closeNumericUpDown.TabIndex = 15;
            this.closeNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.closeNumericUpDown.ThousandsSeparator = true;
            this.volumeNumericUpDown.Location = new System.Drawing.Point(76, 136);
            this.volumeNumericUpDown.Maximum = 1000000;
            this.volumeNumericUpDown.Name = StringTable.StringLookup.GetString(4054);
            this.volumeNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.volumeNumericUpDown.TabIndex = 16;
            this.volumeNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.volumeNumericUpDown.ThousandsSeparator = true;
            this.oiNumericUpDown.Location = new System.Drawing.Point(76, 160);
            this.oiNumericUpDown.Maximum = 1000000;
            this.oiNumericUpDown.Name = StringTable.StringLookup.GetString(4076);
            this.oiNumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.oiNumericUpDown.TabIndex = 17;
            this.oiNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.oiNumericUpDown.ThousandsSeparator = true;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(35, 195);
            this.okButton.Name = StringTable.StringLookup.GetString(1026);
            this.okButton.Size = new System.Drawing.Size(70, 22);
            this.okButton.TabIndex = 21;
            this.okButton.Text = StringTable.StringLookup.GetString(1042);
            this.okButton.UseVisualStyleBackColor = true;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(111, 195);
            this.cancelButton.Name = StringTable.StringLookup.GetString(2784);
            this.cancelButton.Size = new System.Drawing.Size(70, 22);
            this.cancelButton.TabIndex = 22;
            this.cancelButton.Text = StringTable.StringLookup.GetString(2806);
            this.cancelButton.UseVisualStyleBackColor = true;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new System.Drawing.Size(208, 229);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.oiNumericUpDown);
            base.Controls.Add(this.volumeNumericUpDown);
            base.Controls.Add(this.closeNumericUpDown);
            base.Controls.Add(this.lowNumericUpDown);
            base.Controls.Add(this.highNumericUpDown);
            base.Controls.Add(this.openNumericUpDown);
            base.Controls.Add(this.datePicker);
            base.Controls.Add(this.oiLabel);
            base.Controls.Add(this.volumeLabel);
            base.Controls.Add(this.closeLabel);
            base.Controls.Add(this.lowLabel);
            base.Controls.Add(this.highLabel);
            base.Controls.Add(this.openLabel);
            base.Controls.Add(this.dateLabel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.StringLookup.GetString(4196);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.StringLookup.GetString(4196);
            this.openNumericUpDown.EndInit();
            this.highNumericUpDown.EndInit();
            this.lowNumericUpDown.EndInit();
            this.closeNumericUpDown.EndInit();
            this.volumeNumericUpDown.EndInit();
            this.oiNumericUpDown.EndInit();
            this.ResumeLayout(false);
        }
    }
}

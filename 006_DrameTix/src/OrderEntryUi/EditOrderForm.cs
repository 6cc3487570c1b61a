/*
 * A modal dialog that creates or edits one simulated order entry. The caller hands an entry, or
 * null for a new order, to SetOrderEntry, which copies its values into the controls. GetOrderEntry
 * then returns the entry. The constructor fills the instrument, side and order-type lists first,
 * so SetOrderEntry can select from them. Picking an instrument sets how many decimals the price
 * boxes show, and picking an order type enables only the price boxes that type uses. Values are
 * written back into the entry only in OnFormClosing, and only when the dialog closes with OK.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace OrderEntryUi
{
    class EditOrderForm : Form
    {
        /// <summary>
        /// The entry being edited: the object passed to SetOrderEntry, or the one it creates for
        /// null. OnFormClosing writes the accepted values into it, and GetOrderEntry returns it.
        /// </summary>
        DrameTix.Simulation.OrderEntry orderEntry;
        System.ComponentModel.IContainer components;
        Panel buttonPanel;
        Button cancelButton;
        Button okButton;
        GroupBox orderGroupBox;
        TextBox textTextBox;
        NumericUpDown qtyNumericUpDown;
        NumericUpDown stopPxNumericUpDown;
        NumericUpDown priceNumericUpDown;
        ComboBox ordTypeComboBox;
        ComboBox sideComboBox;
        ComboBox instrumentComboBox;
        DateTimePicker dateTimePicker;
        Label textLabel;
        Label qtyLabel;
        Label stopPxLabel;
        Label priceLabel;
        Label ordTypeLabel;
        Label sideLabel;
        Label instrumentLabel;
        Label dateTimeLabel;
        /// <summary>
        /// Builds the controls and then fills the three drop-down lists; this has to happen before
        /// SetOrderEntry, because that method selects items from these lists.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public EditOrderForm ()
        {
            InitializeComponent ();
            // Fills a resource format string with the current culture's short-date and long-time
            // patterns; the picker uses the result because its Format is set to Custom.
            this.dateTimePicker.CustomFormat = System.String.Format (HiddenStrings.ResourceStrings.GetString (640), System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern, System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern);
            // BeginUpdate and EndUpdate stop the list from redrawing once for every added item.
            this.instrumentComboBox.BeginUpdate ();
            this.instrumentComboBox.Items.Clear ();
            // Each instrument is wrapped in an InstrumentItem, so the list's items and its
            // SelectedItem are wrappers, and readers unwrap them through Instrument. Because the
            // list is Sorted, the displayed order need not match the manager's order.
            foreach (DrameTix.Instruments.Instrument instrument in DrameTix.Instruments.InstrumentManager.Instruments)
            {
                this.instrumentComboBox.Items.Add (new InstrumentWrappers.InstrumentItem (instrument));
            }
            this.instrumentComboBox.EndUpdate ();
            this.sideComboBox.BeginUpdate ();
            this.sideComboBox.Items.Clear ();
            // Item order matters: SetOrderEntry selects index 0 for a new entry, so Buy is the
            // default side.
            this.sideComboBox.Items.Add (DrameTix.FIX.Side.Buy);
            this.sideComboBox.Items.Add (DrameTix.FIX.Side.Sell);
            this.sideComboBox.Items.Add (DrameTix.FIX.Side.SellShort);
            this.sideComboBox.EndUpdate ();
            this.ordTypeComboBox.BeginUpdate ();
            this.ordTypeComboBox.Items.Clear ();
            // Index 0, Market, is the default type for a new entry; selecting it disables both
            // price boxes through UpdatePriceControls.
            this.ordTypeComboBox.Items.Add (DrameTix.FIX.OrdType.Market);
            this.ordTypeComboBox.Items.Add (DrameTix.FIX.OrdType.Limit);
            this.ordTypeComboBox.Items.Add (DrameTix.FIX.OrdType.Stop);
            this.ordTypeComboBox.Items.Add (DrameTix.FIX.OrdType.StopLimit);
            this.ordTypeComboBox.EndUpdate ();
        }
        /// <summary>
        /// Copies the controls back into the entry only when the dialog result is OK; a Cancel
        /// close leaves the entry's fields as they were.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void OnFormClosing (FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                this.orderEntry.DateTime = this.dateTimePicker.Value;
                // With no instrument selected the entry gets a null instrument; otherwise the
                // instrument is unwrapped from its InstrumentItem.
                this.orderEntry.Instrument = this.instrumentComboBox.SelectedItem == null ? null : (this.instrumentComboBox.SelectedItem as InstrumentWrappers.InstrumentItem).Instrument;
                // These unboxing casts need an item selected in each list; for a new entry,
                // SetOrderEntry's selection of index 0 provides one.
                this.orderEntry.Side = (DrameTix.FIX.Side) this.sideComboBox.SelectedItem;
                this.orderEntry.OrdType = (DrameTix.FIX.OrdType) this.ordTypeComboBox.SelectedItem;
                // Stores only the prices the order type uses and 0 for the rest, so a value left
                // in a disabled box is not saved. For example, a Limit order with 10.5 in the
                // price box and 9 in the stop box is saved as Price 10.5 and StopPx 0.
                switch (orderEntry.OrdType)
                {
                    case DrameTix.FIX.OrdType.Market:
                        orderEntry.Price = 0;
                        orderEntry.StopPx = 0;
                        break;
                    case DrameTix.FIX.OrdType.Limit:
                        orderEntry.Price = (double)priceNumericUpDown.Value;
                        orderEntry.StopPx = 0;
                        break;
                    case DrameTix.FIX.OrdType.Stop:
                        orderEntry.Price = 0;
                        orderEntry.StopPx = (double)stopPxNumericUpDown.Value;
                        break;
                    case DrameTix.FIX.OrdType.StopLimit:
                        orderEntry.Price = (double)priceNumericUpDown.Value;
                        orderEntry.StopPx = (double)stopPxNumericUpDown.Value;
                        break;
                }
                // NumericUpDown values are decimal, so the quantity and prices are converted to
                // the entry's double fields.
                this.orderEntry.OrderQty = (double)this.qtyNumericUpDown.Value;
                // Leading and trailing whitespace is removed from the free text before it is
                // stored.
                this.orderEntry.Text = this.textTextBox.Text.Trim ();
            }
            // The base call raises the FormClosing event after the write-back, so handlers of that
            // event see the updated entry.
            base.OnFormClosing (e);
        }
        /// <summary>
        /// Returns the caller's own object when one was passed to SetOrderEntry, and otherwise the
        /// entry created there; after an OK close it holds the edited values.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public DrameTix.Simulation.OrderEntry GetOrderEntry ()
        {
            return this.orderEntry;
        }
        /// <summary>
        /// Loads an entry into the form; null starts a new order with default values instead. A
        /// change to the instrument or order-type selection raises that list's SelectedIndexChanged
        /// handler, so price decimals and enabled price boxes follow the loaded values without a
        /// separate call.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetOrderEntry (DrameTix.Simulation.OrderEntry entry)
        {
            this.orderEntry = entry;
            if (this.orderEntry == null)
            {
                // The form creates the new entry itself and marks it enabled; the window title
                // uses a different resource string than in the edit case.
                this.orderEntry = new DrameTix.Simulation.OrderEntry ();
                this.orderEntry.Enabled = true;
                this.Text = HiddenStrings.ResourceStrings.GetString (658);
                // A new order defaults to the current local time.
                this.dateTimePicker.Value = System.DateTime.Now;
                // This guard covers an empty instrument list. The side and order-type lists always
                // get fixed items in the constructor, so index 0 exists there.
                if (this.instrumentComboBox.Items.Count > 0)
                {
                    this.instrumentComboBox.SelectedIndex = 0;
                }
                this.sideComboBox.SelectedIndex = 0;
                this.ordTypeComboBox.SelectedIndex = 0;
            }
            else
            {
                // Edit path: a different title resource, and every control is loaded from the
                // entry's current values.
                this.Text = HiddenStrings.ResourceStrings.GetString (680);
                this.dateTimePicker.Value = this.orderEntry.DateTime;
                this.instrumentComboBox.SelectedItem = this.orderEntry.Instrument;
                this.sideComboBox.SelectedItem = this.orderEntry.Side;
                // Setting the order type runs UpdatePriceControls when the selection changes, so
                // only the boxes that type uses stay enabled.
                this.ordTypeComboBox.SelectedItem = this.orderEntry.OrdType;
                // Each Value must lie between the control's Minimum and Maximum (0 to 1,000,000 as
                // set in InitializeComponent), or the NumericUpDown setter throws; the double is
                // converted to decimal first.
                priceNumericUpDown.Value = (decimal)orderEntry.Price;
                stopPxNumericUpDown.Value = (decimal)orderEntry.StopPx;
                this.qtyNumericUpDown.Value = (decimal)orderEntry.OrderQty;
                textTextBox.Text = orderEntry.Text;
            }
        }
        /// <summary>
        /// Sets the decimals shown by the price and stop boxes from the selected instrument's
        /// PriceDisplay: the text after its first character is parsed as an integer, so a
        /// PriceDisplay of "F4" gives 4 places. No selection, a null or one-character PriceDisplay,
        /// or text that does not parse all fall back to 2.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void UpdatePriceDecimals ()
        {
            int decimals;
            if (this.instrumentComboBox.SelectedItem == null)
            {
                decimals = 2;
            }
            else
            {
                var item = this.instrumentComboBox.SelectedItem as InstrumentWrappers.InstrumentItem;
                var priceDisplay = item.Instrument.PriceDisplay;
                if (priceDisplay != null && priceDisplay.Length > 1)
                {
                    // When parsing fails, TryParse leaves decimals at 0, so the fallback of 2 has
                    // to be assigned again here.
                    if (!Int32.TryParse (priceDisplay.Substring (1), out decimals))
                        decimals = 2;
                }
                else
                {
                    decimals = 2;
                }
            }
            // Both boxes share one setting, so a stop price is entered at the same precision as
            // the limit price.
            this.priceNumericUpDown.DecimalPlaces = decimals;
            this.stopPxNumericUpDown.DecimalPlaces = decimals;
        }
        /// <summary>
        /// Enables each price box only for the order types that use it: Market uses neither, Limit
        /// only the price, Stop only the stop price, and StopLimit both. OnFormClosing applies the
        /// same table when saving and stores 0 for every disabled box.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void UpdatePriceControls ()
        {
            // Reads the type from the list rather than from the entry, so the boxes follow what
            // the user picks before anything is saved.
            var ordType = (DrameTix.FIX.OrdType) this.ordTypeComboBox.SelectedItem;
            switch (ordType)
            {
                case DrameTix.FIX.OrdType.Market:
                    this.priceNumericUpDown.Enabled = false;
                    this.stopPxNumericUpDown.Enabled = false;
                    break;
                case DrameTix.FIX.OrdType.Limit:
                    this.priceNumericUpDown.Enabled = true;
                    this.stopPxNumericUpDown.Enabled = false;
                    break;
                case DrameTix.FIX.OrdType.Stop:
                    this.priceNumericUpDown.Enabled = false;
                    this.stopPxNumericUpDown.Enabled = true;
                    break;
                case DrameTix.FIX.OrdType.StopLimit:
                    this.priceNumericUpDown.Enabled = true;
                    this.stopPxNumericUpDown.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// Wired in InitializeComponent; updates the price precision whenever a different
        /// instrument is chosen, whether by the user or by SetOrderEntry.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void InstrumentComboBox_SelectedIndexChanged (object sender, EventArgs e)
        {
            this.UpdatePriceDecimals ();
        }
        /// <summary>
        /// Wired in InitializeComponent; keeps the enabled price boxes in line with the chosen
        /// order type.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void OrdTypeComboBox_SelectedIndexChanged (object sender, EventArgs e)
        {
            this.UpdatePriceControls ();
        }
        /// <summary>
        /// Disposes the components container, when there is one, only on explicit disposal and not
        /// from a finalizer, before the base form releases its controls.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }
        /// <summary>
        /// Creates, sizes and places every control and wires the two selection handlers. The
        /// constructor calls it first, so the controls exist before the lists are filled.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        void InitializeComponent ()
        {
            this.buttonPanel = new Panel ();
            this.cancelButton = new Button ();
            this.okButton = new Button ();
            this.orderGroupBox = new GroupBox ();
            this.textTextBox = new TextBox ();
            this.qtyNumericUpDown = new NumericUpDown ();
            this.stopPxNumericUpDown = new NumericUpDown ();
            this.priceNumericUpDown = new NumericUpDown ();
            this.ordTypeComboBox = new ComboBox ();
            this.sideComboBox = new ComboBox ();
            this.instrumentComboBox = new ComboBox ();
            this.dateTimePicker = new DateTimePicker ();
            this.textLabel = new Label ();
            this.qtyLabel = new Label ();
            this.stopPxLabel = new Label ();
            this.priceLabel = new Label ();
            this.ordTypeLabel = new Label ();
            this.sideLabel = new Label ();
            this.instrumentLabel = new Label ();
            this.dateTimeLabel = new Label ();
            // Layout is suspended on the containers and the numeric boxes are put into
            // initialization mode while properties are set; all of this is resumed together at the
            // end.
            this.buttonPanel.SuspendLayout ();
            this.orderGroupBox.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.qtyNumericUpDown)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.stopPxNumericUpDown)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.priceNumericUpDown)).BeginInit ();
            this.SuspendLayout ();
            this.buttonPanel.Controls.Add (this.cancelButton);
            this.buttonPanel.Controls.Add (this.okButton);
            // The button panel docks to the bottom edge, and the group box below is set to fill
            // the remaining space.
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point (4, 223);
            this.buttonPanel.Name = HiddenStrings.ResourceStrings.GetString (360);
            this.buttonPanel.Size = new System.Drawing.Size (298, 44);
            this.buttonPanel.TabIndex = 0;
            // Each button's DialogResult closes the modal dialog with that result when clicked;
            // OnFormClosing saves only on OK.
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point (156, 12);
            this.cancelButton.Name = HiddenStrings.ResourceStrings.GetString (376);
            this.cancelButton.Size = new System.Drawing.Size (64, 22);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = HiddenStrings.ResourceStrings.GetString (398);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point (86, 12);
            this.okButton.Name = HiddenStrings.ResourceStrings.GetString (704);
            this.okButton.Size = new System.Drawing.Size (64, 22);
            this.okButton.TabIndex = 0;
            this.okButton.Text = HiddenStrings.ResourceStrings.GetString (428);
            this.okButton.UseVisualStyleBackColor = true;
            this.orderGroupBox.Controls.Add (this.textTextBox);
            this.orderGroupBox.Controls.Add (this.qtyNumericUpDown);
            this.orderGroupBox.Controls.Add (this.stopPxNumericUpDown);
            this.orderGroupBox.Controls.Add (this.priceNumericUpDown);
            this.orderGroupBox.Controls.Add (this.ordTypeComboBox);
            this.orderGroupBox.Controls.Add (this.sideComboBox);
            this.orderGroupBox.Controls.Add (this.instrumentComboBox);
            this.orderGroupBox.Controls.Add (this.dateTimePicker);
            this.orderGroupBox.Controls.Add (this.textLabel);
            this.orderGroupBox.Controls.Add (this.qtyLabel);
            this.orderGroupBox.Controls.Add (this.stopPxLabel);
            this.orderGroupBox.Controls.Add (this.priceLabel);
            this.orderGroupBox.Controls.Add (this.ordTypeLabel);
            this.orderGroupBox.Controls.Add (this.sideLabel);
            this.orderGroupBox.Controls.Add (this.instrumentLabel);
            this.orderGroupBox.Controls.Add (this.dateTimeLabel);
            this.orderGroupBox.Dock = DockStyle.Fill;
            this.orderGroupBox.Location = new System.Drawing.Point (4, 4);
            this.orderGroupBox.Name = HiddenStrings.ResourceStrings.GetString (718);
            this.orderGroupBox.Size = new System.Drawing.Size (298, 219);
            this.orderGroupBox.TabIndex = 1;
            this.orderGroupBox.TabStop = false;
            this.textTextBox.Location = new System.Drawing.Point (88, 184);
            this.textTextBox.Name = HiddenStrings.ResourceStrings.GetString (740);
            this.textTextBox.Size = new System.Drawing.Size (188, 20);
            this.textTextBox.TabIndex = 15;
            this.qtyNumericUpDown.Location = new System.Drawing.Point (88, 160);
            // The four-int decimal constructor with {1000000, 0, 0, 0} gives 1,000,000 at scale 0,
            // the upper bound for quantity; the stop and price boxes get the same limit.
            this.qtyNumericUpDown.Maximum = new decimal (new int[] { 1000000, 0, 0, 0 });
            this.qtyNumericUpDown.Name = HiddenStrings.ResourceStrings.GetString (758);
            this.qtyNumericUpDown.Size = new System.Drawing.Size (94, 20);
            this.qtyNumericUpDown.TabIndex = 14;
            this.qtyNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.stopPxNumericUpDown.Location = new System.Drawing.Point (88, 136);
            this.stopPxNumericUpDown.Maximum = new decimal (new int[] { 1000000, 0, 0, 0 });
            this.stopPxNumericUpDown.Name = HiddenStrings.ResourceStrings.GetString (784);
            this.stopPxNumericUpDown.Size = new System.Drawing.Size (94, 20);
            this.stopPxNumericUpDown.TabIndex = 13;
            this.stopPxNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.priceNumericUpDown.Location = new System.Drawing.Point (88, 112);
            this.priceNumericUpDown.Maximum = new decimal (new int[] { 1000000, 0, 0, 0 });
            this.priceNumericUpDown.Name = HiddenStrings.ResourceStrings.GetString (806);
            this.priceNumericUpDown.Size = new System.Drawing.Size (94, 20);
            this.priceNumericUpDown.TabIndex = 12;
            this.priceNumericUpDown.TextAlign = HorizontalAlignment.Right;
            // DropDownList blocks typed text, so SelectedItem can only be one of the items added
            // in the constructor, or null.
            this.ordTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ordTypeComboBox.FormattingEnabled = true;
            this.ordTypeComboBox.Location = new System.Drawing.Point (88, 88);
            this.ordTypeComboBox.Name = HiddenStrings.ResourceStrings.GetString (826);
            this.ordTypeComboBox.Size = new System.Drawing.Size (96, 21);
            this.ordTypeComboBox.TabIndex = 11;
            // Adding items in the constructor does not change the selection, so this handler first
            // runs when an order type is actually selected.
            this.ordTypeComboBox.SelectedIndexChanged += new EventHandler (this.OrdTypeComboBox_SelectedIndexChanged);
            this.sideComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sideComboBox.FormattingEnabled = true;
            this.sideComboBox.Location = new System.Drawing.Point (88, 64);
            this.sideComboBox.Name = HiddenStrings.ResourceStrings.GetString (852);
            this.sideComboBox.Size = new System.Drawing.Size (96, 21);
            this.sideComboBox.TabIndex = 10;
            this.instrumentComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.instrumentComboBox.FormattingEnabled = true;
            this.instrumentComboBox.Location = new System.Drawing.Point (88, 40);
            this.instrumentComboBox.Name = HiddenStrings.ResourceStrings.GetString (872);
            this.instrumentComboBox.Size = new System.Drawing.Size (96, 21);
            // Sorted orders instruments by their display text, so index 0, the default for a new
            // order, is the first instrument in that order.
            this.instrumentComboBox.Sorted = true;
            this.instrumentComboBox.TabIndex = 9;
            this.instrumentComboBox.SelectedIndexChanged += new EventHandler (this.InstrumentComboBox_SelectedIndexChanged);
            // Custom makes the picker display with the CustomFormat string that the constructor
            // builds.
            this.dateTimePicker.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point (88, 16);
            this.dateTimePicker.Name = HiddenStrings.ResourceStrings.GetString (904);
            this.dateTimePicker.Size = new System.Drawing.Size (188, 20);
            this.dateTimePicker.TabIndex = 8;
            this.textLabel.Location = new System.Drawing.Point (16, 184);
            this.textLabel.Name = HiddenStrings.ResourceStrings.GetString (930);
            this.textLabel.Size = new System.Drawing.Size (66, 20);
            this.textLabel.TabIndex = 7;
            this.textLabel.Text = HiddenStrings.ResourceStrings.GetString (946);
            this.textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.qtyLabel.Location = new System.Drawing.Point (16, 160);
            this.qtyLabel.Name = HiddenStrings.ResourceStrings.GetString (958);
            this.qtyLabel.Size = new System.Drawing.Size (66, 20);
            this.qtyLabel.TabIndex = 6;
            this.qtyLabel.Text = HiddenStrings.ResourceStrings.GetString (974);
            this.qtyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopPxLabel.Location = new System.Drawing.Point (16, 136);
            this.stopPxLabel.Name = HiddenStrings.ResourceStrings.GetString (994);
            this.stopPxLabel.Size = new System.Drawing.Size (66, 20);
            this.stopPxLabel.TabIndex = 5;
            this.stopPxLabel.Text = HiddenStrings.ResourceStrings.GetString (1010);
            this.stopPxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.priceLabel.Location = new System.Drawing.Point (16, 112);
            this.priceLabel.Name = HiddenStrings.ResourceStrings.GetString (1026);
            this.priceLabel.Size = new System.Drawing.Size (66, 20);
            this.priceLabel.TabIndex = 4;
            this.priceLabel.Text = HiddenStrings.ResourceStrings.GetString (1042);
            this.priceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ordTypeLabel.Location = new System.Drawing.Point (16, 88);
            this.ordTypeLabel.Name = HiddenStrings.ResourceStrings.GetString (1056);
            this.ordTypeLabel.Size = new System.Drawing.Size (66, 20);
            this.ordTypeLabel.TabIndex = 3;
            this.ordTypeLabel.Text = HiddenStrings.ResourceStrings.GetString (1072);
            this.ordTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sideLabel.Location = new System.Drawing.Point (16, 64);
            this.sideLabel.Name = HiddenStrings.ResourceStrings.GetString (1090);
            this.sideLabel.Size = new System.Drawing.Size (66, 20);
            this.sideLabel.TabIndex = 2;
            this.sideLabel.Text = HiddenStrings.ResourceStrings.GetString (1106);
            this.sideLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.instrumentLabel.Location = new System.Drawing.Point (16, 40);
            this.instrumentLabel.Name = HiddenStrings.ResourceStrings.GetString (1118);
            this.instrumentLabel.Size = new System.Drawing.Size (66, 20);
            this.instrumentLabel.TabIndex = 1;
            this.instrumentLabel.Text = HiddenStrings.ResourceStrings.GetString (272);
            this.instrumentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dateTimeLabel.Location = new System.Drawing.Point (16, 16);
            this.dateTimeLabel.Name = HiddenStrings.ResourceStrings.GetString (1134);
            this.dateTimeLabel.Size = new System.Drawing.Size (66, 20);
            this.dateTimeLabel.TabIndex = 0;
            this.dateTimeLabel.Text = HiddenStrings.ResourceStrings.GetString (1150);
            this.dateTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // These assignments make Enter act as OK and Escape act as Cancel.
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            // The client area of 306 by 267 matches the layout: 4 + 298 + 4 across for padding
            // around the group box, and 4 + 219 + 44 down for top padding, group box and button
            // panel, with zero bottom padding.
            this.ClientSize = new System.Drawing.Size (306, 267);
            this.Controls.Add (this.orderGroupBox);
            this.Controls.Add (this.buttonPanel);
            // A fixed dialog that cannot be resized, minimized or maximized; it stays out of the
            // taskbar and opens centered on its parent.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = HiddenStrings.ResourceStrings.GetString (1170);
            this.Padding = new System.Windows.Forms.Padding (4, 4, 4, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = HiddenStrings.ResourceStrings.GetString (1170);
            // Resuming layout without forcing it, then laying out the group box once, applies all
            // the positions set above.
            this.buttonPanel.ResumeLayout (false);
            this.orderGroupBox.ResumeLayout (false);
            this.orderGroupBox.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.qtyNumericUpDown)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.stopPxNumericUpDown)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.priceNumericUpDown)).EndInit ();
            this.ResumeLayout (false);
        }
    }
}

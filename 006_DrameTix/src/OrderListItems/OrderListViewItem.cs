/*
 * Shows one order entry as a list-view row of eight columns: time, symbol, side, order type,
 * price, stop price, quantity and text. The row keeps a reference to its entry, and
 * RefreshSubItems rewrites every column from it, so it runs on construction and must be called
 * again after the entry changes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using DrameTix.FIX;

namespace OrderListItems
{
    class OrderListViewItem : ListViewItem
    {
        DrameTix.Simulation.OrderEntry orderEntry;
        Color foreColor;

        /// <summary>
        /// Eight empty strings create the item text plus seven subitems, so SubItems indices 0 to 7
        /// exist before they are written.
        /// </summary>
        public OrderListViewItem (DrameTix.Simulation.OrderEntry orderEntry)
            : base (new string [8])
        {
            this.orderEntry = orderEntry;
            // The default color is saved so it can be restored when a disabled entry is enabled
            // again.
            this.foreColor = this.ForeColor;
            RefreshSubItems ();
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public DrameTix.Simulation.OrderEntry GetOrderEntry ()
        {
            return orderEntry;
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        public void RefreshSubItems ()
        {
            this.SubItems [0].Text = orderEntry.DateTime.ToString ();
            this.SubItems [1].Text = (orderEntry.Instrument == null) ? HiddenStrings.ResourceStrings.GetString (1216) : ((FIXInstrument)orderEntry.Instrument).Symbol;
            this.SubItems [2].Text = orderEntry.Side.ToString ();
            this.SubItems [3].Text = orderEntry.OrdType.ToString ();
            // Only the prices the order type uses are shown, formatted with the instrument's
            // PriceDisplay; without an instrument, a null format gives default formatting.
            switch (orderEntry.OrdType)
            {
                case OrdType.Market:
                    this.SubItems [4].Text = "";
                    this.SubItems [5].Text = "";
                    break;
                case OrdType.Limit:
                    this.SubItems [4].Text = orderEntry.Price.ToString ((orderEntry.Instrument == null) ? null : orderEntry.Instrument.PriceDisplay);
                    this.SubItems [5].Text = "";
                    break;
                case OrdType.Stop:
                    this.SubItems [4].Text = "";
                    this.SubItems [5].Text = orderEntry.StopPx.ToString ((orderEntry.Instrument == null) ? null : orderEntry.Instrument.PriceDisplay);
                    break;
                case OrdType.StopLimit:
                    this.SubItems [4].Text = orderEntry.Price.ToString ((orderEntry.Instrument == null) ? null : orderEntry.Instrument.PriceDisplay);
                    this.SubItems [5].Text = orderEntry.StopPx.ToString ((orderEntry.Instrument == null) ? null : orderEntry.Instrument.PriceDisplay);
                    break;
            }
            this.SubItems [6].Text = orderEntry.OrderQty.ToString ();
            this.SubItems [7].Text = orderEntry.Text;
            // Enabled entries are checked and keep the original color; disabled ones are unchecked
            // and gray.
            if (orderEntry.Enabled)
            {
                this.Checked = true;
                this.ForeColor = foreColor;
            }
            else
            {
                this.Checked = false;
                this.ForeColor = SystemColors.GrayText;
            }
        }
    }
}

/*
 * Chart marker for a transaction that measures its offset from a chart point and builds hover text
 * from the transaction's side, symbol, quantity, price and time, using the format
 * InitializeToolTip sets.
 */
namespace App.Charting.Markers
{
    using DrameTix.Charting;
    using DrameTix.Instruments;
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;

    [Serializable]
    internal class TransactionMarker : TMarker
    {
        /// <summary>
        /// Not serialized, so a deserialized marker has no transaction until one is assigned, and
        /// Distance needs one.
        /// </summary>
        [NonSerialized]
        private Transaction transaction;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Transaction GetTransaction()
        {
            return this.transaction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeToolTip()
        {
            base.fToolTipEnabled = true;
            // Placeholders 0 to 4 take side, symbol, quantity, price and time, in the order of
            // Distance's argument arrays.
            base.fToolTipFormat = "{0} {1} {2} at {3:0.0000} on {4:dd-MM-yyyy HH:mm:ss.fff}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TDistance Distance(double n, double o)
        {
            TDistance distance = new TDistance();
            distance.X = this.fX;
            distance.Y = this.fY;
            // Offsets are absolute: a marker at fX 10 and a query at n 13 give dX 3.
            distance.dX = Math.Abs(n - this.fX);
            distance.dY = Math.Abs(o - this.fY);
            StringBuilder builder = new StringBuilder();
            // At exactly 00:00:00 the short date string is passed instead; a string ignores the
            // {4:...} format, so only the date shows.
            if ((this.transaction.DateTime.Second == 0) && ((this.transaction.DateTime.Minute == 0) && (this.transaction.DateTime.Hour == 0)))
            {
                builder.AppendFormat(base.fToolTipFormat, new object[] { this.transaction.Side.ToString(), this.transaction.Instrument.Symbol, this.transaction.Qty, this.transaction.Price, this.transaction.DateTime.ToShortDateString() });
            }
            else
            {
                builder.AppendFormat(base.fToolTipFormat, new object[] { this.transaction.Side.ToString(), this.transaction.Instrument.Symbol, this.transaction.Qty, this.transaction.Price, this.transaction.DateTime });
            }
            distance.ToolTipText = builder.ToString();
            return distance;
        }
    }
}

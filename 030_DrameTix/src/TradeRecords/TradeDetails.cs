/*
 * Holds a symbol, venue, note and fee for a trade, with getter and Set methods that store values
 * without checks.
 */
using System.Runtime.CompilerServices;

namespace TradeRecords {
    class TradeDetails {
        string symbol;
        string venue;
        string note;
        decimal fee;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public TradeDetails ()
        {
            SetSymbol (string.Empty);
            SetVenue (string.Empty);
            SetNote (string.Empty);
            SetFee (1.0m);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Symbol ()
        {
            return symbol;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetSymbol (string o)
        {
            // Setters accept null, so the empty-string start no longer holds after a Set call with
            // null.
            symbol = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Venue ()
        {
            return venue;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetVenue (string o)
        {
            venue = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string Note ()
        {
            return note;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetNote (string o)
        {
            note = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public decimal Fee ()
        {
            return fee;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetFee (decimal o)
        {
            // Fee is a decimal, so a value such as 0.1 is held exactly.
            fee = o;
        }
    }
}

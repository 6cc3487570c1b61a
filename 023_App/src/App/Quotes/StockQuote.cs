/*
 * Reads a quote's fields from a TimedEntry through inherited helpers. The argument pairs chain,
 * each first number being the previous first plus the previous second (9+1=10, 10+6=16, 16+6=22,
 * 22+10=32).
 */
using System.Runtime.CompilerServices;
using Timing;

namespace App.Quotes {
    class StockQuote : TimedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSymbol ()
        {
            return ReadTrimmedAscii (9, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetQuantity ()
        {
            return ReadIntLeftPadded (10, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetExchange ()
        {
            return ReadTrimmedAscii (16, 6);
        }

        public double ClosingPrice {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadScaledDecimal (22, 10);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRank ()
        {
            // Rank is read only when GetLength() exceeds 32. For a length of 32 or less, the
            // method returns 0 instead of reading.
            if (GetLength () > 32) {
                return ReadIntLeftPadded (32, 10);
            }
            return 0;
        }
    }
}

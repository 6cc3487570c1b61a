/*
 * Reads a rate and an optional bonus from a TimedEntry through inherited helpers, using the
 * argument pairs 10,10 and 20,10.
 */
using System.Runtime.CompilerServices;
using Timing;

namespace App.Rates {
    class RateCalculator : TimedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetRate ()
        {
            return ReadHundredthsDecimal (10, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetBonus ()
        {
            // When GetLength() is 20 or less, GetBonus returns 0 without reading.
            if (GetLength () > 20) {
                return ReadIntLeftPadded (20, 10);
            }
            return 0;
        }
    }
}

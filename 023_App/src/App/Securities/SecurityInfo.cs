/*
 * GetIdentifier returns the inherited ReadTrimmedAscii result for arguments 9 and 1, as
 * StockQuote.GetSymbol does.
 */
using System.Runtime.CompilerServices;
using Timing;

namespace App.Securities {
    class SecurityInfo : TimedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetIdentifier ()
        {
            return ReadTrimmedAscii (9, 1);
        }
    }
}

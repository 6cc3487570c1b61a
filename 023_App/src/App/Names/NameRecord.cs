/*
 * Reads two text values from a TimedEntry through the inherited ReadTrimmedAscii, using arguments
 * 9 and 1 for the primary name and 10 and 1 for the secondary name.
 */
using System.Runtime.CompilerServices;
using Timing;

namespace App.Names {
    class NameRecord : TimedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPrimaryName ()
        {
            return ReadTrimmedAscii (9, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSecondaryName ()
        {
            return ReadTrimmedAscii (10, 1);
        }
    }
}

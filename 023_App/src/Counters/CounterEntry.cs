/*
 * Adds two read-only fields after NamedEntry's Name: Hits, a nine-wide integer at 25 to 33, and
 * Code, a single character at 34.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace Counters
{
    internal class CounterEntry : NamedEntry
    {
        public int Hits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(25, 9);
            }
        }

        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(34, 1);
            }
        }
    }
}

/*
 * Adds two read-only fields after NamedEntry's Name, which ends at 25: Rows, a six-wide integer at
 * 25 to 30, and Caption, a single character at 31.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace Summaries
{
    internal class SummaryEntry : NamedEntry
    {
        public int Rows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(25, 6);
            }
        }

        public string Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(31, 1);
            }
        }
    }
}

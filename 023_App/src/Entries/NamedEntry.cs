/*
 * Adds a sixteen-character Name at offsets 9 to 24, after TimedEntry's fields, so subclasses start
 * at 25.
 */
using System.Runtime.CompilerServices;
using Timing;

namespace Entries
{
    internal class NamedEntry : TimedEntry
    {
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadSpacePaddedAscii(9, 16);
            }
        }
    }
}

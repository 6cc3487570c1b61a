/*
 * GetTitle returns the inherited ReadTrimmedAscii result for arguments 0x19 and 1 of this
 * NamedEntry.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace App.Captions {
    class CaptionProvider : NamedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTitle ()
        {
            return ReadTrimmedAscii (0x19, 1);
        }
    }
}

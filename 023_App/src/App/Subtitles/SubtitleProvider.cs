/*
 * GetCaption returns the inherited ReadTrimmedAscii result for arguments 0x19 and 1, the same call
 * CaptionProvider.GetTitle makes.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace App.Subtitles {
    class SubtitleProvider : NamedEntry {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCaption ()
        {
            return ReadTrimmedAscii (0x19, 1);
        }
    }
}

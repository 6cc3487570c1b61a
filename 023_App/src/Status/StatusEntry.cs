/*
 * Reads the fields of a record that follows NamedEntry's Name, starting at offset 25 and running
 * without gaps to State at 69. Every member is a getter over a fixed offset and width. Load uses
 * the scaled decimal reader, and the counts use the left-padded integer reader.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace Status
{
    internal class StatusEntry : NamedEntry
    {
        public int Health
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(25, 6);
            }
        }

        public double Load
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Load spans ten characters, 31 to 40, so Uptime begins at 41.
                return ReadScaledDecimal(31, 10);
            }
        }

        public int Uptime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(41, 9);
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadSpacePaddedAscii(50, 4);
            }
        }

        public string Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(54, 1);
            }
        }

        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Message takes thirteen characters, 55 to 67, leaving Reason and State as single
                // characters at 68 and 69.
                return ReadSpacePaddedAscii(55, 13);
            }
        }

        public string Reason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(68, 1);
            }
        }

        public string State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(69, 1);
            }
        }
    }
}

/*
 * Exposes read-only views of a record whose fields follow NamedEntry's Name, which ends at offset
 * 25. Each getter passes an offset and a width to a base read helper, and the fields run without
 * gaps from Summary at 25 to Suffix, which ends at 107. Text fields use the trimmed or the
 * space-padded reader, counts use the left-padded integer reader, and Average and Ratio use the
 * scaled decimal reader.
 */
using System.Runtime.CompilerServices;
using Entries;

namespace Reports
{
    internal class ReportEntry : NamedEntry
    {
        public string Summary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Summary takes nine characters, 25 to 33, so Unit and Prefix land at 34 and 35.
                return ReadSpacePaddedAscii(25, 9);
            }
        }

        public string Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(34, 1);
            }
        }

        public string Prefix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(35, 1);
            }
        }

        public int Total
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Total and Sequence are six-wide integers at 36 and 42, each ending where the
                // next field begins.
                return ReadIntLeftPadded(36, 6);
            }
        }

        public int Sequence
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(42, 6);
            }
        }

        public string Header
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(48, 6);
            }
        }

        public double Average
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Average spans ten characters from 54 and Ratio five from 64, both read through
                // the scaled decimal reader.
                return ReadScaledDecimal(54, 10);
            }
        }

        public double Ratio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadScaledDecimal(64, 5);
            }
        }

        public int Limit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadIntLeftPadded(69, 5);
            }
        }

        public string Separator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(74, 1);
            }
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Description is the widest field, twenty characters from 75 to 94; Format follows
                // at 95.
                return ReadSpacePaddedAscii(75, 20);
            }
        }

        public string Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadSpacePaddedAscii(95, 6);
            }
        }

        public string Terminator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(101, 1);
            }
        }

        public string Delimiter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadSpacePaddedAscii(102, 1);
            }
        }

        public string Suffix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Suffix covers 103 to 106, the last positions any getter in this class reads.
                return ReadSpacePaddedAscii(103, 4);
            }
        }
    }
}

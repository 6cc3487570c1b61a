/*
 * Lays out a record under the tag "B", reading and writing each field by offset and width through
 * CodeRecord's helpers. The fields follow each other without gaps from Label at 18 to Total, which
 * ends at 65. The layout matches ClientOptions field for field, except that there is no Alias, so
 * Total starts at 55 instead of 59.
 */
using System.Runtime.CompilerServices;
using CodeRecords;

namespace Sessions
{
    internal class SessionSettings : CodeRecord
    {
        /// <summary>
        /// The 65 equals the end of Total (55 plus 10), so this length tracks the last field of the
        /// layout.
        /// </summary>
        public SessionSettings() : base(65, "B")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override string GetLabel()
        {
            return ReadTrimmedAscii(18, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetLabel(string o)
        {
            WriteAsciiPadded(18, 1, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override int GetQuantity()
        {
            // Quantity reads six characters, 19 through 24, the same span that SetQuantity writes.
            return ReadIntLeftPadded(19, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetQuantity(int o)
        {
            WriteIntLeftPadded(19, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override string GetNote()
        {
            return ReadTrimmedAscii(25, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetNote(string o)
        {
            WriteAsciiPadded(25, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override double GetWeight()
        {
            // Weight is ten characters from 31 and uses the decimal helpers. Its setter writes the
            // same span, so reads and writes agree on position.
            return ReadDecimalAt(31, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetWeight(double o)
        {
            WriteDecimalAt(31, 10, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override int GetRank()
        {
            return ReadIntLeftPadded(41, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetRank(int o)
        {
            WriteIntLeftPadded(41, 5, o);
        }

        public string Region
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Region, Host and Scope each occupy one character, at 46, 47 and 48 in turn.
                return ReadTrimmedAscii(46, 1);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteAsciiPadded(46, 1, value);
            }
        }

        public string Host
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(47, 1);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteAsciiPadded(47, 1, value);
            }
        }

        public string Scope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReadTrimmedAscii(48, 1);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteAsciiPadded(48, 1, value);
            }
        }

        public int Backoff
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Backoff covers 49 to 54, so Total begins directly after it.
                return ReadIntLeftPadded(49, 6);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteIntLeftPadded(49, 6, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override int GetTotal()
        {
            // Total spans 55 to 64. Widening it, or adding a field before it, moves the end past
            // the 65 given to the base constructor.
            return ReadIntLeftPadded(55, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetTotal(int o)
        {
            WriteIntLeftPadded(55, 10, o);
        }
    }
}

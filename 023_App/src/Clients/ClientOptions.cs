/*
 * Maps named fields onto fixed positions of a record, each accessor passing an offset and a width
 * to a CodeRecord read or write helper. The fields sit back to back: each starts where the one
 * before it ends, from Label at 18 to Total, which ends at 69. The overridden Get and Set pairs
 * use the same offsets as SessionSettings up to Backoff. Here a four-wide Alias at 55 pushes Total
 * to 59.
 */
using System.Runtime.CompilerServices;
using CodeRecords;

namespace Clients
{
    internal class ClientOptions : CodeRecord
    {
        /// <summary>
        /// The 69 passed on equals the end of the last field (Total at 59 plus width 10), so keep
        /// it in step with the layout below when adding or widening a field.
        /// </summary>
        public ClientOptions() : base(69, "N")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override string GetLabel()
        {
            // Label is one character wide at offset 18, and the fields below follow it with no
            // gaps.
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
            // Quantity spans six characters, 19 to 24, so it holds at most six digits; Note then
            // starts at 25.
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
            // Weight takes ten characters, 31 to 40, through the decimal helpers rather than the
            // integer ones; Rank follows at 41.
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
                // Region, Host and Scope are one-character fields at 46, 47 and 48, declared as
                // plain properties rather than base overrides.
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
                return ReadIntLeftPadded(49, 6);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteIntLeftPadded(49, 6, value);
            }
        }

        public string Alias
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Alias fills 55 to 58 and appears only in this class, which is why Total starts
                // four places later here than in SessionSettings.
                return ReadTrimmedAscii(55, 4);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                WriteAsciiPadded(55, 4, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override int GetTotal()
        {
            // Total is the widest integer field, ten characters from 59 to 68, ending exactly at
            // the length given to the base constructor.
            return ReadIntLeftPadded(59, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public override void SetTotal(int o)
        {
            WriteIntLeftPadded(59, 10, o);
        }
    }
}

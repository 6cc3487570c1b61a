/*
 * Gives a CodeRecord typed get and set access to six values, with each getter and its setter
 * passing the same two numbers to matching inherited read and write helpers. The number pairs
 * chain upward from 0x12, each first number being the previous first plus the previous second. The
 * last pair ends at 0x2e + 10 = 0x38, the value handed to the base constructor.
 */
using System.Runtime.CompilerServices;
using CodeRecords;
using DrameTix.FIX;

namespace App.Settings.Compact {
    class CompactSettings : CodeRecord {
        /// <summary>
        /// Delegates with code "X", so a plain CompactSettings and any subclass pass the same 0x38
        /// to CodeRecord.
        /// </summary>
        public CompactSettings () : this ("X")
        {
        }

        /// <summary>
        /// For the channel records, which share this layout under codes of their own.
        /// </summary>
        protected CompactSettings (string code) : base (0x38, code)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetLabel ()
        {
            return ReadTrimmedAscii (0x12, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetLabel (string o)
        {
            // Uses the same 0x12 and 1 as GetLabel. Changing one without the other would make the
            // setter and the getter disagree.
            WriteAsciiPadded (0x12, 1, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetQuantity ()
        {
            return ReadIntLeftPadded (0x13, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetQuantity (int o)
        {
            WriteIntLeftPadded (0x13, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetNote ()
        {
            return ReadTrimmedAscii (0x19, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetNote (string o)
        {
            WriteAsciiPadded (0x19, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetWeight ()
        {
            return ReadScaledDecimal (0x1f, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetWeight (double o)
        {
            WriteScaledDecimal (0x1f, 10, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetRank ()
        {
            return ReadIntLeftPadded (0x29, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetRank (int o)
        {
            WriteIntLeftPadded (0x29, 5, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetTotal ()
        {
            return ReadIntLeftPadded (0x2e, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetTotal (int o)
        {
            WriteIntLeftPadded (0x2e, 10, o);
        }
    }
}

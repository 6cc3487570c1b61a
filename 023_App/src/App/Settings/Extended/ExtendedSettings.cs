/*
 * Gives a CodeRecord with code "A" typed get and set access to nine values, with every getter and
 * its setter sharing one pair of numbers passed to matching inherited helpers. The pairs chain
 * from 0x12, each first number being the previous first plus the previous second, and end at 0x3a
 * + 10 = 0x44, the value given to the base constructor. Label and quantity match CompactSettings.
 * Priority is then inserted at 0x19, which moves Note, Weight, Rank and Total later, and
 * Description at 0x2f and Tag at 0x39 are added.
 */
using System.Runtime.CompilerServices;
using CodeRecords;
using DrameTix.FIX;

namespace App.Settings.Extended {
    class ExtendedSettings : CodeRecord {
        public ExtendedSettings () : base (0x44, "A")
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
        public int GetPriority ()
        {
            return ReadIntLeftPadded (0x19, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriority (int o)
        {
            WriteIntLeftPadded (0x19, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetNote ()
        {
            return ReadTrimmedAscii (0x1f, 6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetNote (string o)
        {
            WriteAsciiPadded (0x1f, 6, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetWeight ()
        {
            return ReadScaledDecimal (0x25, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetWeight (double o)
        {
            WriteScaledDecimal (0x25, 10, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription ()
        {
            // Description alone uses ReadSpacePaddedAscii and its writer instead of the trimmed
            // pair. Its 0x2f and 5 fit the chain, since 0x25 + 10 = 0x2f and 0x2f + 5 = 0x34.
            return ReadSpacePaddedAscii (0x2f, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDescription (string o)
        {
            WriteSpacePaddedAscii (0x2f, 5, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetRank ()
        {
            return ReadIntLeftPadded (0x34, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetRank (int o)
        {
            WriteIntLeftPadded (0x34, 5, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTag ()
        {
            // Tag takes 0x39 and 1, between Rank's 0x34 + 5 = 0x39 and Total at 0x3a.
            return ReadTrimmedAscii (0x39, 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTag (string o)
        {
            WriteAsciiPadded (0x39, 1, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetTotal ()
        {
            return ReadIntLeftPadded (0x3a, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetTotal (int o)
        {
            WriteIntLeftPadded (0x3a, 10, o);
        }
    }
}

/*
 * Gives a CodeRecord with code "U" typed get and set access to eight values, with each getter and
 * setter sharing one pair of numbers passed to matching inherited helpers. The pairs chain from
 * 0x12, each first number being the previous first plus the previous second, and end at 0x39 + 10
 * = 0x43, the value given to the base constructor. Up to Rank at 0x34 the pairs match
 * ExtendedSettings, except that 0x2f and 5 carry a decimal Score here instead of a text
 * Description. There is no Tag, so Total starts at 0x39.
 */
using System.Runtime.CompilerServices;
using CodeRecords;
using DrameTix.FIX;

namespace App.Settings.Primary {
    class ProcessingSettings : CodeRecord {
        public ProcessingSettings () : base (0x43, "U")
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
        public double GetScore ()
        {
            // Score uses the same ReadScaledDecimal helper as Weight, but with 5 instead of 10 as
            // its second argument.
            return ReadScaledDecimal (0x2f, 5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScore (double o)
        {
            WriteScaledDecimal (0x2f, 5, o);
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
        public override int GetTotal ()
        {
            // Total sits at 0x39 here, one below ExtendedSettings' 0x3a, because no Tag pair comes
            // before it. This shortens the chain to 0x43, against 0x44 there.
            return ReadIntLeftPadded (0x39, 10);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetTotal (int o)
        {
            WriteIntLeftPadded (0x39, 10, o);
        }
    }
}

/*
 * Exposes two string options of the CFE execution-options group as properties, each reading and
 * writing the base group's store under one fixed numeric key, 440 or 16102. ICEIPEGroup uses the
 * same two keys for its ClearingAccount and FFT2.
 */
using DrameTix.TT.Common;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.TT_API
{
    class CFEGroup : ExecutionOptionsGroup
    {
        public const string NAME = "CFE";

        public string ClearingAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetStringValue(440);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetStringValue(440, value);
            }
        }

        public string FFT2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetStringValue(16102);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetStringValue(16102, value);
            }
        }
    }
}

/*
 * Exposes one string option of the SFE execution-options group, FFT3, which is read and written in
 * the base group under key 16103.
 */
using DrameTix.TT.Common;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.TT_API
{
    class SFEGroup : ExecutionOptionsGroup
    {
        public const string NAME = "SFE";

        public string FFT3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetStringValue(16103);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetStringValue(16103, value);
            }
        }
    }
}

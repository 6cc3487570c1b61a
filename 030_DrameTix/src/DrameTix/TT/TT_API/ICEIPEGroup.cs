/*
 * Exposes three string options of the ICE_IPE execution-options group, each stored in the base
 * group under a fixed numeric key: 18205, 440 and 16102. The last two are shared with CFEGroup's
 * properties of the same name.
 */
using DrameTix.TT.Common;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.TT_API
{
    class ICEIPEGroup : ExecutionOptionsGroup
    {
        public const string NAME = "ICE_IPE";

        /// <summary>
        /// Getter and setter both use key 18205; changing one without the other would make values
        /// written here unreadable through this property.
        /// </summary>
        public string TTAccountType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetStringValue(18205);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetStringValue(18205, value);
            }
        }

        public string ClearingAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetStringValue(440);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetStringValue(440, value);
            }
        }

        public string FFT2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetStringValue(16102);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetStringValue(16102, value);
            }
        }
    }
}

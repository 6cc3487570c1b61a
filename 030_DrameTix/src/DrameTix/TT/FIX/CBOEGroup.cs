/*
 * Exposes field tag 50 of an execution-options group as the SenderSubID property, and assigning
 * null or blank text removes that field rather than storing it.
 */
using DrameTix.TT.Common;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.FIX {
    class CBOEGroup : ExecutionOptionsGroup {

        public const string NAME = "CBOE";

        public string SenderSubID {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get { return GetStringValue (50); }
            [MethodImpl (MethodImplOptions.NoInlining)]
            set { SetStringValue (50, value); }
        }
    }
}

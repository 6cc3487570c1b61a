/*
 * Registers one instance each of the CFE, ICE_IPE and SFE groups in the inherited groups
 * collection when constructed. Each group is then exposed through a property that looks it up
 * again by the same key string and returns it typed as ExecutionOptionsGroup.
 */
using DrameTix.TT.Common;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.TT_API
{
    public class ExecutionOptions : DrameTix.TT.Common.ExecutionOptions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExecutionOptions()
        {
            // These literal keys equal each group's NAME constant and must match the strings the
            // getters below pass to GetGroup, or the lookups will not find the registered groups.
            groups.Add("CFE", new CFEGroup());
            groups.Add("ICE_IPE", new ICEIPEGroup());
            groups.Add("SFE", new SFEGroup());
        }

        public ExecutionOptionsGroup CFE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetGroup("CFE");
            }
        }

        public ExecutionOptionsGroup ICE_IPE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetGroup("ICE_IPE");
            }
        }

        public ExecutionOptionsGroup SFE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetGroup("SFE");
            }
        }
    }
}

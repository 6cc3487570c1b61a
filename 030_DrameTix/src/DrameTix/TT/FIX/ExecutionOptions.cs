/*
 * Registers six exchange option groups at construction and exposes each through a named property,
 * so serialization and lookup find them by key.
 */
using DrameTix.FIX;

using DrameTix.TT.Common;

namespace DrameTix.TT.FIX
{
    public class ExecutionOptions : Common.ExecutionOptions
    {
        internal ExecutionOptions()
        {
            // Keys must equal the names found in serialized text and, for the groups shown, each
            // class's NAME constant; Add throws on a duplicate key.
            groups.Add("CME", new CMEGroup());
            groups.Add("CBOT", new CBOTGroup());
            groups.Add("CBOE", new CBOEGroup());
            groups.Add("ICE_IPE", new ICEIPEGroup());
            groups.Add("SFE", new SFEGroup());
            groups.Add("Eurex", new EurexGroup()); 
        }

        /// <summary>
        /// Typed as the base group, so callers cast to the concrete class to reach its tag
        /// properties; never null because the constructor adds every key.
        /// </summary>
        public ExecutionOptionsGroup CME { get { return GetGroup("CME"); } }

        public ExecutionOptionsGroup CBOT { get { return GetGroup("CBOT"); } }

        public ExecutionOptionsGroup CBOE { get { return GetGroup("CBOE"); } }

        public ExecutionOptionsGroup ICE_IPE { get { return GetGroup("ICE_IPE"); } }

        public ExecutionOptionsGroup SFE { get { return GetGroup("SFE"); } }

        public ExecutionOptionsGroup Eurex { get { return GetGroup("Eurex"); } } 
    }
}

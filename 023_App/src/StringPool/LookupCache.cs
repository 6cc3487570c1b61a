using System.Collections.Generic;

namespace StringPool
{
    /// <summary>
    /// The lookup tables of the string mappers, each built on its mapper's first call: l for
    /// StringMapper, m for AliasMapper.
    /// </summary>
    internal static class LookupCache
    {
        public static Dictionary<string, int> l;
        public static Dictionary<string, int> m;
    }
}

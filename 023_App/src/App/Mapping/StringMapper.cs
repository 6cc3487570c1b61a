/*
 * Translates a string through a second lazily built table, held in LookupCache.l apart from
 * AliasMapper's table. A non-null input equal to one of seven pooled strings becomes the pooled
 * string paired with it, and any other input, null included, is returned as is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using StringPool;

namespace App.Mapping {
    class StringMapper {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapCode (string o)
        {
            string str;
            if ((str = o) != null) {
                // Capacity 7 matches the seven entries, and the table is built only on the first
                // non-null call.
                if (LookupCache.l == null) {
                    Dictionary<string, int> dictionary =
                        new Dictionary<string, int> (7);
                    dictionary.Add (Strings.GetString (12), 0);
                    dictionary.Add (Strings.GetString (0xa94), 1);
                    dictionary.Add (Strings.GetString (78), 2);
                    dictionary.Add (Strings.GetString (0x498), 3);
                    dictionary.Add (Strings.GetString (0xaa6), 4);
                    dictionary.Add (Strings.GetString (0xaac), 5);
                    dictionary.Add (Strings.GetString (72), 6);
                    LookupCache.l = dictionary;
                }
                int num;
                if (LookupCache.l.TryGetValue (str, out num)) {
                    // Cases 3, 4 and 5 share the result at pool index 0xb5e. For example, an input
                    // equal to the string at 0xaa6 is case 4 and returns that string.
                    switch (num)
                    {
                        case 0:
                            return Strings.GetString (0xab2);
                        case 1:
                            return Strings.GetString (0xada);
                        case 2:
                            return Strings.GetString (0xaf8);
                        case 3:
                            return Strings.GetString (0xb5e);
                        case 4:
                        case 5:
                            return Strings.GetString (0xb5e);
                        case 6:
                            return Strings.GetString (0xb7a);
                    }
                }
            }
            return o;
        }
    }
}

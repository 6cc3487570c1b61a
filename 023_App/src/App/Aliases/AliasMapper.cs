/*
 * Translates one string into another through a fixed table. A non-null input that equals one of 23
 * pooled strings is replaced by the pooled string paired with it, and any other input, null
 * included, comes back unchanged. The lookup dictionary is built once, on the first non-null call,
 * and kept in LookupCache.m, so later calls do only a hash lookup and a switch. Both keys and
 * results come from Strings.GetString, so the table is defined by pool indexes rather than
 * literals.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using StringPool;

namespace App.Aliases {
    class AliasMapper {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapAlias (string o)
        {
            string str;
            if ((str = o) != null) {
                // The table is built lazily on first use. A null input returns before this point,
                // so null-only callers never create it.
                if (LookupCache.m == null) {
                    // Capacity 0x17 is 23, the exact number of entries added below, so the
                    // dictionary never resizes while it fills.
                    Dictionary<string, int> dictionary =
                        new Dictionary<string, int> (0x17);
                    // Each key is a pooled string tied to a case number. Add throws if two indexes
                    // yield equal strings, so the pooled keys must all differ. Matching uses the
                    // default string comparer, which is ordinal and case-sensitive.
                    dictionary.Add (Strings.GetString (6), 0);
                    dictionary.Add (Strings.GetString (0x4e), 1);
                    dictionary.Add (Strings.GetString (0x848), 2);
                    dictionary.Add (Strings.GetString (0xbd0), 3);
                    dictionary.Add (Strings.GetString (0x42), 4);
                    dictionary.Add (Strings.GetString (0), 5);
                    dictionary.Add (Strings.GetString (0xbd6), 6);
                    dictionary.Add (Strings.GetString (0xbdc), 7);
                    dictionary.Add (Strings.GetString (12), 8);
                    dictionary.Add (Strings.GetString (0x928), 9);
                    dictionary.Add (Strings.GetString (0xa94), 10);
                    dictionary.Add (Strings.GetString (0x30), 11);
                    dictionary.Add (Strings.GetString (0x12), 12);
                    dictionary.Add (Strings.GetString (0x91c), 13);
                    dictionary.Add (Strings.GetString (0x922), 14);
                    dictionary.Add (Strings.GetString (0xbe2), 15);
                    dictionary.Add (Strings.GetString (0x24), 16);
                    dictionary.Add (Strings.GetString (0x54), 17);
                    dictionary.Add (Strings.GetString (0xbe8), 18);
                    dictionary.Add (Strings.GetString (0xbee), 19);
                    dictionary.Add (Strings.GetString (0xbf4), 20);
                    dictionary.Add (Strings.GetString (0xbfa), 21);
                    dictionary.Add (Strings.GetString (0x48), 22);
                    // The cache is stored only after it is filled, so the next call skips the
                    // build because LookupCache.m is no longer null.
                    LookupCache.m = dictionary;
                }
                int num;
                // A miss falls through and returns the input unchanged.
                if (LookupCache.m.TryGetValue (str, out num)) {
                    // Case numbers follow the insertion order above. For example, the key from
                    // pool index 0x4e is case 1 and yields the string at 0xaf8, the same result
                    // StringMapper.MapCode gives for that key.
                    switch (num)
                    {
                        case 0:
                            return Strings.GetString (0xc00);
                        case 1:
                            return Strings.GetString (0xaf8);
                        case 2:
                            return Strings.GetString (0xc24);
                        case 3:
                            return Strings.GetString (0xc4e);
                        case 4:
                            return Strings.GetString (0xc7e);
                        case 5:
                            return Strings.GetString (0xcb0);
                        case 6:
                            return Strings.GetString (0xcda);
                        case 7:
                            return Strings.GetString (0xd1a);
                        case 8:
                            return Strings.GetString (0xd5e);
                        case 9:
                            return Strings.GetString (0xd86);
                        case 10:
                            return Strings.GetString (0xdbe);
                        case 11:
                            return Strings.GetString (0xdda);
                        case 12:
                            return Strings.GetString (0xe28);
                        case 13:
                            return Strings.GetString (0xe4c);
                        case 14:
                            return Strings.GetString (0xe7c);
                        case 15:
                            return Strings.GetString (0xe98);
                        case 16:
                            return Strings.GetString (0xefe);
                        case 17:
                            return Strings.GetString (0xf2e);
                        case 18:
                            return Strings.GetString (0xf4e);
                        case 19:
                            return Strings.GetString (0xf76);
                        case 20:
                            return Strings.GetString (0xf96);
                        case 21:
                            return Strings.GetString (0xfd2);
                        case 22:
                            return Strings.GetString (0x1000);
                    }
                }
            }
            // Reached for null input and for strings that are not in the table.
            return o;
        }
    }
}

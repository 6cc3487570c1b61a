/*
 * Translates a fixed set of keys into resource text, and several keys share the same value. The
 * static constructor fills the table once, before first use. Translate upper-cases the query,
 * looks it up and returns a fallback resource string when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TextLookup
{
    internal static class TextLookup2
    {
        /// <summary>
        /// Holds 13 entries. Dictionary.Add throws on a duplicate key string, which would make the
        /// type's initialization fail.
        /// </summary>
        private static Dictionary<string, string> entries;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TextLookup2()
        {
            entries = new Dictionary<string, string>();
            entries.Add(StringResources.ResourceLookup.GetString(898), StringResources.ResourceLookup.GetString(916));
            entries.Add(StringResources.ResourceLookup.GetString(926), StringResources.ResourceLookup.GetString(916));
            entries.Add(StringResources.ResourceLookup.GetString(936), StringResources.ResourceLookup.GetString(916));
            entries.Add(StringResources.ResourceLookup.GetString(952), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(976), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(994), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(1006), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(1022), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(1038), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(1054), StringResources.ResourceLookup.GetString(968));
            entries.Add(StringResources.ResourceLookup.GetString(1070), StringResources.ResourceLookup.GetString(1086));
            entries.Add(StringResources.ResourceLookup.GetString(1096), StringResources.ResourceLookup.GetString(1112));
            entries.Add(StringResources.ResourceLookup.GetString(1122), StringResources.ResourceLookup.GetString(1138));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Translate(string key)
        {
            string value;
            // The lookup is effectively case-insensitive on the caller's side, so "abc" and "ABC"
            // both search for "ABC". Only stored keys equal to that upper-cased form can match. A
            // null key throws here, and ToUpper follows the current culture.
            if (entries.TryGetValue(key.ToUpper(), out value))
            {
                return value;
            }
            // Any unmatched key gets this same fallback string instead of an exception.
            return StringResources.ResourceLookup.GetString(1148);
        }
    }
}

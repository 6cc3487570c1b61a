/*
 * Builds a key from two string fields of a QuickFix message and uses that text for hashing,
 * equality and display.
 */
using QuickFix;
using System.Runtime.CompilerServices;

namespace SecurityKeys {
    class SecurityKey {
        string key;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public SecurityKey (Message o)
        {
            string aa = o.getString (48);
            string ab = o.getString (207);
            // Fields 48 and 207 are joined with @, so for example "A1" and "B2" give "A1@B2".
            key = string.Format ("{0}@{1}", aa, ab);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public override int GetHashCode ()
        {
            return key.GetHashCode ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public override bool Equals (object o)
        {
            if (o is SecurityKey)
                return key.Equals (((SecurityKey)o).key);
            // Any other object, null included, falls back to reference equality, so the result is
            // false.
            return base.Equals (o);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public override string ToString ()
        {
            return key;
        }
    }
}

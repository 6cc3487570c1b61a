/*
 * Wraps the base FIX group accessors so that a missing field reads as null and a null or blank
 * value removes the field instead of storing it. Each method hides the base method with the same
 * parameters and forwards to it through base, so callers see nullable char and int values and a
 * blank string is never stored.
 */
using System.ComponentModel;
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace DrameTix.TT.Common {
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand an instance to show its properties.
    /// </summary>
    [TypeConverter (typeof (ExpandableObjectConverter))]
    public class ExecutionOptionsGroup : FIXGroup {

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string GetStringValue (int tag)
        {
            // The base prefix is needed here, because an unqualified call would bind to this
            // method and recurse.
            return base.GetStringValue (tag);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetStringValue (int tag, string value)
        {
            // Text such as "" or "  " removes the tag, so an old value is cleared rather than
            // overwritten with blanks.
            if (string.IsNullOrWhiteSpace (value))
                base.RemoveField (tag);
            else
                base.SetStringValue (tag, value);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public char? GetCharValue (int tag)
        {
            if (!base.ContainsField (tag))
                return default(char?);
            return base.GetCharValue (tag);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetCharValue (int tag, char? value)
        {
            if (!value.HasValue)
                base.RemoveField (tag);
            else
                base.SetCharValue (tag, value.Value);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int? GetIntValue (int tag)
        {
            if (!base.ContainsField (tag))
                return default(int?);
            return base.GetIntValue (tag);
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetIntValue (int tag, int? value)
        {
            if (!value.HasValue)
                base.RemoveField (tag);
            else
                base.SetIntValue (tag, value.Value);
        }
    }
}

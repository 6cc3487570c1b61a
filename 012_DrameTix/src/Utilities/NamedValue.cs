/*
 * Pairs a display name with a string value. ToString returns the name, so a list control shows the
 * name while GetValue supplies the value.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System.Windows.Forms;


#endregion

namespace Utilities
{
    internal class NamedValue
    {
        private string name;
        private string value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NamedValue(string name, string value)
        {
            this.name = name; this.value = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetValue() { return value; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return name; }
    }
}

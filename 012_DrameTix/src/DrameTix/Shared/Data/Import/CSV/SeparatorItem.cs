/*
 * Wraps a Separator for display in a list control. ToString returns its DisplayName, so the
 * control shows that text while the selected item still gives back the Separator itself.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System.Windows.Forms;
using System.ComponentModel;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    public class SeparatorItem
    {
        private Separator separator;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeparatorItem(Separator separator)
        {
            this.separator = separator;
        }
        public Separator Separator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return separator; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return separator.DisplayName; }
    }
}

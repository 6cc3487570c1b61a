/*
 * Mutable holder for how an imported symbol is named. A new instance defaults to taking the name
 * from the file (SymbolOption.FileName), with the extension cut off and an empty explicit Name.
 * The class only stores these settings; the code that reads them decides how they combine.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System.Windows.Forms;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    public class SymbolOptions
    {
        private SymbolOption option;
        private bool cutFileExt;
        private string name;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SymbolOptions()
        {
            option = SymbolOption.FileName;
            // True by default, so a symbol named from its file drops the extension unless a caller
            // turns this off.
            cutFileExt = true;
            // Empty rather than null, so readers can use it without a null check.
            name = "";
        }
        public SymbolOption Option
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return option; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { option = value; }
        }
        public bool CutFileExt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return cutFileExt; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { cutFileExt = value; }
        }
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { name = value; }
        }
    }
}

namespace DrameTix.Shared.Configuration
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class GacViewItem : ListViewItem
    {
        /// <summary>
        /// Assembly name the row was built for; SelectedAssemblies reads it back from here.
        /// </summary>
        private AssemblyName assemblyName;

        public AssemblyName AssemblyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.assemblyName;
            }
        }
    }
}

/*
 * A list row for one assembly that keeps the AssemblyName itself, so callers get the object back
 * instead of parsing the displayed text.
 */
namespace DrameTix.Shared.Configuration
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class GacViewItem : ListViewItem
    {
        private AssemblyName assemblyName;

        /// <summary>
        /// Name, version and public key token; the tooltip gives the full name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GacViewItem(AssemblyName assemblyName) : base(new string[] { assemblyName.Name, assemblyName.Version.ToString(), System.BitConverter.ToString(assemblyName.GetPublicKeyToken()).Replace("-", "").ToLowerInvariant() })
        {
            // Reaching here needs a non-null Version and token, since BitConverter.ToString throws
            // on null; bytes B7 7A, for example, display as b77a.
            this.assemblyName = assemblyName;
            this.ToolTipText = assemblyName.FullName;
        }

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

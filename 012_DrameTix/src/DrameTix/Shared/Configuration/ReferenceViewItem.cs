/*
 * A list row for one reference whose icon reflects whether it is valid and whether it is enabled.
 */
namespace DrameTix.Shared.Configuration
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class ReferenceViewItem : ListViewItem
    {
        private Reference reference;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateIcon()
        {
            // Validity wins: an invalid reference gets index 2 whatever Enabled says, and a valid
            // one gets 0 if enabled or 1 if not.
            if (this.reference.Valid)
            {
                base.ImageIndex = this.reference.Enabled ? 0 : 1;
            }
            else
            {
                base.ImageIndex = 2;
            }
        }

        public Reference Reference
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reference;
            }
        }
    }
}

/*
 * Wraps a SecurityInfo in a list view row showing its SECCODE and SECNAME as two columns, and
 * keeps the object so it can be read back from the row.
 */
namespace SecurityItems
{
    using Securities;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// A list row carrying its SecurityInfo, so the properties dialog can open it.
    /// </summary>
    internal class SecurityListItem : ListViewItem
    {
        private SecurityInfo security;

        /// <summary>
        /// A null argument throws here, because the base call reads SECCODE before the field is
        /// set. Each row uses image index 0.
        /// </summary>
        public SecurityListItem(SecurityInfo security)
            : base(new string[] { security.SECCODE, security.SECNAME }, 0)
        {
            this.SetSecurity(security);
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        public SecurityInfo Security()
        {
            // Returns the object given to the constructor, since the only setter is private.
            return this.security;
        }

        [MethodImpl(MethodImplOptions.NoInlining), SpecialName]
        private void SetSecurity(SecurityInfo o)
        {
            this.security = o;
        }
    }
}

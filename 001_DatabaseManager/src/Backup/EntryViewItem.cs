/*
 * A checked list row that wraps a DatabaseEntry and shows its group type and total size in two
 * columns.
 */
using System.Windows.Forms;

namespace DatabaseManager.Backup
{
    class EntryViewItem : ListViewItem
    {
        DatabaseEntry entry;

        public EntryViewItem(DatabaseEntry entry, int imageIndex)
            : base(new string[2])
        {
            this.entry = entry;

            SubItems[0].Text = entry.GroupType.ToString();
            SubItems[1].Text = Helper.ToXXXString(entry.TotalSize);

            ImageIndex = imageIndex;
            Checked = true;
        }

        public DatabaseEntry Entry { get { return entry; } }
    }
}

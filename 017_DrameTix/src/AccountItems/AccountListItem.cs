using System;
using System.Windows.Forms;
using FieldModel;

namespace AccountItems
{
    /// <summary>
    /// List row of one record field: its name and its value.
    /// </summary>
    internal class AccountListItem : ListViewItem
    {
        public AccountListItem(FieldEntry entry)
            : base(new string[] { entry.Name, Convert.ToString(entry.Value) }, 0)
        {
        }
    }
}

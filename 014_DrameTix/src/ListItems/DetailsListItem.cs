/*
 * Base list-view row carrying its domain object as Details, settable only within this class.
 */
using System.Windows.Forms;

namespace ListItems
{
	internal partial class DetailsListItem : ListViewItem
	{
        object details;
		public object Details
		{
			get
			{
                return this.details;
			}
			private set { this.details = value; }
		}
	}
}

/*
 * List-view row for one Emitent: the constructor fills sub-items 0 to 3 with its code, short name,
 * full name and country, and GetEmitent hands back the stored object.
 */
using System.Windows.Forms;
using ListItems;
using DrameTix.AD.API;

namespace EmitentViews
{
	internal class EmitentListItem : DetailsListItem
	{
        Emitent emitent;
		public EmitentListItem(Emitent emitent)
            : base(emitent, 4, 0)
		{
            this.emitent = emitent;
			base.SubItems[0].Text = emitent.em_code;
			base.SubItems[1].Text = emitent.short_name;
			base.SubItems[2].Text = emitent.full_name;
			base.SubItems[3].Text = emitent.country;
		}
        public Emitent GetEmitent()
        {
            return this.emitent;
        }
        void SetEmitent(Emitent emitent)
        {
            this.emitent = emitent;
        }
	}
}

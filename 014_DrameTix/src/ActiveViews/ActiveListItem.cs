/*
 * Turns one Active into a list-view row showing its code, name, nominal currency and strike in
 * sub-items 0 to 3, and keeps the object for GetActive. Expired actives are drawn in the system
 * gray-text color, which is set only when the row is built.
 */
using System.Windows.Forms;
using System.Drawing;
using ListItems;
using DrameTix.AD.API;

namespace ActiveViews
{
	internal class ActiveListItem : DetailsListItem
	{
        Active active;
		public ActiveListItem(Active active)
            : base(active, 4, 0)
		{
            this.active = active;
			base.SubItems[0].Text = active.p_code;
			base.SubItems[1].Text = active.p_name;
			base.SubItems[2].Text = active.nominal_curr;
			base.SubItems[3].Text = active.strike.ToString();
			if (active.IsExpired)
			{
				base.ForeColor = SystemColors.GrayText;
			}
		}
        public Active GetActive()
        {
            return this.active;
        }
        void SetActive(Active active)
        {
            this.active = active;
        }
	}
}

/*
 * Shows one paper as a details-list row holding its number, place code, maturity date, allow_short
 * text and price step, and greys the row when the paper has expired.
 */
using System.Windows.Forms;
using DrameTix;
using DrameTix.AD.API;

namespace PaperNumberViews
{
  class PaperNumberListItem : ListItems.DetailsListItem
   {
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public PaperNumberListItem(DrameTix.AD.API.Paper paper) : 
       base(paper, 5, 0)
     {
       SubItems[0].Text = paper.paper_no.ToString();
       SubItems[1].Text = paper.place_code;
       SubItems[2].Text = paper.mat_date.ToShortDateString();
       SubItems[3].Text = paper.allow_short;
       SubItems[4].Text = paper.price_step.ToString();
       // Expired rows keep their data but use the system gray text color, which sets them apart
       // from live ones.
       if (paper.IsExpired)
         ForeColor = System.Drawing.SystemColors.GrayText;
     }
   }
}

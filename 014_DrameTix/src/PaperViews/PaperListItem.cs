/*
 * Shows one paper as a details-list row with its code, number, maturity date, allow_short text and
 * price step, and greys the row when the paper has expired. It also keeps the paper object, so
 * callers can get it back from the row through GetPaper.
 */
using System.Windows.Forms;
using DrameTix;

namespace PaperViews
{
  class PaperListItem : ListItems.DetailsListItem
   {
     /// <summary>
     /// Set once in the constructor; GetPaper returns this same reference.
     /// </summary>
     private DrameTix.AD.API.Paper paper; 

     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public PaperListItem(DrameTix.AD.API.Paper paper) :
       base(paper, 5, 0)
     {
       SetPaper(paper);
       SubItems[0].Text = paper.p_code;
       SubItems[1].Text = paper.paper_no.ToString();
       SubItems[2].Text = paper.mat_date.ToShortDateString();
       SubItems[3].Text = paper.allow_short;
       SubItems[4].Text = paper.price_step.ToString();
       // Expired papers are drawn in the system gray text color, and their values stay as shown.
       if (paper.IsExpired)
         ForeColor = System.Drawing.SystemColors.GrayText;
     }

     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public DrameTix.AD.API.Paper GetPaper()
     {
       return paper;
     }

     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     private void SetPaper(DrameTix.AD.API.Paper value)
     {
       paper = value;
     }
   }
}

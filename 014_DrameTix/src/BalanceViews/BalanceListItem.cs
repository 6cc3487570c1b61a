/*
 * Shows one balance record as a row in a details list, writing its two codes and five numeric
 * amounts as text into sub-items 0 to 6 in a fixed column order.
 */
using System.Windows.Forms;
using DrameTix;
using DrameTix.AD;

namespace BalanceViews
{
  class BalanceListItem : ListItems.DetailsListItem
   {
     [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
     public BalanceListItem(DrameTix.AD.API.Balance balance) :
       base(balance, 7, 0)
     {
        // The 7 passed to the base equals the number of sub-items written below, indices 0 through
        // 6.
        SubItems[0].Text = balance.p_code;
        SubItems[1].Text = balance.place_code;
        SubItems[2].Text = balance.forword_rest.ToString();
        SubItems[3].Text = balance.forword_vol.ToString();
        SubItems[4].Text = balance.prev_close.ToString();
        SubItems[5].Text = balance.bought.ToString();
        SubItems[6].Text = balance.sold.ToString();
     }
   }
}

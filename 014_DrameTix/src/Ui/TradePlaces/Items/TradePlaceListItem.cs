/*
 * Shows one TradePlace as a seven-column list row, filling each column from a field of the place
 * in a fixed order.
 */
namespace Ui.TradePlaces.Items
{
    using ListItems;
    using DrameTix.AD.API;

    internal class TradePlaceListItem : DetailsListItem
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TradePlaceListItem(TradePlace place) : base(place, 7, 0)
        {
            base.SubItems[0].Text = place.place_code;
            base.SubItems[1].Text = place.place_name;
            base.SubItems[2].Text = place.status;
            base.SubItems[3].Text = place.curr_code;
            base.SubItems[4].Text = place.allow_trade;
            base.SubItems[5].Text = place.allow_market_orders;
            base.SubItems[6].Text = place.allow_nomarket_orders;
        }
    }
}

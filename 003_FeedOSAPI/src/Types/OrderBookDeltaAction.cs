/*
 * Lists the nine single-level edits that OrderBook's delta Update applies: clearing both sides or
 * one side from a level, and inserting, removing or changing quantity on the bid or ask side.
 */
namespace FeedOSAPI.Types
{
	public enum OrderBookDeltaAction : int
	{
		OrderBookDeltaAction_ALLClearFromLevel         = 0,
		OrderBookDeltaAction_BidClearFromLevel         = 1,
		OrderBookDeltaAction_AskClearFromLevel         = 2,
		OrderBookDeltaAction_BidInsertAtLevel          = 3,
		OrderBookDeltaAction_AskInsertAtLevel          = 4,
		OrderBookDeltaAction_BidRemoveLevel            = 5,
		OrderBookDeltaAction_AskRemoveLevel            = 6,
		OrderBookDeltaAction_BidChangeQtyAtLevel       = 7,
		OrderBookDeltaAction_AskChangeQtyAtLevel       = 8,
	};
};

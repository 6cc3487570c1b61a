/*
 * Contract for a class that handles five order events from a TT API trade subscription: added,
 * rejected, updated, filled and deleted. Each method takes a sender and the matching TTAPI event
 * arguments type.
 */
using TradingTechnologies.TTAPI;

namespace TradeEvents
{
	internal interface ITradeSubscriptionListener
	{
		void TradeSubscription_OrderAdded (object sender, OrderAddedEventArgs args);
		void TradeSubscription_OrderRejected (object sender, OrderRejectedEventArgs args);
		void TradeSubscription_OrderUpdated (object sender, OrderUpdatedEventArgs args);
		void TradeSubscription_OrderFilled (object sender, OrderFilledEventArgs args);
		void TradeSubscription_OrderDeleted (object sender, OrderDeletedEventArgs args);
	}
}

/*
 * Wraps one static trade subscription. Start2 stores the listener and log handler, creates the
 * subscription, attaches five order event handlers and starts it. Each handler writes a Trading
 * log entry with the event's details wrapped in LogWrapper, then passes the same sender and
 * arguments to the listener. SendOrder, TryGetOrder, GetOrders and GetFills all go through the
 * stored subscription, so Start2 must run first; until then the fields are null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using DrameTix.TT.TT_API.Logging;

using TradingTechnologies.TTAPI;
using TradingTechnologies.TTAPI.Tradebook;

namespace Trading.Gateway
{
    internal static class OrderGateway
    {
        private static TradeSubscription tradeSubscription;

        private static TradeEvents.ITradeSubscriptionListener listener;

        private static Logging.LogHandler log;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start2(Session session, Dispatcher dispatcher, TradeEvents.ITradeSubscriptionListener subscriptionListener, Logging.LogHandler logHandler)
        {
            // Listener and log handler are stored before the subscription exists, since every
            // handler reads both as soon as events arrive.
            listener = subscriptionListener;
            log = logHandler;
            // Handlers are attached before Start, so events raised once the subscription starts
            // reach them.
            tradeSubscription = new TradeSubscription(session, dispatcher);
            tradeSubscription.OrderAdded += OnOrderAdded;
            tradeSubscription.OrderRejected += OnOrderRejected;
            tradeSubscription.OrderUpdated += OnOrderUpdated;
            tradeSubscription.OrderFilled += OnOrderFilled;
            tradeSubscription.OrderDeleted += OnOrderDeleted;
            ((DispatcherBoundSubscription)tradeSubscription).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOrderAdded(object sender, OrderAddedEventArgs e)
        {
            // Logging comes before forwarding, so the entry is written even if the listener
            // throws.
            log(LogType.Trading, StringTable.StringTable.GetString(1280), e.InCancelReplace, e.Message, new LogWrapper(e.Order));
            listener.TradeSubscription_OrderAdded(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOrderRejected(object sender, OrderRejectedEventArgs e)
        {
            log(LogType.Trading, StringTable.StringTable.GetString(1398), e.Message, new LogWrapper(e.Order));
            listener.TradeSubscription_OrderRejected(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOrderUpdated(object sender, OrderUpdatedEventArgs e)
        {
            log(LogType.Trading, StringTable.StringTable.GetString(1482), e.Message, new LogWrapper(e.OldOrder), new LogWrapper(e.NewOrder));
            listener.TradeSubscription_OrderUpdated(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOrderFilled(object sender, OrderFilledEventArgs e)
        {
            log(LogType.Trading, StringTable.StringTable.GetString(1604), e.Message, new LogWrapper(e.Fill));
            listener.TradeSubscription_OrderFilled(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOrderDeleted(object sender, OrderDeletedEventArgs e)
        {
            log(LogType.Trading, StringTable.StringTable.GetString(1682), e.InCancelReplace, e.Message, new LogWrapper(e.DeletedUpdate), new LogWrapper(e.OldOrder));
            listener.TradeSubscription_OrderDeleted(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SendOrder(OrderProfileBase profile)
        {
            // The profile is logged before it is submitted; the returned bool is the
            // subscription's own SendOrder result.
            log(LogType.Trading, StringTable.StringTable.GetString(1854), new LogWrapper(profile));
            return tradeSubscription.SendOrder(profile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGetOrder(string key, out Order order)
        {
            // Looks the key up in the subscription's order collection and returns false when no
            // order has that key.
            return tradeSubscription.Orders.TryGetValue(key, out order);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Order[] GetOrders()
        {
            // Copies the current values into a new array, so callers get a snapshot whose
            // membership later order events do not change; GetFills does the same for fills.
            return new List<Order>(tradeSubscription.Orders.Values).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Fill[] GetFills()
        {
            return new List<Fill>(tradeSubscription.Fills.Values).ToArray();
        }
    }
}

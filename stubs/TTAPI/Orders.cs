// Stands in for TT's managed API (TradingTechnologies.TTAPI): order profiles, orders, fills and
// the trade subscription that sends them. Plain classes with only the members the TT provider
// calls; orders are matched against the market that Exchange.cs works out.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace TradingTechnologies.TTAPI
{
    /// <summary>
    /// SendOrder refuses a change or delete whose site order key is not working, otherwise copies
    /// the profile and processes it later on the dispatcher, where add, change and delete update
    /// Orders and raise their event. Each accepted add or change is matched at once against
    /// Exchange's quote for the current step, and working orders again at every step once Start has
    /// begun the timer. Each fill makes a new Order state with the larger filled count, records the
    /// Fill under a process-wide F number and drops a fully filled order.
    /// </summary>
    public enum BuySell
    {
        Buy,
        Sell
    }

    public enum OrderType
    {
        Market,
        Limit
    }

    public enum OrderModifiers
    {
        None,
        StopOrder
    }

    public enum TimeInForceCode
    {
        Day,
        GoodTilCancelled,
        SpecifyDateTime
    }

    public enum OpenClose
    {
        Open,
        Close,
        CloseToday,
        CloseFIFO
    }

    public enum AccountType
    {
    }

    public enum OrderAction
    {
        Add,
        Change,
        Delete
    }

    public enum FillType
    {
        Partial,
        Full
    }

    /// <summary>
    /// Orders here work until they fill or are deleted, whatever their time in force.
    /// </summary>
    public class TimeInForce
    {
        public TimeInForce(TimeInForceCode code)
        {
        }

        public TimeInForce(TimeInForceCode code, DateTime expiry)
        {
        }
    }

    public class RoutingStatus
    {
        internal RoutingStatus(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class OrderFeed
    {
        internal OrderFeed()
        {
        }

        public bool IsTradingEnabled
        {
            get { return true; }
        }
    }

    /// <summary>
    /// What is sent for an order: a new one, or a change or delete of a working one under the
    /// same site order key.
    /// </summary>
    public class OrderProfileBase
    {
        private static int lastKey;

        internal OrderProfileBase(Instrument instrument)
        {
            Instrument = instrument;
            SiteOrderKey = "S" + Interlocked.Increment(ref lastKey);
        }

        public string SiteOrderKey { get; private set; }
        public OrderAction Action { get; set; }
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
        public string UserTag { get; set; }
        public string GiveUp { get; set; }
        public string FFT2 { get; set; }
        public string FFT3 { get; set; }
        public BuySell BuySell { get; set; }
        public OrderType OrderType { get; set; }
        public OrderModifiers Modifiers { get; set; }
        public Price LimitPrice { get; set; }
        public Price StopPrice { get; set; }
        public TimeInForce TimeInForce { get; set; }
        public Quantity OrderQuantity { get; set; }
        public OpenClose OpenClose { get; set; }
        public RoutingStatus RoutingStatus { get; internal set; }

        internal Instrument Instrument { get; private set; }

        internal OrderProfileBase Copy()
        {
            return (OrderProfileBase)MemberwiseClone();
        }
    }

    public class OrderProfile : OrderProfileBase
    {
        public OrderProfile(OrderFeed feed, Instrument instrument)
            : base(instrument)
        {
        }
    }

    /// <summary>
    /// One state of a working order; every change gives a new one.
    /// </summary>
    public class Order
    {
        private readonly OrderProfileBase profile;

        internal Order(OrderProfileBase profile, int filled, bool triggered)
        {
            this.profile = profile;
            Filled = filled;
            Triggered = triggered;
        }

        public string SiteOrderKey { get { return profile.SiteOrderKey; } }
        public string AccountName { get { return profile.AccountName; } }
        public InstrumentDetails InstrumentDetails { get { return profile.Instrument.InstrumentDetails; } }
        public BuySell BuySell { get { return profile.BuySell; } }
        public OrderType OrderType { get { return profile.OrderType; } }
        public OrderModifiers Modifiers { get { return profile.Modifiers; } }
        public Quantity OrderQuantity { get { return profile.OrderQuantity; } }
        public Price LimitPrice { get { return profile.LimitPrice; } }
        public Price StopPrice { get { return profile.StopPrice; } }
        public Quantity FillQuantity { get { return new Quantity(Filled); } }

        internal Instrument Instrument { get { return profile.Instrument; } }
        internal int Filled { get; private set; }
        internal bool Triggered { get; set; }

        public OrderProfileBase GetOrderProfile()
        {
            return profile.Copy();
        }
    }

    public class Fill
    {
        internal Fill(Order order, Price price, Quantity quantity, FillType type, string transactionNumber)
        {
            SiteOrderKey = order.SiteOrderKey;
            AccountName = order.AccountName;
            InstrumentKey = order.Instrument.Key;
            InstrumentDetails = order.InstrumentDetails;
            BuySell = order.BuySell;
            MatchPrice = price;
            Quantity = quantity;
            FillType = type;
            TransactionNumber = transactionNumber;
        }

        public string SiteOrderKey { get; private set; }
        public string AccountName { get; private set; }
        public InstrumentKey InstrumentKey { get; private set; }
        public InstrumentDetails InstrumentDetails { get; private set; }
        public BuySell BuySell { get; private set; }
        public Price MatchPrice { get; private set; }
        public Quantity Quantity { get; private set; }
        public FillType FillType { get; private set; }
        public string TransactionNumber { get; private set; }
    }

    public class OrderAddedEventArgs : EventArgs
    {
        internal OrderAddedEventArgs(Order order, string message)
        {
            Order = order;
            Message = message;
        }

        public Order Order { get; private set; }
        public bool InCancelReplace { get; private set; }
        public string Message { get; private set; }
    }

    public class OrderRejectedEventArgs : EventArgs
    {
        internal OrderRejectedEventArgs(Order order, string message)
        {
            Order = order;
            Message = message;
        }

        public Order Order { get; private set; }
        public string Message { get; private set; }
    }

    public class OrderUpdatedEventArgs : EventArgs
    {
        internal OrderUpdatedEventArgs(Order oldOrder, Order newOrder, string message)
        {
            OldOrder = oldOrder;
            NewOrder = newOrder;
            Message = message;
        }

        public Order OldOrder { get; private set; }
        public Order NewOrder { get; private set; }
        public string Message { get; private set; }
    }

    public class OrderFilledEventArgs : EventArgs
    {
        internal OrderFilledEventArgs(Fill fill, string message)
        {
            Fill = fill;
            Message = message;
        }

        public Fill Fill { get; private set; }
        public string Message { get; private set; }
    }

    public class OrderDeletedEventArgs : EventArgs
    {
        internal OrderDeletedEventArgs(Order oldOrder, string message)
        {
            OldOrder = oldOrder;
            DeletedUpdate = oldOrder;
            Message = message;
        }

        public Order OldOrder { get; private set; }
        public Order DeletedUpdate { get; private set; }
        public bool InCancelReplace { get; private set; }
        public string Message { get; private set; }
    }
}

namespace TradingTechnologies.TTAPI.Tradebook
{
    /// <summary>
    /// Sends orders and reports what becomes of them. Working orders are matched against the
    /// inside market when sent and at every step of the market.
    /// </summary>
    public class TradeSubscription : DispatcherBoundSubscription
    {
        private static int lastFill;

        public event EventHandler<OrderAddedEventArgs> OrderAdded;
        public event EventHandler<OrderRejectedEventArgs> OrderRejected;
        public event EventHandler<OrderUpdatedEventArgs> OrderUpdated;
        public event EventHandler<OrderFilledEventArgs> OrderFilled;
        public event EventHandler<OrderDeletedEventArgs> OrderDeleted;

        public TradeSubscription(Session session, Dispatcher dispatcher)
            : base(dispatcher)
        {
            Orders = new ConcurrentDictionary<string, Order>();
            Fills = new ConcurrentDictionary<string, Fill>();
        }

        /// <summary>
        /// The working orders by site order key.
        /// </summary>
        public ConcurrentDictionary<string, Order> Orders { get; private set; }

        /// <summary>
        /// The fills by transaction number.
        /// </summary>
        public ConcurrentDictionary<string, Fill> Fills { get; private set; }

        /// <summary>
        /// A change or delete of an order that is not working is refused at once; anything else
        /// is answered by the events.
        /// </summary>
        public bool SendOrder(OrderProfileBase profile)
        {
            if (profile.Action != OrderAction.Add && !Orders.ContainsKey(profile.SiteOrderKey))
            {
                profile.RoutingStatus = new RoutingStatus("Order " + profile.SiteOrderKey + " is not working");
                return false;
            }
            OrderProfileBase sent = profile.Copy();
            Dispatcher.BeginInvoke(() => Process(sent));
            return true;
        }

        protected override void OnStart()
        {
            StartTimer();
        }

        protected override void OnTick()
        {
            foreach (Order order in Orders.Values)
                Match(order);
        }

        private void Process(OrderProfileBase profile)
        {
            Order old;
            Orders.TryGetValue(profile.SiteOrderKey, out old);
            if (profile.Action != OrderAction.Add && old == null)
            {
                OnRejected(new Order(profile, 0, false), "Order " + profile.SiteOrderKey + " is not working");
                return;
            }
            switch (profile.Action)
            {
                case OrderAction.Add:
                    Order order = new Order(profile, 0, false);
                    if (!(profile.OrderQuantity > 0))
                    {
                        OnRejected(order, "Order quantity must be above zero");
                        return;
                    }
                    Orders[order.SiteOrderKey] = order;
                    if (OrderAdded != null)
                        OrderAdded(this, new OrderAddedEventArgs(order, "Order added"));
                    Match(order);
                    break;
                case OrderAction.Change:
                    Order changed = new Order(profile, old.Filled, old.Triggered);
                    if (!(profile.OrderQuantity > old.Filled))
                    {
                        OnRejected(changed, "Order quantity must be above the filled quantity " + old.Filled);
                        return;
                    }
                    Orders[changed.SiteOrderKey] = changed;
                    if (OrderUpdated != null)
                        OrderUpdated(this, new OrderUpdatedEventArgs(old, changed, "Order changed"));
                    Match(changed);
                    break;
                case OrderAction.Delete:
                    Orders.TryRemove(old.SiteOrderKey, out old);
                    if (OrderDeleted != null)
                        OrderDeleted(this, new OrderDeletedEventArgs(old, "Order deleted"));
                    break;
            }
        }

        private void OnRejected(Order order, string message)
        {
            if (OrderRejected != null)
                OrderRejected(this, new OrderRejectedEventArgs(order, message));
        }

        /// <summary>
        /// A stop order waits until the market reaches its stop. Then the best level fills up to
        /// its size and the level one tick worse the rest; a limit order fills no level beyond
        /// its price and works on with what is left.
        /// </summary>
        private void Match(Order order)
        {
            double bid, ask;
            int bidSize, askSize;
            Exchange.Quote(order.Instrument, Exchange.Now, out bid, out bidSize, out ask, out askSize);
            bool buy = order.BuySell == BuySell.Buy;
            double best = buy ? ask : bid;
            if (order.Modifiers == OrderModifiers.StopOrder && !order.Triggered)
            {
                if (buy ? best < order.StopPrice.ToDouble() : best > order.StopPrice.ToDouble())
                    return;
                order.Triggered = true;
            }
            int left = order.OrderQuantity.ToInt() - order.Filled;
            for (int level = 0; level < 2 && left > 0; level++)
            {
                double price = Math.Round(buy ? best + level * Exchange.TickSize : best - level * Exchange.TickSize, 2);
                if (order.OrderType == OrderType.Limit && (buy ? price > order.LimitPrice.ToDouble() : price < order.LimitPrice.ToDouble()))
                    break;
                int quantity = level == 0 ? Math.Min(left, buy ? askSize : bidSize) : left;
                order = Fill(order, price, quantity);
                left -= quantity;
            }
        }

        private Order Fill(Order order, double price, int quantity)
        {
            Order filled = new Order(order.GetOrderProfile(), order.Filled + quantity, order.Triggered);
            bool full = filled.Filled == filled.OrderQuantity.ToInt();
            Fill fill = new Fill(filled, new Price(price), new Quantity(quantity), full ? FillType.Full : FillType.Partial, "F" + Interlocked.Increment(ref lastFill));
            Fills[fill.TransactionNumber] = fill;
            if (full)
                Orders.TryRemove(filled.SiteOrderKey, out order);
            else
                Orders[filled.SiteOrderKey] = filled;
            if (OrderFilled != null)
                OrderFilled(this, new OrderFilledEventArgs(fill, "Order filled"));
            return filled;
        }
    }
}

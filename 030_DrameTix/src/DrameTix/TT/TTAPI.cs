/*
 * Bridges the platform's order, instrument and market-data requests to the Trading Technologies TT
 * API, and turns its callbacks back into FIX-style execution reports, security definitions, quotes
 * and trades. New orders first pass through an asynchronous instrument lookup and then become TT
 * order profiles. They are tracked in pendingMessages by TT site order key, with clientOrderIdMap
 * linking each ClOrdID to that key so cancel and replace requests can reach them.
 * Trade-subscription callbacks update both maps under dispatcherLock and raise reports after
 * releasing it, while market-data feeds keep paired maps guarded by trLock and mdLock. Connecting
 * starts a thread that hosts the TT dispatcher until shutdown, and a second thread drains queued
 * log entries to a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.TT.Common;
using DrameTix.TT.TT_API;
using DrameTix.TT.TT_API.Logging;
using TradingTechnologies.TTAPI;
using LookupEvents;
using InstrumentSubscriptions;
using Positions;
using NewOrders;
using Trading.Gateway;
using Trading.TimeAndSales;
using Trading.Quotes;
using Trading.FixOrders;
using TradeEvents;
using TtInstrumentLookup;
using Logging;
using LogEntries;
using LookupEventHandlers;
using Mappings;
using Queues;
using LogFilterConverters;
using Instrument = DrameTix.Instruments.Instrument;
using TimeInForce = DrameTix.FIX.TimeInForce;
using ExecutionOptions = DrameTix.TT.TT_API.ExecutionOptions;

namespace DrameTix.TT
{
    public partial class TTAPI : Provider, IExecutionProvider, ITradeSubscriptionListener, IInstrumentProvider, IMarketDataProvider
    {
        /// <summary>
        /// TT worker dispatcher, created in Run on the connection thread. Lookups, subscriptions
        /// and the order gateway are all started against it, and it is set to null once its
        /// shutdown has been requested.
        /// </summary>
        private WorkerDispatcher dispatcher;
        /// <summary>
        /// StopExecute checks this to choose between a full TT API shutdown and a bare dispatcher
        /// shutdown, and then resets it to null.
        /// </summary>
        private TradingTechnologies.TTAPI.TTAPI ttApi;

        /// <summary>
        /// Live orders keyed by TT site order key. An entry is added before the order is sent so
        /// that callbacks can find it. It is removed on a full fill, on a delete outside a
        /// cancel/replace, on a rejection of the order itself, or when the send fails.
        /// </summary>
        private Dictionary<string, FixOrder> pendingMessages;
        /// <summary>
        /// Maps the client's ClOrdID to the TT site order key. It is filled when TT confirms the
        /// order and rewritten when a replace is confirmed, so cancel and replace requests, which
        /// carry OrigClOrdID, resolve to the right pending entry.
        /// </summary>
        private Dictionary<string, string> clientOrderIdMap;

        /// <summary>
        /// Guards pendingMessages, clientOrderIdMap and the cancel and replace slots of each
        /// FixOrder. Execution reports and rejects are raised only after it has been released.
        /// </summary>
        private object dispatcherLock;

        /// <summary>
        /// Time-and-sales builders keyed by TT series key, which is the key carried on incoming
        /// events.
        /// </summary>
        private Dictionary<string, TradeBuilder> trSubscriptions;
        private Dictionary<string, QuoteBuilder> mdSubscriptions;
        /// <summary>
        /// Reverse index from platform instrument to TT series key, used by unsubscribe requests
        /// because they only know the instrument. It is kept in step with trSubscriptions under
        /// trLock.
        /// </summary>
        private Dictionary<Instrument, string> trMDSubscriptions;
        /// <summary>
        /// The same reverse index for price subscriptions, kept in step with mdSubscriptions under
        /// mdLock.
        /// </summary>
        private Dictionary<Instrument, string> mdMDSubscriptions;

        private object trLock;
        private object mdLock;

        private LogFile logFile = null;
        /// <summary>
        /// Entries produced by Log on any thread; the LogTask thread drains them in batches.
        /// </summary>
        private BlockingBatchQueue<LogEntry> logBuffer;
        /// <summary>
        /// Run flag for the writer thread: StartLog sets it, StopLog clears it, and LogTask loops
        /// while it is true. It is volatile so the writer thread sees the change.
        /// </summary>
        private volatile bool loggingEnabled;

        private LogType logFilter;
        private DrameTix.TT.TT_API.ApplicationMode applicationMode;
        private string ttAPIPath;
        private string username;
        private string password;

        public TTAPI()
            : base()
        {
            // Registers the instance with ProviderManager as soon as it is constructed.
            ProviderManager.Add(this);
        }

        #region IExecutionProvider

        // cached execution settings
        private string account;
        private string ttUserTag;
        private ExecutionOptions executionOptions;

        [Category("Execution (Defaults)")]
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        [Category("Execution (Defaults)")]
        public string TTUserTag
        {
            get { return ttUserTag; }
            set { ttUserTag = value; }
        }

        [DisplayName("Exchanges")]
        [Category("Execution (Defaults)")]
        public ExecutionOptions ExecutionOptions
        {
            get { return executionOptions; }
            // The setter is private because the object is created in OnInitExecutionProvider and
            // afterwards filled in place through ExecutionOptionsStr.
            private set { executionOptions = value; }
        }

        [Browsable(false)]
        public string ExecutionOptionsStr
        {
            // String form of the per-exchange options, hidden from the property grid. The setter
            // deserializes into the existing object, so OnInitExecutionProvider must already have
            // created it.
            get { return this.ExecutionOptions.Serialize(); }
            set { this.ExecutionOptions.Deserialize(value); }
        }

        protected override void OnInitExecutionProvider()
        {
            // With these empty defaults, an order that leaves its account or user tag empty gets
            // no value for it from the defaults.
            account = string.Empty;
            ttUserTag = string.Empty;
            executionOptions = new ExecutionOptions();
            this.pendingMessages = new Dictionary<string, FixOrder>();
            this.clientOrderIdMap = new Dictionary<string, string>();
            this.dispatcherLock = new object();
        }

        protected override void OnSend(NewOrderSingle order)
        {
            // Resolves the platform instrument from the order's symbol and starts an asynchronous
            // TT instrument lookup. The order is built and sent only in OnSendParamsCompleted,
            // which receives the order and instrument back through the NewOrderInstrument payload.
            FIXNewOrderSingle fixOrder = (FIXNewOrderSingle)order;
            Instrument instrument = InstrumentManager.Instruments[fixOrder.Symbol];

            TtInstrumentLookup2.RequestInstrument(GetSession(), this.dispatcher, instrument, new NewOrderInstrument(order, instrument), new LookupResultEventHandler(OnSendParamsCompleted));
        }

        private void OnSendParamsCompleted(object sender, LookupResultEventArgs args)
        {
            // Lookup callback for new orders. On success it builds a TT OrderProfile from the
            // order, registers it as pending and sends it. An unsupported side, order type, time
            // in force or position effect rejects the order before anything is registered or sent.
            NewOrderInstrument param = (NewOrderInstrument)args.Data;
            NewOrderSingle order = param.Order;
            FIXNewOrderSingle fixOrder = (FIXNewOrderSingle)order;
            TradingTechnologies.TTAPI.OrderProfile op;

            if ((args.Error == null) && (args.Instrument != null))
            {
                OrderFeed orderFeed = null;
                // Takes the first order feed that reports trading as enabled. If there is none,
                // the order is rejected, not queued.
                foreach (OrderFeed of in args.Instrument.GetValidOrderFeeds())
                {
                    if (of.IsTradingEnabled)
                    {
                        orderFeed = of;
                        break;
                    }
                }
                if (orderFeed == null)
                {
                    Reject(order, "Can't create order profile (order feeds are not ready)");
                    return;
                }
                op = new TradingTechnologies.TTAPI.OrderProfile(orderFeed, args.Instrument);
                // The order's own account takes precedence; an empty one falls back to the Account
                // default.
                op.AccountName = (String.IsNullOrEmpty(order.Account)) ? Account : order.Account;
                // The user tag comes from custom field 16104 when the order has it, otherwise from
                // the TTUserTag default when that is non-empty, otherwise it stays unset.
                if (order.ContainsField(16104))
                    op.UserTag = order.GetStringValue(16104);
                else if (!String.IsNullOrEmpty(TTUserTag))
                    op.UserTag = TTUserTag;

                switch (order.Side)
                {
                    case Side.Buy: op.BuySell = BuySell.Buy; break;
                    case Side.Sell: op.BuySell = BuySell.Sell; break;
                    default:
                        Reject(order, string.Format("Not supported Side [{0}]", order.Side));
                        return;
                }

                // TT has no separate stop order types here. A FIX Stop becomes a Market order with
                // the StopOrder modifier, and StopLimit becomes a Limit order with it;
                // OnGetBrokerInfo reverses this mapping when it reads orders back.
                switch (order.OrdType)
                {
                    case OrdType.Market: op.OrderType = TradingTechnologies.TTAPI.OrderType.Market; break;
                    case OrdType.Limit:
                        {
                            op.OrderType = TradingTechnologies.TTAPI.OrderType.Limit;
                            // Prices are converted with the multiplier the lookup returned. The
                            // same multiplier is stored in the FixOrder and used later for replace
                            // prices and fill prices.
                            op.LimitPrice = PriceConverter.FromDouble(args.Instrument, fixOrder.Price, args.PriceMultiplier);
                            break;
                        }
                    case OrdType.Stop:
                        {
                            op.OrderType = TradingTechnologies.TTAPI.OrderType.Market;
                            op.Modifiers = OrderModifiers.StopOrder;
                            op.StopPrice = PriceConverter.FromDouble(args.Instrument, fixOrder.StopPx, args.PriceMultiplier);
                            break;
                        }
                    case OrdType.StopLimit:
                        {
                            op.OrderType = TradingTechnologies.TTAPI.OrderType.Limit;
                            op.Modifiers = OrderModifiers.StopOrder;
                            op.LimitPrice = PriceConverter.FromDouble(args.Instrument, fixOrder.Price, args.PriceMultiplier);
                            op.StopPrice = PriceConverter.FromDouble(args.Instrument, fixOrder.StopPx, args.PriceMultiplier);
                            break;
                        }
                    default:
                        {
                            Reject(order, string.Format("Not supported OrdType [{0}]", fixOrder.OrdType));
                            return;
                        }
                }

                switch (order.TimeInForce)
                {
                    case TimeInForce.Day: op.TimeInForce = new global::TradingTechnologies.TTAPI.TimeInForce(TimeInForceCode.Day); break;
                    case TimeInForce.GTC: op.TimeInForce = new global::TradingTechnologies.TTAPI.TimeInForce(TimeInForceCode.GoodTilCancelled); break;
                    // GTD passes the order's ExpireTime as the TT expiry; Day and GTC carry no
                    // date.
                    case TimeInForce.GTD: op.TimeInForce = new global::TradingTechnologies.TTAPI.TimeInForce(TimeInForceCode.SpecifyDateTime, fixOrder.ExpireTime); break;
                    default:
                        {
                            Reject(order, string.Format("Not supported TimeInForce [{0}]", order.TimeInForce));
                            return;
                        }
                }

                // Quantity is passed as a whole number through an int cast of OrderQty, so 10.7
                // would become 10.
                op.OrderQuantity = global::TradingTechnologies.TTAPI.Quantity.FromInt(args.Instrument, (int)fixOrder.OrderQty);
                // Position effect is applied only when field 77 is present, so orders without it
                // leave the TT open/close flag at its default. Rolled maps to CloseToday and FIFO
                // to CloseFIFO.
                if (order.ContainsField(77))
                {
                    switch (order.PositionEffect)
                    {
                        case PositionEffect.Open: op.OpenClose = OpenClose.Open; break;
                        case PositionEffect.Close: op.OpenClose = OpenClose.Close; break;
                        case PositionEffect.Rolled: op.OpenClose = OpenClose.CloseToday; break;
                        case PositionEffect.FIFO: op.OpenClose = OpenClose.CloseFIFO; break;
                        default:
                            {
                                Reject(order, string.Format("Not supported PositionEffect [{0}]", order.PositionEffect));
                                return;
                            }
                    }
                }

                // Per-exchange defaults are chosen by the instrument's security exchange under
                // this provider's Name. They fill only the fields the order itself does not carry.
                ApplyOptions(op, order, ExecutionOptions.GetGroup(param.WrappedInstrument.GetSecurityExchange(this.Name)));

                bool lockTaken = false;
                try
                {
                    // The pending entry is added under the lock before SendOrder, so it is already
                    // present when TT callbacks look it up by SiteOrderKey.
                    Monitor.Enter(this.dispatcherLock, ref lockTaken);
                    this.pendingMessages.Add(op.SiteOrderKey, new FixOrder(order, param.WrappedInstrument, args.PriceMultiplier));
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.dispatcherLock);
                }

                // If the send fails, the entry is removed again and the order is rejected with
                // TT's routing status message, so no pending entry outlives a failed send.
                if (!OrderGateway.SendOrder(op))
                {
                    lockTaken = false;
                    try
                    {
                        Monitor.Enter(this.dispatcherLock, ref lockTaken);
                        this.pendingMessages.Remove(op.SiteOrderKey);
                    }
                    finally
                    {
                        if (lockTaken) Monitor.Exit(this.dispatcherLock);
                    }
                    Reject(order, op.RoutingStatus.Message);
                    return;
                }
            }
            else
            {
                OnError(args.Error);
                // The lookup error is always reported, but the order itself is rejected only on
                // the lookup's final update.
                if (args.IsFinal)
                {
                    Reject(order, args.Error.Message);
                }
            }
        }

        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        protected override void OnSend(OrderCancelRequest request)
        {
            // Cancel path: OrigClOrdID leads through clientOrderIdMap to the TT key, and from
            // there to the pending order. The request is stored in the order's cancel slot under
            // the lock, and a second cancel while one is stored is rejected as AlreadyPending. An
            // order TT has not confirmed yet has no ClOrdID mapping, so its cancel is rejected as
            // unknown.
            FixOrder pendingMessage = null;
            string ttOrderId;
            bool exists;
            bool pending = false;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.clientOrderIdMap.TryGetValue(request.OrigClOrdID, out ttOrderId);
                if (exists)
                {
                    exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                    if (exists)
                    {
                        if (pendingMessage.GetCancelRequest() == null)
                        {
                            pendingMessage.SetCancelRequest(request);
                        }
                        else
                        {
                            pending = true;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                if (pending)
                {
                    // There is an updated order waiting until the previous update action will be completed
                    this.Reject(request, CxlRejReason.AlreadyPending, "Pending update/cancel request already exists, wait for it to complete");
                }
                else
                {
                    TradingTechnologies.TTAPI.Order o;
                    if (OrderGateway.TryGetOrder(ttOrderId, out o))
                    {
                        // The delete is sent by taking the live order's profile and switching its
                        // action to Delete. The result comes back later through the
                        // trade-subscription callbacks.
                        TradingTechnologies.TTAPI.OrderProfileBase op = o.GetOrderProfile();
                        op.Action = OrderAction.Delete;
                        if (!OrderGateway.SendOrder(op))
                        {
                            // When the delete cannot be sent, the cancel slot is cleared so that a
                            // later cancel can be accepted.
                            ClearRequest(pendingMessage, false);
                            this.Reject(request, CxlRejReason.BrokerOption, null);
                        }
                    }
                    else
                    {
                        // The TT gateway has no order for a key that is still pending here. The
                        // slot is cleared and the cancel is rejected as unknown.
                        ClearRequest(pendingMessage, false);
                        Reject(request, CxlRejReason.UnknownOrder, string.Format("Can't find TT order [{0}]", ttOrderId));
                    }
                }
            }
            else
            {
                this.Reject(request, CxlRejReason.UnknownOrder, string.Format("Can't find ClOrdId [{0}]", request.OrigClOrdID));
            }
        }

        /// <summary>
        /// Sends the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        protected override void OnSend(OrderCancelReplaceRequest request)
        {
            // Replace path, parallel to cancel but using the separate replace slot, so one cancel
            // and one replace can be outstanding on the same order at once. The slot is cleared
            // again by OrderUpdated on success, by OrderRejected on refusal, or by ClearRequest
            // when the send fails or the TT order is missing.
            FixOrder pendingMessage = null;
            string ttOrderId;
            bool exists;
            bool pending = false;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.clientOrderIdMap.TryGetValue(request.OrigClOrdID, out ttOrderId);
                if (exists)
                {
                    exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                    if (exists)
                    {
                        if (pendingMessage.GetCancelReplaceRequest() == null)
                        {
                            pendingMessage.SetCancelReplaceRequest(request);
                        }
                        else
                        {
                            pending = true;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                if (pending)
                {
                    // There is an updated order waiting until the previous update action will be completed
                    this.Reject(request, CxlRejReason.AlreadyPending, "Pending update/cancel request already exists, wait for it to complete");
                }
                else
                {
                    TradingTechnologies.TTAPI.Order o;
                    if (OrderGateway.TryGetOrder(ttOrderId, out o))
                    {
                        TradingTechnologies.TTAPI.OrderProfileBase op = o.GetOrderProfile();
                        op.Action = OrderAction.Change;
                        // Prices change according to the original order's type and are converted
                        // with the multiplier stored at send or registration time. For a Market
                        // order only the quantity changes.
                        switch (pendingMessage.GetOrdType())
                        {
                            case OrdType.Limit: op.LimitPrice = PriceConverter.FromDouble(o, request.Price, pendingMessage.Multiplier); break;
                            case OrdType.Stop: op.StopPrice = PriceConverter.FromDouble(o, request.StopPx, pendingMessage.Multiplier); break;
                            case OrdType.StopLimit:
                                {
                                    op.LimitPrice = PriceConverter.FromDouble(o, request.Price, pendingMessage.Multiplier);
                                    op.StopPrice = PriceConverter.FromDouble(o, request.StopPx, pendingMessage.Multiplier);
                                    break;
                                }
                        }
                        // The new total quantity comes from the request through an int cast. The
                        // pending FixOrder itself is not changed until TT confirms the change in
                        // TradeSubscription_OrderUpdated.
                        op.OrderQuantity = global::TradingTechnologies.TTAPI.Quantity.FromInt(o, (int)request.OrderQty);
                        if (!OrderGateway.SendOrder(op))
                        {
                            ClearRequest(pendingMessage, true);
                            this.Reject(request, CxlRejReason.BrokerOption, op.RoutingStatus.Message);
                        }
                    }
                    else
                    {
                        ClearRequest(pendingMessage, true);
                        Reject(request, CxlRejReason.UnknownOrder, string.Format("Can't find TT order [{0}]", ttOrderId));
                    }
                }
            }
            else
            {
                this.Reject(request, CxlRejReason.UnknownOrder, string.Format("Can't find ClOrdId [{0}]", request.OrigClOrdID));
            }
        }

        /// <summary>
        /// Empties the replace slot (cancelReplace true) or the cancel slot under dispatcherLock,
        /// so the next request of that kind is no longer rejected as AlreadyPending.
        /// </summary>
        private void ClearRequest(FixOrder pendingMessage, bool cancelReplace)
        {
            lock (this.dispatcherLock)
            {
                if (cancelReplace) pendingMessage.SetCancelReplaceRequest(null);
                else pendingMessage.SetCancelRequest(null);
            }
        }

        /// <summary>
        /// Builds a snapshot of accounts, positions and working orders from the TT gateway, but
        /// only while connected. Fills and orders are grouped by account name into PositionTracker
        /// instances, and records with an empty account name are skipped. Any exception goes to
        /// OnError, and brokerInfo keeps whatever accounts were already added to it.
        /// </summary>
        protected override void OnGetBrokerInfo(BrokerInfo brokerInfo)
        {
            if (this.IsConnected)
            {
                try
                {
                    Dictionary<string, PositionTracker> accounts = new Dictionary<string, PositionTracker>();

                    // Fills are applied first so each tracker can build positions. Orders are then
                    // attached to the same trackers, and a tracker is created for an account that
                    // has orders but no fills.
                    foreach (TradingTechnologies.TTAPI.Fill fill in OrderGateway.GetFills())
                    {
                        string key = fill.AccountName;
                        if (!string.IsNullOrEmpty(key))
                        {
                            PositionTracker brokerAccount;
                            if (!accounts.TryGetValue(key, out brokerAccount))
                            {
                                brokerAccount = new PositionTracker(key);
                                accounts.Add(key, brokerAccount);
                            }
                            brokerAccount.ApplyFill(fill);
                        }
                    }

                    foreach (TradingTechnologies.TTAPI.Order order in OrderGateway.GetOrders())
                    {
                        string key = order.AccountName;
                        if (!string.IsNullOrEmpty(key))
                        {
                            PositionTracker brokerAccount;
                            if (!accounts.TryGetValue(key, out brokerAccount))
                            {
                                brokerAccount = new PositionTracker(key);
                                accounts.Add(key, brokerAccount);
                            }
                            brokerAccount.AddOrder(order);
                        }
                    }

                    foreach (PositionTracker brokerAccount in accounts.Values)
                    {
                        DrameTix.Providers.BrokerAccount smAccount = new DrameTix.Providers.BrokerAccount(brokerAccount.GetName());

                        foreach (InstrumentPosition position in brokerAccount.GetPositions())
                        {
                            DrameTix.Providers.BrokerPosition smPosition = new DrameTix.Providers.BrokerPosition();
                            smPosition.Symbol = position.GetInstrumentDetails().GetFormattedName(InstrumentNameFormat.TTAPI);
                            smPosition.SecurityExchange = position.GetInstrumentDetails().Key.MarketKey.Name;
                            smPosition.Currency = position.GetInstrumentDetails().Currency.Code;
                            smPosition.LongQty = (double)position.GetBuyQuantity();
                            smPosition.ShortQty = (double)position.GetSellQuantity();
                            // Net quantity is buys minus sells: 5 bought and 3 sold give LongQty
                            // 5, ShortQty 3 and Qty 2.
                            smPosition.Qty = (double)(position.GetBuyQuantity() - position.GetSellQuantity());
                            smAccount.AddPosition(smPosition);
                        }

                        foreach (OrderRecord order in brokerAccount.GetOrders())
                        {
                            DrameTix.Providers.BrokerOrder smOrder = new DrameTix.Providers.BrokerOrder();
                            smOrder.OrderID = order.GetOrder().SiteOrderKey;
                            smOrder.Symbol = order.GetOrder().InstrumentDetails.GetFormattedName(InstrumentNameFormat.TTAPI);
                            switch (order.GetOrder().BuySell)
                            {
                                case BuySell.Buy: smOrder.Side = Side.Buy; break;
                                case BuySell.Sell: smOrder.Side = Side.Sell; break;
                            }
                            switch (order.GetOrder().OrderType)
                            {
                                case TradingTechnologies.TTAPI.OrderType.Market:
                                    // Reverses the send-side mapping: a Market or Limit order
                                    // whose modifiers equal StopOrder is shown as Stop or
                                    // StopLimit.
                                    smOrder.OrdType = ((order.GetOrder().Modifiers == OrderModifiers.StopOrder) ? OrdType.Stop : OrdType.Market);
                                    break;
                                case TradingTechnologies.TTAPI.OrderType.Limit:
                                    smOrder.OrdType = ((order.GetOrder().Modifiers == OrderModifiers.StopOrder) ? OrdType.StopLimit : OrdType.Limit);
                                    break;
                            }
                            smOrder.OrderQty = (int)order.GetOrder().OrderQuantity.ToInt();
                            if (order.GetOrder().LimitPrice.IsValid)
                            {
                                // Prices are read back with a multiplier of 1.0, not with the
                                // lookup multiplier that was used when sending.
                                smOrder.Price = PriceConverter.ToDouble(order.GetOrder().LimitPrice, 1.0M);
                            }
                            if (order.GetOrder().StopPrice.IsValid)
                            {
                                smOrder.StopPx = PriceConverter.ToDouble(order.GetOrder().StopPrice, 1.0M);
                            }
                            // Status is New unless a valid fill quantity above zero exists, in
                            // which case it is PartiallyFilled.
                            smOrder.OrdStatus = OrdStatus.New;
                            if ((order.GetOrder().FillQuantity.IsValid) && (order.GetOrder().FillQuantity > 0))
                            {
                                smOrder.OrdStatus = OrdStatus.PartiallyFilled;
                            }
                            smAccount.AddOrder(smOrder);
                        }

                        brokerInfo.Accounts.Add(smAccount);
                    }
                }
                catch (Exception ex)
                {
                    OnError(ex);
                }
            }
        }

        /// <summary>
        /// Re-attaches an existing order: when field 37 holds a TT order key, the order is rebuilt
        /// as a FixOrder and entered into both maps directly, so later fills, cancels and replaces
        /// can find it. Orders without the key are left alone, and any exception is swallowed.
        /// </summary>
        protected override void OnRegisterOrder(NewOrderSingle order)
        {
            try
            {
                string ttOrderId = order.GetStringValue(37);

                if (!string.IsNullOrWhiteSpace(ttOrderId))
                {
                    Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle)order).Symbol];
                    decimal precision = 1.0M;
                    // The multiplier comes from the third '|'-separated part of the instrument's
                    // TT symbol. A three-part symbol whose third part is 0.01 gives 0.01; fewer
                    // parts or a non-numeric third part leave it at 1.0.
                    string[] progenySymbols = instrument.GetSymbol("TT").Split('|');
                    decimal result;
                    if ((progenySymbols.Length > 2) && (decimal.TryParse(progenySymbols[2], NumberStyles.Any, CultureInfo.InvariantCulture, out result)))
                    {
                        precision = result;
                    }
                    FixOrder pendingMessage = new FixOrder(order, instrument, precision);
                    // The TT key is stored through SetOrigClOrderId, and CreateExecutionReport
                    // copies that value into OrderID.
                    pendingMessage.SetOrigClOrderId(ttOrderId);
                    this.pendingMessages.Add(ttOrderId, pendingMessage);
                    this.clientOrderIdMap.Add(((FIXNewOrderSingle)order).ClOrdID, ttOrderId);
                }
            }
            catch
            {
            }
        }

        #region Order handler

        private void OrderAccept(FixOrder pendingMessage)
        {
            DrameTix.FIX.ExecutionReport executionReport = CreateExecutionReport(pendingMessage, ExecType.New, OrdStatus.New);
            this.OnExecutionReport(executionReport);
        }

        /// <summary>
        /// Sends a Rejected report whose Text is the reason TT gave.
        /// </summary>
        private void OrderReject(FixOrder pendingMessage, string reason)
        {
            DrameTix.FIX.ExecutionReport executionReport = CreateExecutionReport(pendingMessage, ExecType.Rejected, OrdStatus.Rejected);
            executionReport.Text = reason;
            this.OnExecutionReport(executionReport);
        }

        /// <summary>
        /// Converts the TT match price with the order's multiplier and applies the fill to the
        /// FixOrder before building the report. CumQty, LeavesQty and AvgPx in the report therefore
        /// already include this fill.
        /// </summary>
        private void OrderFill(FixOrder pendingMessage, TradingTechnologies.TTAPI.Fill fill)
        {
            double fillPrice = PriceConverter.ToDouble(fill.MatchPrice, pendingMessage.Multiplier);
            int lastSize = fill.Quantity.ToInt();
            pendingMessage.ApplyFill(fillPrice, lastSize);
            DrameTix.FIX.ExecutionReport executionReport = null;
            // A Full fill is reported as filled; any other type as partial, as the order stays
            // tracked after it.
            switch (fill.FillType)
            {
                case FillType.Partial:
                default:
                    executionReport = CreateExecutionReport(pendingMessage, ExecType.PartialFill, OrdStatus.PartiallyFilled);
                    break;
                case FillType.Full:
                    executionReport = CreateExecutionReport(pendingMessage, ExecType.Fill, OrdStatus.Filled);
                    break;
            }
            // LastPx and LastQty describe only this fill, and ExecID is the TT transaction number.
            executionReport.LastPx = fillPrice;
            executionReport.LastQty = lastSize;
            executionReport.ExecID = fill.TransactionNumber;
            this.OnExecutionReport(executionReport);
        }

        private void OrderCancel(FixOrder pendingMessage, string reason)
        {
            DrameTix.FIX.ExecutionReport executionReport = CreateExecutionReport(pendingMessage, ExecType.Cancelled, OrdStatus.Cancelled);
            // OrigClOrdID is the cancel request's OrigClOrdID when a cancel is stored. Otherwise
            // it is the order's own ClOrdID, as happens for a delete that did not come from a
            // cancel request here.
            executionReport.OrigClOrdID = (pendingMessage.GetCancelRequest() == null) ? pendingMessage.GetClOrderId() : ((FIXOrderCancelRequest)pendingMessage.GetCancelRequest()).OrigClOrdID;
            if (!string.IsNullOrEmpty(reason))
            {
                executionReport.Text = reason;
            }
            this.OnExecutionReport(executionReport);
        }

        private void OrderCancelReplace(FixOrder pendingMessage, string oldClientOrderId, string reason)
        {
            DrameTix.FIX.ExecutionReport executionReport = CreateExecutionReport(pendingMessage, ExecType.Replace, OrdStatus.Replaced);
            // oldClientOrderId is the OrigClOrdID taken from the replace request before its slot
            // was cleared.
            executionReport.OrigClOrdID = oldClientOrderId;
            if (!string.IsNullOrEmpty(reason))
            {
                executionReport.Text = reason;
            }
            this.OnExecutionReport(executionReport);
        }

        /// <summary>
        /// Fills the common report fields from the FixOrder's current state. OrderID is set only
        /// once a TT key has been stored, and Symbol only when an instrument is attached.
        /// TransactTime comes from Clock.Now, not from TT.
        /// </summary>
        private DrameTix.FIX.ExecutionReport CreateExecutionReport(FixOrder pendingMessage, ExecType execType, OrdStatus ordStatus)
        {
            DrameTix.FIX.ExecutionReport executionReport = new DrameTix.FIX.ExecutionReport();
            executionReport.TransactTime = Clock.Now;
            executionReport.ClOrdID = pendingMessage.GetClOrderId();
            if (pendingMessage.GetOrigClOrderId() != null) executionReport.OrderID = pendingMessage.GetOrigClOrderId();
            if (pendingMessage.GetInstrument() != null) executionReport.Symbol = pendingMessage.GetInstrument().Symbol;
            executionReport.Side = pendingMessage.GetSide();
            executionReport.OrdType = pendingMessage.GetOrdType();
            executionReport.TimeInForce = pendingMessage.GetTimeInForce();
            executionReport.OrderQty = pendingMessage.GetOrderQty();
            executionReport.Price = pendingMessage.GetPrice();
            executionReport.StopPx = pendingMessage.GetStopPrice();
            executionReport.AvgPx = pendingMessage.GetAvgPx();
            executionReport.CumQty = pendingMessage.GetCumQty();
            executionReport.LeavesQty = pendingMessage.GetLeavesQty();
            executionReport.ExecType = execType;
            executionReport.OrdStatus = ordStatus;
            return executionReport;
        }

        /// <summary>
        /// TT confirmed an order. If the order is pending here, its ClOrdID is mapped to the TT key
        /// under the lock; if that ClOrdID is already mapped, the callback counts as a repeat and
        /// no second New report goes out. The mapping is added before InCancelReplace is checked,
        /// and additions flagged InCancelReplace produce no report here.
        /// </summary>
        void ITradeSubscriptionListener.TradeSubscription_OrderAdded(object sender, OrderAddedEventArgs args)
        {
            string ttOrderId = args.Order.SiteOrderKey;

            FixOrder pendingMessage;
            bool exists;
            bool duplicate = false;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                if (exists)
                {
                    if (this.clientOrderIdMap.ContainsKey(pendingMessage.GetClOrderId()))
                    {
                        duplicate = true;
                    }
                    else
                    {
                        this.clientOrderIdMap.Add(pendingMessage.GetClOrderId(), ttOrderId);
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                if (args.InCancelReplace)
                {
                    // wait 
                }
                else if (!duplicate)
                {
                    pendingMessage.SetOrigClOrderId(ttOrderId);
                    OrderAccept(pendingMessage);
                }
            }
        }

        /// <summary>
        /// TT rejected an action on an order. When a replace is outstanding, the rejection is
        /// treated as belonging to it: the replace slot is cleared, the order stays pending and
        /// only the replace request is rejected. Otherwise the order is removed from
        /// pendingMessages and a Rejected report is sent.
        /// </summary>
        void ITradeSubscriptionListener.TradeSubscription_OrderRejected(object sender, OrderRejectedEventArgs args)
        {
            string ttOrderId = args.Order.SiteOrderKey;
            FixOrder pendingMessage = null;
            OrderCancelReplaceRequest cancelReplaceRequest = null;
            bool exists;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                if (exists)
                {
                    if (pendingMessage.GetCancelReplaceRequest() == null)
                    {
                        this.pendingMessages.Remove(ttOrderId);
                    }
                    else
                    {
                        cancelReplaceRequest = pendingMessage.GetCancelReplaceRequest();
                        pendingMessage.SetCancelReplaceRequest(null);
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                if (cancelReplaceRequest == null)
                {
                    OrderReject(pendingMessage, args.Message);
                }
                else
                {
                    Reject(cancelReplaceRequest, CxlRejReason.BrokerOption, args.Message);
                }
            }
        }

        /// <summary>
        /// TT changed an order. Only a change with an outstanding replace is handled, and other
        /// updates are ignored. Under the lock the old ClOrdID mapping is dropped and the new
        /// ClOrdID, prices and quantity are copied from the request. The new ClOrdID is then mapped
        /// to the same TT key, so later cancels must use the new id.
        /// </summary>
        void ITradeSubscriptionListener.TradeSubscription_OrderUpdated(object sender, OrderUpdatedEventArgs args)
        {
            string ttOrderId = args.OldOrder.SiteOrderKey;
            FixOrder pendingMessage;
            string oldClientOrderId = null;
            bool exists;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                if (exists)
                {
                    if (pendingMessage.GetCancelReplaceRequest() == null)
                    {
                        exists = false;
                    }
                    else
                    {
                        this.clientOrderIdMap.Remove(pendingMessage.GetClOrderId());
                        oldClientOrderId = ((FIXOrderCancelReplaceRequest)pendingMessage.GetCancelReplaceRequest()).OrigClOrdID;
                        pendingMessage.SetClOrderId(((FIXOrderCancelReplaceRequest)pendingMessage.GetCancelReplaceRequest()).ClOrdID);
                        pendingMessage.SetPrice(((FIXOrderCancelReplaceRequest)pendingMessage.GetCancelReplaceRequest()).Price);
                        pendingMessage.SetStopPrice(((FIXOrderCancelReplaceRequest)pendingMessage.GetCancelReplaceRequest()).StopPx);
                        pendingMessage.SetOrderQty((int)((FIXOrderCancelReplaceRequest)pendingMessage.GetCancelReplaceRequest()).OrderQty);
                        // Leaves follow the new total: replacing 10 with 8 after 3 have filled
                        // gives LeavesQty 5.
                        pendingMessage.SetLeavesQty(pendingMessage.GetOrderQty() - pendingMessage.GetCumQty());
                        // The slot is cleared only after every value has been read, because each
                        // line above reads through GetCancelReplaceRequest.
                        pendingMessage.SetCancelReplaceRequest(null);
                        this.clientOrderIdMap.Add(pendingMessage.GetClOrderId(), ttOrderId);
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                OrderCancelReplace(pendingMessage, oldClientOrderId, args.Message);
            }
        }

        /// <summary>
        /// Only a Full fill ends tracking and removes both map entries. Partial fills keep the
        /// order so that later fills, cancels and replaces still resolve. The report is built after
        /// the lock is released.
        /// </summary>
        void ITradeSubscriptionListener.TradeSubscription_OrderFilled(object sender, OrderFilledEventArgs args)
        {
            string ttOrderId = args.Fill.SiteOrderKey;
            FixOrder pendingMessage;
            bool exists;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                if (exists && args.Fill.FillType == FillType.Full)
                {
                    this.pendingMessages.Remove(ttOrderId);
                    this.clientOrderIdMap.Remove(pendingMessage.GetClOrderId());
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }

            if (exists)
            {
                OrderFill(pendingMessage, args.Fill);
            }
        }

        /// <summary>
        /// Deletes that are part of a cancel/replace are ignored, and the order stays pending. Any
        /// other delete, whether requested here or made elsewhere, removes the order from both maps
        /// and sends a Cancelled report.
        /// </summary>
        void ITradeSubscriptionListener.TradeSubscription_OrderDeleted(object sender, OrderDeletedEventArgs args)
        {
            if (args.InCancelReplace) return;

            string ttOrderId = args.OldOrder.SiteOrderKey;
            FixOrder pendingMessage;
            bool exists;

            bool lockTaken = false;
            try
            {
                Monitor.Enter(this.dispatcherLock, ref lockTaken);
                exists = this.pendingMessages.TryGetValue(ttOrderId, out pendingMessage);
                if (exists)
                {
                    this.pendingMessages.Remove(ttOrderId);
                    this.clientOrderIdMap.Remove(pendingMessage.GetClOrderId());
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.dispatcherLock);
            }
            if (exists)
            {
                OrderCancel(pendingMessage, args.Message);
            }
        }

        /// <summary>
        /// Sets give-up, FFT2, FFT3 and account type from the order's own field first, then from
        /// the exchange group, and otherwise leaves the TT default. A null group is replaced with a
        /// new ExecutionOptionsGroup so the fallbacks need no null checks.
        /// </summary>
        private void ApplyOptions(TradingTechnologies.TTAPI.OrderProfile op, NewOrderSingle order, ExecutionOptionsGroup group)
        {
            if (group == null)
            {
                group = new ExecutionOptionsGroup();
            }

            // Deriving - fix field > execution profile > default
            if (order.ContainsField(440))
            {
                op.GiveUp = order.ClearingAccount;
            }
            else if (group.ContainsField(440))
            {
                op.GiveUp = group.GetStringValue(440);
            }
            if (order.ContainsField(16102))
            {
                op.FFT2 = order.GetStringValue(16102);
            }
            else if (group.ContainsField(16102))
            {
                op.FFT2 = group.GetStringValue(16102);
            }
            if (order.ContainsField(16103))
            {
                op.FFT3 = order.GetStringValue(16103);
            }
            else if (group.ContainsField(16103))
            {
                op.FFT3 = group.GetStringValue(16103);
            }
            if (order.ContainsField(18205))
            {
                TradingTechnologies.TTAPI.AccountType accountType;
                // If the order carries an account type that does not parse as a TT AccountType, no
                // account type is set. The group's value is read only in the else branch, so it is
                // not consulted in that case.
                if (Enum.TryParse<TradingTechnologies.TTAPI.AccountType>(order.GetStringValue(18205), out accountType))
                {
                    op.AccountType = accountType;
                }
            }
            else
            {
                TradingTechnologies.TTAPI.AccountType accountType;
                if (group.ContainsField(18205) && Enum.TryParse<TradingTechnologies.TTAPI.AccountType>(group.GetStringValue(18205), out accountType))
                {
                    op.AccountType = accountType;
                }
            }
        }

        #endregion

        #endregion

        #region IInstrumentProvider

        protected override void OnSend(FIXSecurityDefinitionRequest request)
        {
            // Reads the FIX tags for symbol (55), security exchange (207) and security type (167).
            // A request without a symbol or exchange, or with a type that has no TT product type,
            // is reported through OnError and ends here; no definition is sent for it.
            string symbol = request.GetStringValue(55);
            string securityExchange = request.GetStringValue(207);
            string securityType = request.GetStringValue(167);

            if (string.IsNullOrWhiteSpace(symbol))
            {
                OnError("Definition request rejected [Symbol field is not defined]");
                return;
            }

            if (string.IsNullOrWhiteSpace(securityExchange))
            {
                OnError("Definition request rejected [SecurityExchange field is not defined]");
                return;
            }

            global::TradingTechnologies.TTAPI.ProductType? productType = TypeMappings.ProductTypeCodes.FromCode(securityType);

            if (productType == null)
            {
                OnError(string.Format("Definition request rejected [Bad SecurityType:{0}]", securityType));
                return;
            }

            try
            {
                Log(LogType.Instruments, "Requesting products - SecExchange:{0} SecType:{1} Symbol:{2}", securityExchange, (global::TradingTechnologies.TTAPI.ProductType)productType, symbol);
                // Starts an asynchronous product lookup. The request travels as the subscription
                // Tag and is passed on to the catalog subscription in OnProductLookupUpdate.
                ProductLookupSubscription sub = new ProductLookupSubscription(GetSession(), this.dispatcher, new ProductKey(securityExchange, (global::TradingTechnologies.TTAPI.ProductType)productType, symbol));
                sub.Tag = request;
                sub.Update += new EventHandler<ProductLookupSubscriptionEventArgs>(OnProductLookupUpdate);
                sub.Start();
            }
            catch (Exception ex)
            {
                Log(LogType.Instruments, "Requesting instruments rejected [{0}]", ex);
                OnError(ex);
            }
        }

        /// <summary>
        /// When a product is found, opens an instrument catalog subscription for it and carries the
        /// original request along as Tag. An error is reported on every update, but the lookup
        /// subscription is detached and disposed only on its final one.
        /// </summary>
        private void OnProductLookupUpdate(object sender, ProductLookupSubscriptionEventArgs args)
        {
            Log(LogType.Instruments, "Event IsFinal:{0} Error:{1} Product:{2}", args.IsFinal, new LogWrapper(args.Error), new LogWrapper(args.Product));
            if ((args.Error == null) && (args.Product != null))
            {
                InstrumentCatalogSubscription sub = new InstrumentCatalogSubscription(args.Product, this.dispatcher);
                sub.Tag = ((ProductLookupSubscription)sender).Tag;
                sub.InstrumentsUpdated += new EventHandler<InstrumentCatalogUpdatedEventArgs>(OnInstrumentCatalogUpdated);
                sub.Start();
            }
            else
            {
                OnError(args.Error);
                if (args.IsFinal)
                {
                    ((ProductLookupSubscription)sender).Update -= new EventHandler<ProductLookupSubscriptionEventArgs>(OnProductLookupUpdate);
                    ((ProductLookupSubscription)sender).Dispose();
                }
            }
        }

        /// <summary>
        /// Builds one definition for each added instrument whose product type has a code in
        /// TypeMappings, and skips the rest. The catalog subscription is detached and disposed
        /// after its first update, whether it succeeded or failed, so each request gets one batch.
        /// </summary>
        private void OnInstrumentCatalogUpdated(object sender, InstrumentCatalogUpdatedEventArgs args)
        {
            Log(LogType.Instruments, "Event Error:{0} Added:{1}", new LogWrapper(args.Error), new LogWrapper(args.Added));
            if ((args.Error == null) && (args.Added != null))
            {
                FIXSecurityDefinitionRequest request = (FIXSecurityDefinitionRequest)((InstrumentCatalogSubscription)sender).Tag;
                List<FIXSecurityDefinition> securityDefinitions = new List<FIXSecurityDefinition>();
                foreach (TradingTechnologies.TTAPI.Instrument ttInstrument in args.Added)
                {
                    string securityType = TypeMappings.ProductTypeCodes.ToCode(ttInstrument.Product.Type);
                    if (securityType != null)
                    {
                        FIXSecurityDefinition securityDefinition = new FIXSecurityDefinition();
                        securityDefinition.SecurityReqID = request.SecurityReqID;
                        // Response ids number the kept definitions starting at 1. For request R
                        // with three added instruments, one of them unmapped, the ids are R-1 and
                        // R-2.
                        securityDefinition.SecurityResponseID = string.Format("{0}-{1}", request.SecurityReqID, securityDefinitions.Count + 1);
                        securityDefinition.Symbol = ttInstrument.Product.Name;
                        securityDefinition.SecurityID = ttInstrument.Key.SeriesKey;
                        securityDefinition.SecurityType = securityType;
                        securityDefinition.SecurityExchange = ttInstrument.Product.Market.Name;
                        securityDefinition.Currency = ttInstrument.InstrumentDetails.Currency.Code;
                        if (!string.IsNullOrEmpty(ttInstrument.Product.Description))
                        {
                            securityDefinition.SecurityDesc = ttInstrument.Product.Description;
                        }
                        // Only futures and options get a maturity date. Options also get a strike
                        // price and, when the TT option type maps, put/call.
                        if ((securityType == SecurityType.FUTURE) || (securityType == SecurityType.OPTION))
                        {
                            securityDefinition.MaturityDate = GetDate(ttInstrument.InstrumentDetails.ExpirationDate);
                            if (securityType == SecurityType.OPTION)
                            {
                                securityDefinition.StrikePrice = (double)ttInstrument.InstrumentDetails.StrikePrice;
                                PutOrCall? putOrCall = TypeMappings.OptionTypes.ToPutOrCall(ttInstrument.InstrumentDetails.OptionType);
                                if (putOrCall != null)
                                {
                                    securityDefinition.PutOrCall = FIXPutOrCall.ToFIX((PutOrCall)putOrCall);
                                }
                            }
                        }
                        TradingTechnologies.TTAPI.LegList legs = ttInstrument.GetLegs();
                        if (legs != null)
                        {
                            foreach (TradingTechnologies.TTAPI.Leg leg in legs)
                            {
                                FIXUnderlyingsGroup underlyingsGroup = new FIXUnderlyingsGroup();
                                // Each leg of a multi-leg instrument becomes an underlying group.
                                // The ratio's sign goes into field 54, '1' when positive and '2'
                                // otherwise, and field 319 holds the magnitude; a leg ratio of -2
                                // gives '2' and 2.
                                if (leg.QuantityRatio > 0)
                                {
                                    underlyingsGroup.SetCharValue(54, '1');
                                    underlyingsGroup.SetDoubleValue(319, leg.QuantityRatio);
                                }
                                else
                                {
                                    underlyingsGroup.SetCharValue(54, '2');
                                    underlyingsGroup.SetDoubleValue(319, -leg.QuantityRatio);
                                }
                                underlyingsGroup.UnderlyingMaturityDate = GetDate(leg.Instrument.InstrumentDetails.ExpirationDate);
                                securityDefinition.AddGroup(underlyingsGroup);
                            }
                        }
                        securityDefinitions.Add(securityDefinition);
                    }
                }
                // TotNoRelatedSym needs the final count, so definitions are sent in a second pass
                // once the list is complete. With two definitions kept, both carry 2.
                foreach (FIXSecurityDefinition securityDefinition in securityDefinitions)
                {
                    securityDefinition.TotNoRelatedSym = securityDefinitions.Count;
                    OnSecurityDefinition(securityDefinition);
                }
            }
            else
            {
                OnError(args.Error);
            }
            ((InstrumentCatalogSubscription)sender).InstrumentsUpdated -= new EventHandler<InstrumentCatalogUpdatedEventArgs>(OnInstrumentCatalogUpdated);
            ((InstrumentCatalogSubscription)sender).Dispose();
        }

        /// <summary>
        /// Converts a TT date to DateTime for maturity fields.
        /// </summary>
        private DateTime GetDate(global::TradingTechnologies.TTAPI.Date date)
        {
            return date.ToDateTime();
        }

        #endregion

        #region IMarketDataProvider

        [Browsable(true)]
        public override IBarFactory BarFactory
        {
            // Overridden only so the property shows in the property grid.
            get { return base.BarFactory; }
            set { base.BarFactory = value; }
        }

        protected override void OnInitMarketDataProvider()
        {
            // Market-data maps and locks are created here, before any subscribe or unsubscribe
            // request can use them.
            this.trSubscriptions = new Dictionary<string, TradeBuilder>();
            this.mdSubscriptions = new Dictionary<string, QuoteBuilder>();
            this.trMDSubscriptions = new Dictionary<Instrument, string>();
            this.mdMDSubscriptions = new Dictionary<Instrument, string>();
            this.trLock = new object();
            this.mdLock = new object();
        }

        protected override void OnSend(FIXMarketDataRequest request)
        {
            bool isTrSubscription = false;
            bool isMdSubscription = false;

            // Only the first entry-type group decides the feed. Trades open a time-and-sales feed;
            // bid or offer ('0' or '1') open a price feed only when depth is 1. Any other
            // combination leaves both flags false.
            switch (request.GetMDEntryTypesGroup(0).MDEntryType)
            {
                case '2':
                    // Trade snapshot
                    isTrSubscription = true;
                    break;
                case '0':
                case '1':
                    if (request.MarketDepth == 1)
                    {
                        isMdSubscription = true;
                    }
                    break;
            }

            int i;
            // Each related symbol is handled on its own. Type '1' subscribes through an instrument
            // lookup that finishes in OnSubscribeMDCompleted, type '2' unsubscribes whatever feeds
            // the flags name, and other types are ignored.
            for (i = 0; i < request.NoRelatedSym; i++)
            {
                string str = request.GetRelatedSymGroup(i).Symbol;
                Instrument instrument = InstrumentManager.Instruments[str];

                switch (request.SubscriptionRequestType)
                {
                    case '1':
                        {
                            TtInstrumentLookup2.RequestInstrument(GetSession(), this.dispatcher, instrument, new InstrumentSubscription(instrument, isTrSubscription, isMdSubscription), new LookupResultEventHandler(this.OnSubscribeMDCompleted));
                            break;
                        }
                    case '2':
                        {
                            if (isTrSubscription)
                            {
                                // Unsubscribe removes both map entries under trLock, then detaches
                                // the handler and disposes the subscription outside the lock. For
                                // an instrument with no subscription it does nothing.
                                TimeAndSalesSubscription sub = null;
                                bool lockTaken = false;
                                try
                                {
                                    Monitor.Enter(this.trLock, ref lockTaken);
                                    string ttInstrumentId;
                                    if (this.trMDSubscriptions.TryGetValue(instrument, out ttInstrumentId))
                                    {
                                        this.trMDSubscriptions.Remove(instrument);
                                        TradeBuilder record;
                                        if (this.trSubscriptions.TryGetValue(ttInstrumentId, out record))
                                        {
                                            this.trSubscriptions.Remove(ttInstrumentId);
                                            sub = record.GetSubscription();
                                        }
                                    }
                                }
                                finally
                                {
                                    if (lockTaken) Monitor.Exit(this.trLock);
                                }
                                if (sub != null)
                                {
                                    sub.Update -= new EventHandler<TimeAndSalesEventArgs>(OnTimeAndSalesEventArgs);
                                    sub.Dispose();
                                }
                            }

                            if (isMdSubscription)
                            {
                                PriceSubscription sub = null;
                                bool lockTaken = false;
                                try
                                {
                                    Monitor.Enter(this.mdLock, ref lockTaken);
                                    string ttInstrumentId;
                                    if (this.mdMDSubscriptions.TryGetValue(instrument, out ttInstrumentId))
                                    {
                                        this.mdMDSubscriptions.Remove(instrument);
                                        QuoteBuilder record;
                                        if (this.mdSubscriptions.TryGetValue(ttInstrumentId, out record))
                                        {
                                            this.mdSubscriptions.Remove(ttInstrumentId);
                                            sub = record.GetSubscription();
                                        }
                                    }
                                }
                                finally
                                {
                                    if (lockTaken) Monitor.Exit(this.mdLock);
                                }
                                if (sub != null)
                                {
                                    sub.FieldsUpdated -= new FieldsUpdatedEventHandler(OnExFieldsUpdatedEvent);
                                    sub.Dispose();
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Lookup callback for subscriptions. Each feed is entered in its forward and reverse maps
        /// under its lock before its handler is attached and it is started, so the first event
        /// already finds its builder. Both feeds are keyed by TT series key, and Dictionary.Add
        /// throws for a series that is already in the map.
        /// </summary>
        private void OnSubscribeMDCompleted(object sender, LookupResultEventArgs args)
        {
            InstrumentSubscription param = (InstrumentSubscription)args.Data;

            if ((args.Error == null) && (args.Instrument != null))
            {
                if (param.IsEnabled)
                {
                    TimeAndSalesSubscription tr = new TimeAndSalesSubscription(args.Instrument, this.dispatcher);
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(this.trLock, ref lockTaken);
                        this.trSubscriptions.Add(args.Instrument.Key.SeriesKey, new TradeBuilder(param.WrappedInstrument, args.PriceMultiplier, tr));
                        this.trMDSubscriptions.Add(param.WrappedInstrument, args.Instrument.Key.SeriesKey);
                    }
                    finally
                    {
                        if (lockTaken) Monitor.Exit(this.trLock);
                    }
                    tr.Update += new EventHandler<TimeAndSalesEventArgs>(OnTimeAndSalesEventArgs);
                    tr.Start();
                }

                if (param.IsHedged)
                {
                    PriceSubscription p = new PriceSubscription(args.Instrument, this.dispatcher);
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(this.mdLock, ref lockTaken);
                        this.mdSubscriptions.Add(args.Instrument.Key.SeriesKey, new QuoteBuilder(param.WrappedInstrument, args.PriceMultiplier, p));
                        this.mdMDSubscriptions.Add(param.WrappedInstrument, args.Instrument.Key.SeriesKey);
                    }
                    finally
                    {
                        if (lockTaken) Monitor.Exit(this.mdLock);
                    }
                    // The price feed covers only the inside market, matching the depth-1 requests
                    // that create it.
                    p.Settings = new PriceSubscriptionSettings(PriceSubscriptionType.InsideMarket);
                    p.FieldsUpdated += new FieldsUpdatedEventHandler(OnExFieldsUpdatedEvent);
                    p.Start();
                }
            }
            else
            {
                OnError(args.Error);
            }
        }

        /// <summary>
        /// Time-and-sales events are matched to their builder by series key, and each data item is
        /// fed to it. BuildTrade may return null, in which case nothing is emitted. A built trade
        /// is stamped with Clock.Now, passed through MarketDataFilter if one is set (which may also
        /// drop it), and then published.
        /// </summary>
        private void OnTimeAndSalesEventArgs(object sender, TimeAndSalesEventArgs args)
        {
            if ((args.Error == null) && (args.Instrument != null))
            {
                TradeBuilder record;
                bool exists;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this.trLock, ref lockTaken);
                    exists = this.trSubscriptions.TryGetValue(args.Instrument.Key.SeriesKey, out record);
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.trLock);
                }
                if (exists)
                {
                    IFIXInstrument instrument = record.GetInstrument();

                    foreach (TimeAndSalesData data in args.Data)
                    {
                        record.OnTimeAndSales(data);
                        // Filter trade
                        DrameTix.Data.Trade trade = record.BuildTrade();
                        if (trade != null)
                        {
                            trade.DateTime = Clock.Now;
                            if (base.MarketDataFilter != null)
                            {
                                trade = base.MarketDataFilter.FilterTrade(trade, instrument.Symbol);
                            }
                            if (trade != null)
                            {
                                base.OnNewTrade(instrument, trade);
                            }
                        }
                    }
                }
            }
            else
            {
                OnError(args.Error);
            }
        }

        /// <summary>
        /// Price updates follow the same path as trades. An All update reads every field and a
        /// Changed update only the changed ones; any other update type emits nothing. All fields
        /// are fed first, then one quote per event is built, stamped, filtered and published.
        /// </summary>
        private void OnExFieldsUpdatedEvent(object sender, FieldsUpdatedEventArgs args)
        {
            if (args.Error == null)
            {
                QuoteBuilder record;
                bool exists;
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this.mdLock, ref lockTaken);
                    exists = this.mdSubscriptions.TryGetValue(args.Fields.Instrument.Key.SeriesKey, out record);
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.mdLock);
                }
                if (exists)
                {
                    IFIXInstrument instrument = record.GetInstrument();

                    FieldId[] fieldIds = null;
                    switch (args.UpdateType)
                    {
                        case UpdateType.All: fieldIds = args.Fields.GetFieldIds(); break;
                        case UpdateType.Changed: fieldIds = args.Fields.GetChangedFieldIds(); break;
                    }
                    if (fieldIds != null)
                    {
                        foreach (FieldId fieldId in fieldIds)
                        {
                            Field field = args.Fields[fieldId];
                            record.OnField(field);
                        }

                        // Filter quote
                        DrameTix.Data.Quote quote = record.BuildQuote();
                        if (quote != null)
                        {
                            quote.DateTime = Clock.Now;
                            if (base.MarketDataFilter != null)
                            {
                                quote = base.MarketDataFilter.FilterQuote(quote, instrument.Symbol);
                            }
                            if (quote != null)
                            {
                                base.OnNewQuote(instrument, quote);
                            }
                        }
                    }
                }
            }
            else
            {
                OnError((Exception)args.Error);
            }
        }

        #endregion

        #region IProvider

        public override byte Id
        {
            get { return 11; }
        }

        /// <summary>
        /// This name is passed to GetSecurityExchange when execution options are chosen for an
        /// order.
        /// </summary>
        public override string Name
        {
            get { return "TT"; }
        }

        public override string Title
        {
            get { return "Trading Technologies"; }
        }

        public override string URL
        {
            get { return "http://www.tradingtechnologies.com"; }
        }

        public override Version Version
        {
            get { return GetFullVersion(2, 0); }
        }

        /// <summary>
        /// Connects only from Disconnected. It starts the log writer, reports Connecting and hands
        /// the rest to a new thread running Execute, so the call returns at once; Connected is
        /// reported later by the connection or authentication callback.
        /// </summary>
        protected override void OnConnect()
        {
            if (this.Status == ProviderStatus.Disconnected)
            {
                StartLog();
                SetStatus(ProviderStatus.Connecting);

                Thread thread = new Thread(new ParameterizedThreadStart(this.Execute));
                thread.Name = "xxxxxx";
                thread.Start();
            }
        }

        /// <summary>
        /// Does nothing when already disconnected or disconnecting. Disconnected itself is reported
        /// only when Execute's thread ends, after the dispatcher loop stops.
        /// </summary>
        protected override void OnDisconnect()
        {
            if ((this.Status != ProviderStatus.Disconnected) && (this.Status != ProviderStatus.Disconnecting))
            {
                SetStatus(ProviderStatus.Disconnecting);
                StopExecute();
            }
        }

        /// <summary>
        /// There are two stop paths. With a TT API present, the ShutdownCompleted handler is
        /// attached before Shutdown so the completion is not missed, and that handler stops the
        /// dispatcher. With only a dispatcher, it is stopped directly; either way, stopping the
        /// dispatcher ends Run and then Execute.
        /// </summary>
        private void StopExecute()
        {
            if (this.ttApi != null)
            {
                TradingTechnologies.TTAPI.TTAPI.ShutdownCompleted += new EventHandler(OnTtApiShutdownCompleted);
                Log(LogType.System, "Shutting down TTAPI...");
                TradingTechnologies.TTAPI.TTAPI.Shutdown();
                this.ttApi = null;
            }
            else if (this.dispatcher != null)
            {
                Log(LogType.System, "Shutting down dispatcher...");
                this.dispatcher.BeginInvokeShutdown();
                this.dispatcher = null;
            }
        }

        protected override void OnShutdown()
        {
            // StopLog runs after the base shutdown has finished.
            base.OnShutdown();
            StopLog();
        }

        /// <summary>
        /// Thread body for a connection. TTAPIPath is appended to the process PATH and an assembly
        /// resolver is hooked for the duration of Run. The finally block restores PATH, unhooks the
        /// resolver and reports Disconnected, whether Run returned or threw.
        /// </summary>
        private void Execute(object arg)
        {
            string oldValue = Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Process);
            try
            {
                Environment.SetEnvironmentVariable("PATH", string.Format("{0};{1}", oldValue, TTAPIPath), EnvironmentVariableTarget.Process);
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);

                Run();
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
                Environment.SetEnvironmentVariable("PATH", oldValue, EnvironmentVariableTarget.Process);
                this.SetStatus(ProviderStatus.Disconnected);
            }
        }

        /// <summary>
        /// Loads TT assemblies from TTAPIPath by simple name. For a request such as 'X,
        /// Version=..., Culture=neutral' only 'X' is kept, and TTAPIPath\X.dll is loaded if it
        /// exists. Returning null leaves resolution to fail as usual; errors are logged and
        /// reported but not rethrown.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                Log(LogType.Execution, "Assembly Resolve {0}", args.Name);
                string[] parts = args.Name.Split(',');
                string path = string.Format(@"{0}\{1}.dll", this.TTAPIPath.Trim(), parts[0]);
                if (System.IO.File.Exists(path))
                {
                    Log(LogType.Execution, "Loading assembly {0}", path);
                    Assembly assembly = Assembly.LoadFile(path);
                    Log(LogType.Execution, "Assembly Loaded {0}", assembly);
                    return assembly;
                }
                else
                {
                    Log(LogType.Execution, "File path [{0}] not exists", path);
                }
            }
            catch (Exception ex)
            {
                Log(LogType.Execution, "Error [{0}]", ex);
                OnError(ex);
            }
            return null;
        }

        /// <summary>
        /// Attaches a worker dispatcher to the current thread, queues Initialize onto it and blocks
        /// in Run until the dispatcher shuts down. Initialize has to be queued first because Run
        /// does not return while the dispatcher is alive.
        /// </summary>
        private void Run()
        {
            Log(LogType.System, "Creating TT dispatcher");
            this.dispatcher = Dispatcher.AttachWorkerDispatcher();
            Log(LogType.System, "Attached to dispatcher thread");
            this.dispatcher.BeginInvoke(new Action(this.Initialize));
            this.dispatcher.Run();
            Log(LogType.System, "Dispatcher completed");
        }

        /// <summary>
        /// Connection result for XTrader mode. On success it sets the lookup logger, starts the
        /// order gateway with this instance as trade listener and reports Connected; otherwise it
        /// reports the message and disconnects.
        /// </summary>
        private void OnTTApiConnectionUpdate(object sender, ConnectionStatusUpdateEventArgs args)
        {
            Log(LogType.Execution, "RegisterConnection.Update ResultCode={0} Message={1}", args.Status.ConnectionResultCode, args.Status.StatusMessage);
            if (args.Status.IsSuccess)
            {
                TtInstrumentLookup2.SetLogger(new LogHandler(this.Log));
                OrderGateway.Start2(GetSession(), this.dispatcher, this, new LogHandler(this.Log));
                SetStatus(ProviderStatus.Connected);
            }
            else
            {
                this.OnError(args.Status.StatusMessage);
                this.Disconnect();
            }
        }

        /// <summary>
        /// Handles the Universal Login authentication result the same way as the connection result.
        /// </summary>
        private void OnTTApiAuthenticationUpdate(object sender, AuthenticationStatusUpdateEventArgs args)
        {
            Log(LogType.Execution, "OnTTApiAuthenticationUpdate ResultCode={0} Message={1}", args.Status.AuthenticationResultCode, args.Status.StatusMessage);
            if (args.Status.IsSuccess)
            {
                TtInstrumentLookup2.SetLogger(new LogHandler(this.Log));
                OrderGateway.Start2(GetSession(), this.dispatcher, this, new LogHandler(this.Log));
                SetStatus(ProviderStatus.Connected);
            }
            else
            {
                this.OnError(args.Status.StatusMessage);
                this.Disconnect();
            }
        }

        /// <summary>
        /// Runs once TT has finished shutting down. It detaches itself and stops the dispatcher,
        /// which lets Run return.
        /// </summary>
        private void OnTtApiShutdownCompleted(object sender, EventArgs args)
        {
            Log(LogType.System, "Shutdown completed");
            TradingTechnologies.TTAPI.TTAPI.ShutdownCompleted -= new EventHandler(OnTtApiShutdownCompleted);
            Log(LogType.System, "Shutting down dispatcher...");
            this.dispatcher.BeginInvokeShutdown();
            this.dispatcher = null;
        }

        #endregion

        #region Logging

        /// <summary>
        /// Logging defaults: file ttlog.txt, an empty queue, the writer stopped, and a filter
        /// covering System, Instruments and Execution.
        /// </summary>
        protected override void OnInitLogging()
        {
            this.logFile = new LogFile("ttlog.txt");
            this.logBuffer = new BlockingBatchQueue<LogEntry>();
            this.loggingEnabled = false;
            LogFilter = LogType.System | LogType.Instruments | LogType.Execution;
        }

        [Browsable(true)]
        public override bool LoggingEnabled
        {
            get { return base.LoggingEnabled; }
            set { base.LoggingEnabled = value; }
        }

        /// <summary>
        /// Selects which LogType flags Log lets through; the grid edits it through
        /// LogFilterConverter.
        /// </summary>
        [DefaultValue(LogType.System | LogType.Instruments | LogType.Execution)]
        [DisplayName("Filter")]
        [Category("Logging")]
        [TypeConverter(typeof(LogFilterConverter))]
        public DrameTix.TT.TT_API.Logging.LogType LogFilter
        {
            get { return this.logFilter; }
            set { this.logFilter = value; }
        }

        /// <summary>
        /// Starts the writer thread only when one is not already running, so repeated connects do
        /// not create more writers.
        /// </summary>
        private void StartLog()
        {
            if (!loggingEnabled)
            {
                this.loggingEnabled = true;
                Thread thread = new Thread(new ParameterizedThreadStart(this.LogTask));
                thread.Name = "ttLog";
                thread.Start();
            }
        }

        private void StopLog()
        {
            // Only clears the flag; LogTask leaves its loop at the next check.
            this.loggingEnabled = false;
        }

        /// <summary>
        /// Entries are formatted on the caller's thread and queued only when LoggingEnabled is on
        /// and the filter has the type's flag. The file write happens later on LogTask.
        /// </summary>
        private void Log(LogType type, string format, params object[] args)
        {
            if (this.LoggingEnabled && LogFilter.HasFlag(type))
            {
                string text = string.Format(format, args);
                this.logBuffer.Enqueue(new LogEntry(DateTime.Now, type, text));
            }
        }

        /// <summary>
        /// Writer loop: takes all queued entries with a 100 ms timeout and writes each one as
        /// timestamp, level and message separated by tabs. CR and LF become spaces so each entry
        /// stays on one line, and a failed write skips only that entry.
        /// </summary>
        private void LogTask(object arg)
        {
            try
            {
                while (this.loggingEnabled)
                {
                    LogEntry[] logs = this.logBuffer.DequeueAll(TimeSpan.FromMilliseconds(100));
                    for (int i = 0; i < logs.Length; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0}\t{1}\t{2}", logs[i].Timestamp, logs[i].Level, logs[i].Message);
                        sb.Replace('\r', ' ');
                        sb.Replace('\n', ' ');
                        try
                        {
                            this.logFile.WriteLine(sb.ToString(), false);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Settings

        [DefaultValue(DrameTix.TT.TT_API.ApplicationMode.UniversalLogin)]
        [Category("Settings")]
        public DrameTix.TT.TT_API.ApplicationMode ApplicationMode
        {
            get { return this.applicationMode; }
            set { this.applicationMode = value; }
        }
        [Category("Settings")]
        [DefaultValue(@"C:\tt\ttapi\bin")]
        public string TTAPIPath
        {
            get { return this.ttAPIPath; }
            set { this.ttAPIPath = value; }
        }

        [Category("Settings - Universal Login")]
        public string Username
        {
            get { return this.username; }
            set { this.username = value; }
        }

        [PasswordPropertyText(true)]
        [Category("Settings - Universal Login")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// These values match the DefaultValue attributes on the properties, so the property grid
        /// shows them as unchanged.
        /// </summary>
        protected override void OnInitSettings()
        {
            this.applicationMode = DrameTix.TT.TT_API.ApplicationMode.UniversalLogin;
            this.ttAPIPath = @"C:\tt\ttapi\bin";
            this.username = string.Empty;
            this.password = string.Empty;
        }

        /// <summary>
        /// TTAPIPath must be non-blank and name an existing directory, and an exception from that
        /// check becomes an error message. Username and password are required only in Universal
        /// Login mode.
        /// </summary>
        protected override void OnValidateSettings(ProviderSettingErrorList errors)
        {
            if (string.IsNullOrWhiteSpace(this.ttAPIPath))
            {
                errors.AddError("TTAPI path is empty");
            }
            else
            {
                try
                {
                    if (!Directory.Exists(this.ttAPIPath))
                    {
                        errors.AddError("Directory [{0}] not exists", this.ttAPIPath);
                    }
                }
                catch (Exception ex)
                {
                    errors.AddError(ex.Message);
                }
            }
            if (this.applicationMode == DrameTix.TT.TT_API.ApplicationMode.UniversalLogin)
            {
                if (string.IsNullOrWhiteSpace(this.username))
                {
                    errors.AddError("Username is not specified");
                }
                if (string.IsNullOrWhiteSpace(this.password))
                {
                    errors.AddError("Password is not specified");
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs on the dispatcher thread. XTrader mode passes no credentials and hands the result
        /// to RegisterConnection. Universal Login passes the trimmed username and the password
        /// unchanged, and hands the result to RegisterAuthentication.
        /// </summary>
        private void Initialize()
        {
            switch (ApplicationMode)
            {
                case DrameTix.TT.TT_API.ApplicationMode.XTrader:
                    Log(LogType.System, "Creating TTAPI in XTrader mode");
                    TradingTechnologies.TTAPI.TTAPI.CreateXTraderModeTTAPI(this.dispatcher, new ApiInitializeHandler(RegisterConnection));
                    break;
                case DrameTix.TT.TT_API.ApplicationMode.UniversalLogin:
                    Log(LogType.System, "Creating TTAPI in Universal Login mode");
                    TradingTechnologies.TTAPI.TTAPI.CreateUniversalLoginTTAPI(this.dispatcher, Username.Trim(), Password, new ApiInitializeHandler(RegisterAuthentication));
                    break;
            }
        }
    }
}

// Stand-in for the plug-in API of another host application (OpenQuant.API), which can't be had
// here. That host runs on this platform and drives a plug-in's UserProvider through the platform's
// provider interfaces; so does this class: it implements them (explicitly, so none of their names
// reaches the plug-in's code) over a platform provider that raises the events, hands Connect,
// market data requests, history requests and orders to the plug-in's overrides, and turns what
// the plug-in emits into the provider's events. Only the members the plug-ins in the build call
// are here.
using System;
using System.Collections.Generic;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace OpenQuant.API.Plugins
{
    public abstract class UserProvider : IMarketDataProvider, IHistoricalDataProvider, IExecutionProvider
    {
        protected string name;
        protected string description;
        protected int id;
        protected string url;
        protected bool isConnected;

        private readonly PlatformProvider provider;

        // The host's history requests by RequestId, while the plug-in answers them.
        private readonly Dictionary<string, HistoricalDataRequest> requests = new Dictionary<string, HistoricalDataRequest>();

        // The host's orders by ClOrdID, and by the ClOrdID of each of their replaces.
        private readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();

        protected UserProvider()
        {
            provider = new PlatformProvider(this);
        }

        protected virtual void Connect()
        {
        }

        protected virtual void Disconnect()
        {
        }

        protected virtual void Shutdown()
        {
        }

        /// <summary>
        /// A plug-in that tells the kinds of data apart overrides this; one that doesn't overrides
        /// Subscribe(Instrument), which this calls for each kind.
        /// </summary>
        protected virtual void Subscribe(OpenQuant.API.Instrument instrument, SubscriptionDataType subscriptionDataType)
        {
            Subscribe(instrument);
        }

        protected virtual void Unsubscribe(OpenQuant.API.Instrument instrument, SubscriptionDataType subscriptionDataType)
        {
            Unsubscribe(instrument);
        }

        protected virtual void Subscribe(OpenQuant.API.Instrument instrument)
        {
        }

        protected virtual void Unsubscribe(OpenQuant.API.Instrument instrument)
        {
        }

        protected virtual void Send(Order order)
        {
        }

        protected virtual void Cancel(Order order)
        {
        }

        protected virtual void Replace(Order order, double newQty, double newPrice, double newStopPrice)
        {
        }

        protected virtual void RequestHistoricalData(HistoricalDataRequest request)
        {
        }

        protected virtual void CancelHistoricalData(HistoricalDataRequest request)
        {
        }

        protected void EmitConnected()
        {
            provider.SetStatus(ProviderStatus.Connected);
        }

        protected void EmitDisconnected()
        {
            provider.SetStatus(ProviderStatus.Disconnected);
        }

        protected void EmitError(string message)
        {
            provider.OnError(message);
        }

        protected void EmitNewTrade(OpenQuant.API.Instrument instrument, DateTime dateTime, double price, int size)
        {
            provider.OnNewTrade(instrument.instrument, new DrameTix.Data.Trade(dateTime, price, size));
        }

        protected void EmitNewQuote(OpenQuant.API.Instrument instrument, DateTime dateTime, double bid, int bidSize, double ask, int askSize)
        {
            provider.OnNewQuote(instrument.instrument, new Quote(dateTime, bid, bidSize, ask, askSize));
        }

        protected void EmitNewOrderBookUpdate(OpenQuant.API.Instrument instrument, DateTime dateTime, BidAsk side, OrderBookAction action, double price, int size, int position)
        {
            provider.OnNewMarketDepth(instrument.instrument, new MarketDepth(dateTime, "", position, (MDOperation)action, (MDSide)side, price, size));
        }

        protected void EmitNewHistoricalTrade(HistoricalDataRequest request, DateTime dateTime, double price, int size)
        {
            provider.OnNewHistoricalTrade(request.request, new DrameTix.Data.Trade(dateTime, price, size), ++request.count);
        }

        protected void EmitNewHistoricalQuote(HistoricalDataRequest request, DateTime dateTime, double bid, int bidSize, double ask, int askSize)
        {
            provider.OnNewHistoricalQuote(request.request, new Quote(dateTime, bid, bidSize, ask, askSize), ++request.count);
        }

        /// <summary>
        /// A bar of a Daily request is a daily bar; any other is a time bar of the request's size.
        /// </summary>
        protected void EmitNewHistoricalBar(HistoricalDataRequest request, DateTime dateTime, double open, double high, double low, double close, long volume)
        {
            Bar bar = request.DataType == DataType.Daily ? new Daily(dateTime, open, high, low, close, volume) : new Bar(dateTime, open, high, low, close, volume, request.BarSize);
            provider.OnNewHistoricalBar(request.request, bar, ++request.count);
        }

        protected void EmitHistoricalDataCompleted(HistoricalDataRequest request)
        {
            Forget(request);
            provider.OnHistoricalDataRequestCompleted(request.request, request.count);
        }

        protected void EmitHistoricalDataCancelled(HistoricalDataRequest request)
        {
            Forget(request);
            provider.OnHistoricalDataRequestCancelled(request.request, request.count);
        }

        protected void EmitHistoricalDataError(HistoricalDataRequest request, string message)
        {
            Forget(request);
            provider.OnHistoricalDataRequestError(request.request, request.count, message);
        }

        protected void EmitAccepted(Order order)
        {
            Report(order, order.clOrdID, ExecType.New, OrderStatus.New, null);
        }

        protected void EmitRejected(Order order, string text)
        {
            Report(order, order.clOrdID, ExecType.Rejected, OrderStatus.Rejected, text);
        }

        protected void EmitPendingCancel(Order order)
        {
            Report(order, order.requestClOrdID, ExecType.PendingCancel, OrderStatus.PendingCancel, null);
        }

        protected void EmitCancelled(Order order)
        {
            Report(order, order.requestClOrdID, ExecType.Cancelled, OrderStatus.Cancelled, null);
        }

        protected void EmitPendingReplace(Order order)
        {
            Report(order, order.requestClOrdID, ExecType.PendingReplace, OrderStatus.PendingReplace, null);
        }

        /// <summary>
        /// The order takes the quantity, price and ClOrdID of the replace it was asked for.
        /// </summary>
        protected void EmitReplaced(Order order)
        {
            order.Qty = order.replace.OrderQty;
            order.Price = order.replace.Price;
            order.clOrdID = order.replace.ClOrdID;
            Report(order, order.clOrdID, ExecType.Replace, OrderStatus.Replaced, null);
        }

        /// <summary>
        /// One fill of the order, at its price and quantity.
        /// </summary>
        protected void EmitFilled(Order order, double price, int qty)
        {
            order.avgPx = (order.avgPx * order.cumQty + price * qty) / (order.cumQty + qty);
            order.cumQty += qty;
            if (order.cumQty < order.Qty)
                Report(order, order.clOrdID, ExecType.PartialFill, OrderStatus.PartiallyFilled, null);
            else
                Report(order, order.clOrdID, ExecType.Fill, OrderStatus.Filled, null);
        }

        /// <summary>
        /// Refuses the cancel or replace the order was last asked for; the order keeps the status
        /// given.
        /// </summary>
        protected void EmitCancelReject(Order order, OrderStatus status, string text)
        {
            OrderCancelReject reject = new OrderCancelReject();
            reject.TransactTime = Clock.Now;
            reject.ClOrdID = order.requestClOrdID;
            reject.OrigClOrdID = order.clOrdID;
            reject.CxlRejResponseTo = order.replace != null ? CxlRejResponseTo.OrderCancelReplaceRequest : CxlRejResponseTo.OrderCancelRequest;
            reject.CxlRejReason = CxlRejReason.BrokerOption;
            reject.OrdStatus = (OrdStatus)status;
            reject.Text = text;
            order.Status = status;
            provider.OnOrderCancelReject(reject);
        }

        /// <summary>
        /// Reports the order's state under a ClOrdID; one other than the order's own gives the
        /// order's own as OrigClOrdID, by which the host finds the order.
        /// </summary>
        private void Report(Order order, string clOrdID, ExecType execType, OrderStatus status, string text)
        {
            order.Status = status;
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = clOrdID;
            if (clOrdID != order.order.ClOrdID)
                report.OrigClOrdID = order.order.ClOrdID;
            report.Symbol = order.order.Symbol;
            report.Side = order.order.Side;
            report.OrdType = order.order.OrdType;
            report.OrderQty = order.Qty;
            report.Price = order.Price;
            report.CumQty = order.cumQty;
            report.LeavesQty = status == OrderStatus.Cancelled || status == OrderStatus.Rejected ? 0 : order.Qty - order.cumQty;
            report.AvgPx = order.avgPx;
            report.ExecType = execType;
            report.OrdStatus = (OrdStatus)status;
            if (text != null)
                report.Text = text;
            provider.OnExecutionReport(report);
        }

        private void Forget(HistoricalDataRequest request)
        {
            lock (requests)
                requests.Remove(request.request.RequestId);
        }

        /// <summary>
        /// Bid and offer entries ask for quotes at depth 1 and for the order book at any other
        /// depth, trade entries for trades; the plug-in gets one call per kind and instrument.
        /// </summary>
        private void Send(FIXMarketDataRequest request)
        {
            SubscriptionDataType types = SubscriptionDataType.Null;
            for (int i = 0; i < request.NoMDEntryTypes; i++)
                switch (request.GetMDEntryTypesGroup(i).MDEntryType)
                {
                    case '0':
                    case '1':
                        types |= request.MarketDepth == 1 ? SubscriptionDataType.Quote : SubscriptionDataType.OrderBook;
                        break;
                    case '2':
                        types |= SubscriptionDataType.Trade;
                        break;
                }
            for (int i = 0; i < request.NoRelatedSym; i++)
            {
                OpenQuant.API.Instrument instrument = new OpenQuant.API.Instrument(InstrumentManager.Instruments[request.GetRelatedSymGroup(i).Symbol]);
                foreach (SubscriptionDataType type in new SubscriptionDataType[] { SubscriptionDataType.Quote, SubscriptionDataType.Trade, SubscriptionDataType.OrderBook })
                    if ((types & type) != 0)
                    {
                        if (request.SubscriptionRequestType == '2')
                            Unsubscribe(instrument, type);
                        else
                            Subscribe(instrument, type);
                    }
            }
        }

        private void Send(DrameTix.Providers.HistoricalDataRequest request)
        {
            HistoricalDataRequest userRequest = new HistoricalDataRequest(request, new OpenQuant.API.Instrument((DrameTix.Instruments.Instrument)request.Instrument));
            lock (requests)
                requests[request.RequestId] = userRequest;
            RequestHistoricalData(userRequest);
        }

        private void Send(NewOrderSingle order)
        {
            Order userOrder = new Order(order, new OpenQuant.API.Instrument(InstrumentManager.Instruments[order.Symbol]));
            lock (orders)
                orders[order.ClOrdID] = userOrder;
            Send(userOrder);
        }

        private void Cancel(OrderCancelRequest request)
        {
            Order order = Find(request.OrigClOrdID, request.ClOrdID, null);
            if (order == null)
                provider.Reject(request, CxlRejReason.UnknownOrder, "Unknown order " + request.OrigClOrdID);
            else
                Cancel(order);
        }

        private void Replace(OrderCancelReplaceRequest request)
        {
            Order order = Find(request.OrigClOrdID, request.ClOrdID, request);
            if (order == null)
                provider.Reject(request, CxlRejReason.UnknownOrder, "Unknown order " + request.OrigClOrdID);
            else
                Replace(order, request.OrderQty, request.Price, request.StopPx);
        }

        /// <summary>
        /// The order a cancel or replace is for, which is now asked for it (a replace also finds
        /// it by its own ClOrdID from then on); null for an order the plug-in never got.
        /// </summary>
        private Order Find(string origClOrdID, string clOrdID, OrderCancelReplaceRequest replace)
        {
            Order order;
            lock (orders)
            {
                if (!orders.TryGetValue(origClOrdID, out order))
                    return null;
                if (replace != null)
                    orders[clOrdID] = order;
            }
            order.requestClOrdID = clOrdID;
            order.replace = replace;
            return order;
        }

        private void Cancel(string requestId)
        {
            HistoricalDataRequest request;
            lock (requests)
                if (!requests.TryGetValue(requestId, out request))
                    return;
            CancelHistoricalData(request);
        }

        byte IProvider.Id { get { return (byte)id; } }
        string IProvider.Name { get { return name; } }
        string IProvider.Title { get { return description; } }
        string IProvider.URL { get { return url; } }
        bool IProvider.IsConnected { get { return provider.IsConnected; } }
        ProviderStatus IProvider.Status { get { return provider.Status; } }
        event EventHandler IProvider.StatusChanged { add { provider.StatusChanged += value; } remove { provider.StatusChanged -= value; } }
        event EventHandler IProvider.Connected { add { provider.Connected += value; } remove { provider.Connected -= value; } }
        event EventHandler IProvider.Disconnected { add { provider.Disconnected += value; } remove { provider.Disconnected -= value; } }
        event ProviderErrorEventHandler IProvider.Error { add { provider.Error += value; } remove { provider.Error -= value; } }

        void IProvider.Connect()
        {
            Connect();
        }

        void IProvider.Connect(int timeout)
        {
            Connect();
            ProviderManager.WaitConnected(this, timeout);
        }

        void IProvider.Disconnect()
        {
            Disconnect();
        }

        void IProvider.Shutdown()
        {
            Shutdown();
        }

        event MarketDataRequestRejectEventHandler IMarketDataProvider.MarketDataRequestReject { add { provider.MarketDataRequestReject += value; } remove { provider.MarketDataRequestReject -= value; } }
        event MarketDataSnapshotEventHandler IMarketDataProvider.MarketDataSnapshot { add { provider.MarketDataSnapshot += value; } remove { provider.MarketDataSnapshot -= value; } }
        event MarketDataEventHandler IMarketDataProvider.NewMarketData { add { provider.NewMarketData += value; } remove { provider.NewMarketData -= value; } }
        event QuoteEventHandler IMarketDataProvider.NewQuote { add { provider.NewQuote += value; } remove { provider.NewQuote -= value; } }
        event TradeEventHandler IMarketDataProvider.NewTrade { add { provider.NewTrade += value; } remove { provider.NewTrade -= value; } }
        event BarEventHandler IMarketDataProvider.NewBar { add { provider.NewBar += value; } remove { provider.NewBar -= value; } }
        event BarEventHandler IMarketDataProvider.NewBarOpen { add { provider.NewBarOpen += value; } remove { provider.NewBarOpen -= value; } }
        event BarSliceEventHandler IMarketDataProvider.NewBarSlice { add { provider.NewBarSlice += value; } remove { provider.NewBarSlice -= value; } }
        event BarEventHandler IMarketDataProvider.NewMarketBar { add { provider.NewMarketBar += value; } remove { provider.NewMarketBar -= value; } }
        event MarketDepthEventHandler IMarketDataProvider.NewMarketDepth { add { provider.NewMarketDepth += value; } remove { provider.NewMarketDepth -= value; } }
        event FundamentalEventHandler IMarketDataProvider.NewFundamental { add { provider.NewFundamental += value; } remove { provider.NewFundamental -= value; } }
        event CorporateActionEventHandler IMarketDataProvider.NewCorporateAction { add { provider.NewCorporateAction += value; } remove { provider.NewCorporateAction -= value; } }
        IBarFactory IMarketDataProvider.BarFactory { get { return provider.BarFactory; } set { provider.BarFactory = value; } }
        IMarketDataFilter IMarketDataProvider.MarketDataFilter { get { return provider.MarketDataFilter; } set { provider.MarketDataFilter = value; } }

        void IMarketDataProvider.SendMarketDataRequest(FIXMarketDataRequest request)
        {
            provider.SendMarketDataRequest(request);
        }

        event HistoricalTradeEventHandler IHistoricalDataProvider.NewHistoricalTrade { add { provider.NewHistoricalTrade += value; } remove { provider.NewHistoricalTrade -= value; } }
        event HistoricalQuoteEventHandler IHistoricalDataProvider.NewHistoricalQuote { add { provider.NewHistoricalQuote += value; } remove { provider.NewHistoricalQuote -= value; } }
        event HistoricalBarEventHandler IHistoricalDataProvider.NewHistoricalBar { add { provider.NewHistoricalBar += value; } remove { provider.NewHistoricalBar -= value; } }
        event HistoricalMarketDepthEventHandler IHistoricalDataProvider.NewHistoricalMarketDepth { add { provider.NewHistoricalMarketDepth += value; } remove { provider.NewHistoricalMarketDepth -= value; } }
        event HistoricalDataEventHandler IHistoricalDataProvider.HistoricalDataRequestCompleted { add { provider.HistoricalDataRequestCompleted += value; } remove { provider.HistoricalDataRequestCompleted -= value; } }
        event HistoricalDataEventHandler IHistoricalDataProvider.HistoricalDataRequestCancelled { add { provider.HistoricalDataRequestCancelled += value; } remove { provider.HistoricalDataRequestCancelled -= value; } }
        event HistoricalDataErrorEventHandler IHistoricalDataProvider.HistoricalDataRequestError { add { provider.HistoricalDataRequestError += value; } remove { provider.HistoricalDataRequestError -= value; } }
        HistoricalDataType IHistoricalDataProvider.DataType { get { return provider.DataType; } }
        HistoricalDataRange IHistoricalDataProvider.DataRange { get { return provider.DataRange; } }
        int[] IHistoricalDataProvider.BarSizes { get { return provider.BarSizes; } }
        int IHistoricalDataProvider.MaxConcurrentRequests { get { return provider.MaxConcurrentRequests; } }

        void IHistoricalDataProvider.SendHistoricalDataRequest(DrameTix.Providers.HistoricalDataRequest request)
        {
            provider.SendHistoricalDataRequest(request);
        }

        void IHistoricalDataProvider.CancelHistoricalDataRequest(string requestId)
        {
            provider.CancelHistoricalDataRequest(requestId);
        }

        event ExecutionReportEventHandler IExecutionProvider.ExecutionReport { add { provider.ExecutionReport += value; } remove { provider.ExecutionReport -= value; } }
        event OrderCancelRejectEventHandler IExecutionProvider.OrderCancelReject { add { provider.OrderCancelReject += value; } remove { provider.OrderCancelReject -= value; } }

        void IExecutionProvider.SendNewOrderSingle(NewOrderSingle order)
        {
            provider.SendNewOrderSingle(order);
        }

        void IExecutionProvider.SendOrderCancelRequest(OrderCancelRequest request)
        {
            provider.SendOrderCancelRequest(request);
        }

        void IExecutionProvider.SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
        {
            provider.SendOrderCancelReplaceRequest(request);
        }

        BrokerInfo IExecutionProvider.GetBrokerInfo()
        {
            return provider.GetBrokerInfo();
        }

        void IExecutionProvider.RegisterOrder(NewOrderSingle order)
        {
            provider.RegisterOrder(order);
        }

        /// <summary>
        /// The platform's provider under the plug-in: its status and events, and its checks of
        /// requests before they reach the plug-in.
        /// </summary>
        private class PlatformProvider : Provider, IMarketDataProvider, IHistoricalDataProvider, IExecutionProvider
        {
            private readonly UserProvider owner;

            public PlatformProvider(UserProvider owner)
            {
                this.owner = owner;
            }

            public override byte Id
            {
                get { return (byte)owner.id; }
            }

            public override string Name
            {
                get { return owner.name; }
            }

            protected override void OnSend(FIXMarketDataRequest request)
            {
                owner.Send(request);
            }

            protected override void OnSend(DrameTix.Providers.HistoricalDataRequest request)
            {
                owner.Send(request);
            }

            protected override void OnCancel(string requestId)
            {
                owner.Cancel(requestId);
            }

            protected override void OnSend(NewOrderSingle order)
            {
                owner.Send(order);
            }

            protected override void OnSend(OrderCancelRequest request)
            {
                owner.Cancel(request);
            }

            protected override void OnSend(OrderCancelReplaceRequest request)
            {
                owner.Replace(request);
            }

            internal new void SetStatus(ProviderStatus status)
            {
                base.SetStatus(status);
            }

            internal new void OnError(string message)
            {
                base.OnError(message);
            }

            internal new void OnExecutionReport(ExecutionReport report)
            {
                base.OnExecutionReport(report);
            }

            internal new void OnOrderCancelReject(OrderCancelReject reject)
            {
                base.OnOrderCancelReject(reject);
            }

            internal new void Reject(OrderCancelRequest request, CxlRejReason reason, string text)
            {
                base.Reject(request, reason, text);
            }

            internal new void Reject(OrderCancelReplaceRequest request, CxlRejReason reason, string text)
            {
                base.Reject(request, reason, text);
            }

            internal new void OnNewTrade(IFIXInstrument instrument, DrameTix.Data.Trade trade)
            {
                base.OnNewTrade(instrument, trade);
            }

            internal new void OnNewQuote(IFIXInstrument instrument, Quote quote)
            {
                base.OnNewQuote(instrument, quote);
            }

            internal new void OnNewMarketDepth(IFIXInstrument instrument, MarketDepth marketDepth)
            {
                base.OnNewMarketDepth(instrument, marketDepth);
            }

            internal new void OnNewHistoricalTrade(DrameTix.Providers.HistoricalDataRequest request, DrameTix.Data.Trade trade, int dataLength)
            {
                base.OnNewHistoricalTrade(request, trade, dataLength);
            }

            internal new void OnNewHistoricalQuote(DrameTix.Providers.HistoricalDataRequest request, Quote quote, int dataLength)
            {
                base.OnNewHistoricalQuote(request, quote, dataLength);
            }

            internal new void OnNewHistoricalBar(DrameTix.Providers.HistoricalDataRequest request, Bar bar, int dataLength)
            {
                base.OnNewHistoricalBar(request, bar, dataLength);
            }

            internal new void OnHistoricalDataRequestCompleted(DrameTix.Providers.HistoricalDataRequest request, int dataLength)
            {
                base.OnHistoricalDataRequestCompleted(request, dataLength);
            }

            internal new void OnHistoricalDataRequestCancelled(DrameTix.Providers.HistoricalDataRequest request, int dataLength)
            {
                base.OnHistoricalDataRequestCancelled(request, dataLength);
            }

            internal new void OnHistoricalDataRequestError(DrameTix.Providers.HistoricalDataRequest request, int dataLength, string message)
            {
                base.OnHistoricalDataRequestError(request, dataLength, message);
            }
        }
    }
}

// Stand-in for the plug-in API of another host application (OpenQuant.API), which can't be had
// here. That host runs on this platform and drives a plug-in's UserProvider through the platform's
// provider interfaces; so does this class: it implements them (explicitly, so none of their names
// reaches the plug-in's code) over a platform provider that raises the events, hands Connect,
// market data requests and history requests to the plug-in's overrides, and turns what the plug-in
// emits into the provider's events. Only the members the plug-ins in the build call are here.
using System;
using System.Collections.Generic;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace OpenQuant.API.Plugins
{
    public abstract class UserProvider : IMarketDataProvider, IHistoricalDataProvider
    {
        protected string name;
        protected string description;
        protected int id;
        protected string url;
        protected bool isConnected;

        private readonly PlatformProvider provider;

        // The host's history requests by RequestId, while the plug-in answers them.
        private readonly Dictionary<string, HistoricalDataRequest> requests = new Dictionary<string, HistoricalDataRequest>();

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

        protected virtual void Subscribe(OpenQuant.API.Instrument instrument, SubscriptionDataType subscriptionDataType)
        {
        }

        protected virtual void Unsubscribe(OpenQuant.API.Instrument instrument, SubscriptionDataType subscriptionDataType)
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

        /// <summary>
        /// The platform's provider under the plug-in: its status and events, and its checks of
        /// requests before they reach the plug-in.
        /// </summary>
        private class PlatformProvider : Provider, IMarketDataProvider, IHistoricalDataProvider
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

            internal new void SetStatus(ProviderStatus status)
            {
                base.SetStatus(status);
            }

            internal new void OnError(string message)
            {
                base.OnError(message);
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

/*
 * Defines the provider contracts. IProvider covers identity, connection and status for every
 * provider. The market data, execution, historical data and instrument interfaces each add one
 * kind of service, and a provider may implement several of them; ProviderManager.Add registers it
 * in the list for each one it implements. Requests go out through Send methods and answers come
 * back as events. IBarFactory and IMarketDataFilter plug into a market data provider through its
 * BarFactory and MarketDataFilter properties.
 */
using System;
using DrameTix.Data;
using DrameTix.FIX;

namespace DrameTix.Providers
{
    /// <summary>
    /// A connection to one broker or data feed. Each provider has its own Id and Name.
    /// </summary>
    public interface IProvider
    {
        /// <summary>
        /// A byte allows at most 256 distinct values, and ProviderManager.Add refuses a second
        /// provider with an Id that is already held.
        /// </summary>
        byte Id { get; }

        string Name { get; }

        string Title { get; }

        string URL { get; }

        bool IsConnected { get; }

        ProviderStatus Status { get; }

        event EventHandler StatusChanged;

        event EventHandler Connected;

        event EventHandler Disconnected;

        event ProviderErrorEventHandler Error;

        void Connect();

        /// <summary>
        /// A caller that must wait for the connection can poll IsConnected, as
        /// ProviderManager.WaitConnected does every 10 milliseconds.
        /// </summary>
        void Connect(int timeout);

        void Disconnect();

        void Shutdown();
    }

    public interface IMarketDataProvider : IProvider
    {
        event MarketDataRequestRejectEventHandler MarketDataRequestReject;

        event MarketDataSnapshotEventHandler MarketDataSnapshot;

        /// <summary>
        /// ProviderManager subscribes only to NewTrade, NewQuote, NewBar and NewBarOpen, passing
        /// them to instruments; the other events here reach only handlers attached elsewhere.
        /// </summary>
        event MarketDataEventHandler NewMarketData;

        event QuoteEventHandler NewQuote;

        event TradeEventHandler NewTrade;

        event BarEventHandler NewBar;

        event BarEventHandler NewBarOpen;

        event BarSliceEventHandler NewBarSlice;

        event BarEventHandler NewMarketBar;

        event MarketDepthEventHandler NewMarketDepth;

        event FundamentalEventHandler NewFundamental;

        event CorporateActionEventHandler NewCorporateAction;

        IBarFactory BarFactory { get; set; }

        IMarketDataFilter MarketDataFilter { get; set; }

        void SendMarketDataRequest(FIXMarketDataRequest request);
    }

    public interface IExecutionProvider : IProvider
    {
        event ExecutionReportEventHandler ExecutionReport;

        event OrderCancelRejectEventHandler OrderCancelReject;

        void SendNewOrderSingle(NewOrderSingle order);

        void SendOrderCancelRequest(OrderCancelRequest request);

        void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request);

        BrokerInfo GetBrokerInfo();

        void RegisterOrder(NewOrderSingle order);
    }

    public interface IHistoricalDataProvider : IProvider
    {
        event HistoricalTradeEventHandler NewHistoricalTrade;

        event HistoricalQuoteEventHandler NewHistoricalQuote;

        event HistoricalBarEventHandler NewHistoricalBar;

        event HistoricalMarketDepthEventHandler NewHistoricalMarketDepth;

        event HistoricalDataEventHandler HistoricalDataRequestCompleted;

        event HistoricalDataEventHandler HistoricalDataRequestCancelled;

        event HistoricalDataErrorEventHandler HistoricalDataRequestError;

        /// <summary>
        /// A combination of HistoricalDataType flags, tested with a bitwise AND: for Trade|Bar,
        /// which is 5, Bar is served because 5 &amp; 4 = 4, and Quote is not because 5 &amp; 2 = 0.
        /// </summary>
        HistoricalDataType DataType { get; }

        HistoricalDataRange DataRange { get; }

        int[] BarSizes { get; }

        int MaxConcurrentRequests { get; }

        /// <summary>
        /// The request's RequestId, made when the request is created, is the value
        /// CancelHistoricalDataRequest takes and the value the events below carry back.
        /// </summary>
        void SendHistoricalDataRequest(HistoricalDataRequest request);

        void CancelHistoricalDataRequest(string requestId);
    }

    public interface IInstrumentProvider : IProvider
    {
        event SecurityDefinitionEventHandler SecurityDefinition;

        void SendSecurityDefinitionRequest(FIXSecurityDefinitionRequest request);
    }

    /// <summary>
    /// Builds bars from a provider's trades and quotes.
    /// </summary>
    public interface IBarFactory
    {
        event BarEventHandler NewBar;

        event BarEventHandler NewBarOpen;

        event BarSliceEventHandler NewBarSlice;

        bool Enabled { get; set; }

        BarFactoryInput Input { get; set; }

        BarFactoryItemList Items { get; }

        void OnNewTrade(IFIXInstrument instrument, Trade trade);

        void OnNewQuote(IFIXInstrument instrument, Quote quote);
    }

    /// <summary>
    /// Sees a provider's data before its events: returns the item to pass on, another in its
    /// place, or null to drop it.
    /// </summary>
    public interface IMarketDataFilter
    {
        /// <summary>
        /// The symbol is passed with each item so that one filter can treat different instruments
        /// differently.
        /// </summary>
        Trade FilterTrade(Trade trade, string symbol);

        Quote FilterQuote(Quote quote, string symbol);

        /// <summary>
        /// A bar's opening and its completion are filtered by separate calls, so a filter can pass
        /// one of them and drop the other.
        /// </summary>
        Bar FilterBarOpen(Bar bar, string symbol);

        Bar FilterBar(Bar bar, string symbol);
    }
}

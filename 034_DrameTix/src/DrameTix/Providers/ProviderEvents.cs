/*
 * Declares the delegates that the provider interfaces use for their events, and several of the
 * event argument classes. Most handlers take the sender and a typed EventArgs. The argument
 * classes shown here take all their values in the constructor and expose them through getters
 * only: HistoricalDataEventArgs identifies the history request it answers, and each of the others
 * wraps one FIX message.
 */
using System;
using DrameTix.FIX;

namespace DrameTix.Providers
{
    /// <summary>
    /// Unlike the other handlers, this one has no sender parameter, so the handler learns nothing
    /// about the raising provider from the call itself.
    /// </summary>
    public delegate void ProviderErrorEventHandler(ProviderErrorEventArgs args);

    public delegate void MarketDataRequestRejectEventHandler(object sender, MarketDataRequestRejectEventArgs args);

    public delegate void MarketDataSnapshotEventHandler(object sender, MarketDataSnapshotEventArgs args);

    public delegate void MarketDataEventHandler(object sender, MarketDataEventArgs args);

    public delegate void QuoteEventHandler(object sender, QuoteEventArgs args);

    public delegate void TradeEventHandler(object sender, TradeEventArgs args);

    public delegate void BarEventHandler(object sender, BarEventArgs args);

    public delegate void BarSliceEventHandler(object sender, BarSliceEventArgs args);

    public delegate void MarketDepthEventHandler(object sender, MarketDepthEventArgs args);

    public delegate void FundamentalEventHandler(object sender, FundamentalEventArgs args);

    public delegate void CorporateActionEventHandler(object sender, CorporateActionEventArgs args);

    public delegate void SecurityDefinitionEventHandler(object sender, SecurityDefinitionEventArgs args);

    public delegate void ExecutionReportEventHandler(object sender, ExecutionReportEventArgs args);

    public delegate void OrderCancelRejectEventHandler(object sender, OrderCancelRejectEventArgs args);

    public delegate void HistoricalTradeEventHandler(object sender, HistoricalTradeEventArgs args);

    public delegate void HistoricalQuoteEventHandler(object sender, HistoricalQuoteEventArgs args);

    public delegate void HistoricalBarEventHandler(object sender, HistoricalBarEventArgs args);

    public delegate void HistoricalMarketDepthEventHandler(object sender, HistoricalMarketDepthEventArgs args);

    /// <summary>
    /// IHistoricalDataProvider uses this one delegate for both completed and cancelled requests, so
    /// a handler tells the two apart only by which event it is attached to.
    /// </summary>
    public delegate void HistoricalDataEventHandler(object sender, HistoricalDataEventArgs args);

    public delegate void HistoricalDataErrorEventHandler(object sender, HistoricalDataErrorEventArgs args);

    /// <summary>
    /// Base of the historical arguments: the request they answer, its instrument, the provider
    /// and the number of items the request returns (-1 when unknown).
    /// </summary>
    public class HistoricalDataEventArgs : EventArgs
    {
        private string requestId;
        private IFIXInstrument instrument;
        private IHistoricalDataProvider provider;
        /// <summary>
        /// Stored as given; nothing here checks the value against -1 or other negative numbers.
        /// </summary>
        private int dataLength;

        /// <summary>
        /// All four values are set only here and have no setters, so no handler can change them
        /// through this class for the handlers called after it.
        /// </summary>
        public HistoricalDataEventArgs(string requestId, IFIXInstrument instrument, IHistoricalDataProvider provider, int dataLength)
        {
            this.requestId = requestId;
            this.instrument = instrument;
            this.provider = provider;
            this.dataLength = dataLength;
        }

        /// <summary>
        /// The RequestId of the HistoricalDataRequest being answered, which lets a caller with
        /// several requests open at once sort the events it receives.
        /// </summary>
        public string RequestId
        {
            get { return requestId; }
        }

        public IFIXInstrument Instrument
        {
            get { return instrument; }
        }

        public IHistoricalDataProvider Provider
        {
            get { return provider; }
        }

        public int DataLength
        {
            get { return dataLength; }
        }
    }

    public class MarketDataRequestRejectEventArgs : EventArgs
    {
        private MarketDataRequestReject reject;

        public MarketDataRequestRejectEventArgs(MarketDataRequestReject reject)
        {
            this.reject = reject;
        }

        /// <summary>
        /// Named after its message type, so a handler reads args.MarketDataRequestReject; the
        /// execution report and the cancel reject arguments follow the same pattern.
        /// </summary>
        public MarketDataRequestReject MarketDataRequestReject
        {
            get { return reject; }
        }
    }

    public class ExecutionReportEventArgs : EventArgs
    {
        private ExecutionReport report;

        public ExecutionReportEventArgs(ExecutionReport report)
        {
            this.report = report;
        }

        public ExecutionReport ExecutionReport
        {
            get { return report; }
        }
    }

    public class OrderCancelRejectEventArgs : EventArgs
    {
        private OrderCancelReject reject;

        public OrderCancelRejectEventArgs(OrderCancelReject reject)
        {
            this.reject = reject;
        }

        public OrderCancelReject OrderCancelReject
        {
            get { return reject; }
        }
    }
}

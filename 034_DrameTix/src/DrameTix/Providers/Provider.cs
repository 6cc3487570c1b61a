/*
 * Base class for a provider that supplies instrument, market-data, historical-data and execution
 * services. It holds the connection status and raises every provider event. Each public Send call
 * reaches a protected OnSend hook only while the status is Connected; otherwise it produces a
 * reject or an error locally. The constructor runs the Init hooks in a fixed order. Derived code
 * changes state only through SetStatus, which raises StatusChanged and then Connected or
 * Disconnected. Live trades, quotes and bars pass through the optional MarketDataFilter. Trades
 * and quotes then feed the bar factory, whose bar events come back through the same filter.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.ComponentModel;
using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;

namespace DrameTix.Providers {
    public abstract class Provider : IProvider {

        /// <summary>
        /// Protected, so derived providers can reuse these category names in their own Category
        /// attributes; the attributes in this class write the same literals directly.
        /// </summary>
        protected const string CATEGORY_INFORMATION = "Information";
        protected const string CATEGORY_STATUS = "Status";
        protected const string CATEGORY_SETTINGS = "Settings";
        protected const string CATEGORY_HISTORICAL_DATA = "Historical Data";
        protected const string CATEGORY_BAR_FACTORY = "Bar Factory";
        protected const string CATEGORY_LOGGING = "Logging";
        protected const string CATEGORY_EXECUTION_DEFAULTS = "Execution (Defaults)";
        protected const string CATEGORY_MARKET_DATA_DEFAULTS = "Market Data (Defaults)";
        protected const string CATEGORY_BROKER_INFO = "Broker Info";

        /// <summary>
        /// Written only by SetStatus. Volatile, so threads reading Status or IsConnected without a
        /// lock see the latest written value.
        /// </summary>
        private volatile ProviderStatus status;

        [Category("Information")]
        public abstract byte Id { get; }

        [Category("Information")]
        public abstract string Name { get; }

        /// <summary>
        /// The Init hooks are virtual and are called from the base constructor, so a derived
        /// override runs after the derived field initializers but before the derived constructor
        /// body.
        /// </summary>
        protected Provider() {

            // Set before any hook runs, so IsConnected is false during initialization and Send
            // calls made from a hook take their not-connected branch.
            status = ProviderStatus.Disconnected;

            // Order matters: settings first, then logging. Market data comes before execution, and
            // it installs the default BarFactory that OnInitMarketDataProvider may replace.
            InitSettings();
            InitLogging();
            InitInstrumentProvider();
            InitMarketDataProvider();
            InitExecutionProvider();
            InitHistoricalDataProvider();
        }

        [Category("Information")]
        public virtual Version Version {
            // Reads the version of the concrete provider's assembly, not the assembly this base
            // class lives in.
            get { return GetVersion(); }
        }

        protected Version GetFullVersion(int major, int minor) {

            Version version = GetVersion();

            return new Version(
                major,
                minor,
                version.Build,
                version.Revision);
        }

        private Version GetVersion() {
            // GetType() returns the runtime derived type, so a provider in another assembly
            // reports its own version.
            return GetType().Assembly.GetName().Version;
        }

        // events
        public event EventHandler StatusChanged;
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event ProviderErrorEventHandler Error;

        [Category("Information")]
        public virtual string Title {
            get { return Name; }
        }

        [Category("Information")]
        public virtual string URL {
            get { return ""; }
        }

        [Category("Status")]
        public bool IsConnected {
            // True only for ProviderStatus.Connected; any other status, including one in
            // transition, reads as not connected.
            get { return (Status == ProviderStatus.Connected); }
        }

        [Category("Status")]
        public ProviderStatus Status {
            get { return status; }
        }

        /// <summary>
        /// Connect never changes Status itself. Status moves only when derived code, typically
        /// OnConnect or a callback it starts, calls SetStatus.
        /// </summary>
        public void Connect() {

            // Registration with ProviderManager comes before validation. When another provider
            // holds this one's Id, Connect reports an error and stops without calling OnConnect.
            if (!ProviderManager.Add(this)) {
                // The format overload inserts Name into the message.
                OnError("Provider + {0} already added", Name);
                return;
            }

            // validate settings
            ProviderSettingErrorList errors = ValidateSettings();

            // print errors
            foreach (ProviderSettingError error in errors) {
                // Every entry, warning or not, goes out through the Error event; warnings only get
                // a "Warning: " prefix.
                if (error.IsWarning)
                    OnError("Warning: {0}", error.Text);
                else
                    OnError(error.Text);
            }

            // Only HasErrors decides whether to stop; all entries have already been reported
            // either way.
            if (errors.HasErrors)
                return;

            OnConnect();
        }

        /// <summary>
        /// Waits through ProviderManager.WaitConnected for the given timeout after Connect returns,
        /// whichever way Connect ended.
        /// </summary>
        public void Connect(int timeout) {
            Connect();
            ProviderManager.WaitConnected(this, timeout);
        }

        public void Disconnect() {
            // Only delegates to OnDisconnect; the move to Disconnected must come from SetStatus.
            OnDisconnect();
        }

        public void Shutdown() {
            OnShutdown();
        }

        protected virtual void OnConnect() {
        }

        protected virtual void OnDisconnect() {
        }

        /// <summary>
        /// By default shutdown is a disconnect; an override that does not call base skips it.
        /// </summary>
        protected virtual void OnShutdown() {
            Disconnect();
        }

        /// <summary>
        /// A repeated status is ignored after the debug line. A change raises StatusChanged first,
        /// then Connected or Disconnected when the new status is one of those. For example, going
        /// from Disconnected to Connected raises StatusChanged then Connected, and setting
        /// Connected twice raises nothing the second time.
        /// </summary>
        protected void SetStatus(ProviderStatus status) {

            // Logged before the equality check, so no-op calls still appear in debug output.
            WriteDebugInfo("Provider.SetStatus {0} -> {1}", this.status, status);

            if (this.status != status) {

                this.status = status;

                OnStatusChanged();

                if (this.status == ProviderStatus.Connected)
                    OnConnected();

                if (this.status == ProviderStatus.Disconnected)
                    OnDisconnected();
            }
        }

        /// <summary>
        /// Debug carries the Conditional attribute, so in builds without DEBUG its call, argument
        /// formatting included, is removed.
        /// </summary>
        protected void WriteDebugInfo(string format, params object[] args) {
            Debug(format, args);
        }

        [Conditional("DEBUG")]
        private void Debug(string format, params object[] args) {
            // string.Format throws FormatException if the placeholders don't match the arguments.
            string text = string.Format(format, args);
            Console.WriteLine("Provider {0}: {1}", Name, text);
        }

        protected void OnStatusChanged() {
            if (StatusChanged != null)
                StatusChanged(this, EventArgs.Empty);
        }

        protected void OnConnected() {
            if (Connected != null)
                Connected(this, EventArgs.Empty);
        }

        protected void OnDisconnected() {
            if (Disconnected != null)
                Disconnected(this, EventArgs.Empty);
        }

        /// <summary>
        /// All OnError overloads end here; id and code pass straight into the event args.
        /// </summary>
        protected void OnError(int id, int code, string message) {
            if (Error != null)
                Error(new ProviderErrorEventArgs(this, id, code, message));
        }

        protected void OnError(string message) {
            // Messages without an id or code use -1 for both.
            OnError(-1, -1, message);
        }

        protected void OnError(Exception e) {
            // ToString includes the exception type, message and stack trace, so subscribers
            // receive the full text.
            OnError(e.ToString());
        }

        protected void OnError(string format, params object[] args) {
            OnError(string.Format(format, args));
        }

        // historical data
        public event HistoricalTradeEventHandler NewHistoricalTrade;
        public event HistoricalQuoteEventHandler NewHistoricalQuote;
        public event HistoricalBarEventHandler NewHistoricalBar;
        public event HistoricalMarketDepthEventHandler NewHistoricalMarketDepth;
        public event HistoricalDataEventHandler HistoricalDataRequestCompleted;
        public event HistoricalDataEventHandler HistoricalDataRequestCancelled;
        public event HistoricalDataErrorEventHandler HistoricalDataRequestError;

        private void InitHistoricalDataProvider() {
            OnInitHistoricalDataProvider();
        }

        protected virtual void OnInitHistoricalDataProvider() {
        }
        
        /// <summary>
        /// Base defaults are Undefined, an empty array and -1; a provider with historical data
        /// overrides them.
        /// </summary>
        [Category("Historical Data")]
        [Browsable(false)]
        public virtual HistoricalDataType DataType {
            get { return HistoricalDataType.Undefined; }
        }
        
        [Category("Historical Data")]
        [Browsable(false)]
        public virtual HistoricalDataRange DataRange {
            get { return HistoricalDataRange.Undefined; }
        }
        
        [Category("Historical Data")]
        [Browsable(false)]
        [TypeConverter(typeof(DrameTix.Providers.Design.BarSizesTypeConverter))]
        public virtual int[] BarSizes {
            // A new array on each read, so a caller changing it affects no one else.
            get { return new int[0]; }
        }
        
        [Category("Historical Data")]
        [Browsable(false)]
        public virtual int MaxConcurrentRequests {
            get { return -1; }
        }

        /// <summary>
        /// When not connected, raises HistoricalDataRequestError with dataLength -1 and the
        /// message; OnSend is not called.
        /// </summary>
        public virtual void SendHistoricalDataRequest(HistoricalDataRequest request) {
            if (IsConnected)
                OnSend(request);
            else
                OnHistoricalDataRequestError(request, -1, "Provider is not connected");
        }

        /// <summary>
        /// Not gated by IsConnected; the hook decides what cancelling means while disconnected.
        /// </summary>
        public virtual void CancelHistoricalDataRequest(string requestId) {
            OnCancel(requestId);
        }

        protected virtual void OnSend(HistoricalDataRequest request) {
        }

        protected virtual void OnCancel(string requestId) {
        }

        protected void OnNewHistoricalTrade(HistoricalDataRequest request, Trade trade, int dataLength) {
            if (NewHistoricalTrade != null)
                NewHistoricalTrade(this, new HistoricalTradeEventArgs(trade, request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnNewHistoricalQuote(HistoricalDataRequest request, Quote quote, int dataLength) {
            if (NewHistoricalQuote != null)
                NewHistoricalQuote(this, new HistoricalQuoteEventArgs(quote, request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnNewHistoricalBar(HistoricalDataRequest request, Bar bar, int dataLength) {
            if (NewHistoricalBar != null)
                NewHistoricalBar(this, new HistoricalBarEventArgs(bar, request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnNewHistoricalMarketDepth(HistoricalDataRequest request, MarketDepth marketDepth, int dataLength) {
            if (NewHistoricalMarketDepth != null)
                NewHistoricalMarketDepth(this, new HistoricalMarketDepthEventArgs(marketDepth, request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnHistoricalDataRequestCompleted(HistoricalDataRequest request, int dataLength) {
            if (HistoricalDataRequestCompleted != null)
                HistoricalDataRequestCompleted(this, new HistoricalDataEventArgs(request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnHistoricalDataRequestCancelled(HistoricalDataRequest request, int dataLength) {
            if (HistoricalDataRequestCancelled != null)
                HistoricalDataRequestCancelled(this, new HistoricalDataEventArgs(request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength));
        }

        protected void OnHistoricalDataRequestError(HistoricalDataRequest request, int dataLength, string message) {
            if (HistoricalDataRequestError != null)
                HistoricalDataRequestError(this, new HistoricalDataErrorEventArgs(request.RequestId, request.Instrument, this as IHistoricalDataProvider, dataLength, message));
        }

        // instruments
        public event SecurityDefinitionEventHandler SecurityDefinition;

        private void InitInstrumentProvider() {
            OnInitInstrumentProvider();
        }

        protected virtual void OnInitInstrumentProvider() {
        }

        /// <summary>
        /// When not connected, only the general Error event fires; there is no definition-specific
        /// reply.
        /// </summary>
        public virtual void SendSecurityDefinitionRequest(FIXSecurityDefinitionRequest request) {
            if (IsConnected)
                OnSend(request);
            else
                OnError("Provider is not connected");
        }

        protected virtual void OnSend(FIXSecurityDefinitionRequest request) {
        }

        protected void OnSecurityDefinition(FIXSecurityDefinition definition) {
            if (SecurityDefinition != null)
                SecurityDefinition(this, new SecurityDefinitionEventArgs(definition));
        }

        // market data
        public event MarketDataRequestRejectEventHandler MarketDataRequestReject;
        public event MarketDataSnapshotEventHandler MarketDataSnapshot;
        public event MarketDataEventHandler NewMarketData;
        public event QuoteEventHandler NewQuote;
        public event TradeEventHandler NewTrade;
        public event BarEventHandler NewBar;
        public event BarEventHandler NewBarOpen;
        public event BarSliceEventHandler NewBarSlice;
        public event BarEventHandler NewMarketBar;
        public event MarketDepthEventHandler NewMarketDepth;
        public event FundamentalEventHandler NewFundamental;
        public event CorporateActionEventHandler NewCorporateAction;

        private IBarFactory barFactory;
        private IMarketDataFilter marketDataFilter;

        private void InitMarketDataProvider() {
            // The setter, not the field, is used so the default factory's events are wired to this
            // provider.
            BarFactory = new BarFactory(false);
            OnInitMarketDataProvider();
        }

        protected virtual void OnInitMarketDataProvider() {
        }

        public virtual void SendMarketDataRequest(FIXMarketDataRequest request) {
            if (IsConnected)
                OnSend(request);
            else {
                // The reject carries the request's MDReqID so subscribers can match it.
                // MarketDataRequestReject fires first, then Error.
                MarketDataRequestReject reject = new MarketDataRequestReject();
                reject.MDReqID = request.MDReqID;
                reject.Text = "Provider is not connected";
                OnMarketDataRequestReject(reject);
                OnError("Provider is not connected");
            }
        }

        [Category("Bar Factory")]
        [Browsable(false)]
        public virtual IBarFactory BarFactory {
            get { return barFactory; }
            // Unsubscribes from the old factory before replacing it, so a swapped-out factory no
            // longer raises this provider's bar events; assigning null detaches all three.
            set {
                if (barFactory != null) {
                    barFactory.NewBarOpen -= OnBarOpenHandler;
                    barFactory.NewBar -= OnBarHandler;
                    barFactory.NewBarSlice -= OnBarSliceHandler;
                }
                barFactory = value;
                if (barFactory != null) {
                    barFactory.NewBarOpen += OnBarOpenHandler;
                    barFactory.NewBar += OnBarHandler;
                    barFactory.NewBarSlice += OnBarSliceHandler;
                }
            }
        }

        [Browsable(false)]
        public IMarketDataFilter MarketDataFilter {
            // Null means pass-through; each OnNew method checks the field before filtering.
            get { return marketDataFilter; }
            set { marketDataFilter = value; }
        }

        protected virtual void OnSend(FIXMarketDataRequest request) {
        }

        /// <summary>
        /// These three handlers route bar factory output into OnNewBarOpen, OnNewBar and
        /// OnNewBarSlice, so factory bars pass the same filter as provider bars; slices are not
        /// filtered.
        /// </summary>
        private void OnBarOpenHandler(object sender, BarEventArgs args) {
            OnNewBarOpen(args.Instrument, args.Bar);
        }

        private void OnBarHandler(object sender, BarEventArgs args) {
            OnNewBar(args.Instrument, args.Bar);
        }

        private void OnBarSliceHandler(object sender, BarSliceEventArgs args) {
            OnNewBarSlice(args.BarSize);
        }

        protected void OnMarketDataRequestReject(MarketDataRequestReject reject) {
            if (MarketDataRequestReject != null)
                MarketDataRequestReject(this, new MarketDataRequestRejectEventArgs(reject));
        }

        protected void OnNewTrade(IFIXInstrument instrument, Trade trade) {
            // The filter gets instrument.Symbol, so instrument must be non-null whenever a filter
            // is set. A null result drops the trade for both subscribers and the bar factory.
            if (marketDataFilter != null)
                trade = marketDataFilter.FilterTrade(trade, instrument.Symbol);

            if (trade != null) {
                // NewTrade subscribers are notified before the bar factory receives the trade.
                if (NewTrade != null) 
                    NewTrade(this, new TradeEventArgs(trade, instrument, this as IMarketDataProvider));

                if (BarFactory != null)
                    BarFactory.OnNewTrade(instrument, trade);
            }
        }

        protected void OnNewQuote(IFIXInstrument instrument, Quote quote) {
            // Same rule as trades: a null result from the filter drops the quote for both
            // subscribers and the bar factory.
            if (marketDataFilter != null)
                quote = marketDataFilter.FilterQuote(quote, instrument.Symbol);

            if (quote != null) {
                if (NewQuote != null)
                    NewQuote(this, new QuoteEventArgs(quote, instrument, this as IMarketDataProvider));

                if (BarFactory != null)
                    BarFactory.OnNewQuote(instrument, quote);
            }
        }

        /// <summary>
        /// Market depth bypasses the filter and the bar factory.
        /// </summary>
        protected void OnNewMarketDepth(IFIXInstrument instrument, MarketDepth marketDepth) {
            if (NewMarketDepth != null)
                NewMarketDepth(this, new MarketDepthEventArgs(marketDepth, instrument, this as IMarketDataProvider));
        }

        protected void OnNewBarOpen(IFIXInstrument instrument, Bar bar) {
            // Bars are filtered and raised but never sent to BarFactory, so factory-built bars
            // returning here do not re-enter the factory.
            if (marketDataFilter != null)
                bar = marketDataFilter.FilterBarOpen(bar, instrument.Symbol);

            if (bar != null)
                if (NewBarOpen != null)
                    NewBarOpen(this, new BarEventArgs(bar, instrument, this as IMarketDataProvider));
        }

        protected void OnNewBar(IFIXInstrument instrument, Bar bar) {
            if (marketDataFilter != null)
                bar = marketDataFilter.FilterBar(bar, instrument.Symbol);

            if (bar != null)
                if (NewBar != null)
                    NewBar(this, new BarEventArgs(bar, instrument, this as IMarketDataProvider));
        }

        /// <summary>
        /// Carries only the bar size; no instrument is attached.
        /// </summary>
        protected void OnNewBarSlice(long barSize) {
            if (NewBarSlice != null)
                NewBarSlice(this, new BarSliceEventArgs(barSize, this as IMarketDataProvider));
        }

        // logging
        private void InitLogging() {
            // Set before OnInitLogging so an override can turn it off. The DefaultValue attribute
            // only informs designers and sets no value.
            LoggingEnabled = true;
            OnInitLogging();
        }

        protected virtual void OnInitLogging() {
        }

        [DisplayName("Enabled")]
        [Category("Logging")]
        [Browsable(false)]
        [DefaultValue(true)]
        public virtual bool LoggingEnabled { get; set; }

        // settings
        private void InitSettings() {
            OnInitSettings();
        }

        /// <summary>
        /// Collects errors from OnValidateSettings into a new list; the base hook adds nothing, so
        /// validation passes unless overridden.
        /// </summary>
        private ProviderSettingErrorList ValidateSettings() {
            ProviderSettingErrorList errors = new ProviderSettingErrorList();
            OnValidateSettings(errors);
            return errors;
        }

        protected virtual void OnInitSettings() {
        }

        protected virtual void OnValidateSettings(ProviderSettingErrorList errors) {
        }

        // execution
        public event ExecutionReportEventHandler ExecutionReport;
        public event OrderCancelRejectEventHandler OrderCancelReject;

        private void InitExecutionProvider() {
            OnInitExecutionProvider();
        }

        protected virtual void OnInitExecutionProvider() {
        }

        /// <summary>
        /// When not connected, the order is rejected locally through an ExecutionReport instead of
        /// reaching OnSend.
        /// </summary>
        public virtual void SendNewOrderSingle(NewOrderSingle order) {
            if (IsConnected)
                OnSend(order);
            else
                Reject(order, "Provider is not connected");
        }

        public virtual void SendOrderCancelRequest(OrderCancelRequest request) {
            // Cancel and cancel/replace requests refused while disconnected use
            // CxlRejReason.BrokerOption.
            if (IsConnected)
                OnSend(request);
            else
                Reject(request, CxlRejReason.BrokerOption, "Provider is not connected");
        }

        public virtual void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request) {
            if (IsConnected)
                OnSend(request);
            else
                Reject(request, CxlRejReason.BrokerOption, "Provider is not connected");
        }

        /// <summary>
        /// A new BrokerInfo on each call, filled in by OnGetBrokerInfo; the base returns it
        /// unfilled.
        /// </summary>
        public virtual BrokerInfo GetBrokerInfo() {
            BrokerInfo brokerInfo = new BrokerInfo();
            OnGetBrokerInfo(brokerInfo);
            return brokerInfo;
        }

        /// <summary>
        /// Not gated by IsConnected, unlike the Send methods.
        /// </summary>
        public virtual void RegisterOrder(NewOrderSingle order) {
            OnRegisterOrder(order);
        }

        protected virtual void OnSend(NewOrderSingle order) {
        }

        protected virtual void OnSend(OrderCancelRequest request) {
        }

        protected virtual void OnSend(OrderCancelReplaceRequest request) {
        }

        protected virtual void OnGetBrokerInfo(BrokerInfo brokerInfo) {
        }

        protected virtual void OnRegisterOrder(NewOrderSingle order) {
        }
        
        protected void OnExecutionReport(ExecutionReport report) {
            if (ExecutionReport != null)
                ExecutionReport(this, new ExecutionReportEventArgs(report));
        }
        
        protected void OnOrderCancelReject(OrderCancelReject reject) {
            if (OrderCancelReject != null)
                OrderCancelReject(this, new OrderCancelRejectEventArgs(reject));
        }

        /// <summary>
        /// Builds a rejected ExecutionReport from the order and raises it. Price, StopPx and
        /// ExpireTime are copied only if the order contains those FIX fields, so absent fields stay
        /// unset in the report. No quantity is filled: an order for 100 gives CumQty 0 and
        /// LeavesQty 100.
        /// </summary>
        protected void Reject(NewOrderSingle order, string text = null) {

            ExecutionReport executionReport = new ExecutionReport();

            executionReport.TransactTime = Clock.Now;
            executionReport.ClOrdID = order.ClOrdID;
            executionReport.Symbol = order.Symbol;
            executionReport.Side = order.Side;
            executionReport.OrderQty = order.OrderQty;
            executionReport.OrdType = order.OrdType;

            if (order.ContainsField(FIXFields.Price))
                executionReport.Price = order.Price;
            if (order.ContainsField(FIXFields.StopPx))
                executionReport.StopPx = order.StopPx;

            executionReport.TimeInForce = order.TimeInForce;
            if (order.ContainsField(FIXFields.ExpireTime))
                executionReport.ExpireTime = order.ExpireTime;

            executionReport.CumQty = 0;
            executionReport.LeavesQty = order.OrderQty;

            executionReport.ExecType = ExecType.Rejected;
            executionReport.OrdStatus = OrdStatus.Rejected;

            // Text stays unset when no text is given.
            if (text != null)
                executionReport.Text = text;

            OnExecutionReport(executionReport);
        }

        protected void Reject(NewOrderSingle order, string format, params object[] args) {
            // A call like Reject(order, "text") binds to the optional-parameter overload above,
            // because normal form beats the expanded params form; this overload applies only when
            // format arguments follow.
            Reject(order,string.Format(format, args));
        }

        protected void Reject(OrderCancelRequest request, CxlRejReason reason, string text = null) {
            // Cancel requests and cancel/replace requests share CancelReject and differ only in
            // CxlRejResponseTo.
            CancelReject(request.OrigClOrdID, request.ClOrdID, CxlRejResponseTo.OrderCancelRequest, reason, text);
        }

        protected void Reject(OrderCancelRequest request, CxlRejReason reason, string format, params object[] args) {
            Reject(request, reason, string.Format(format, args));
        }

        protected void Reject(OrderCancelReplaceRequest request, CxlRejReason reason, string text = null) {
            CancelReject(request.OrigClOrdID, request.ClOrdID, CxlRejResponseTo.OrderCancelReplaceRequest, reason, text);
        }

        protected void Reject(OrderCancelReplaceRequest request, CxlRejReason reason, string format, params object[] args) {
            Reject(request, reason, string.Format(format, args));
        }

        /// <summary>
        /// Builds an OrderCancelReject stamped with Clock.Now and carrying both order ids, then
        /// raises it through OnOrderCancelReject.
        /// </summary>
        private void CancelReject(string origClOrdID, string clOrdID, CxlRejResponseTo responseTo, CxlRejReason reason, string text) {
            OrderCancelReject cancelReject = new OrderCancelReject();
            cancelReject.TransactTime = Clock.Now;
            cancelReject.OrigClOrdID = origClOrdID;
            cancelReject.ClOrdID = clOrdID;
            cancelReject.CxlRejResponseTo = responseTo;
            cancelReject.CxlRejReason = reason;
            // Every cancel reject built here reports OrdStatus.New, whatever the order's actual
            // state.
            cancelReject.OrdStatus = OrdStatus.New;

            if (text != null)
                cancelReject.Text = text;

            OnOrderCancelReject(cancelReject);
        }

    }
}

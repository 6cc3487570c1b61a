/*
 * Connects the program's data and order interfaces to an XTAPI session. The public Send methods
 * check the connection flag and put FIX requests on requestQueue. XTAPI callbacks for instruments,
 * order sets and fills turn the arrays they read into quotes, trades and execution reports. Those
 * results, along with errors and connection changes, go onto eventQueue, which a background thread
 * started in the constructor drains and raises as events; that thread also feeds quotes and trades
 * to the bar factory, whose bars come back through the OnFactory handlers. The callbacks that read
 * the subscription dictionaries and fill trackers lock the instance.
 */
namespace DrameTix.TT
{
    using BlockingQueues;
    using FlagEvents;
    using InstrumentBindings;
    using InstrumentKeys;
    using OrderExecution;
    using DrameTix;
    using DrameTix.Data;
    using DrameTix.FIX;
    using DrameTix.Instruments;
    using DrameTix.Providers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using TextLookup;
    using TtObjectSelectors;
    using global::XTAPI;

    public partial class XTAPI : IMarketDataProvider, IExecutionProvider, IProvider
    {
        /// <summary>
        /// Set through the BarFactory property so that its bar events are attached to or detached
        /// from this provider's handlers.
        /// </summary>
        private IBarFactory barFactory;
        /// <summary>
        /// Read by the Send methods, Status and IsConnected; OnInitializeStatus sets it to true
        /// when it receives status 0x20.
        /// </summary>
        private bool isConnected = false;
        /// <summary>
        /// Set by Connect and cleared by Disconnect, and by OnInitializeStatus on status 0x10.
        /// </summary>
        private bool keepConnected;
        /// <summary>
        /// Ends the ProcessEvents loop once it is true; Shutdown sets it and Connect clears it.
        /// </summary>
        private bool isShutdown;
        /// <summary>
        /// Holds market data, new order and cancel requests from the public Send methods, which
        /// return right after queuing.
        /// </summary>
        private BlockingQueue<FIXMessage> requestQueue = new BlockingQueue<FIXMessage>();
        /// <summary>
        /// Every outgoing event (quotes, trades, execution reports, errors, connection flags)
        /// passes through this queue, so subscribers receive them on the ProcessEvents thread in
        /// the order they were queued.
        /// </summary>
        private BlockingQueue<EventArgs> eventQueue = new BlockingQueue<EventArgs>();
        /// <summary>
        /// Shared by quote and trade subscriptions for the same InstrumentKey2, so removing an
        /// entry affects both kinds.
        /// </summary>
        private Dictionary<InstrumentKey2, InstrumentBinding> instrumentBindings = new Dictionary<InstrumentKey2, InstrumentBinding>();
        /// <summary>
        /// Maps a subscribed key to the program's Instrument; EmitTrade only reports trades for
        /// keys found here.
        /// </summary>
        private Dictionary<InstrumentKey2, Instrument> tradeSubscriptions = new Dictionary<InstrumentKey2, Instrument>();
        /// <summary>
        /// Maps a subscribed key to the program's Instrument; EmitQuote only reports quotes for
        /// keys found here.
        /// </summary>
        private Dictionary<InstrumentKey2, Instrument> quoteSubscriptions = new Dictionary<InstrumentKey2, Instrument>();
        /// <summary>
        /// Keyed by the local key that XTAPI returns as element 0 of the order and fill key arrays;
        /// updates whose key is missing are only logged.
        /// </summary>
        private Dictionary<string, OrderFillTracker> orderTrackers = new Dictionary<string, OrderFillTracker>();
        private Dictionary<string, string> orderIdMap = new Dictionary<string, string>();
        private bool consoleOutput;
        private bool logFileOutput;
        private LogFile logFile;
        private string productContractSeparator;
        private List<string> accounts = new List<string>();
        /// <summary>
        /// Used as the account of any new order whose Account is the empty string.
        /// </summary>
        private string customer = "<Default>";
        private IMarketDataFilter marketDataFilter;

        public event MarketDataRequestRejectEventHandler MarketDataRequestReject;

        public event MarketDataEventHandler NewMarketData;

        public event BarEventHandler NewBar;

        public event CorporateActionEventHandler NewCorporateAction;

        public event QuoteEventHandler NewQuote;

        public event TradeEventHandler NewTrade;

        public event FundamentalEventHandler NewFundamental;

        public event BarEventHandler NewMarketBar;

        public event MarketDepthEventHandler NewMarketDepth;

        public event BarEventHandler NewBarOpen;

        public event BarSliceEventHandler NewBarSlice;

        public event MarketDataSnapshotEventHandler MarketDataSnapshot;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler StatusChanged;

        public event ProviderErrorEventHandler Error;

        public event ExecutionReportEventHandler ExecutionReport;

        public event OrderCancelRejectEventHandler OrderCancelReject;

        /// <summary>
        /// Builds the provider in a usable state, starts its event thread and registers it with
        /// ProviderManager.
        /// </summary>
        public XTAPI()
        {
            this.logFile = new LogFile("XTAPI.log");
            // Goes through the property setter, so the same trimming rule applies as for later
            // changes.
            this.ProductContractSeparator = " ";
            // Assigned through the property so that the factory's NewBar, NewBarOpen and
            // NewBarSlice events are hooked up from the start.
            this.BarFactory = new BarFactory(false);
            // IsBackground keeps this thread from holding the process open; it runs until
            // isShutdown is set.
            Thread eventThread = new Thread(new ThreadStart(this.ProcessEvents)) {
                Name="XTAPI",
                IsBackground=true
            };
            eventThread.Start();
            // Registration happens last, after the event thread is running.
            ProviderManager.Add(this);
        }

        /// <summary>
        /// Default account for orders that arrive with an empty Account; no checks are made on the
        /// value.
        /// </summary>
        [Category("Settings"), DefaultValue("<Default>"), Editor(typeof(CustomerSelectorEditor), typeof(UITypeEditor))]
        public string Customer
        {
            get
            {
                return this.customer;
            }
            set
            {
                this.customer = value;
            }
        }

        /// <summary>
        /// Splits a combined product symbol into product and contract parts in CreateInstrumentKey.
        /// </summary>
        [Category("Settings"), DefaultValue(" ")]
        public string ProductContractSeparator
        {
            get
            {
                return this.productContractSeparator;
            }
            set
            {
                // The value is trimmed, so whitespace-only input becomes empty and falls back to a
                // single space; for example "  - " is stored as "-" and "   " as " ". A null value
                // throws on Trim.
                this.productContractSeparator = value.Trim();
                if (this.productContractSeparator == string.Empty)
                {
                    this.productContractSeparator = " ";
                }
            }
        }

        [Category("Debug"), Description("Gets or sets a value indicating whether the provider writes debug information to the output console."), DefaultValue(false)]
        public bool ConsoleOutput
        {
            get
            {
                return this.consoleOutput;
            }
            set
            {
                this.consoleOutput = value;
            }
        }

        [DefaultValue(false), Category("Debug"), Description("Gets or sets a value indicating whether the provider writes debug information to the log file.")]
        public bool LogFileOutput
        {
            get
            {
                return this.logFileOutput;
            }
            set
            {
                this.logFileOutput = value;
            }
        }

        /// <summary>
        /// True when either debug output is on; callers test it before building debug strings, so
        /// formatting is skipped when both are off.
        /// </summary>
        private bool IsDebugEnabled()
        {
            return this.consoleOutput || this.logFileOutput;
        }

        [Category("Bar Factory")]
        public IBarFactory BarFactory
        {
            get
            {
                return this.barFactory;
            }
            // Detaches the three handlers from the old factory before attaching them to the new
            // one, so an old factory no longer sends bars through this provider. Null is allowed,
            // and then quotes and trades are not forwarded to any factory.
            set
            {
                if (this.barFactory != null)
                {
                    this.barFactory.NewBar -= new DrameTix.Providers.BarEventHandler(this.OnFactoryBar);
                    this.barFactory.NewBarOpen -= new DrameTix.Providers.BarEventHandler(this.OnFactoryBarOpen);
                    this.barFactory.NewBarSlice -= new DrameTix.Providers.BarSliceEventHandler(this.OnFactoryBarSlice);
                }
                this.barFactory = value;
                if (this.barFactory != null)
                {
                    this.barFactory.NewBar += new DrameTix.Providers.BarEventHandler(this.OnFactoryBar);
                    this.barFactory.NewBarOpen += new DrameTix.Providers.BarEventHandler(this.OnFactoryBarOpen);
                    this.barFactory.NewBarSlice += new DrameTix.Providers.BarSliceEventHandler(this.OnFactoryBarSlice);
                }
            }
        }

        [Browsable(false)]
        public DrameTix.Providers.IMarketDataFilter MarketDataFilter
        {
            get
            {
                return this.marketDataFilter;
            }
            set
            {
                this.marketDataFilter = value;
            }
        }

        /// <summary>
        /// When not connected, an error is queued and the request is dropped, not held for later.
        /// </summary>
        public void SendMarketDataRequest(FIXMarketDataRequest request)
        {
            if (!this.isConnected)
            {
                this.EmitError("Connection error");
                return;
            }
            this.requestQueue.Enqueue(request);
        }

        [Category("Information")]
        public string Name
        {
            get
            {
                return "XTAPI";
            }
        }

        [Category("Information")]
        public string Title
        {
            get
            {
                return "TT API (v. 5.19.1)";
            }
        }

        [Category("Information")]
        public byte Id
        {
            get
            {
                return 0x2a;
            }
        }

        [Category("Information")]
        public string URL
        {
            get
            {
                return "http://www.tradingtechnologies.com";
            }
        }

        [Category("Status")]
        public bool IsConnected
        {
            get
            {
                return this.isConnected;
            }
        }

        /// <summary>
        /// Derived only from isConnected; no other status is reported.
        /// </summary>
        [Category("Status")]
        public ProviderStatus Status
        {
            get
            {
                if (!this.isConnected)
                {
                    return ProviderStatus.Disconnected;
                }
                return ProviderStatus.Connected;
            }
        }

        /// <summary>
        /// Returns at once; the connection is made on a separate thread, and success shows up later
        /// as a Connected event. Calling it while connected queues an error and does nothing else.
        /// </summary>
        public void Connect()
        {
            if (this.isConnected)
            {
                this.EmitError("Already connected");
            }
            else
            {
                // Both flags are set before the init thread starts, so RunApiInitialize sees the
                // new state.
                this.keepConnected = true;
                this.isShutdown = false;
                Thread initThread = new Thread(new ThreadStart(this.RunApiInitialize)) {
                    Name="XTAPI ApiInitialize thread"
                };
                // The apartment state must be set before Start, as .NET does not allow changing it
                // once the thread runs.
                initThread.SetApartmentState(ApartmentState.MTA);
                initThread.Start();
            }
        }

        /// <summary>
        /// Starts the connection, then passes the timeout to ProviderManager.WaitConnected.
        /// </summary>
        public void Connect(int timeout)
        {
            this.Connect();
            ProviderManager.WaitConnected(this, timeout);
        }

        /// <summary>
        /// Only clears keepConnected; isConnected and the Disconnected event are not changed here.
        /// </summary>
        public void Disconnect()
        {
            this.keepConnected = false;
        }

        /// <summary>
        /// isShutdown is set first, so the event loop stops at its next check, and then
        /// keepConnected is cleared through Disconnect.
        /// </summary>
        public void Shutdown()
        {
            this.isShutdown = true;
            this.Disconnect();
        }

        public void SendOrderStatusRequest(OrderStatusRequest request)
        {
            throw new NotSupportedException();
        }

        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Queues the order when connected; otherwise only an error is queued and the order is
        /// dropped.
        /// </summary>
        public void SendNewOrderSingle(NewOrderSingle order)
        {
            if (!this.isConnected)
            {
                this.EmitError("Connection error");
            }
            else
            {
                // Only an exact empty string is replaced by the customer; a null Account is left
                // as it is.
                if (order.Account == "")
                {
                    order.Account = this.customer;
                }
                if (this.IsDebugEnabled())
                {
                    this.WriteDebug(string.Format("NewOrderSingle( {{ ClOrdID={0} Side={1} Symbol={2} OrdType={3} OrderQty={4} Price={5} StopPx={6} Account={7} }} )", new object[] { order.ClOrdID, order.Side, order.Symbol, order.OrdType, order.OrderQty, order.Price, order.StopPx, order.Account }));
                }
                // The "done" message below means the order was queued, not that it was sent or
                // accepted.
                this.requestQueue.Enqueue(order);
                if (this.IsDebugEnabled())
                {
                    this.WriteDebug(string.Format("NewOrderSingle( {0} ) - done", order.ClOrdID));
                }
            }
        }

        /// <summary>
        /// Same connection rule as the other Send methods: when not connected, an error is queued
        /// and the request is dropped.
        /// </summary>
        public void SendOrderCancelRequest(OrderCancelRequest request)
        {
            if (!this.isConnected)
            {
                this.EmitError("Connection error");
            }
            else
            {
                this.requestQueue.Enqueue(request);
            }
        }

        /// <summary>
        /// Makes one BrokerAccount for each name in accounts; with no accounts the result has an
        /// empty Accounts list.
        /// </summary>
        public BrokerInfo GetBrokerInfo()
        {
            BrokerInfo info = new BrokerInfo();
            foreach (string accountName in this.accounts)
            {
                BrokerAccount account = new BrokerAccount(accountName);
                info.Accounts.Add(account);
            }
            return info;
        }

        public void RegisterOrder(NewOrderSingle order)
        {
        }

        /// <summary>
        /// Runs on the background thread made in the constructor and raises every queued event on
        /// that single thread, in queue order.
        /// </summary>
        private void ProcessEvents()
        {
            while (!this.isShutdown)
            {
                // The one-second timeout lets the loop come back regularly to test isShutdown; a
                // null result is skipped.
                EventArgs e = this.eventQueue.Dequeue((int) TimeSpan.FromSeconds(1.0).TotalMilliseconds);
                if (e != null)
                {
                    // Quotes and trades go to subscribers first and then to the bar factory, whose
                    // bars come back through OnFactoryBar and related handlers.
                    if (e is QuoteEventArgs)
                    {
                        QuoteEventArgs quoteArgs = (QuoteEventArgs) e;
                        if (this.NewQuote != null)
                        {
                            this.NewQuote(this, quoteArgs);
                        }
                        if (this.barFactory != null)
                        {
                            this.barFactory.OnNewQuote(quoteArgs.Instrument, quoteArgs.Quote);
                        }
                    }
                    else if (e is TradeEventArgs)
                    {
                        TradeEventArgs tradeArgs = (TradeEventArgs) e;
                        if (this.NewTrade != null)
                        {
                            this.NewTrade(this, tradeArgs);
                        }
                        if (this.barFactory != null)
                        {
                            this.barFactory.OnNewTrade(tradeArgs.Instrument, tradeArgs.Trade);
                        }
                    }
                    else if (e is ExecutionReportEventArgs)
                    {
                        if (this.ExecutionReport != null)
                        {
                            this.ExecutionReport(this, (ExecutionReportEventArgs) e);
                        }
                    }
                    else if (e is ProviderErrorEventArgs)
                    {
                        // The Error handler takes only the event args, unlike the other events,
                        // which also receive the sender.
                        if (this.Error != null)
                        {
                            this.Error((ProviderErrorEventArgs) e);
                        }
                    }
                    else if (e is FlagEventArgs)
                    {
                        // The flag holds the value of isConnected at the moment
                        // EmitConnectionStatus queued it, not its current value.
                        bool connected = ((FlagEventArgs) e).Flag;
                        if (connected)
                        {
                            if (this.Connected != null)
                            {
                                this.Connected(this, EventArgs.Empty);
                            }
                        }
                        else if (this.Disconnected != null)
                        {
                            this.Disconnected(this, EventArgs.Empty);
                        }
                        // StatusChanged follows either Connected or Disconnected, so a subscriber
                        // sees both events for each change.
                        if (this.StatusChanged != null)
                        {
                            this.StatusChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with the status of XTAPI initialization. Status 0x20 marks the provider connected
        /// and queues a connection event; status 0x10 clears keepConnected and queues the message
        /// as an error; any other status is only written to debug output.
        /// </summary>
        private void OnInitializeStatus(int status, string message)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("AsyncXtapiInitializeCallback: message={0} status={1}", message, status));
            }
            switch (status)
            {
                case 0x20:
                    this.isConnected = true;
                    this.EmitConnectionStatus();
                    return;

                case 0x10:
                    this.keepConnected = false;
                    this.EmitError(message);
                    break;
            }
        }

        /// <summary>
        /// A successful quote subscription sends the current best bid and ask at once, without
        /// waiting for an update.
        /// </summary>
        private void OnQuoteInstrumentFound(TTInstrNotify notify, TTInstrObj instrument)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("Instrument subscribe succeeded for {0}", instrument.SeriesKey));
            }
            this.EmitQuote(instrument);
        }

        private void OnTradeInstrumentFound(TTInstrNotify notify, TTInstrObj instrument)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("Instrument updated for {0}", instrument.SeriesKey));
            }
            this.EmitTrade(instrument);
        }

        /// <summary>
        /// Removes the key from both instrumentBindings and quoteSubscriptions, so later updates
        /// for it are ignored, then queues the rejection as an error.
        /// </summary>
        private void OnQuoteInstrumentNotFound(TTInstrNotify notify, TTInstrObj instrument)
        {
            InstrumentKey2 key = new InstrumentKey2(instrument);
            // The binding is shared with any trade subscription on the same key, so that one loses
            // its binding as well.
            this.instrumentBindings.Remove(key);
            this.quoteSubscriptions.Remove(key);
            string message = string.Format("Instrument subscribe rejected for {0}", instrument.SeriesKey);
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(message);
            }
            this.EmitError(message);
        }

        /// <summary>
        /// Mirrors OnQuoteInstrumentNotFound for trades: the binding and the trade subscription for
        /// the key are removed and the rejection is queued as an error.
        /// </summary>
        private void OnTradeInstrumentNotFound(TTInstrNotify notify, TTInstrObj instrument)
        {
            InstrumentKey2 key = new InstrumentKey2(instrument);
            this.instrumentBindings.Remove(key);
            this.tradeSubscriptions.Remove(key);
            string message = string.Format("Instrument subscribe rejected for {0}", instrument.SeriesKey);
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(message);
            }
            this.EmitError(message);
        }

        /// <summary>
        /// Each quote update builds a new Quote from the instrument's current best bid and ask.
        /// </summary>
        private void OnQuoteUpdate(TTInstrNotify notify, TTInstrObj instrument)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("QuoteFill for {0}", instrument.SeriesKey));
            }
            this.EmitQuote(instrument);
        }

        private void OnTradeUpdate(TTInstrNotify notify, TTInstrObj instrument)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("TT_API_INSTR_NOTIFY_TYPE_PRICE_CHANGE for {0}", instrument.SeriesKey));
            }
            this.EmitTrade(instrument);
        }

        /// <summary>
        /// Reads the instrument's best bid and ask and queues a quote, but only when its key is in
        /// quoteSubscriptions.
        /// </summary>
        private void EmitQuote(TTInstrObj ttInstrument)
        {
            // The lock serializes this with the other callbacks that read the subscription and
            // tracker dictionaries.
            lock (this)
            {
                Instrument instrument;
                if (this.quoteSubscriptions.TryGetValue(new InstrumentKey2(ttInstrument), out instrument))
                {
                    try
                    {
                        // Elements 0 and 2 are unboxed as double and 1 and 3 as int, in that
                        // order, for the Quote constructor together with Clock.Now; a value of any
                        // other boxed type throws InvalidCastException, which the catch below
                        // turns into an error.
                        Array bidAsk = (Array) ttInstrument.get_Get("BEST_BID_ASK");
                        DrameTix.Data.Quote quote = new DrameTix.Data.Quote(Clock.Now, (double) bidAsk.GetValue(0), (int) bidAsk.GetValue(1), (double) bidAsk.GetValue(2), (int) bidAsk.GetValue(3));
                        if (this.IsDebugEnabled())
                        {
                            this.WriteDebug(string.Format("Quote: {0}", quote.ToString()));
                        }
                        // The filter gets the instrument's FIX symbol and may return null, which
                        // drops the quote.
                        if (this.MarketDataFilter != null)
                        {
                            quote = this.MarketDataFilter.FilterQuote(quote, ((FIXInstrument) instrument).Symbol);
                        }
                        if (quote != null)
                        {
                            this.eventQueue.Enqueue(new QuoteEventArgs(quote, instrument, this));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (this.IsDebugEnabled())
                        {
                            this.WriteDebug(exception.ToString());
                        }
                        // The exception message is queued as a provider error, with ": " added to
                        // its end, and no quote is sent.
                        this.EmitError(exception.Message + ": ");
                    }
                }
            }
        }

        /// <summary>
        /// Reads the instrument's last trade and queues it, but only when its key is in
        /// tradeSubscriptions.
        /// </summary>
        private void EmitTrade(TTInstrObj ttInstrument)
        {
            lock (this)
            {
                Instrument instrument;
                if (this.tradeSubscriptions.TryGetValue(new InstrumentKey2(ttInstrument), out instrument))
                {
                    try
                    {
                        Array lastTrade = (Array) ttInstrument.get_Get("LAST_TRADE");
                        int lastQty = (int) lastTrade.GetValue(2);
                        double lastPrice = (double) lastTrade.GetValue(0);
                        // Element 2 is used as the size when positive, or else element 1. For
                        // example [101.5, 3, 0] gives size 3, while [101.5, 3, 5] gives size 5.
                        int size = (lastQty > 0) ? lastQty : ((int) lastTrade.GetValue(1));
                        DrameTix.Data.Trade trade = new DrameTix.Data.Trade(Clock.Now, lastPrice, size);
                        if (this.IsDebugEnabled())
                        {
                            this.WriteDebug(string.Format("Trade: {0}", trade.ToString()));
                        }
                        if (this.MarketDataFilter != null)
                        {
                            // The filter may return null, which drops the trade; an exception from
                            // a cast or the filter goes to the catch and is queued as an error.
                            trade = this.MarketDataFilter.FilterTrade(trade, ((FIXInstrument) instrument).Symbol);
                        }
                        if (trade != null)
                        {
                            this.eventQueue.Enqueue(new TradeEventArgs(trade, instrument, this));
                        }
                    }
                    catch (Exception exception)
                    {
                        if (this.IsDebugEnabled())
                        {
                            this.WriteDebug(exception.ToString());
                        }
                        this.EmitError(exception.Message + ": ");
                    }
                }
            }
        }

        /// <summary>
        /// Receives finished bars from the bar factory, runs them through the filter and raises
        /// NewBar with this provider as the sender.
        /// </summary>
        private void OnFactoryBar(object sender, DrameTix.Providers.BarEventArgs args)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("Bar: {0}", args.Bar.ToString()));
            }
            DrameTix.Data.Bar bar = args.Bar;
            if (this.MarketDataFilter != null)
            {
                bar = this.MarketDataFilter.FilterBar(bar, args.Instrument.Symbol);
            }
            // A null result from the filter suppresses the event.
            if ((bar != null) && (this.NewBar != null))
            {
                this.NewBar(this, new DrameTix.Providers.BarEventArgs(bar, args.Instrument, this));
            }
        }

        /// <summary>
        /// Same path as OnFactoryBar for bar-open events, using FilterBarOpen.
        /// </summary>
        private void OnFactoryBarOpen(object sender, DrameTix.Providers.BarEventArgs args)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("BarOpen: {0}", args.Bar.ToString()));
            }
            DrameTix.Data.Bar bar = args.Bar;
            if (this.MarketDataFilter != null)
            {
                bar = this.MarketDataFilter.FilterBarOpen(bar, args.Instrument.Symbol);
            }
            if ((bar != null) && (this.NewBarOpen != null))
            {
                this.NewBarOpen(this, new DrameTix.Providers.BarEventArgs(bar, args.Instrument, this));
            }
        }

        /// <summary>
        /// Bar slices are not filtered; they are passed on with this provider as the sender.
        /// </summary>
        private void OnFactoryBarSlice(object sender, DrameTix.Providers.BarSliceEventArgs args)
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug(string.Format("BarSlice: {0}", args.BarSize));
            }
            if (this.NewBarSlice != null)
            {
                this.NewBarSlice(this, new DrameTix.Providers.BarSliceEventArgs(args.BarSize, this));
            }
        }

        /// <summary>
        /// Errors are queued, not raised directly, so they reach the Error event on the event
        /// thread in order with other events.
        /// </summary>
        private void EmitError(int id, int code, string message)
        {
            this.eventQueue.Enqueue(new ProviderErrorEventArgs(this, id, code, message));
        }

        /// <summary>
        /// Uses -1 for both the id and the code.
        /// </summary>
        private void EmitError(string message)
        {
            this.EmitError(-1, -1, message);
        }

        /// <summary>
        /// Takes a snapshot of isConnected when queued; ProcessEvents turns it into Connected or
        /// Disconnected plus StatusChanged.
        /// </summary>
        private void EmitConnectionStatus()
        {
            this.eventQueue.Enqueue(new FlagEventArgs(this.isConnected));
        }

        private void EmitExecutionReport(ExecutionReport report)
        {
            this.eventQueue.Enqueue(new ExecutionReportEventArgs(report));
        }

        /// <summary>
        /// Goes through every order tracker in the set and turns order-key updates into New,
        /// PendingCancel or Cancelled execution reports for orders found in orderTrackers.
        /// </summary>
        private void OnOrderSetUpdate(TTOrderSet orderSet)
        {
            lock (this)
            {
                try
                {
                    TTOrderTrackerObj orderTracker;
                    // The loop stops when NextOrderTracker returns null. The try block covers the
                    // whole loop, so an exception ends processing of the remaining trackers in the
                    // set.
                    while ((orderTracker = orderSet.NextOrderTracker) != null)
                    {
                        // A tracker with a new order is read through UPDATE_ORDERKEYS; one without
                        // is read from the old order through UPDATE_OLD_ORDERKEYS.
                        if (orderTracker.HasNewOrder != 0)
                        {
                            TTOrderObj newOrder = orderTracker.NewOrder;
                            // Element 0 is the local key used in orderTrackers, element 1 the int
                            // update reason, and element 7 the text copied into pending-cancel
                            // reports.
                            Array orderKeys = (Array) newOrder.get_Get("UPDATE_ORDERKEYS");
                            string localKey = (string) orderKeys.GetValue(0);
                            if (this.orderTrackers.ContainsKey(localKey))
                            {
                                if (this.IsDebugEnabled())
                                {
                                    this.WriteDebug(string.Format("OrderSetCallback: new order UPDATE_ORDERKEYS: {0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", new object[] { orderKeys.GetValue(0), orderKeys.GetValue(1), orderKeys.GetValue(2), orderKeys.GetValue(3), orderKeys.GetValue(4), orderKeys.GetValue(5), orderKeys.GetValue(6), orderKeys.GetValue(7) }));
                                }
                                OrderFillTracker tracker = this.orderTrackers[localKey];
                                int updateReason = (int) orderKeys.GetValue(1);
                                // Reason 8200 gives a New report with nothing filled (CumQty and
                                // AvgPx are 0), and 8207 gives a PendingCancel report. Any other
                                // reason adds no report.
                                if (updateReason == 8200)
                                {
                                    ExecutionReport newReport = new ExecutionReport();
                                    newReport.TransactTime = Clock.Now;
                                    newReport.ExecType = ExecType.New;
                                    newReport.OrdStatus = OrdStatus.New;
                                    newReport.ClOrdID = tracker.order.ClOrdID;
                                    newReport.Currency = tracker.order.Currency;
                                    newReport.OrderID = tracker.order.OrderID;
                                    newReport.ExecID = tracker.order.OrderID;
                                    newReport.Symbol = tracker.order.Symbol;
                                    newReport.SecurityType = tracker.order.SecurityType;
                                    newReport.SecurityExchange = tracker.order.SecurityExchange;
                                    newReport.HandlInst = tracker.order.HandlInst;
                                    newReport.Side = tracker.order.Side;
                                    newReport.OrdType = tracker.order.OrdType;
                                    newReport.OrderQty = tracker.order.OrderQty;
                                    newReport.Price = tracker.order.Price;
                                    newReport.StopPx = tracker.order.StopPx;
                                    newReport.LastPx = 0.0;
                                    newReport.LastQty = 0.0;
                                    // LeavesQty comes from the tracker, so it shows any fills
                                    // already applied.
                                    newReport.LeavesQty = tracker.remainingQty;
                                    newReport.CumQty = 0.0;
                                    newReport.AvgPx = 0.0;
                                    this.EmitExecutionReport(newReport);
                                }
                                else if (updateReason == 8207)
                                {
                                    // Unlike the New report, this one carries the tracker's filled
                                    // quantity and average price.
                                    ExecutionReport pendingReport = new ExecutionReport();
                                    pendingReport.TransactTime = Clock.Now;
                                    pendingReport.ExecType = ExecType.PendingCancel;
                                    pendingReport.OrdStatus = OrdStatus.PendingCancel;
                                    pendingReport.ClOrdID = tracker.order.ClOrdID;
                                    pendingReport.Currency = tracker.order.Currency;
                                    pendingReport.OrderID = tracker.order.OrderID;
                                    pendingReport.ExecID = tracker.order.OrderID;
                                    pendingReport.Symbol = tracker.order.Symbol;
                                    pendingReport.SecurityType = tracker.order.SecurityType;
                                    pendingReport.SecurityExchange = tracker.order.SecurityExchange;
                                    pendingReport.HandlInst = tracker.order.HandlInst;
                                    pendingReport.Side = tracker.order.Side;
                                    pendingReport.OrdType = tracker.order.OrdType;
                                    pendingReport.OrderQty = tracker.order.OrderQty;
                                    pendingReport.Price = tracker.order.Price;
                                    pendingReport.StopPx = tracker.order.StopPx;
                                    pendingReport.LastPx = 0.0;
                                    pendingReport.LastQty = 0.0;
                                    pendingReport.LeavesQty = tracker.remainingQty;
                                    pendingReport.CumQty = tracker.filledQty;
                                    pendingReport.AvgPx = tracker.averagePrice;
                                    // Element 7 of the order keys becomes the report's Text.
                                    pendingReport.Text = (string) orderKeys.GetValue(7);
                                    this.EmitExecutionReport(pendingReport);
                                }
                            }
                            else if (this.IsDebugEnabled())
                            {
                                this.WriteDebug("OrderSetCallback: new order local key not found: " + localKey);
                            }
                        }
                        else
                        {
                            // Only the status in element 2 is checked here; it is upper-cased, so
                            // any casing of CONFIRMED matches.
                            TTOrderObj oldOrder = orderTracker.OldOrder;
                            Array oldOrderKeys = (Array) oldOrder.get_Get("UPDATE_OLD_ORDERKEYS");
                            string oldLocalKey = (string) oldOrderKeys.GetValue(0);
                            if (this.orderTrackers.ContainsKey(oldLocalKey))
                            {
                                if (this.IsDebugEnabled())
                                {
                                    this.WriteDebug(string.Format("OrderSetCallback: updated order UPDATE_OLD_ORDERKEYS: {0}|{1}|{2}|{3}|{4}", new object[] { oldOrderKeys.GetValue(0), oldOrderKeys.GetValue(1), oldOrderKeys.GetValue(2), oldOrderKeys.GetValue(3), oldOrderKeys.GetValue(4) }));
                                }
                                OrderFillTracker tracker = this.orderTrackers[oldLocalKey];
                                string orderStatus = ((string) oldOrderKeys.GetValue(2)).ToUpper();
                                // A CONFIRMED status on the old order becomes a Cancelled report;
                                // other statuses add no report.
                                if (orderStatus == "CONFIRMED")
                                {
                                    ExecutionReport cancelReport = new ExecutionReport();
                                    cancelReport.TransactTime = Clock.Now;
                                    cancelReport.ExecType = ExecType.Cancelled;
                                    cancelReport.OrdStatus = OrdStatus.Cancelled;
                                    cancelReport.ClOrdID = tracker.order.ClOrdID;
                                    // OrigClOrdID is set to the order's own ClOrdID, the same
                                    // value as ClOrdID.
                                    cancelReport.OrigClOrdID = tracker.order.ClOrdID;
                                    cancelReport.Currency = tracker.order.Currency;
                                    cancelReport.OrderID = tracker.order.OrderID;
                                    cancelReport.ExecID = tracker.order.OrderID;
                                    cancelReport.Symbol = tracker.order.Symbol;
                                    cancelReport.SecurityType = tracker.order.SecurityType;
                                    cancelReport.SecurityExchange = tracker.order.SecurityExchange;
                                    cancelReport.HandlInst = tracker.order.HandlInst;
                                    cancelReport.Side = tracker.order.Side;
                                    cancelReport.OrdType = tracker.order.OrdType;
                                    cancelReport.OrderQty = tracker.order.OrderQty;
                                    cancelReport.Price = tracker.order.Price;
                                    cancelReport.StopPx = tracker.order.StopPx;
                                    cancelReport.LastPx = 0.0;
                                    cancelReport.LastQty = 0.0;
                                    cancelReport.LeavesQty = tracker.remainingQty;
                                    cancelReport.CumQty = tracker.filledQty;
                                    cancelReport.AvgPx = tracker.averagePrice;
                                    this.EmitExecutionReport(cancelReport);
                                }
                            }
                            else if (this.IsDebugEnabled())
                            {
                                this.WriteDebug("OrderSetCallback: updated order local key not found: " + oldLocalKey);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions are only written to debug output and are not queued as provider
                    // errors, so with debug off they go unseen.
                    if (this.IsDebugEnabled())
                    {
                        this.WriteDebug(exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Turns one XTAPI fill into a Fill or PartialFill execution report for the matching
        /// tracked order, updating the tracker's totals on the way.
        /// </summary>
        private void OnFill(TTFillObj fill)
        {
            lock (this)
            {
                try
                {
                    // Elements used: 0 local key, 1 price as double, 2 quantity as int, 3 fill
                    // type string, 4 order and exec id.
                    Array fillKeys = (Array) fill.get_Get("UPDATE_ORDERKEYS");
                    string localKey = (string) fillKeys.GetValue(0);
                    if (this.orderTrackers.ContainsKey(localKey))
                    {
                        if (this.IsDebugEnabled())
                        {
                            this.WriteDebug(string.Format("FillsCallback: UPDATE_ORDERKEYS: {0}|{1}|{2}|{3}", new object[] { fillKeys.GetValue(0), fillKeys.GetValue(1), fillKeys.GetValue(2), fillKeys.GetValue(3) }));
                        }
                        OrderFillTracker tracker = this.orderTrackers[localKey];
                        NewOrderSingle order = tracker.order;
                        ExecutionReport report = new ExecutionReport();
                        report.TransactTime = Clock.Now;
                        report.ClOrdID = order.ClOrdID;
                        report.Currency = order.Currency;
                        // The fill's id fills both OrderID and ExecID, in place of the order's own
                        // OrderID.
                        report.OrderID = fillKeys.GetValue(4).ToString();
                        report.ExecID = fillKeys.GetValue(4).ToString();
                        report.Symbol = order.Symbol;
                        report.SecurityType = order.SecurityType;
                        report.SecurityExchange = order.SecurityExchange;
                        report.HandlInst = order.HandlInst;
                        report.Side = order.Side;
                        report.OrdType = order.OrdType;
                        report.OrderQty = order.OrderQty;
                        report.Price = order.Price;
                        report.StopPx = tracker.order.StopPx;
                        report.LastPx = (double) fillKeys.GetValue(1);
                        // The quantity must be an int in the array; it is unboxed as int and then
                        // widened to double.
                        report.LastQty = (double) ((int) fillKeys.GetValue(2));
                        // ApplyFill runs before the fill type is checked, so for a type other than
                        // FILL or PARTFILL the tracker totals have already changed when the
                        // exception below stops the report.
                        tracker.ApplyFill(report.LastPx, report.LastQty);
                        // Leaves, cumulative quantity and average price are read after ApplyFill,
                        // so they include this fill.
                        report.LeavesQty = tracker.remainingQty;
                        report.CumQty = tracker.filledQty;
                        report.AvgPx = tracker.averagePrice;
                        // The match is exact and case-sensitive: "FILL" and "PARTFILL" only.
                        string fillType = (string) fillKeys.GetValue(3);
                        if (fillType == "FILL")
                        {
                            report.ExecType = ExecType.Fill;
                            report.OrdStatus = OrdStatus.Filled;
                        }
                        else if (fillType == "PARTFILL")
                        {
                            report.ExecType = ExecType.PartialFill;
                            report.OrdStatus = OrdStatus.PartiallyFilled;
                        }
                        else
                        {
                            // Caught below and written to debug output only; no report and no
                            // provider error are queued.
                            throw new ArgumentException("Unknown fill status: " + fillType);
                        }
                        this.EmitExecutionReport(report);
                    }
                    else if (this.IsDebugEnabled())
                    {
                        this.WriteDebug("FillsCallback: local key not found: " + localKey);
                    }
                }
                catch (Exception exception)
                {
                    if (this.IsDebugEnabled())
                    {
                        this.WriteDebug(exception.ToString());
                    }
                }
            }
        }

        private void OnLoginComplete()
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug("LoginCompleteCallback");
            }
        }

        private void OnReconnectComplete()
        {
            if (this.IsDebugEnabled())
            {
                this.WriteDebug("ReconnectCompleteCallback");
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the provider's account list through it.
        /// </summary>
        internal string[] GetAccounts()
        {
            return this.accounts.ToArray();
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Console lines get a Clock.Now timestamp and an [XTAPI] prefix; log file lines get the
        /// message alone, passed to LogFile.WriteLine with true.
        /// </summary>
        private void WriteDebug(string message)
        {
            if (this.consoleOutput)
            {
                System.Console.WriteLine(string.Format("{0} [XTAPI] {1}", Clock.Now, message));
            }
            if (this.logFileOutput)
            {
                this.logFile.WriteLine(message, true);
            }
        }

        /// <summary>
        /// Builds the subscription key for a market data request group from the instrument's XTAPI
        /// exchange and symbol, the translated product type and a contract string.
        /// </summary>
        private InstrumentKey2 CreateInstrumentKey(FIXGroup group)
        {
            // The group's string value under 0x37 is used as the name to look up in
            // InstrumentManager.
            Instrument instrument = InstrumentManager.Instruments[group.GetStringValue(0x37)];
            if (instrument == null)
            {
                // An unknown instrument gives a default-constructed key rather than an exception.
                return new InstrumentKey2();
            }
            string exchange = instrument.GetSecurityExchange("XTAPI");
            string product = instrument.GetSymbol("XTAPI");
            // The group's 0xa7 value goes through TextLookup2.Translate before it becomes the
            // product type.
            string productType = TextLookup2.Translate(group.GetStringValue(0xa7));
            // The contract defaults to the group's 0x21d date formatted as yyyyMMdd with the
            // invariant culture, so the result does not depend on the machine's locale.
            string contract = group.GetDateTimeValue(0x21d).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            string separator = this.ProductContractSeparator;
            // When the XTAPI symbol holds the separator, the text after the first part replaces
            // the date-based contract.
            if (((separator != null) && (separator != string.Empty)) && product.Contains(separator))
            {
                // With separator " ", "ABC X Y" gives product "ABC" and contract "X Y";
                // RemoveEmptyEntries makes "ABC  X" give contract "X", and "ABC " gives an empty
                // contract.
                string[] parts = product.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                product = parts[0];
                List<string> contractParts = new List<string>(parts);
                contractParts.RemoveAt(0);
                // The remaining parts are joined back with the same separator, so a multi-part
                // contract keeps its internal separators.
                contract = string.Join(separator, contractParts.ToArray());
            }
            return new InstrumentKey2(exchange, product, productType, contract);
        }

    }
}

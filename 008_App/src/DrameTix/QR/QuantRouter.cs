/*
 * Connects a QuantRouterLib client to the platform's market data and multi-route execution
 * provider interfaces. It turns the client's tick, report and broker-info events into the
 * platform's FIX-style messages and events. Connect creates the client once, hooks its events and
 * starts a background loop that sends heartbeats and retries logon after client errors; the
 * connected flag changes only when the client reports login or logout. Market data requests are
 * reference-counted per instrument under subscriptionLock, and incoming ticks are matched back to
 * instruments by request id. Orders go out as commands keyed by a client request id, and two maps
 * under orderLock let cancels, replaces and reports find the order by either key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using App.Conversion;
using App.Editors;
using App.Logging;
using App.ProviderConverters;

namespace DrameTix.QR
{
    /// <summary>
    /// Uses two lock objects: subscriptionLock guards subscriptions and requestIds, and orderLock
    /// guards orders and commandIds. The network sends (Subscribe, Unsubscribe, SendCommand) are
    /// made after leaving these locks.
    /// </summary>
    public class QuantRouter : IMarketDataProvider, IMultiRouteExecutionProvider, IExecutionProvider, IProvider
    {
        /// <summary>
        /// Created on the first Connect and never reset in this class, so later Connect calls reuse
        /// it and only log on again.
        /// </summary>
        private QuantRouterLib.Client client;
        /// <summary>
        /// Set true only by client_LoggedIn and false only by client_LoggedOut, so it follows what
        /// the client reported, not whether Connect was called.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Armed by client_Error. MonitorHeartbeat acts on it only while disconnected and clears it
        /// before each attempt. Disconnect clears it so that a requested logout is not followed by
        /// a retry.
        /// </summary>
        private bool reconnect;
        /// <summary>
        /// Receives every trade and quote that passes the filter, and hands the bars it builds back
        /// through the barFactory_* handlers.
        /// </summary>
        private IBarFactory barFactory;
        /// <summary>
        /// Maps the request id sent to the client to that instrument's subscription state: last
        /// bid, ask, sizes and request count. Incoming ticks are routed by this key.
        /// </summary>
        private Dictionary<int, InstrumentSubscription> subscriptions;
        /// <summary>
        /// Reverse index of subscriptions, from instrument to request id. Both maps are changed
        /// together under subscriptionLock and cleared together on logout.
        /// </summary>
        private Dictionary<IFIXInstrument, int> requestIds;
        /// <summary>
        /// Maps a command id to the ClOrdID it was sent for, and is used to stamp incoming reports
        /// and cancel rejects.
        /// </summary>
        private Dictionary<int, PendingOrder> orders;
        /// <summary>
        /// Maps a ClOrdID to its command id, so cancel and replace requests can address the order
        /// by its OrigClOrdID.
        /// </summary>
        private Dictionary<string, int> commandIds;
        private object subscriptionLock;
        private object orderLock;
        /// <summary>
        /// Holds the latest broker snapshot per provider id; each BrokerInfo event replaces the
        /// entry for its provider.
        /// </summary>
        private Dictionary<byte, BrokerInfo> brokerInfos;
        private MessageLogger logManager;
        /// <summary>
        /// Holds the tag numbers that TranslateToFieldSet never copies into outgoing commands;
        /// InitFieldMask fills it.
        /// </summary>
        private HashSet<int> fieldMask;
        private string connectionString;
        private string username;
        private string password;
        private int heartbeatInterval;
        private int reconnectInterval;
        private LoggerOptions loggerOptions;
        /// <summary>
        /// Route used when an order's Route is 0, and by the parameterless GetBrokerInfo.
        /// </summary>
        private byte defaultRoute;
        /// <summary>
        /// Optional filter; any trade, quote or bar for which it returns null is dropped.
        /// </summary>
        private IMarketDataFilter marketDataFilter;

        /// <summary>
        /// Sets each setting to its default and builds all maps before registering with
        /// ProviderManager, so the provider is fully set up when it is added there. BarFactory is
        /// assigned through its property so that the bar handlers get attached. The message logger
        /// is built on the same LoggerOptions object that LoggerOptionsStr later restores into.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuantRouter()
        {
            this.client = null;
            this.isConnected = false;
            this.reconnect = false;
            this.BarFactory = new BarFactory(false);
            this.ConnectionString = StringTable.ResourceStrings.GetString(288);
            this.Username = this.CreateDefaultUsername();
            this.Password = string.Empty;
            this.DefaultRoute = 2;
            this.HeartbeatInterval = 0;
            this.ReconnectInterval = 0;
            this.LoggerOptions = new LoggerOptions();
            this.logManager = new MessageLogger(this.LoggerOptions);
            this.subscriptions = new Dictionary<int, InstrumentSubscription>();
            this.requestIds = new Dictionary<IFIXInstrument, int>();
            this.orders = new Dictionary<int, PendingOrder>();
            this.commandIds = new Dictionary<string, int>();
            this.subscriptionLock = new object();
            this.orderLock = new object();
            this.brokerInfos = new Dictionary<byte, BrokerInfo>();
            this.fieldMask = new HashSet<int>();
            this.InitFieldMask();
            ProviderManager.Add(this);
        }

        /// <summary>
        /// Read on every Connect call, so a change takes effect at the next logon and leaves an
        /// open session alone.
        /// </summary>
        [DefaultValue("HOST=localhost;PORT=8883")]
        [Category("Settings - Connection")]
        public string ConnectionString
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.connectionString;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.connectionString = value;
            }
        }

        [Category("Settings - Connection")]
        public string Username
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.username;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.username = value;
            }
        }

        [Category("Settings - Connection")]
        public string Password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.password;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// MonitorHeartbeat reads this on each 100 ms pass, so a change applies without
        /// reconnecting. Example: a value of 10 sends a heartbeat on the first pass after login and
        /// then about every 10 s.
        /// </summary>
        [Description("In seconds (0 - disabled)")]
        [Category("Settings - Network")]
        [DefaultValue(0)]
        public int HeartbeatInterval
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.heartbeatInterval;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.heartbeatInterval = value;
            }
        }

        /// <summary>
        /// Only matters after a client error; with 0 the monitor never retries. Example: a value of
        /// 5 retries on the first pass after an error, and spaces later attempts at least 5 s from
        /// the previous one.
        /// </summary>
        [Category("Settings - Network")]
        [Description("In seconds (0 - disable)")]
        [DefaultValue(0)]
        public int ReconnectInterval
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.reconnectInterval;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.reconnectInterval = value;
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Options")]
        [Category("Logging")]
        public LoggerOptions LoggerOptions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.loggerOptions;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                this.loggerOptions = value;
            }
        }

        /// <summary>
        /// Serialized form of LoggerOptions for saving settings. The setter restores state into the
        /// existing object rather than replacing it, so the logger built in the constructor keeps
        /// the same instance.
        /// </summary>
        [Browsable(false)]
        public string LoggerOptionsStr
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.LoggerOptions.SaveState();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.LoggerOptions.RestoreState(value);
            }
        }

        [DefaultValue((byte)2)]
        [Editor(typeof(RouteSelectorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ProviderNameConverter))]
        [Category("Defaults")]
        public byte DefaultRoute
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultRoute;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.defaultRoute = value;
            }
        }

        public event EventHandler StatusChanged;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event ProviderErrorEventHandler Error;

        [Category("Info")]
        public byte Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return 38;
            }
        }

        [Category("Info")]
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return StringTable.ResourceStrings.GetString(340);
            }
        }

        [Category("Info")]
        public string Title
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return StringTable.ResourceStrings.GetString(366);
            }
        }

        [Category("Info")]
        public string URL
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return StringTable.ResourceStrings.GetString(410);
            }
        }

        [Category("Status")]
        public bool IsConnected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.isConnected;
            }
        }

        /// <summary>
        /// Reports only two states: LoggedIn once the client has confirmed login, and Unknown
        /// otherwise, which includes while a logon is still in progress.
        /// </summary>
        [Category("Status")]
        public ProviderStatus Status
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (!this.IsConnected)
                {
                    return ProviderStatus.Unknown;
                }
                return ProviderStatus.LoggedIn;
            }
        }

        /// <summary>
        /// Does nothing when already logged in. The first call creates the client, hooks its
        /// events, starts the message logger and queues MonitorHeartbeat; since client stays
        /// non-null afterwards, this setup and the monitor loop happen once per provider. Every
        /// call then logs on with a new TcpConnection built from the current ConnectionString. The
        /// call returns before login completes, and isConnected changes later in client_LoggedIn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Connect()
        {
            if (!this.IsConnected)
            {
                if (this.client == null)
                {
                    this.client = new QuantRouterLib.Client();
                    // Handlers are attached before the first Logon, so login, tick and report
                    // events raised during logon reach this provider.
                    this.client.MessageOut += new EventHandler<QuantRouterLib.Messages.MessageEventArgs>(this.client_MessageOut);
                    this.client.MessageIn += new EventHandler<QuantRouterLib.Messages.MessageEventArgs>(this.client_MessageIn);
                    this.client.Error += new EventHandler<QuantRouterLib.ExceptionEventArgs>(this.client_Error);
                    this.client.ProviderError += new EventHandler<QuantRouterLib.Data.ProviderErrorEventArgs>(this.client_ProviderError);
                    this.client.SubscriptionStatus += new EventHandler<QuantRouterLib.Data.SubscriptionStatusEventArgs>(this.client_SubscriptionStatus);
                    this.client.LoggedIn += new EventHandler<QuantRouterLib.LogonEventArgs>(this.client_LoggedIn);
                    this.client.LoggedOut += new EventHandler<QuantRouterLib.LogoutEventArgs>(this.client_LoggedOut);
                    this.client.Tick += new EventHandler<QuantRouterLib.Data.TickEventArgs>(this.client_Tick);
                    this.client.Report += new EventHandler<QuantRouterLib.Data.ExecutionReportEventArgs>(this.client_Report);
                    this.client.OrderCancelReject += new EventHandler<QuantRouterLib.Data.OrderCancelRejectEventArgs>(this.client_OrderCancelReject);
                    this.client.BrokerInfo += new EventHandler<QuantRouterLib.Data.BrokerInfoEventArgs>(this.client_BrokerInfo);
                    this.logManager.Start();
                    // Runs for the life of the process on a thread pool thread and handles both
                    // heartbeats and reconnects.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.MonitorHeartbeat));
                }
                this.client.Logon(new QuantRouterLib.Tcp.TcpConnection(this.ConnectionString), this.Username, this.Password);
            }
        }

        /// <summary>
        /// Connect itself does not wait for the login event, so this overload hands the wait to
        /// ProviderManager.WaitConnected with the given timeout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Connect(int timeout)
        {
            this.Connect();
            ProviderManager.WaitConnected(this, timeout);
        }

        /// <summary>
        /// Cancels any pending reconnect, and logs out only when logged in. isConnected is cleared by the logout event, not here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            this.reconnect = false;
            if (this.IsConnected && this.client != null)
            {
                this.client.Logout();
            }
        }

        /// <summary>
        /// Disconnect runs before the logger is stopped, so messages produced by the logout call
        /// reach a running logger.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Shutdown()
        {
            this.Disconnect();
            this.logManager.Stop();
        }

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

        /// <summary>
        /// Reference-counts subscriptions per instrument so that several requests share one
        /// upstream subscription. Only SubscriptionRequestType '1' and '2' are handled; any other
        /// value does nothing. The instrument is looked up by the symbol of the first
        /// related-symbol group only. Example: two subscribe requests for one instrument give one
        /// Subscribe call and a count of 2. The first unsubscribe lowers the count to 1 and sends
        /// nothing; the second reaches 0, drops both map entries and sends Unsubscribe with the
        /// same id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendMarketDataRequest(FIXMarketDataRequest request)
        {
            // When not connected, the request is dropped after an Error event; no
            // MarketDataRequestReject is raised.
            if (!this.IsConnected)
            {
                this.SendError("Not connected to Quant Router");
                return;
            }
            Instrument instrument = InstrumentManager.Instruments[request.GetRelatedSymGroup(0).Symbol];
            switch (request.SubscriptionRequestType)
            {
                case '1':
                    {
                        bool send = false;
                        int id = 0;
                        lock (this.subscriptionLock)
                        {
                            InstrumentSubscription existingInfo;
                            // The instrument is already subscribed, so only its count grows and
                            // nothing is sent.
                            if (this.requestIds.TryGetValue(instrument, out id))
                            {
                                existingInfo = this.subscriptions[id];
                                existingInfo.SetRequestCount(existingInfo.GetRequestCount() + 1);
                                send = false;
                            }
                            else
                            {
                                // The new id is taken and both maps are filled while the lock is
                                // held, so two first requests for one instrument cannot both
                                // create entries.
                                id = this.client.GetNextRequestId();
                                InstrumentSubscription newInfo = new InstrumentSubscription(instrument);
                                newInfo.SetRequestCount(1);
                                this.subscriptions.Add(id, newInfo);
                                this.requestIds.Add(instrument, id);
                                send = true;
                            }
                        }
                        // Subscribe is sent after leaving the lock, with both the instrument's own
                        // symbol and its symbol for this provider's Name.
                        if (send)
                        {
                            this.client.Subscribe(id, instrument.Symbol, instrument.GetSymbol(this.Name));
                        }
                        break;
                    }
                case '2':
                    {
                        bool remove = false;
                        int id = 0;
                        lock (this.subscriptionLock)
                        {
                            InstrumentSubscription existingInfo;
                            // Unsubscribing an instrument with no entry, either never subscribed
                            // or cleared by a logout, does nothing.
                            if (this.requestIds.TryGetValue(instrument, out id))
                            {
                                existingInfo = this.subscriptions[id];
                                int refCount = existingInfo.GetRequestCount() - 1;
                                existingInfo.SetRequestCount(refCount);
                                // Entries are removed only when the last request is gone; id still
                                // holds the value needed for the Unsubscribe call below.
                                if (refCount == 0)
                                {
                                    this.requestIds.Remove(instrument);
                                    this.subscriptions.Remove(id);
                                    remove = true;
                                }
                            }
                        }
                        if (remove)
                        {
                            this.client.Unsubscribe(id);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Handlers are detached from the old factory before the new one is stored, so a replaced
        /// factory stops feeding this provider. Null is accepted and turns bar building off,
        /// because the raise methods check barFactory before using it.
        /// </summary>
        [System.ComponentModel.Category("Bar Factory")]
        public IBarFactory BarFactory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.barFactory;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.barFactory != null)
                {
                    this.barFactory.NewBarOpen -= new BarEventHandler(this.barFactory_NewBarOpen);
                    this.barFactory.NewBar -= new BarEventHandler(this.barFactory_NewBar);
                    this.barFactory.NewBarSlice -= new BarSliceEventHandler(this.barFactory_NewBarSlice);
                }
                this.barFactory = value;
                if (this.barFactory != null)
                {
                    this.barFactory.NewBarOpen += new BarEventHandler(this.barFactory_NewBarOpen);
                    this.barFactory.NewBar += new BarEventHandler(this.barFactory_NewBar);
                    this.barFactory.NewBarSlice += new BarSliceEventHandler(this.barFactory_NewBarSlice);
                }
            }
        }

        [Browsable(false)]
        public IMarketDataFilter MarketDataFilter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.marketDataFilter;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.marketDataFilter = value;
            }
        }

        /// <summary>
        /// Bars built by the factory come back here and pass through the bar filter in
        /// RaiseNewMarketBarOpen before listeners see them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void barFactory_NewBarOpen(object sender, BarEventArgs e)
        {
            this.RaiseNewMarketBarOpen(e.Instrument, e.Bar);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void barFactory_NewBar(object sender, BarEventArgs e)
        {
            this.RaiseNewMarketBar(e.Instrument, e.Bar);
        }

        /// <summary>
        /// Bar slices are forwarded without filtering.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void barFactory_NewBarSlice(object sender, BarSliceEventArgs e)
        {
            this.RaiseNewBarSlice(e.BarSize);
        }

        public event ExecutionReportEventHandler ExecutionReport;

        public event OrderCancelRejectEventHandler OrderCancelReject;

        /// <summary>
        /// When disconnected, this answers at once with a rejected ExecutionReport that echoes the
        /// order's fields, zeroes fills and leaves LeavesQty equal to OrderQty, so callers see the
        /// failure through the normal report path. When connected, it builds a command with a fresh
        /// id and the order's translated fields, records both id maps, and then sends the command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendNewOrderSingle(NewOrderSingle order)
        {
            if (!this.IsConnected)
            {
                ExecutionReport report = new ExecutionReport();
                report.TransactTime = Clock.Now;
                report.ClOrdID = order.ClOrdID;
                report.ExecType = ExecType.ExecRejected;
                report.OrdStatus = OrdStatus.Rejected;
                report.Symbol = order.Symbol;
                report.SecurityType = order.SecurityType;
                report.SecurityExchange = order.SecurityExchange;
                report.Currency = order.Currency;
                report.Side = order.Side;
                report.OrdType = order.OrdType;
                report.TimeInForce = order.TimeInForce;
                report.OrderQty = order.OrderQty;
                report.Price = order.Price;
                report.StopPx = order.StopPx;
                report.LastPx = 0.0;
                report.LastQty = 0.0;
                report.AvgPx = 0.0;
                report.CumQty = 0.0;
                report.LeavesQty = order.OrderQty;
                report.Text = "Not connected to Quant Router";
                this.RaiseExecutionReport(report);
            }
            else
            {
                QuantRouterLib.Data.Command cmd = new QuantRouterLib.Data.Command();
                cmd.CommandId = this.client.GetNextRequestId();
                // New orders use type 0; the cancel and replace methods use 1 and 2.
                cmd.CommandType = 0;
                // A Route of 0 means no route was chosen, so DefaultRoute is used; any other value
                // is cast to byte, so a Route of 5 becomes provider id 5.
                cmd.ProviderId = (order.Route == 0) ? this.DefaultRoute : ((byte)order.Route);
                this.TranslateToFieldSet(order, cmd);
                // Both maps are filled before SendCommand, so a report that arrives right after
                // sending already finds its ClOrdID. Dictionary.Add throws ArgumentException if
                // the ClOrdID or command id is already present, and in that case nothing is sent.
                lock (this.orderLock)
                {
                    this.commandIds.Add(order.ClOrdID, cmd.CommandId);
                    this.orders.Add(cmd.CommandId, new PendingOrder(order.ClOrdID));
                }
                this.client.SendCommand(cmd);
            }
        }

        /// <summary>
        /// When disconnected, this raises a cancel reject carrying the request's ClOrdID and
        /// OrigClOrdID. When connected, it finds the command id the original order was sent under
        /// and sends a type 1 command that carries only that id. If OrigClOrdID was never sent
        /// through this provider, nothing is sent and no reject is raised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendOrderCancelRequest(OrderCancelRequest request)
        {
            if (!this.IsConnected)
            {
                OrderCancelReject reject = new OrderCancelReject();
                reject.TransactTime = Clock.Now;
                reject.ClOrdID = request.ClOrdID;
                reject.OrigClOrdID = request.OrigClOrdID;
                reject.OrdStatus = OrdStatus.New;
                reject.CxlRejResponseTo = CxlRejResponseTo.OrderCancelRequest;
                reject.CxlRejReason = CxlRejReason.BrokerOption;
                reject.Text = "Not connected to Quant Router";
                this.RaiseOrderCancelReject(reject);
            }
            else
            {
                int commandId;
                bool found;
                lock (this.orderLock)
                {
                    found = this.commandIds.TryGetValue(request.OrigClOrdID, out commandId);
                }
                if (found)
                {
                    QuantRouterLib.Data.Command cmd = new QuantRouterLib.Data.Command();
                    cmd.CommandId = commandId;
                    cmd.CommandType = 1;
                    this.client.SendCommand(cmd);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as the cancel request, but sends a type 2 command with the
        /// request's translated fields under the original order's command id. The disconnected path
        /// raises a reject marked as a response to a cancel-replace request.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
        {
            if (!this.IsConnected)
            {
                OrderCancelReject reject = new OrderCancelReject();
                reject.TransactTime = Clock.Now;
                reject.ClOrdID = request.ClOrdID;
                reject.OrigClOrdID = request.OrigClOrdID;
                reject.OrdStatus = OrdStatus.New;
                reject.CxlRejResponseTo = CxlRejResponseTo.OrderCancelReplaceRequest;
                reject.CxlRejReason = CxlRejReason.BrokerOption;
                reject.Text = "Not connected to Quant Router";
                this.RaiseOrderCancelReject(reject);
            }
            else
            {
                int commandId;
                bool found;
                lock (this.orderLock)
                {
                    found = this.commandIds.TryGetValue(request.OrigClOrdID, out commandId);
                }
                if (found)
                {
                    QuantRouterLib.Data.Command cmd = new QuantRouterLib.Data.Command();
                    cmd.CommandId = commandId;
                    cmd.CommandType = 2;
                    this.TranslateToFieldSet(request, cmd);
                    this.client.SendCommand(cmd);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendOrderStatusRequest(OrderStatusRequest request)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BrokerInfo GetBrokerInfo()
        {
            return this.GetBrokerInfo(this.DefaultRoute);
        }

        /// <summary>
        /// Returns the last snapshot received for that provider id, or a new empty BrokerInfo when
        /// none has arrived, so callers never get null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BrokerInfo GetBrokerInfo(byte providerId)
        {
            BrokerInfo info = null;
            if (this.brokerInfos.TryGetValue(providerId, out info))
            {
                return info;
            }
            return new BrokerInfo();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterOrder(NewOrderSingle order)
        {
        }

        /// <summary>
        /// Every message the client sends or receives goes to the message logger, tagged with its
        /// direction.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_MessageOut(object sender, QuantRouterLib.Messages.MessageEventArgs e)
        {
            this.logManager.Log(MessageDirection.OUT, e.Message);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_MessageIn(object sender, QuantRouterLib.Messages.MessageEventArgs e)
        {
            this.logManager.Log(MessageDirection.IN, e.Message);
        }

        /// <summary>
        /// Only status 2 is reported, as an Error event carrying the server's text; other statuses
        /// are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_SubscriptionStatus(object sender, QuantRouterLib.Data.SubscriptionStatusEventArgs e)
        {
            if (e.Status.Status == 2)
            {
                this.SendError(string.Format("Quant Router subscription error: {0}", e.Status.Text));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_ProviderError(object sender, QuantRouterLib.Data.ProviderErrorEventArgs e)
        {
            this.SendError(e.Error.Id, e.Error.Code, e.Error.Description);
        }

        /// <summary>
        /// Any client exception arms the reconnect flag for MonitorHeartbeat and is passed on as an
        /// Error event with its full text. The connection state is left to the logout event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_Error(object sender, QuantRouterLib.ExceptionEventArgs e)
        {
            this.reconnect = true;
            this.SendError(e.Exception.ToString());
        }

        /// <summary>
        /// The flag is set before Connected is raised, so handlers that check IsConnected see true.
        /// Non-blank logon text is also passed on as an Error event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_LoggedIn(object sender, QuantRouterLib.LogonEventArgs e)
        {
            this.isConnected = true;
            if (!string.IsNullOrWhiteSpace(e.Text))
            {
                this.SendError(e.Text);
            }
            this.RaiseConnected();
        }

        /// <summary>
        /// Clears all subscription state because the request ids belonged to the closed session;
        /// nothing here subscribes again after a reconnect. Ticks for the old ids are then dropped
        /// by client_Tick. The flag is cleared first, so Disconnected handlers see false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_LoggedOut(object sender, QuantRouterLib.LogoutEventArgs e)
        {
            this.isConnected = false;
            lock (this.subscriptionLock)
            {
                this.subscriptions.Clear();
                this.requestIds.Clear();
            }
            if (!string.IsNullOrWhiteSpace(e.Text))
            {
                this.SendError(e.Text);
            }
            this.RaiseDisconnected();
        }

        /// <summary>
        /// Finds the subscription by the tick's request id and drops ticks for unknown ids. Bid and
        /// ask ticks update the cached side and may raise a quote, last ticks raise a trade
        /// directly, and depth ticks raise a depth update with mapped side and operation. Other
        /// tick types are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_Tick(object sender, QuantRouterLib.Data.TickEventArgs e)
        {
            QuantRouterLib.Data.Tick tick = e.Tick;
            InstrumentSubscription info;
            bool found;
            lock (this.subscriptionLock)
            {
                // Only the lookup is locked; the subscription object is updated after the lock has
                // been released.
                found = this.subscriptions.TryGetValue(tick.RequestId, out info);
            }
            if (found)
            {
                switch (tick.TickType)
                {
                    case QuantRouterLib.Data.TickType.Bid:
                        info.SetBid(tick.Price);
                        info.SetBidSize(tick.Size);
                        this.PrepareQuote(info, tick.DateTime, (byte)tick.SourceId);
                        break;
                    case QuantRouterLib.Data.TickType.Ask:
                        info.SetAsk(tick.Price);
                        info.SetAskSize(tick.Size);
                        this.PrepareQuote(info, tick.DateTime, (byte)tick.SourceId);
                        break;
                    case QuantRouterLib.Data.TickType.Last:
                        this.RaiseNewMarketTrade(info.GetInstrument(), (byte)tick.SourceId, tick.Price, tick.Size);
                        break;
                    case QuantRouterLib.Data.TickType.MarketDepth:
                        // The cast expects depth ticks to arrive as Level2 objects; any other
                        // runtime type throws InvalidCastException here.
                        QuantRouterLib.Data.Level2 level2 = (QuantRouterLib.Data.Level2)tick;
                        this.RaiseNewMarketDepth(info.GetInstrument(), Conversions.Mappings.SideMapping.ToMDSide(level2.Side), Conversions.Mappings.OperationMapping.ToMDOperation(level2.Action), level2.Position, level2.Price, level2.Size);
                        break;
                }
            }
        }

        /// <summary>
        /// Raises a quote only once bid, ask and both sizes are known, so the first quote waits
        /// until both sides have been seen. Example: after subscribing, a bid tick of 10.5 x 100
        /// raises nothing. The next ask tick of 10.6 x 200 raises 10.5/100 against 10.6/200, and
        /// each later bid or ask tick raises a quote that uses the other side's last values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PrepareQuote(InstrumentSubscription info, DateTime dateTime, byte sourceId)
        {
            double? bid = info.GetBid();
            if (bid.HasValue)
            {
                double? ask = info.GetAsk();
                if (ask.HasValue)
                {
                    int? bidSize = info.GetBidSize();
                    if (bidSize.HasValue)
                    {
                        int? askSize = info.GetAskSize();
                        if (askSize.HasValue)
                        {
                            this.RaiseNewMarketQuote(info.GetInstrument(), sourceId, info.GetBid().Value, info.GetBidSize().Value, info.GetAsk().Value, info.GetAskSize().Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the report to an order by command id and drops reports for unknown ids.
        /// PrepareReport copies the received fields first; TransactTime and the stored ClOrdID are
        /// written after it, so they override any values that came with the report. Both ClOrdID
        /// and OrigClOrdID get the ClOrdID the order was first sent with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_Report(object sender, QuantRouterLib.Data.ExecutionReportEventArgs e)
        {
            PendingOrder orderInfo = null;
            bool found;
            lock (this.orderLock)
            {
                found = this.orders.TryGetValue(e.Report.CommandId, out orderInfo);
            }
            if (found)
            {
                ExecutionReport report = new ExecutionReport();
                this.PrepareReport(e.Report, report);
                report.TransactTime = Clock.Now;
                report.ClOrdID = orderInfo.GetClOrdID();
                report.OrigClOrdID = orderInfo.GetClOrdID();
                this.RaiseExecutionReport(report);
            }
        }

        /// <summary>
        /// Uses the same matching and override order as client_Report, but produces an
        /// OrderCancelReject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_OrderCancelReject(object sender, QuantRouterLib.Data.OrderCancelRejectEventArgs e)
        {
            PendingOrder orderInfo = null;
            bool found;
            lock (this.orderLock)
            {
                found = this.orders.TryGetValue(e.Reject.CommandId, out orderInfo);
            }
            if (found)
            {
                OrderCancelReject reject = new OrderCancelReject();
                this.PrepareReport(e.Reject, reject);
                reject.TransactTime = Clock.Now;
                reject.ClOrdID = orderInfo.GetClOrdID();
                reject.OrigClOrdID = orderInfo.GetClOrdID();
                this.RaiseOrderCancelReject(reject);
            }
        }

        /// <summary>
        /// Builds a complete new BrokerInfo from the snapshot. It copies each account's buying
        /// power, orders, positions and fields, and converts the FIX-coded status, type, side and
        /// put/call values. The result replaces any earlier snapshot for that provider id, so
        /// nothing from the previous snapshot is kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void client_BrokerInfo(object sender, QuantRouterLib.Data.BrokerInfoEventArgs e)
        {
            BrokerInfo info = new BrokerInfo();
            byte providerId = e.BrokerInfo.ProviderId;
            foreach (QuantRouterLib.Data.BrokerAccount account in e.BrokerInfo.Accounts)
            {
                BrokerAccount ba = new BrokerAccount(account.Name);
                ba.BuyingPower = account.BuyingPower;
                foreach (QuantRouterLib.Data.BrokerOrder brokerOrder in account.GetOrders())
                {
                    BrokerOrder bo = new BrokerOrder();
                    bo.Currency = brokerOrder.Currency;
                    bo.OrderID = brokerOrder.OrderID;
                    bo.OrderQty = brokerOrder.OrderQty;
                    bo.OrdStatus = FIXOrdStatus.FromFIX(brokerOrder.OrdStatus);
                    bo.OrdType = FIXOrdType.FromFIX(brokerOrder.OrdType);
                    bo.Price = brokerOrder.Price;
                    bo.SecurityExchange = brokerOrder.SecurityExchange;
                    bo.SecurityType = brokerOrder.SecurityType;
                    bo.Side = FIXSide.FromFIX(brokerOrder.Side);
                    bo.StopPx = brokerOrder.StopPx;
                    bo.Symbol = brokerOrder.Symbol;
                    foreach (QuantRouterLib.Data.BrokerOrderField field in brokerOrder.GetCustomFields())
                    {
                        bo.AddCustomField(field.Name, field.Value);
                    }
                    ba.AddOrder(bo);
                }
                foreach (QuantRouterLib.Data.BrokerPosition brokerPosition in account.GetPositions())
                {
                    BrokerPosition bp = new BrokerPosition();
                    bp.Currency = brokerPosition.Currency;
                    bp.LongQty = brokerPosition.LongQty;
                    bp.MaturityDate = brokerPosition.MaturityDate;
                    bp.PutOrCall = FIXPutOrCall.FromFIX(brokerPosition.PutOrCall);
                    bp.Qty = brokerPosition.Qty;
                    bp.SecurityExchange = brokerPosition.SecurityExchange;
                    bp.SecurityType = brokerPosition.SecurityType;
                    bp.ShortQty = brokerPosition.ShortQty;
                    bp.Strike = brokerPosition.Strike;
                    bp.Symbol = brokerPosition.Symbol;
                    foreach (QuantRouterLib.Data.BrokerPositionField field in brokerPosition.GetCustomFields())
                    {
                        bp.AddCustomField(field.Name, field.Value);
                    }
                    ba.AddPosition(bp);
                }
                foreach (QuantRouterLib.Data.BrokerAccountField field in account.GetFields())
                {
                    ba.AddField(field.Name, field.Currency, field.Value);
                }
                info.Accounts.Add(ba);
            }
            this.brokerInfos[providerId] = info;
        }

        /// <summary>
        /// Raised from client_LoggedIn after isConnected has been set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseConnected()
        {
            if (this.Connected != null)
            {
                this.Connected(this, EventArgs.Empty);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseDisconnected()
        {
            if (this.Disconnected != null)
            {
                this.Disconnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises Error only when a handler is attached; otherwise the error is dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendError(int id, int code, string text)
        {
            if (this.Error != null)
            {
                this.Error(new ProviderErrorEventArgs(this, id, code, text));
            }
        }

        /// <summary>
        /// Errors that come from text or exceptions, not from the server, carry -1 for both id and
        /// code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendError(string text)
        {
            this.SendError(-1, -1, text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendError(Exception exception)
        {
            this.SendError(exception.ToString());
        }

        /// <summary>
        /// Stamps the trade with Clock.Now and lets the filter replace or drop it. It then sets the
        /// provider id and passes the same object to listeners and to the bar factory, so a dropped
        /// trade reaches neither. Exceptions from the filter, the handlers or the bar factory
        /// become Error events and do not propagate into client_Tick.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewMarketTrade(IFIXInstrument instrument, byte providerId, double price, int size)
        {
            try
            {
                Trade item = new Trade(Clock.Now, price, size);
                if (this.MarketDataFilter != null)
                {
                    item = this.MarketDataFilter.FilterTrade(item, instrument.Symbol);
                    if (item == null)
                    {
                        return;
                    }
                }
                // ProviderId is set after filtering, on whichever object the filter returned.
                item.ProviderId = providerId;
                if (this.NewTrade != null)
                {
                    this.NewTrade(this, new TradeEventArgs(item, instrument, this));
                }
                if (this.barFactory != null)
                {
                    this.barFactory.OnNewTrade(instrument, item);
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        /// <summary>
        /// Follows the same steps as RaiseNewMarketTrade, for quotes; the quote is stamped with
        /// Clock.Now.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewMarketQuote(IFIXInstrument instrument, byte providerId, double bid, int bidSize, double ask, int askSize)
        {
            try
            {
                Quote item = new Quote(Clock.Now, bid, bidSize, ask, askSize);
                if (this.MarketDataFilter != null)
                {
                    item = this.MarketDataFilter.FilterQuote(item, instrument.Symbol);
                    if (item == null)
                    {
                        return;
                    }
                }
                item.ProviderId = providerId;
                if (this.NewQuote != null)
                {
                    this.NewQuote(this, new QuoteEventArgs(item, instrument, this));
                }
                if (this.barFactory != null)
                {
                    this.barFactory.OnNewQuote(instrument, item);
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        /// <summary>
        /// Depth updates skip both the filter and the bar factory, and are stamped with Clock.Now.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewMarketDepth(IFIXInstrument instrument, MDSide side, MDOperation operation, int position, double price, int size)
        {
            try
            {
                MarketDepth marketDepth = new MarketDepth(Clock.Now, string.Empty, position, operation, side, price, size);
                if (this.NewMarketDepth != null)
                {
                    this.NewMarketDepth(this, new MarketDepthEventArgs(marketDepth, instrument, this));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        /// <summary>
        /// Bars from the factory are filtered a second time here, on top of the trade or quote
        /// filtering; a null result suppresses the event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewMarketBarOpen(IFIXInstrument instrument, Bar bar)
        {
            try
            {
                if (this.MarketDataFilter != null)
                {
                    bar = this.MarketDataFilter.FilterBarOpen(bar, instrument.Symbol);
                }
                if (bar != null && this.NewBarOpen != null)
                {
                    this.NewBarOpen(this, new BarEventArgs(bar, instrument, this));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewMarketBar(IFIXInstrument instrument, Bar bar)
        {
            try
            {
                if (this.MarketDataFilter != null)
                {
                    bar = this.MarketDataFilter.FilterBar(bar, instrument.Symbol);
                }
                if (bar != null && this.NewBar != null)
                {
                    this.NewBar(this, new BarEventArgs(bar, instrument, this));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseNewBarSlice(long barSize)
        {
            try
            {
                if (this.NewBarSlice != null)
                {
                    this.NewBarSlice(this, new BarSliceEventArgs(barSize, this));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        /// <summary>
        /// Handler exceptions become Error events, so a failing listener does not propagate back
        /// into the client's report handler or the disconnected reject path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseExecutionReport(ExecutionReport report)
        {
            try
            {
                if (this.ExecutionReport != null)
                {
                    this.ExecutionReport(this, new ExecutionReportEventArgs(report));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseOrderCancelReject(OrderCancelReject reject)
        {
            try
            {
                if (this.OrderCancelReject != null)
                {
                    this.OrderCancelReject(this, new OrderCancelRejectEventArgs(reject));
                }
            }
            catch (Exception ex)
            {
                this.SendError(ex);
            }
        }

        /// <summary>
        /// Polls every 100 ms and never returns. While connected, it sends a heartbeat once
        /// HeartbeatInterval seconds have passed since the last one. While disconnected with
        /// reconnect armed, it calls Connect once ReconnectInterval seconds have passed since the
        /// last attempt. Both timestamps start at DateTime.MinValue, so the first heartbeat and the
        /// first retry happen on the first eligible pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MonitorHeartbeat(object state)
        {
            DateTime lastSendTime = DateTime.MinValue;
            DateTime lastReconnectTime = DateTime.MinValue;
            while (true)
            {
                // The sleep sets the resolution of both intervals: with a 10 s heartbeat, the next
                // one goes out between 10.0 and about 10.1 s after the previous one.
                Thread.Sleep(100);
                DateTime now = DateTime.Now;
                if (this.isConnected)
                {
                    if (this.HeartbeatInterval != 0)
                    {
                        TimeSpan span = now - lastSendTime;
                        if (span.TotalSeconds >= (double)this.HeartbeatInterval)
                        {
                            lastSendTime = now;
                            this.client.SendHearbeat(new QuantRouterLib.Data.Heartbeat());
                        }
                    }
                }
                else if (this.reconnect)
                {
                    if (this.ReconnectInterval != 0)
                    {
                        TimeSpan reconnectSpan = now - lastReconnectTime;
                        if (reconnectSpan.TotalSeconds >= (double)this.ReconnectInterval)
                        {
                            lastReconnectTime = now;
                            // The flag is cleared before Connect, so one client error yields one
                            // attempt; a further client error arms it again.
                            this.reconnect = false;
                            this.Connect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a name of the form ProductName-MachineName-UserName; if reading any of these
        /// throws, the default username is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string CreateDefaultUsername()
        {
            try
            {
                return string.Format("{0}-{1}-{2}", Application.ProductName, Environment.MachineName, Environment.UserName);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists the tag numbers excluded from outgoing commands. Adding a tag here stops
        /// TranslateToFieldSet from copying it for new orders and replace requests.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitFieldMask()
        {
            this.fieldMask.Add(60);
            this.fieldMask.Add(11);
            this.fieldMask.Add(41);
            this.fieldMask.Add(37);
            this.fieldMask.Add(39);
            this.fieldMask.Add(167);
            this.fieldMask.Add(207);
            this.fieldMask.Add(15);
            this.fieldMask.Add(48);
            this.fieldMask.Add(22);
            this.fieldMask.Add(541);
            this.fieldMask.Add(200);
            this.fieldMask.Add(201);
            this.fieldMask.Add(202);
        }

        /// <summary>
        /// Copies each field of the message into the command by tag. It skips masked tags and any
        /// field whose type is not one of the six listed, and those fields are simply left out of
        /// the command.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TranslateToFieldSet(FIXMessage source, QuantRouterLib.Data.FieldSet fieldSet)
        {
            foreach (FIXField field in source.Fields)
            {
                int tag = field.Tag;
                // Masked tags are skipped before the type lookup, whatever their type.
                if (!this.fieldMask.Contains(tag))
                {
                    switch (EFIXFieldTypes.GetFIXType(tag))
                    {
                        case FIXType.Bool:
                        case FIXType.Int:
                        case FIXType.Char:
                        case FIXType.Double:
                        case FIXType.String:
                        case FIXType.DateTime:
                            fieldSet[tag] = field.GetValue();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each received field into the platform message, using the setter that matches the
        /// tag's FIX type; tags of other types are skipped. The casts are unboxing casts, so a
        /// value whose runtime type differs from the tag's type, such as an int stored under a
        /// Double tag, throws InvalidCastException out of this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PrepareReport(QuantRouterLib.Data.FieldSet fieldSet, FIXMessage message)
        {
            foreach (KeyValuePair<int, object> field in fieldSet)
            {
                int tag = field.Key;
                object value = field.Value;
                switch (EFIXFieldTypes.GetFIXType(tag))
                {
                    case FIXType.Bool:
                        message.SetBoolValue(tag, (bool)value);
                        break;
                    case FIXType.Char:
                        message.SetCharValue(tag, (char)value);
                        break;
                    case FIXType.DateTime:
                        message.SetDateTimeValue(tag, (DateTime)value);
                        break;
                    case FIXType.Double:
                        message.SetDoubleValue(tag, (double)value);
                        break;
                    case FIXType.Int:
                        message.SetIntValue(tag, (int)value);
                        break;
                    case FIXType.String:
                        message.SetStringValue(tag, (string)value);
                        break;
                }
            }
        }
    }
}

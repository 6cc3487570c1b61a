/*
 * Adapts a GTAPINet session to DrameTix's market-data and execution provider interfaces. Connect
 * builds one GTSession on first use, hooks its connection callbacks and logs in. The login
 * callback, not the socket connection, marks the provider connected. Market-data requests hook
 * per-stock callbacks that turn level-1 updates into Quote objects and prints into Trade objects;
 * each item passes through the optional filter, is raised, and is fed to the bar factory, whose
 * bars come back through the barFactory_ handlers. Orders carry a local sequence number until the
 * library assigns a trader sequence number, and every later order callback becomes an
 * ExecutionReport.
 */
using GTAPINet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Threading;
using EditorTypes;
using OrderFills;
using DrameTix;
using DrameTix.Data;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.GS
{
    /// <summary>
    /// Serves as both market-data and execution provider over one session. The constructor adds the
    /// instance to ProviderManager, and every library callback is bound to this instance, so all
    /// lookup tables below are shared between the request methods and the callbacks.
    /// </summary>
    public class Genesis : IMarketDataProvider, IExecutionProvider, IProvider
    {
        /// <summary>
        /// Created by the first Connect and reused by every later one; it stays null until then.
        /// Order placement, cancels and GetBrokerInfo dereference it, so they need Connect to have
        /// run first.
        /// </summary>
        private GTSession session;
        /// <summary>
        /// Stored exactly as typed; Connect upper-cases it only at the moment of login.
        /// </summary>
        private string username;
        /// <summary>
        /// Handed unchanged to gtLogin on each Connect.
        /// </summary>
        private string password;
        /// <summary>
        /// The HostEntry objects are changed in place by the Host/Port properties, but the library
        /// reads them only when Connect creates the session.
        /// </summary>
        private HostEntry executorServer;
        private HostEntry levelIServer;
        private HostEntry levelIIServer;
        /// <summary>
        /// Turned into an MMID on every SendNewOrderSingle, so a change takes effect on the next
        /// order without reconnecting.
        /// </summary>
        private string method;
        /// <summary>
        /// Last local order number handed out. It is pre-incremented, so the first order after
        /// construction gets 1.
        /// </summary>
        private int orderSeqNo;
        /// <summary>
        /// One library stock object per provider symbol, shared by market-data subscription and
        /// order placement so the two never create a second GTStock for the same symbol.
        /// </summary>
        private Dictionary<string, GTStock> stocks;
        /// <summary>
        /// Instruments subscribed for prints (trades), keyed by provider symbol. OnGotQuotePrint
        /// drops any print whose symbol is not present.
        /// </summary>
        private Dictionary<string, Instrument> quoteStocks;
        /// <summary>
        /// Instruments subscribed for level-1 updates, keyed by provider symbol. OnGotQuoteLevel1
        /// drops any update whose symbol is not present.
        /// </summary>
        private Dictionary<string, Instrument> matchStocks;
        /// <summary>
        /// Orders handed to the library but not yet seen by OnSendingOrder, keyed by the local
        /// sequence number written into dwUserData.
        /// </summary>
        private Dictionary<int, OrderFillState> orderWrappers;
        /// <summary>
        /// Orders after OnSendingOrder, keyed by the library's trader sequence number that the
        /// later execution callbacks carry. Reject, cancel and order-error callbacks remove their
        /// entry, so any message arriving afterwards for that number only raises Error.
        /// </summary>
        private Dictionary<int, OrderFillState> traderWrappers;
        /// <summary>
        /// Library ticket number per ClOrdID, recorded by the first pending message for an order.
        /// SendOrderCancelRequest cannot cancel an order until this entry exists.
        /// </summary>
        private Dictionary<string, int> ticketsByClOrdID;
        /// <summary>
        /// Updated only by the session callbacks; Connect and Disconnect do not change it directly.
        /// </summary>
        private ProviderStatus status;
        /// <summary>
        /// True from the login callback until the disconnect callback. It guards Disconnect,
        /// SendMarketDataRequest and OnExecDisconnected.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Delegate fields behind the events below. Null means no subscribers, and the raising code
        /// checks for null before invoking.
        /// </summary>
        private EventHandler connectedEvent;
        private EventHandler disconnectedEvent;
        private EventHandler statusChangedEvent;
        private ProviderErrorEventHandler errorEvent;
        private MarketDataRequestRejectEventHandler marketDataRequestRejectEvent;
        private BarEventHandler newBarEvent;
        private BarEventHandler newBarOpenEvent;
        private BarSliceEventHandler newBarSliceEvent;
        private QuoteEventHandler newQuoteEvent;
        private TradeEventHandler newTradeEvent;
        private MarketDepthEventHandler newMarketDepthEvent;
        private FundamentalEventHandler newFundamentalEvent;
        private CorporateActionEventHandler newCorporateActionEvent;
        private BarEventHandler newMarketBarEvent;
        private MarketDataEventHandler newMarketDataEvent;
        private MarketDataSnapshotEventHandler marketDataSnapshotEvent;
        private ExecutionReportEventHandler executionReportEvent;
        private OrderCancelRejectEventHandler orderCancelRejectEvent;
        /// <summary>
        /// Receives every unfiltered-out quote and trade and reports bars back through the three
        /// barFactory_ handlers.
        /// </summary>
        private IBarFactory barFactory;
        /// <summary>
        /// Optional. When set, quotes, trades, bars and bar opens pass through it, and a null
        /// result drops the item. Bar slices bypass it.
        /// </summary>
        private IMarketDataFilter marketDataFilter;

        /// <summary>
        /// Starts with empty credentials, three servers on one default host string with different
        /// ports, and empty lookup tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Genesis()
        {
            this.username = "";
            this.password = "";
            // Default executor address; the two market-data servers below use the same host string
            // with their own ports.
            this.executorServer = new HostEntry(Messages.GetString(0), 15805);
            this.levelIServer = new HostEntry(Messages.GetString(0), 16811);
            this.levelIIServer = new HostEntry(Messages.GetString(0), 16810);
            this.method = Messages.GetString(30);
            this.orderSeqNo = 0;
            this.stocks = new Dictionary<string, GTStock>();
            this.quoteStocks = new Dictionary<string, Instrument>();
            this.matchStocks = new Dictionary<string, Instrument>();
            this.orderWrappers = new Dictionary<int, OrderFillState>();
            this.traderWrappers = new Dictionary<int, OrderFillState>();
            this.ticketsByClOrdID = new Dictionary<string, int>();
            // Assigned through the property rather than the field, so the setter subscribes this
            // instance to the factory's bar events.
            this.BarFactory = new BarFactory();
            // Registration happens last, after every field is initialised.
            ProviderManager.Add((IProvider) this);
        }

        /// <summary>
        /// Bound to the property grid under Login; Connect upper-cases the value only when sending
        /// it.
        /// </summary>
        [Category("Login"), DefaultValue(""), Description("Username")]
        public string Username
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.username;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.username = value;
            }
        }

        /// <summary>
        /// PasswordPropertyText masks the value in property grids; it is passed as-is to gtLogin.
        /// </summary>
        [Category("Login"), Description("Password"), PasswordPropertyText(true)]
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.password;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// There is no setter. Editors change the HostEntry in place through the expandable
        /// converter, or code uses the flat Host/Port properties below.
        /// </summary>
        [Category("Servers"), DisplayName("Executor"), TypeConverter(typeof(ExpandableObjectConverter))]
        public HostEntry ExecutorServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.executorServer;
            }
        }

        /// <summary>
        /// Flat access to the executor HostEntry, hidden from property grids. A change after the
        /// first Connect is not sent to the library, because addresses are set only when the
        /// session is created.
        /// </summary>
        [Browsable(false)]
        public string ExecutorHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.executorServer.Host;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.executorServer.Host = value;
            }
        }

        /// <summary>
        /// Writes straight into the executor HostEntry; the same first-Connect rule applies.
        /// </summary>
        [Browsable(false)]
        public ushort ExecutorPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.executorServer.Port;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.executorServer.Port = value;
            }
        }

        /// <summary>
        /// Expandable editor for the level-1 quote server, changed in place like ExecutorServer.
        /// </summary>
        [Category("Servers"), DisplayName("Level I"), TypeConverter(typeof(ExpandableObjectConverter))]
        public HostEntry LevelIServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIServer;
            }
        }

        /// <summary>
        /// Hidden flat accessor over the level-1 HostEntry; it is read by the library only at
        /// session creation.
        /// </summary>
        [Browsable(false)]
        public string LevelIHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIServer.Host;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.levelIServer.Host = value;
            }
        }

        /// <summary>
        /// Hidden flat accessor for the level-1 port; the same first-Connect rule applies.
        /// </summary>
        [Browsable(false)]
        public ushort LevelIPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIServer.Port;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.levelIServer.Port = value;
            }
        }

        /// <summary>
        /// Expandable editor for the level-2 server, changed in place like ExecutorServer.
        /// </summary>
        [Category("Servers"), DisplayName("Level II"), TypeConverter(typeof(ExpandableObjectConverter))]
        public HostEntry LevelIIServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIIServer;
            }
        }

        /// <summary>
        /// Hidden flat accessor over the level-2 HostEntry; it is read only when the session is
        /// created.
        /// </summary>
        [Browsable(false)]
        public string LevelIIHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIIServer.Host;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.levelIIServer.Host = value;
            }
        }

        /// <summary>
        /// Hidden flat accessor for the level-2 port; the same first-Connect rule applies.
        /// </summary>
        [Browsable(false)]
        public ushort LevelIIPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.levelIIServer.Port;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.levelIIServer.Port = value;
            }
        }

        /// <summary>
        /// The editor offers values from MethodSelectorEditor. Whatever string is stored is passed
        /// to GTSession.MakeMMID on each order.
        /// </summary>
        [Category("Orders"), DefaultValue("ISLD"), Editor(typeof(MethodSelectorEditor), typeof(UITypeEditor)), Description("Method")]
        public string Method
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.method;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.method = value;
            }
        }

        /// <summary>
        /// Raised from OnExecMsgLoggedIn, that is after login succeeds. OnExecConnected only
        /// changes Status and does not raise this event.
        /// </summary>
        public event EventHandler Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler eventHandler = this.connectedEvent;
                EventHandler comparand;
                // Lock-free subscription: Combine builds a new delegate from the snapshot, and
                // CompareExchange stores it only if the field still holds that snapshot. Otherwise
                // the loop retries with the value another thread stored, so a concurrent
                // subscription is never overwritten. Every add accessor in this class uses the
                // same loop.
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.connectedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler eventHandler = this.connectedEvent;
                EventHandler comparand;
                // The same retry loop with Remove. Removing a handler that is not subscribed
                // returns the snapshot unchanged, so the exchange succeeds and the loop ends after
                // one pass.
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.connectedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from OnExecDisconnected, and only when the provider had been logged in.
        /// </summary>
        public event EventHandler Disconnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler eventHandler = this.disconnectedEvent;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.disconnectedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler eventHandler = this.disconnectedEvent;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.disconnectedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised after the connect, login and disconnect callbacks, each time after Status has
        /// already been updated.
        /// </summary>
        public event EventHandler StatusChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler eventHandler = this.statusChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.statusChangedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler eventHandler = this.statusChangedEvent;
                EventHandler comparand;
                do
                {
                    comparand = eventHandler;
                    EventHandler value2 = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.statusChangedEvent, value2, comparand);
                }
                while (eventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised through raise(). Library error messages carry id 0 and the library's code; local
        /// lookup failures carry -1 for both.
        /// </summary>
        public event ProviderErrorEventHandler Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ProviderErrorEventHandler providerErrorEventHandler = this.errorEvent;
                ProviderErrorEventHandler comparand;
                do
                {
                    comparand = providerErrorEventHandler;
                    ProviderErrorEventHandler value2 = (ProviderErrorEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    providerErrorEventHandler = Interlocked.CompareExchange<ProviderErrorEventHandler>(ref this.errorEvent, value2, comparand);
                }
                while (providerErrorEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ProviderErrorEventHandler providerErrorEventHandler = this.errorEvent;
                ProviderErrorEventHandler comparand;
                do
                {
                    comparand = providerErrorEventHandler;
                    ProviderErrorEventHandler value2 = (ProviderErrorEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    providerErrorEventHandler = Interlocked.CompareExchange<ProviderErrorEventHandler>(ref this.errorEvent, value2, comparand);
                }
                while (providerErrorEventHandler != comparand);
            }
        }

        /// <summary>
        /// Constant for every instance; it is not configurable.
        /// </summary>
        [Category("Information"), Description("DrameTix unique identificator for this provider")]
        public byte Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// Also passed to Instrument.GetSymbol, so each instrument resolves its symbol for this
        /// provider by this name. Changing the returned text changes which symbol every
        /// subscription and order uses.
        /// </summary>
        [Description("Name of this execution provider"), Category("Information")]
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Messages.GetString(42);
            }
        }

        [Category("Information"), Description("Description of this execution provider")]
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Messages.GetString(60);
            }
        }

        [Category("Information"), Description("URL of this execution provider")]
        public string URL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Messages.GetString(110);
            }
        }

        /// <summary>
        /// True only after the login callback, so it can still be false while Status already reads
        /// Connected.
        /// </summary>
        [Category("Status")]
        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.connected;
            }
        }

        /// <summary>
        /// Moves through Connected, LoggedIn and Disconnected as the session callbacks arrive. A
        /// new Connect does not reset it.
        /// </summary>
        [Category("Status")]
        public ProviderStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.status;
            }
        }

        /// <summary>
        /// Starts the login, then blocks in ProviderManager.WaitConnected for up to timeout.
        /// Completion comes from OnExecMsgLoggedIn on the library's side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect(int timeout)
        {
            this.Connect();
            ProviderManager.WaitConnected((IProvider) this, timeout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            // Session setup runs only once. Later calls go straight to login, so server addresses
            // changed after the first call are never applied.
            if (this.session == null)
            {
                // A non-zero result is treated as failure. The error is reported and no session is
                // created, so the next Connect tries initialisation again.
                if (GTSession.gtInitialize(524288, IntPtr.Zero) != 0)
                {
                    this.raiseError(Messages.GetString(152));
                    return;
                }
                // The session window must exist before the hooks and addresses are attached to
                // this session.
                this.session = new GTSession();
                this.session.CreateSessionWindow(IntPtr.Zero, 0);
                // Every callback is hooked before the first login, so connection, login and error
                // messages all reach this instance.
                this.session.HookExecMsgErrMsg(new GTSession.PFNOnExecMsgErrMsg(this.OnExecMsgErrMsg));
                this.session.HookExecConnected(new GTSession.PFNOnExecConnected(this.OnExecConnected));
                this.session.HookExecDisconnected(new GTSession.PFNOnExecDisconnected(this.OnExecDisconnected));
                this.session.HookExecMsgLoggedin(new GTSession.PFNOnExecMsgLoggedin(this.OnExecMsgLoggedIn));
                // The casts pass the session to the static setters as a uint; the three addresses
                // come from the HostEntry fields as they are at this moment.
                GTSession.gtSetExecAddress((uint) this.session, this.executorServer.Host, this.executorServer.Port);
                GTSession.gtSetQuoteAddress((uint) this.session, this.levelIServer.Host, this.levelIServer.Port);
                GTSession.gtSetLevel2Address((uint) this.session, this.levelIIServer.Host, this.levelIIServer.Port);
            }
            // Sent on every call, including repeated ones. The username is upper-cased here, not
            // in the setter.
            GTSession.gtLogin((uint) this.session, this.username.ToUpper(), this.password);
        }

        /// <summary>
        /// Does nothing unless the provider is logged in. The state change and the Disconnected
        /// event come later from OnExecDisconnected, not from this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            if (!this.connected)
                return;
            GTSession.gtLogout((uint) this.session);
        }

        /// <summary>
        /// Only logs out. The session object and all lookup tables are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Shutdown()
        {
            this.Disconnect();
        }

        public event MarketDataRequestRejectEventHandler MarketDataRequestReject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                MarketDataRequestRejectEventHandler rejectEventHandler = this.marketDataRequestRejectEvent;
                MarketDataRequestRejectEventHandler comparand;
                do
                {
                    comparand = rejectEventHandler;
                    MarketDataRequestRejectEventHandler value2 = (MarketDataRequestRejectEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    rejectEventHandler = Interlocked.CompareExchange<MarketDataRequestRejectEventHandler>(ref this.marketDataRequestRejectEvent, value2, comparand);
                }
                while (rejectEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                MarketDataRequestRejectEventHandler rejectEventHandler = this.marketDataRequestRejectEvent;
                MarketDataRequestRejectEventHandler comparand;
                do
                {
                    comparand = rejectEventHandler;
                    MarketDataRequestRejectEventHandler value2 = (MarketDataRequestRejectEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    rejectEventHandler = Interlocked.CompareExchange<MarketDataRequestRejectEventHandler>(ref this.marketDataRequestRejectEvent, value2, comparand);
                }
                while (rejectEventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from barFactory_NewBar after the optional filter.
        /// </summary>
        public event BarEventHandler NewBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                BarEventHandler barEventHandler = this.newBarEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newBarEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                BarEventHandler barEventHandler = this.newBarEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newBarEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from barFactory_NewBarOpen after the optional FilterBarOpen step.
        /// </summary>
        public event BarEventHandler NewBarOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                BarEventHandler barEventHandler = this.newBarOpenEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newBarOpenEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                BarEventHandler barEventHandler = this.newBarOpenEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newBarOpenEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from barFactory_NewBarSlice without any filtering.
        /// </summary>
        public event BarSliceEventHandler NewBarSlice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                BarSliceEventHandler sliceEventHandler = this.newBarSliceEvent;
                BarSliceEventHandler comparand;
                do
                {
                    comparand = sliceEventHandler;
                    BarSliceEventHandler value2 = (BarSliceEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    sliceEventHandler = Interlocked.CompareExchange<BarSliceEventHandler>(ref this.newBarSliceEvent, value2, comparand);
                }
                while (sliceEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                BarSliceEventHandler sliceEventHandler = this.newBarSliceEvent;
                BarSliceEventHandler comparand;
                do
                {
                    comparand = sliceEventHandler;
                    BarSliceEventHandler value2 = (BarSliceEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    sliceEventHandler = Interlocked.CompareExchange<BarSliceEventHandler>(ref this.newBarSliceEvent, value2, comparand);
                }
                while (sliceEventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from OnGotQuoteLevel1, inside the instance lock.
        /// </summary>
        public event QuoteEventHandler NewQuote
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                QuoteEventHandler quoteEventHandler = this.newQuoteEvent;
                QuoteEventHandler comparand;
                do
                {
                    comparand = quoteEventHandler;
                    QuoteEventHandler value2 = (QuoteEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    quoteEventHandler = Interlocked.CompareExchange<QuoteEventHandler>(ref this.newQuoteEvent, value2, comparand);
                }
                while (quoteEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                QuoteEventHandler quoteEventHandler = this.newQuoteEvent;
                QuoteEventHandler comparand;
                do
                {
                    comparand = quoteEventHandler;
                    QuoteEventHandler value2 = (QuoteEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    quoteEventHandler = Interlocked.CompareExchange<QuoteEventHandler>(ref this.newQuoteEvent, value2, comparand);
                }
                while (quoteEventHandler != comparand);
            }
        }

        /// <summary>
        /// Raised from OnGotQuotePrint, inside the instance lock.
        /// </summary>
        public event TradeEventHandler NewTrade
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                TradeEventHandler tradeEventHandler = this.newTradeEvent;
                TradeEventHandler comparand;
                do
                {
                    comparand = tradeEventHandler;
                    TradeEventHandler value2 = (TradeEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    tradeEventHandler = Interlocked.CompareExchange<TradeEventHandler>(ref this.newTradeEvent, value2, comparand);
                }
                while (tradeEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                TradeEventHandler tradeEventHandler = this.newTradeEvent;
                TradeEventHandler comparand;
                do
                {
                    comparand = tradeEventHandler;
                    TradeEventHandler value2 = (TradeEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    tradeEventHandler = Interlocked.CompareExchange<TradeEventHandler>(ref this.newTradeEvent, value2, comparand);
                }
                while (tradeEventHandler != comparand);
            }
        }

        public event MarketDepthEventHandler NewMarketDepth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                MarketDepthEventHandler marketDepthEventHandler = this.newMarketDepthEvent;
                MarketDepthEventHandler comparand;
                do
                {
                    comparand = marketDepthEventHandler;
                    MarketDepthEventHandler value2 = (MarketDepthEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    marketDepthEventHandler = Interlocked.CompareExchange<MarketDepthEventHandler>(ref this.newMarketDepthEvent, value2, comparand);
                }
                while (marketDepthEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                MarketDepthEventHandler marketDepthEventHandler = this.newMarketDepthEvent;
                MarketDepthEventHandler comparand;
                do
                {
                    comparand = marketDepthEventHandler;
                    MarketDepthEventHandler value2 = (MarketDepthEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    marketDepthEventHandler = Interlocked.CompareExchange<MarketDepthEventHandler>(ref this.newMarketDepthEvent, value2, comparand);
                }
                while (marketDepthEventHandler != comparand);
            }
        }

        public event FundamentalEventHandler NewFundamental
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                FundamentalEventHandler fundamentalEventHandler = this.newFundamentalEvent;
                FundamentalEventHandler comparand;
                do
                {
                    comparand = fundamentalEventHandler;
                    FundamentalEventHandler value2 = (FundamentalEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    fundamentalEventHandler = Interlocked.CompareExchange<FundamentalEventHandler>(ref this.newFundamentalEvent, value2, comparand);
                }
                while (fundamentalEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                FundamentalEventHandler fundamentalEventHandler = this.newFundamentalEvent;
                FundamentalEventHandler comparand;
                do
                {
                    comparand = fundamentalEventHandler;
                    FundamentalEventHandler value2 = (FundamentalEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    fundamentalEventHandler = Interlocked.CompareExchange<FundamentalEventHandler>(ref this.newFundamentalEvent, value2, comparand);
                }
                while (fundamentalEventHandler != comparand);
            }
        }

        public event CorporateActionEventHandler NewCorporateAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                CorporateActionEventHandler actionEventHandler = this.newCorporateActionEvent;
                CorporateActionEventHandler comparand;
                do
                {
                    comparand = actionEventHandler;
                    CorporateActionEventHandler value2 = (CorporateActionEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    actionEventHandler = Interlocked.CompareExchange<CorporateActionEventHandler>(ref this.newCorporateActionEvent, value2, comparand);
                }
                while (actionEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                CorporateActionEventHandler actionEventHandler = this.newCorporateActionEvent;
                CorporateActionEventHandler comparand;
                do
                {
                    comparand = actionEventHandler;
                    CorporateActionEventHandler value2 = (CorporateActionEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    actionEventHandler = Interlocked.CompareExchange<CorporateActionEventHandler>(ref this.newCorporateActionEvent, value2, comparand);
                }
                while (actionEventHandler != comparand);
            }
        }

        public event BarEventHandler NewMarketBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                BarEventHandler barEventHandler = this.newMarketBarEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newMarketBarEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                BarEventHandler barEventHandler = this.newMarketBarEvent;
                BarEventHandler comparand;
                do
                {
                    comparand = barEventHandler;
                    BarEventHandler value2 = (BarEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    barEventHandler = Interlocked.CompareExchange<BarEventHandler>(ref this.newMarketBarEvent, value2, comparand);
                }
                while (barEventHandler != comparand);
            }
        }

        public event MarketDataEventHandler NewMarketData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                MarketDataEventHandler dataEventHandler = this.newMarketDataEvent;
                MarketDataEventHandler comparand;
                do
                {
                    comparand = dataEventHandler;
                    MarketDataEventHandler value2 = (MarketDataEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    dataEventHandler = Interlocked.CompareExchange<MarketDataEventHandler>(ref this.newMarketDataEvent, value2, comparand);
                }
                while (dataEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                MarketDataEventHandler dataEventHandler = this.newMarketDataEvent;
                MarketDataEventHandler comparand;
                do
                {
                    comparand = dataEventHandler;
                    MarketDataEventHandler value2 = (MarketDataEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    dataEventHandler = Interlocked.CompareExchange<MarketDataEventHandler>(ref this.newMarketDataEvent, value2, comparand);
                }
                while (dataEventHandler != comparand);
            }
        }

        public event MarketDataSnapshotEventHandler MarketDataSnapshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                MarketDataSnapshotEventHandler snapshotEventHandler = this.marketDataSnapshotEvent;
                MarketDataSnapshotEventHandler comparand;
                do
                {
                    comparand = snapshotEventHandler;
                    MarketDataSnapshotEventHandler value2 = (MarketDataSnapshotEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    snapshotEventHandler = Interlocked.CompareExchange<MarketDataSnapshotEventHandler>(ref this.marketDataSnapshotEvent, value2, comparand);
                }
                while (snapshotEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                MarketDataSnapshotEventHandler snapshotEventHandler = this.marketDataSnapshotEvent;
                MarketDataSnapshotEventHandler comparand;
                do
                {
                    comparand = snapshotEventHandler;
                    MarketDataSnapshotEventHandler value2 = (MarketDataSnapshotEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    snapshotEventHandler = Interlocked.CompareExchange<MarketDataSnapshotEventHandler>(ref this.marketDataSnapshotEvent, value2, comparand);
                }
                while (snapshotEventHandler != comparand);
            }
        }

        [Category("Bar Factory")]
        public IBarFactory BarFactory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barFactory;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Detaches from the old factory first, so a replaced factory stops forwarding bars
                // to this provider.
                if (this.barFactory != null)
                {
                    this.barFactory.NewBar -= new BarEventHandler(this.barFactory_NewBar);
                    this.barFactory.NewBarOpen -= new BarEventHandler(this.barFactory_NewBarOpen);
                    this.barFactory.NewBarSlice -= new BarSliceEventHandler(this.barFactory_NewBarSlice);
                }
                this.barFactory = value;
                // A null factory leaves no bar events hooked; the quote and trade callbacks check
                // for null before feeding it.
                if (this.barFactory == null)
                    return;
                this.barFactory.NewBar += new BarEventHandler(this.barFactory_NewBar);
                this.barFactory.NewBarOpen += new BarEventHandler(this.barFactory_NewBarOpen);
                this.barFactory.NewBarSlice += new BarSliceEventHandler(this.barFactory_NewBarSlice);
            }
        }

        [Browsable(false)]
        public IMarketDataFilter MarketDataFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.marketDataFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.marketDataFilter = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMarketDataRequest(FIXMarketDataRequest request)
        {
            // Ignored silently before login, with no reject and no error.
            if (!this.connected)
                return;
            bool flag1 = false;
            bool flag2 = false;
            // Only the first entry-type group decides which stream is used. For example, a request
            // listing bid then trade with MarketDepth 1 sets only the level-1 flag, so trades are
            // not subscribed.
            if (request.NoMDEntryTypes > 0)
            {
                FIXMDEntryTypesGroup entryTypesGroup = request.GetMDEntryTypesGroup(0);
                switch (entryTypesGroup.MDEntryType)
                {
                    // FIX entry types 0 and 1 (bid, offer) select level-1 quotes only when
                    // MarketDepth is 1 (top of book). Any other depth sets neither flag, so the
                    // request changes no hooks.
                    case '0':
                    case '1':
                        flag2 = request.MarketDepth == 1;
                        break;
                    // FIX entry type 2 (trade) selects the print stream.
                    case '2':
                        flag1 = true;
                        break;
                }
            }
            // FIX subscription type 1 subscribes and 2 unsubscribes. Any other value, such as a
            // snapshot-only request, falls through and does nothing.
            switch (request.SubscriptionRequestType)
            {
                case '1':
                    for (int index = 0; index < request.NoRelatedSym; ++index)
                    {
                        FIXRelatedSymGroup relatedSymGroup = request.GetRelatedSymGroup(index);
                        // The instrument is looked up by its DrameTix symbol, then converted to
                        // the provider's symbol, which becomes the key the callbacks match against
                        // szStock.
                        Instrument instrument = InstrumentManager.Instruments[relatedSymGroup.Symbol];
                        string key = instrument.GetSymbol(this.Name);
                        GTStock gtStock;
                        // Reuses a stock already created by an earlier subscription or order, so
                        // each symbol keeps a single library object.
                        if (!this.stocks.TryGetValue(key, out gtStock))
                        {
                            gtStock = this.session.CreateStock(key);
                            this.stocks.Add(key, gtStock);
                        }
                        // The ContainsKey guard keeps Add from throwing and prevents a second hook
                        // on a repeated subscription.
                        if (flag1 && !this.quoteStocks.ContainsKey(key))
                        {
                            this.quoteStocks.Add(key, instrument);
                            gtStock.HookGotQuotePrint(new GTStock.PFNOnGotQuotePrint(this.OnGotQuotePrint));
                        }
                        // The same guard for level-1 updates. A symbol can be in both tables when
                        // trades and quotes were requested separately.
                        if (flag2 && !this.matchStocks.ContainsKey(key))
                        {
                            this.matchStocks.Add(key, instrument);
                            gtStock.HookGotQuoteLevel1(new GTStock.PFNOnGotQuoteLevel1(this.OnGotQuoteLevel1));
                        }
                    }
                    break;
                case '2':
                    // Unsubscribing skips symbols that never got a stock. The GTStock stays cached
                    // in stocks for later subscriptions or orders.
                    for (int index = 0; index < request.NoRelatedSym; ++index)
                    {
                        FIXRelatedSymGroup relatedSymGroup = request.GetRelatedSymGroup(index);
                        Instrument instrument = InstrumentManager.Instruments[relatedSymGroup.Symbol];
                        string key = instrument.GetSymbol(this.Name);
                        GTStock gtStock;
                        if (this.stocks.TryGetValue(key, out gtStock))
                        {
                            // Only the stream chosen by this request is unhooked. For example,
                            // unsubscribing trades leaves an existing level-1 hook and its
                            // matchStocks entry in place.
                            if (flag1 && this.quoteStocks.ContainsKey(key))
                            {
                                this.quoteStocks.Remove(key);
                                gtStock.UnhookGotQuotePrint();
                            }
                            if (flag2 && this.matchStocks.ContainsKey(key))
                            {
                                this.matchStocks.Remove(key);
                                gtStock.UnhookGotQuoteLevel1();
                            }
                        }
                    }
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnGotQuoteLevel1(uint handle, GTSession.GTLevel132 quote)
        {
            Genesis genesis = this;
            // Both market-data callbacks serialise on this instance. The filter, the NewQuote
            // handlers and the bar factory run inside the lock, so a slow handler also delays
            // print processing.
            lock (genesis)
            {
                Instrument instrument;
                // Updates for symbols not in matchStocks are dropped. The key must equal the
                // GetSymbol result used when subscribing.
                if (this.matchStocks.TryGetValue(quote.szStock, out instrument))
                {
                    // Stamped with Clock.Now on arrival; no time is taken from the library record.
                    DrameTix.Data.Quote quote1 = new DrameTix.Data.Quote(Clock.Now, quote.dblBidPrice, quote.nBidSize, quote.dblAskPrice, quote.nAskSize);
                    if (this.MarketDataFilter != null)
                        quote1 = this.MarketDataFilter.FilterQuote(quote1, instrument.Symbol);
                    // A null result means the filter dropped the quote. Then neither the event nor
                    // the bar factory sees it.
                    if (quote1 != null)
                    {
                        // NewQuote handlers run before the bar factory receives the quote.
                        if (this.newQuoteEvent != null)
                            this.newQuoteEvent((object) this, new QuoteEventArgs(quote1, (IFIXInstrument) instrument, (IMarketDataProvider) this));
                        if (this.barFactory != null)
                            this.barFactory.OnNewQuote((IFIXInstrument) instrument, quote1);
                    }
                }
            }
            // Each callback returns 0 to the library.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnGotQuotePrint(uint handle, GTSession.GTPrint32 report)
        {
            Genesis genesis = this;
            // The same instance lock as the level-1 callback, for the same reason.
            lock (genesis)
            {
                Instrument instrument;
                // Prints for symbols not in quoteStocks are dropped.
                if (this.quoteStocks.TryGetValue(report.szStock, out instrument))
                {
                    // Price and share count come from the print; the time is local arrival time.
                    DrameTix.Data.Trade trade = new DrameTix.Data.Trade(Clock.Now, report.dblPrice, report.dwShares);
                    if (this.MarketDataFilter != null)
                        trade = this.MarketDataFilter.FilterTrade(trade, instrument.Symbol);
                    // A trade dropped by the filter is neither raised nor fed to the bar factory.
                    if (trade != null)
                    {
                        if (this.newTradeEvent != null)
                            this.newTradeEvent((object) this, new TradeEventArgs(trade, (IFIXInstrument) instrument, (IMarketDataProvider) this));
                        if (this.barFactory != null)
                            this.barFactory.OnNewTrade((IFIXInstrument) instrument, trade);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Re-raises a factory bar as this provider's own, with this instance as the provider and
        /// an optional filter that may replace or drop the bar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void barFactory_NewBar(object sender, BarEventArgs args)
        {
            Bar bar = args.Bar;
            if (this.MarketDataFilter != null)
                bar = this.MarketDataFilter.FilterBar(bar, args.Instrument.Symbol);
            if (bar == null || this.newBarEvent == null)
                return;
            this.newBarEvent((object) this, new BarEventArgs(bar, args.Instrument, (IMarketDataProvider) this));
        }

        /// <summary>
        /// Same as barFactory_NewBar, but uses FilterBarOpen and the NewBarOpen event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void barFactory_NewBarOpen(object sender, BarEventArgs args)
        {
            Bar bar = args.Bar;
            if (this.MarketDataFilter != null)
                bar = this.MarketDataFilter.FilterBarOpen(bar, args.Instrument.Symbol);
            if (bar == null || this.newBarOpenEvent == null)
                return;
            this.newBarOpenEvent((object) this, new BarEventArgs(bar, args.Instrument, (IMarketDataProvider) this));
        }

        /// <summary>
        /// Forwards the slice size only, without filtering, and names this instance as the
        /// provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void barFactory_NewBarSlice(object sender, BarSliceEventArgs args)
        {
            if (this.newBarSliceEvent == null)
                return;
            this.newBarSliceEvent((object) this, new BarSliceEventArgs(args.BarSize, (IMarketDataProvider) this));
        }

        /// <summary>
        /// Raised from the pending, trade, reject, cancel and order-error callbacks.
        /// </summary>
        public event ExecutionReportEventHandler ExecutionReport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ExecutionReportEventHandler reportEventHandler = this.executionReportEvent;
                ExecutionReportEventHandler comparand;
                do
                {
                    comparand = reportEventHandler;
                    ExecutionReportEventHandler value2 = (ExecutionReportEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    reportEventHandler = Interlocked.CompareExchange<ExecutionReportEventHandler>(ref this.executionReportEvent, value2, comparand);
                }
                while (reportEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ExecutionReportEventHandler reportEventHandler = this.executionReportEvent;
                ExecutionReportEventHandler comparand;
                do
                {
                    comparand = reportEventHandler;
                    ExecutionReportEventHandler value2 = (ExecutionReportEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    reportEventHandler = Interlocked.CompareExchange<ExecutionReportEventHandler>(ref this.executionReportEvent, value2, comparand);
                }
                while (reportEventHandler != comparand);
            }
        }

        public event OrderCancelRejectEventHandler OrderCancelReject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                OrderCancelRejectEventHandler cancelRejectEventHandler = this.orderCancelRejectEvent;
                OrderCancelRejectEventHandler comparand;
                do
                {
                    comparand = cancelRejectEventHandler;
                    OrderCancelRejectEventHandler value2 = (OrderCancelRejectEventHandler) Delegate.Combine((Delegate) comparand, (Delegate) value);
                    cancelRejectEventHandler = Interlocked.CompareExchange<OrderCancelRejectEventHandler>(ref this.orderCancelRejectEvent, value2, comparand);
                }
                while (cancelRejectEventHandler != comparand);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                OrderCancelRejectEventHandler cancelRejectEventHandler = this.orderCancelRejectEvent;
                OrderCancelRejectEventHandler comparand;
                do
                {
                    comparand = cancelRejectEventHandler;
                    OrderCancelRejectEventHandler value2 = (OrderCancelRejectEventHandler) Delegate.Remove((Delegate) comparand, (Delegate) value);
                    cancelRejectEventHandler = Interlocked.CompareExchange<OrderCancelRejectEventHandler>(ref this.orderCancelRejectEvent, value2, comparand);
                }
                while (cancelRejectEventHandler != comparand);
            }
        }

        /// <summary>
        /// Order status requests are not available through this provider; callers get
        /// NotSupportedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendOrderStatusRequest(OrderStatusRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cancel-replace is not available; callers must cancel and send a new order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendNewOrderSingle(NewOrderSingle order)
        {
            // Resolves the provider symbol the same way as market-data subscriptions, so both
            // share the stocks cache.
            Instrument instrument = InstrumentManager.Instruments[((FIXNewOrderSingle) order).Symbol];
            string key = instrument.GetSymbol(this.Name);
            GTStock stock = (GTStock) null;
            if (!this.stocks.TryGetValue(key, out stock))
            {
                stock = this.session.CreateStock(key);
                this.stocks.Add(key, stock);
            }
            // Every order re-hooks the stock's order callbacks, so this instance receives the
            // sending, pending, trade, reject, cancel and error messages for the order.
            stock.HookSendingOrder(new GTStock.PFNOnSendingOrder(this.OnSendingOrder));
            stock.HookExecMsgTrade(new GTStock.PFNOnExecMsgTrade(this.OnExecMsgTrade));
            stock.HookExecMsgPending(new GTStock.PFNOnExecMsgPending(this.OnExecMsgPending));
            stock.HookExecMsgSending(new GTStock.PFNOnExecMsgSending(this.OnExecMsgSending));
            stock.HookExecMsgReject(new GTStock.PFNOnExecMsgReject(this.OnExecMsgReject));
            stock.HookExecMsgCancel(new GTStock.PFNOnExecMsgCancel(this.OnExecMsgCancel));
            stock.HookExecMsgErrMsg(new GTStock.PFNOnExecMsgErrMsg(this.OnOrderErrMsg));
            GTSession.GTOrder32 order1 = new GTSession.GTOrder32();
            // InitOrder fills the library's default fields before Buy or Sell set side, quantity,
            // price and MMID.
            stock.InitOrder(order1);
            // Only limit orders carry a price. For example, a limit at 25.10 passes 25.10, while a
            // market order passes 0.0. The quantity is truncated to int.
            double dblPrice = order.OrdType == DrameTix.FIX.OrdType.Limit ? ((FIXNewOrderSingle) order).Price : 0.0;
            switch (order.Side)
            {
                case DrameTix.FIX.Side.Buy:
                    stock.Buy(order1, (int) ((FIXNewOrderSingle) order).OrderQty, dblPrice, GTSession.MakeMMID(this.method));
                    break;
                case DrameTix.FIX.Side.Sell:
                    stock.Sell(order1, (int) ((FIXNewOrderSingle) order).OrderQty, dblPrice, GTSession.MakeMMID(this.method));
                    break;
            }
            // Written after Buy/Sell, so these assignments are the last changes before PlaceOrder.
            // Order types other than market and limit leave the field as it was.
            switch (order.OrdType)
            {
                case DrameTix.FIX.OrdType.Market:
                    order1.chPriceIndicator = '1';
                    break;
                case DrameTix.FIX.OrdType.Limit:
                    order1.chPriceIndicator = '2';
                    break;
            }
            // Only Day and ImmediateOrCancel are mapped. Any other time in force leaves
            // dwTimeInForce as it was.
            switch (order.TimeInForce)
            {
                case DrameTix.FIX.TimeInForce.Day:
                    order1.dwTimeInForce = 99999;
                    break;
                case DrameTix.FIX.TimeInForce.ImmediateOrCancel:
                    order1.dwTimeInForce = 0;
                    break;
            }
            // When Account is empty, szAccountID keeps whatever InitOrder put there.
            if (((FIXNewOrderSingle) order).Account != "")
                order1.szAccountID = ((FIXNewOrderSingle) order).Account;
            // For example, the first order after construction gets 1, stored both in dwUserData
            // and as the orderWrappers key, so OnSendingOrder can match the order.
            ++this.orderSeqNo;
            order1.dwUserData = (uint) this.orderSeqNo;
            // Registered before PlaceOrder, so the entry exists whenever the sending callback
            // arrives.
            this.orderWrappers.Add(this.orderSeqNo, new OrderFillState(order as SingleOrder));
            stock.PlaceOrder(order1);
        }

        /// <summary>
        /// Cancels by library ticket number, which is known only after OnExecMsgPending has run for
        /// the order. Before that, or for an unknown ClOrdID, only Error is raised and no
        /// cancel-reject is sent. A successful cancel is reported later by OnExecMsgCancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendOrderCancelRequest(OrderCancelRequest request)
        {
            int num;
            if (this.ticketsByClOrdID.TryGetValue(((FIXOrderCancelRequest) request).OrigClOrdID, out num))
                GTSession.gtCancelTicket((uint) this.session, num);
            else
                this.raiseError(string.Format(Messages.GetString(198), (object) ((FIXOrderCancelRequest) request).OrigClOrdID));
        }

        /// <summary>
        /// Builds a one-account snapshot from the session: buying power as a typed property plus
        /// every raw account value as a named string field. Needs the session created by Connect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BrokerInfo GetBrokerInfo()
        {
            BrokerInfo brokerInfo = new BrokerInfo();
            GTSession.GTAccount32 account32 = this.session.GetAccount32();
            BrokerAccount brokerAccount = new BrokerAccount(account32.szAccountName);
            brokerInfo.Accounts.Add(brokerAccount);
            brokerAccount.BuyingPower = account32.dblCurrentBP;
            // Numbers are converted with ToString(), so their format follows the current culture.
            brokerAccount.AddField(Messages.GetString(296), account32.dblBPScale.ToString());
            brokerAccount.AddField(Messages.GetString(314), account32.dblCurrentAmount.ToString());
            brokerAccount.AddField(Messages.GetString(344), account32.dblCurrentBP.ToString());
            brokerAccount.AddField(Messages.GetString(366), account32.dblCurrentEquity.ToString());
            brokerAccount.AddField(Messages.GetString(396), account32.dblCurrentLong.ToString());
            brokerAccount.AddField(Messages.GetString(422), account32.dblCurrentShort.ToString());
            brokerAccount.AddField(Messages.GetString(450), account32.dblInitialBP.ToString());
            brokerAccount.AddField(Messages.GetString(472), account32.dblInitialEquity.ToString());
            brokerAccount.AddField(Messages.GetString(502), account32.dblMaxAmountPerDay.ToString());
            brokerAccount.AddField(Messages.GetString(536), account32.dblMaxAmountPerTicket.ToString());
            brokerAccount.AddField(Messages.GetString(576), account32.dblMaxLossPerDay.ToString());
            brokerAccount.AddField(Messages.GetString(606), account32.dblPLRealized.ToString());
            brokerAccount.AddField(Messages.GetString(630), account32.nCurrentCancel.ToString());
            brokerAccount.AddField(Messages.GetString(660), account32.nCurrentPartialFills.ToString());
            brokerAccount.AddField(Messages.GetString(702), account32.nCurrentShares.ToString());
            brokerAccount.AddField(Messages.GetString(732), account32.nCurrentTickets.ToString());
            brokerAccount.AddField(Messages.GetString(764), account32.nDiscretion.ToString());
            brokerAccount.AddField(Messages.GetString(788), account32.nMaxOpenPosPerDay.ToString());
            brokerAccount.AddField(Messages.GetString(824), account32.nMaxSharesPerDay.ToString());
            brokerAccount.AddField(Messages.GetString(858), account32.nMaxSharesPerPos.ToString());
            brokerAccount.AddField(Messages.GetString(892), account32.nMaxSharesPerTicket.ToString());
            brokerAccount.AddField(Messages.GetString(932), account32.nMaxTicketsPerDay.ToString());
            brokerAccount.AddField(Messages.GetString(968), account32.nSortNo.ToString());
            brokerAccount.AddField(Messages.GetString(984), account32.nTraderType.ToString());
            brokerAccount.AddField(Messages.GetString(1008), account32.nType.ToString());
            brokerAccount.AddField(Messages.GetString(1020), account32.szAccountCode);
            brokerAccount.AddField(Messages.GetString(1046), account32.szAccountID);
            brokerAccount.AddField(Messages.GetString(1068), account32.szAccountName);
            brokerAccount.AddField(Messages.GetString(1094), account32.szGroupID);
            brokerAccount.AddField(Messages.GetString(1112), account32.szReconcileID);
            return brokerInfo;
        }

        /// <summary>
        /// Does nothing; orders are tracked only when SendNewOrderSingle runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterOrder(NewOrderSingle order)
        {
        }

        /// <summary>
        /// Turns an execution into a fill or partial-fill report for the order found by trader
        /// sequence number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgTrade(uint handle, GTSession.GTTrade32 trade)
        {
            OrderFillState orderWrapper;
            if (this.traderWrappers.TryGetValue((int) trade.dwTraderSeqNo, out orderWrapper))
            {
                ExecutionReport executionReport = new ExecutionReport();
                executionReport.TransactTime = Clock.Now;
                executionReport.ClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                // OrderID is the trader sequence number as text, the same value every report for
                // this order carries.
                executionReport.OrderID = ((int) trade.dwTraderSeqNo).ToString();
                executionReport.Currency = ((FIXNewOrderSingle) orderWrapper.Order).Currency;
                executionReport.Symbol = ((FIXNewOrderSingle) orderWrapper.Order).Symbol;
                executionReport.SecurityType = ((FIXNewOrderSingle) orderWrapper.Order).SecurityType;
                executionReport.SecurityExchange = ((FIXNewOrderSingle) orderWrapper.Order).SecurityExchange;
                executionReport.HandlInst = ((FIXNewOrderSingle) orderWrapper.Order).HandlInst;
                executionReport.Side = ((NewOrderSingle) orderWrapper.Order).Side;
                executionReport.OrdType = ((NewOrderSingle) orderWrapper.Order).OrdType;
                executionReport.OrderQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                // Quantities come from the library's remaining shares. For example, an order of
                // 500 with 200 remaining reports LeavesQty 200 and CumQty 300.
                executionReport.LeavesQty = (double) trade.nExecRemainShares;
                executionReport.CumQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty - (double) trade.nExecRemainShares;
                executionReport.Price = ((FIXNewOrderSingle) orderWrapper.Order).Price;
                executionReport.LastPx = trade.dblExecPrice;
                executionReport.LastQty = (double) trade.nExecShares;
                // AvgPx is read only after ApplyFill has been given this execution's price and
                // shares.
                orderWrapper.ApplyFill(trade.dblExecPrice, trade.nExecShares);
                executionReport.AvgPx = orderWrapper.AveragePrice;
                // Zero remaining marks the order filled; any other value is reported as a partial
                // fill, as in the 500/200 example.
                if (trade.nExecRemainShares == 0)
                {
                    executionReport.ExecType = DrameTix.FIX.ExecType.Fill;
                    executionReport.OrdStatus = DrameTix.FIX.OrdStatus.Filled;
                }
                else
                {
                    executionReport.ExecType = DrameTix.FIX.ExecType.PartialFill;
                    executionReport.OrdStatus = DrameTix.FIX.OrdStatus.PartiallyFilled;
                }
                if (this.executionReportEvent != null)
                    this.executionReportEvent((object) this, new ExecutionReportEventArgs(executionReport));
            }
            else
                this.raiseError(string.Format(Messages.GetString(1138), (object) trade.dwTraderSeqNo));
            return 0;
        }

        /// <summary>
        /// Reports New for an order the library has accepted and records its ticket for cancels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgPending(uint handle, GTSession.GTPending32 pending)
        {
            OrderFillState orderWrapper;
            if (this.traderWrappers.TryGetValue((int) pending.dwTraderSeqNo, out orderWrapper))
            {
                // Only the first pending message per ClOrdID records a ticket and reports New.
                // Later ones return early, which also keeps Add from throwing on a duplicate key.
                if (this.ticketsByClOrdID.ContainsKey(((FIXNewOrderSingle) orderWrapper.Order).ClOrdID))
                    return 0;
                this.ticketsByClOrdID.Add(((FIXNewOrderSingle) orderWrapper.Order).ClOrdID, (int) pending.dwTicketNo);
                ExecutionReport executionReport = new ExecutionReport();
                executionReport.TransactTime = Clock.Now;
                executionReport.ClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrderID = ((int) pending.dwTraderSeqNo).ToString();
                executionReport.Currency = ((FIXNewOrderSingle) orderWrapper.Order).Currency;
                executionReport.Symbol = ((FIXNewOrderSingle) orderWrapper.Order).Symbol;
                executionReport.SecurityType = ((FIXNewOrderSingle) orderWrapper.Order).SecurityType;
                executionReport.SecurityExchange = ((FIXNewOrderSingle) orderWrapper.Order).SecurityExchange;
                executionReport.HandlInst = ((FIXNewOrderSingle) orderWrapper.Order).HandlInst;
                executionReport.Side = ((NewOrderSingle) orderWrapper.Order).Side;
                executionReport.OrdType = ((NewOrderSingle) orderWrapper.Order).OrdType;
                executionReport.OrderQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                // Nothing has filled at this point, so the whole OrderQty is still open.
                executionReport.LeavesQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                executionReport.CumQty = 0.0;
                executionReport.ExecType = DrameTix.FIX.ExecType.New;
                executionReport.OrdStatus = DrameTix.FIX.OrdStatus.New;
                if (this.executionReportEvent != null)
                    this.executionReportEvent((object) this, new ExecutionReportEventArgs(executionReport));
            }
            else
                this.raiseError(string.Format(Messages.GetString(1252), (object) pending.dwTraderSeqNo));
            return 0;
        }

        /// <summary>
        /// Only checks that the trader sequence number is known; no report is raised for this
        /// stage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgSending(uint handle, GTSession.GTSending32 sending)
        {
            OrderFillState orderWrapper;
            if (!this.traderWrappers.TryGetValue((int) sending.dwTraderSeqNo, out orderWrapper))
                this.raiseError(string.Format(Messages.GetString(1370), (object) sending.dwTraderSeqNo));
            return 0;
        }

        /// <summary>
        /// Reports a library rejection and forgets the order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgReject(uint handle, GTSession.GTReject32 reject)
        {
            OrderFillState orderWrapper;
            if (this.traderWrappers.TryGetValue((int) reject.dwTraderSeqNo, out orderWrapper))
            {
                // Removed before the report is built, so any later message with this trader
                // sequence number only raises Error.
                this.traderWrappers.Remove((int) reject.dwTraderSeqNo);
                ExecutionReport executionReport = new ExecutionReport();
                executionReport.TransactTime = Clock.Now;
                executionReport.ClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrigClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrderID = ((int) reject.dwTraderSeqNo).ToString();
                executionReport.Currency = ((FIXNewOrderSingle) orderWrapper.Order).Currency;
                executionReport.Symbol = ((FIXNewOrderSingle) orderWrapper.Order).Symbol;
                executionReport.SecurityType = ((FIXNewOrderSingle) orderWrapper.Order).SecurityType;
                executionReport.SecurityExchange = ((FIXNewOrderSingle) orderWrapper.Order).SecurityExchange;
                executionReport.HandlInst = ((FIXNewOrderSingle) orderWrapper.Order).HandlInst;
                executionReport.Side = ((NewOrderSingle) orderWrapper.Order).Side;
                executionReport.OrdType = ((NewOrderSingle) orderWrapper.Order).OrdType;
                executionReport.OrderQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                // The full OrderQty is reported as open, while CumQty is read from the order
                // object itself rather than from the fill state.
                executionReport.LeavesQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                executionReport.CumQty = orderWrapper.Order.CumQty;
                // The library's reject reason becomes the report text.
                executionReport.Text = reject.szRejectReason;
                executionReport.ExecType = DrameTix.FIX.ExecType.Rejected;
                executionReport.OrdStatus = DrameTix.FIX.OrdStatus.Rejected;
                if (this.executionReportEvent != null)
                    this.executionReportEvent((object) this, new ExecutionReportEventArgs(executionReport));
            }
            else
                this.raiseError(string.Format(Messages.GetString(1488), (object) reject.dwTraderSeqNo));
            return 0;
        }

        /// <summary>
        /// Reports a cancellation, with quantities taken from the fill state that OnExecMsgTrade
        /// updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgCancel(uint handle, GTSession.GTCancel32 cancel)
        {
            OrderFillState orderWrapper;
            if (this.traderWrappers.TryGetValue((int) cancel.dwTraderSeqNo, out orderWrapper))
            {
                // Removed first, so late messages for this trader sequence number only raise
                // Error.
                this.traderWrappers.Remove((int) cancel.dwTraderSeqNo);
                ExecutionReport executionReport = new ExecutionReport();
                executionReport.TransactTime = Clock.Now;
                executionReport.ClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrigClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrderID = ((int) cancel.dwTraderSeqNo).ToString();
                executionReport.Currency = ((FIXNewOrderSingle) orderWrapper.Order).Currency;
                executionReport.Symbol = ((FIXNewOrderSingle) orderWrapper.Order).Symbol;
                executionReport.SecurityType = ((FIXNewOrderSingle) orderWrapper.Order).SecurityType;
                executionReport.SecurityExchange = ((FIXNewOrderSingle) orderWrapper.Order).SecurityExchange;
                executionReport.HandlInst = ((FIXNewOrderSingle) orderWrapper.Order).HandlInst;
                executionReport.Side = ((NewOrderSingle) orderWrapper.Order).Side;
                executionReport.OrdType = ((NewOrderSingle) orderWrapper.Order).OrdType;
                executionReport.OrderQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                // Open and filled quantities come from the OrderFillState, so fills reported
                // before the cancel are reflected here.
                executionReport.LeavesQty = orderWrapper.RemainingQty;
                executionReport.CumQty = orderWrapper.FilledQty;
                executionReport.AvgPx = orderWrapper.AveragePrice;
                executionReport.ExecType = DrameTix.FIX.ExecType.Cancelled;
                executionReport.OrdStatus = DrameTix.FIX.OrdStatus.Cancelled;
                if (this.executionReportEvent != null)
                    this.executionReportEvent((object) this, new ExecutionReportEventArgs(executionReport));
            }
            else
                this.raiseError(string.Format(Messages.GetString(1604), (object) cancel.dwTraderSeqNo));
            return 0;
        }

        /// <summary>
        /// Reports a per-order library error as a rejection. The lookup uses the message's
        /// dwOrderSeqNo as the traderWrappers key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnOrderErrMsg(uint handle, GTSession.GTErrMsg32 errMsg)
        {
            OrderFillState orderWrapper;
            if (this.traderWrappers.TryGetValue((int) errMsg.dwOrderSeqNo, out orderWrapper))
            {
                // The order is forgotten, so a later message with this number only raises Error.
                this.traderWrappers.Remove((int) errMsg.dwOrderSeqNo);
                ExecutionReport executionReport = new ExecutionReport();
                executionReport.TransactTime = Clock.Now;
                executionReport.ClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrigClOrdID = ((FIXNewOrderSingle) orderWrapper.Order).ClOrdID;
                executionReport.OrderID = ((int) errMsg.dwOrderSeqNo).ToString();
                executionReport.Currency = ((FIXNewOrderSingle) orderWrapper.Order).Currency;
                executionReport.Symbol = ((FIXNewOrderSingle) orderWrapper.Order).Symbol;
                executionReport.SecurityType = ((FIXNewOrderSingle) orderWrapper.Order).SecurityType;
                executionReport.SecurityExchange = ((FIXNewOrderSingle) orderWrapper.Order).SecurityExchange;
                executionReport.HandlInst = ((FIXNewOrderSingle) orderWrapper.Order).HandlInst;
                executionReport.Side = ((NewOrderSingle) orderWrapper.Order).Side;
                executionReport.OrdType = ((NewOrderSingle) orderWrapper.Order).OrdType;
                executionReport.OrderQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                executionReport.LeavesQty = ((FIXNewOrderSingle) orderWrapper.Order).OrderQty;
                executionReport.CumQty = orderWrapper.FilledQty;
                executionReport.AvgPx = orderWrapper.AveragePrice;
                // The report text comes from the library's formatter for this error message.
                executionReport.Text = GTSession.GetErrorMessage(errMsg);
                executionReport.ExecType = DrameTix.FIX.ExecType.Rejected;
                executionReport.OrdStatus = DrameTix.FIX.OrdStatus.Rejected;
                if (this.executionReportEvent != null)
                    this.executionReportEvent((object) this, new ExecutionReportEventArgs(executionReport));
            }
            else
                this.raiseError(string.Format(Messages.GetString(1720), (object) errMsg.dwOrderSeqNo));
            return 0;
        }

        /// <summary>
        /// Moves the order from the local-number table to the trader-number table. It is the only
        /// link between dwUserData and the number the later callbacks use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnSendingOrder(uint handle, GTSession.GTSending32 sending)
        {
            OrderFillState orderWrapper;
            if (this.orderWrappers.TryGetValue((int) sending.dwUserData, out orderWrapper))
            {
                this.orderWrappers.Remove((int) sending.dwUserData);
                // Add throws if the same trader sequence number is already present.
                this.traderWrappers.Add((int) sending.dwTraderSeqNo, orderWrapper);
            }
            else
                this.raiseError(string.Format(Messages.GetString(1832), (object) sending.dwUserData));
            return 0;
        }

        /// <summary>
        /// The socket to the executor is up, but login has not happened yet. Only Status changes;
        /// connected and the Connected event wait for the login callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecConnected(uint handle)
        {
            this.status = ProviderStatus.Connected;
            if (this.statusChangedEvent != null)
                this.statusChangedEvent((object) this, EventArgs.Empty);
            return 0;
        }

        /// <summary>
        /// Acts only if the provider was logged in, so repeated disconnects or a disconnect before
        /// login raise nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecDisconnected(uint handle)
        {
            if (this.connected)
            {
                this.connected = false;
                this.status = ProviderStatus.Disconnected;
                // Disconnected is raised before StatusChanged, and both run after the flag and
                // Status are updated.
                if (this.disconnectedEvent != null)
                    this.disconnectedEvent((object) this, EventArgs.Empty);
                if (this.statusChangedEvent != null)
                    this.statusChangedEvent((object) this, EventArgs.Empty);
            }
            return 0;
        }

        /// <summary>
        /// Login completes the connection. The flag is set before the events, so handlers already
        /// see IsConnected as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgLoggedIn(uint handle)
        {
            this.connected = true;
            this.status = ProviderStatus.LoggedIn;
            if (this.connectedEvent != null)
                this.connectedEvent((object) this, EventArgs.Empty);
            if (this.statusChangedEvent != null)
                this.statusChangedEvent((object) this, EventArgs.Empty);
            return 0;
        }

        /// <summary>
        /// Session-wide library errors go to Error with id 0 and the library's own error code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnExecMsgErrMsg(uint handle, GTSession.GTErrMsg32 errMsg)
        {
            this.raise(0, errMsg.nErrCode, GTSession.GetErrorMessage(errMsg));
            return 0;
        }

        /// <summary>
        /// No-op without subscribers. The handler receives only the args object, which names this
        /// provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raise(int id, int code, string msg)
        {
            if (this.errorEvent == null)
                return;
            this.errorEvent(new ProviderErrorEventArgs((IProvider) this, id, code, msg));
        }

        /// <summary>
        /// Used for local lookup failures, which have no library code, so both id and code are -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseError(string msg)
        {
            this.raise(-1, -1, msg);
        }
    }
}

/*
 * Runs a QuickFIX SocketInitiator for up to two FIX sessions and turns their logon state into the
 * provider's status. OnConnect builds session settings from the properties, creates the
 * application and starts the initiator. The application's logon and logout callbacks then come
 * back to OnSessionLogon and OnSessionLogout, which move the status among Connecting, Connected
 * and Disconnected. Outbound requests go from the OnSend overrides to the application's Send, and
 * inbound results come back through the Emit methods to the base Provider's On... members. Whether
 * initiator is null is the shared state that says whether the sessions are running.
 */
using System.ComponentModel;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Providers;
using QuickFix;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX provider with a price session (market data, and instruments where the provider
    /// says so) and an order session, both on the FIX version of its BeginString. Connect starts
    /// both sessions from the settings below and the provider is connected once every enabled
    /// session has logged on; Disconnect logs them out. Requests and orders go through the
    /// application that CreateApplication makes, and what it receives comes back through the Emit
    /// calls.
    /// </summary>
    public abstract class QuickFIXProvider : Provider
    {
        /// <summary>
        /// Property grid categories; the price and order properties share DisplayNames and are told
        /// apart by these categories.
        /// </summary>
        private const string CATEGORY_SESSION = "Session Settings";
        private const string CATEGORY_PRICE = "Session Settings (Price)";
        private const string CATEGORY_ORDER = "Session Settings (Order)";

        /// <summary>
        /// Replaced on each OnConnect that gets past the initiator check; the OnSend overrides and
        /// the logon callbacks therefore need OnConnect to have run first.
        /// </summary>
        protected QuickFIXApplication application;

        /// <summary>
        /// Non-null from a started connect until OnDisconnect; OnConnect, OnDisconnect and
        /// OnSessionLogout all test it.
        /// </summary>
        private SocketInitiator initiator;
        /// <summary>
        /// Per-session logon flags; OnSessionLogon counts a session that is not enabled as logged
        /// on regardless of its flag.
        /// </summary>
        private bool priceLoggedOn;
        private bool orderLoggedOn;

        protected QuickFIXProvider()
        {
            // Registers the instance with ProviderManager as soon as it is constructed.
            ProviderManager.Add(this);
        }

        protected abstract QuickFIXApplication CreateApplication();

        /// <summary>
        /// Becomes the first part of every SessionID in AddSession, e.g. "FIX.4.2" from
        /// BeginStringEnum.FIX42.Description().
        /// </summary>
        [Category(CATEGORY_SESSION)]
        public abstract string BeginString { get; }

        [Category(CATEGORY_SESSION)]
        [DefaultValue(30)]
        public virtual int HeartBtInt { get; set; }

        [Category(CATEGORY_SESSION)]
        public string DataDictionary { get; set; }

        [Category(CATEGORY_SESSION)]
        public string FileStorePath { get; set; }

        [Category(CATEGORY_SESSION)]
        public string FileLogPath { get; set; }

        [Category(CATEGORY_PRICE), DisplayName("Enabled"), DefaultValue(true)]
        public bool PriceSessionEnabled { get; set; }

        [Category(CATEGORY_PRICE), DisplayName("SenderCompID")]
        public string PriceSenderCompID { get; set; }

        [Category(CATEGORY_PRICE), DisplayName("TargetCompID")]
        public string PriceTargetCompID { get; set; }

        [Category(CATEGORY_PRICE), DisplayName("Host")]
        public string PriceSocketConnectHost { get; set; }

        [Category(CATEGORY_PRICE), DisplayName("Port")]
        public int PriceSocketConnectPort { get; set; }

        /// <summary>
        /// The price session's store; FileStorePath when empty.
        /// </summary>
        [Category(CATEGORY_PRICE), DisplayName("FileStorePath")]
        public string PriceFileStorePath { get; set; }

        [Category(CATEGORY_ORDER), DisplayName("Enabled"), DefaultValue(true)]
        public bool OrderSessionEnabled { get; set; }

        [Category(CATEGORY_ORDER), DisplayName("SenderCompID")]
        public string OrderSenderCompID { get; set; }

        [Category(CATEGORY_ORDER), DisplayName("TargetCompID")]
        public string OrderTargetCompID { get; set; }

        [Category(CATEGORY_ORDER), DisplayName("Host")]
        public string OrderSocketConnectHost { get; set; }

        [Category(CATEGORY_ORDER), DisplayName("Port")]
        public int OrderSocketConnectPort { get; set; }

        /// <summary>
        /// The order session's store; FileStorePath when empty.
        /// </summary>
        [Category(CATEGORY_ORDER), DisplayName("FileStorePath")]
        public string OrderFileStorePath { get; set; }

        /// <summary>
        /// The defaults, set before a subclass's own settings: the sessions' stores and logs go
        /// to the framework's logs folder.
        /// </summary>
        protected override void OnInitSettings()
        {
            // Repeats the DefaultValue of 30 so that the property grid shows the initial value as
            // the default.
            HeartBtInt = 30;
            DataDictionary = string.Empty;
            // Both sessions share one store and one log folder unless the per-session
            // FileStorePath below is set.
            FileStorePath = Framework.Installation.LogDir.FullName;
            FileLogPath = Framework.Installation.LogDir.FullName;
            PriceSessionEnabled = true;
            // Both sessions default to SenderCompID CLIENT, with TargetCompID PRICE or ORDER, so
            // the two SessionIDs differ even when both point at the same host.
            PriceSenderCompID = "CLIENT";
            PriceTargetCompID = "PRICE";
            // Hosts start empty and the ports keep the int default of 0, so they have to be filled
            // in before a connect can reach an endpoint.
            PriceSocketConnectHost = string.Empty;
            PriceFileStorePath = string.Empty;
            OrderSessionEnabled = true;
            OrderSenderCompID = "CLIENT";
            OrderTargetCompID = "ORDER";
            OrderSocketConnectHost = string.Empty;
            OrderFileStorePath = string.Empty;
        }

        protected override void OnConnect()
        {
            // A second Connect while the initiator exists does nothing, so the sessions are not
            // started twice.
            if (initiator != null)
                return;
            SetStatus(ProviderStatus.Connecting);
            try
            {
                application = CreateApplication();
                // A fresh application is made on each connect, and setting provider here also
                // covers subclasses built with the parameterless constructor.
                application.provider = this;
                SessionSettings settings = new SessionSettings();
                Dictionary defaults = new Dictionary();
                // Provider-wide defaults applied to both sessions; AddSession adds only host, port
                // and an optional store path per session.
                defaults.setString("ConnectionType", "initiator");
                defaults.setString("DataDictionary", DataDictionary);
                defaults.setString("FileStorePath", FileStorePath);
                defaults.setString("FileLogPath", FileLogPath);
                // The heartbeat interval, 30 by default from OnInitSettings.
                defaults.setLong("HeartBtInt", HeartBtInt);
                // Both sides start counting from 1 at each logon.
                defaults.setBool("ResetOnLogon", true);
                settings.set(defaults);
                // A disabled session gets no settings, and its ID field stays null on the new
                // application.
                if (PriceSessionEnabled)
                    application.priceSessionID = AddSession(settings, PriceSenderCompID, PriceTargetCompID, PriceSocketConnectHost, PriceSocketConnectPort, PriceFileStorePath);
                if (OrderSessionEnabled)
                    application.orderSessionID = AddSession(settings, OrderSenderCompID, OrderTargetCompID, OrderSocketConnectHost, OrderSocketConnectPort, OrderFileStorePath);
                // The store and log factories read FileStorePath and FileLogPath from the same
                // settings per session, so the two stores can differ while the logs share
                // FileLogPath.
                initiator = new SocketInitiator(application, new FileStoreFactory(settings), settings, new FileLogFactory(settings), new DefaultMessageFactory());
                initiator.start();
            }
            catch (ConfigError e)
            {
                // Resetting initiator lets a later Connect retry; only ConfigError is caught here,
                // and the application created above stays in its field.
                initiator = null;
                EmitError(e.Message);
                SetStatus(ProviderStatus.Disconnected);
            }
        }

        private SessionID AddSession(SessionSettings settings, string senderCompID, string targetCompID, string host, int port, string fileStorePath)
        {
            // Keyed by BeginString and the CompID pair, e.g. FIX.4.2 with CLIENT and PRICE for the
            // price session by default.
            SessionID sessionID = new SessionID(BeginString, senderCompID, targetCompID);
            Dictionary session = new Dictionary();
            session.setString("SocketConnectHost", host);
            session.setLong("SocketConnectPort", port);
            // An empty path keeps the default FileStorePath; a set one overrides it for this
            // session only.
            if (!string.IsNullOrEmpty(fileStorePath))
                session.setString("FileStorePath", fileStorePath);
            settings.set(sessionID, session);
            return sessionID;
        }

        protected override void OnDisconnect()
        {
            // Clears the field before stop, so any logout that reaches OnSessionLogout while
            // stopping sees null and reports Disconnected rather than Connecting.
            SocketInitiator stopping = initiator;
            initiator = null;
            if (stopping != null)
                stopping.stop();
            SetStatus(ProviderStatus.Disconnected);
        }

        internal void OnSessionLogon(SessionID sessionID)
        {
            // A logon for an ID that is neither session sets no flag. With both sessions enabled,
            // the first logon leaves the status unchanged and the second makes it Connected; with
            // only the order session enabled, its logon alone suffices.
            if (sessionID.Equals(application.priceSessionID))
                priceLoggedOn = true;
            if (sessionID.Equals(application.orderSessionID))
                orderLoggedOn = true;
            if ((priceLoggedOn || !PriceSessionEnabled) && (orderLoggedOn || !OrderSessionEnabled))
                SetStatus(ProviderStatus.Connected);
        }

        /// <summary>
        /// A session logged out: the provider is connecting again while its sessions reconnect,
        /// or disconnected when Disconnect stops them.
        /// </summary>
        internal void OnSessionLogout(SessionID sessionID)
        {
            if (sessionID.Equals(application.priceSessionID))
                priceLoggedOn = false;
            if (sessionID.Equals(application.orderSessionID))
                orderLoggedOn = false;
            // Any logout drops the status even while the other session stays logged on: Connecting
            // while the initiator runs and reconnects, Disconnected once OnDisconnect has cleared
            // it.
            SetStatus(initiator != null ? ProviderStatus.Connecting : ProviderStatus.Disconnected);
        }

        protected override void OnSend(FIXMarketDataRequest request)
        {
            // Every OnSend override passes straight to the application, whose Send a venue
            // subclass overrides.
            application.Send(request);
        }

        protected override void OnSend(FIXSecurityDefinitionRequest request)
        {
            application.Send(request);
        }

        protected override void OnSend(NewOrderSingle order)
        {
            application.Send(order);
        }

        protected override void OnSend(OrderCancelRequest request)
        {
            application.Send(request);
        }

        protected override void OnSend(OrderCancelReplaceRequest request)
        {
            application.Send(request);
        }

        public void EmitQuote(Quote quote, IFIXInstrument instrument)
        {
            // Public so that the application can raise market data; the arguments are reordered to
            // instrument-first for the base Provider's On... call.
            OnNewQuote(instrument, quote);
        }

        public void EmitTrade(Trade trade, IFIXInstrument instrument)
        {
            OnNewTrade(instrument, trade);
        }

        public void EmitMarketDepth(DrameTix.Data.MarketDepth marketDepth, IFIXInstrument instrument)
        {
            OnNewMarketDepth(instrument, marketDepth);
        }

        public void EmitError(string message)
        {
            OnError(message);
        }

        internal void EmitMarketDataRequestReject(MarketDataRequestReject reject)
        {
            // Reached from QuickFIXApplication's helpers; each forwards its argument unchanged to
            // the base Provider's matching On... member, which raises the event.
            OnMarketDataRequestReject(reject);
        }

        internal void EmitExecutionReport(ExecutionReport report)
        {
            OnExecutionReport(report);
        }

        internal void EmitOrderCancelReject(OrderCancelReject reject)
        {
            OnOrderCancelReject(reject);
        }

        internal void EmitSecurityDefinition(FIXSecurityDefinition definition)
        {
            OnSecurityDefinition(definition);
        }

        internal void EmitReject(NewOrderSingle order, string text)
        {
            // The base Provider's Reject receives the order and the text unchanged.
            Reject(order, text);
        }
    }
}

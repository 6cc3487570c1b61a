/*
 * Sets up a FIX provider for order execution and market data by deriving from QuickFIXProvider and
 * adding identity values, per-session credentials and order defaults. At init, every default and
 * credential is reset to an empty string. Account, ClientID and EndClientIdentifier are then
 * copied onto each outgoing new order only where the order leaves that field empty, and this
 * happens before the base send runs. Cancel and cancel-replace requests are rejected instead of
 * sent. Validation warns about blank credentials for enabled sessions, and each interface event is
 * forwarded to its base event.
 */
#region Using directives

using DrameTix.Providers;
using DrameTix.FIX;
using System.ComponentModel;
using DrameTix;
using DrameTix.FIXApplication;

#endregion

namespace DrameTix.SB
{
    public class RenmebexFIX : QuickFIXProvider, IExecutionProvider, IMarketDataProvider
    {
        public override byte Id
        { get { return 43; } }

        public override string Name
        { get { return "RenmebexSB"; } }

        public override string Title
        { get { return "RenmebexSB FIX 4.2/4.4"; } }

        public override string URL
        { get { return "Send an email to connectapi@broker.example"; } }

        public override string BeginString
        { get { return BeginStringEnum.FIX44.Description(); } }

        protected override QuickFIXApplication CreateApplication()
        {
            return new QuickFixBridge.FixMarketDataApplication();
        }

        /// <summary>
        /// Default account, written onto orders whose own Account is empty; an empty value here
        /// means no default is applied.
        /// </summary>
        private string account;
        [Category("Execution (Defaults)")]
        [Description("Account ID as provided by Renmebex")]
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        private string clientID;
        [Category("Execution (Defaults)")]
        [Description("Client ID provided by Renmebex")]
        public string ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }

        private string endClientIdentifier;
        [Category("Execution (Defaults)")]
        [Description("Partner system ID")]
        public string EndClientIdentifier
        {
            get { return endClientIdentifier; }
            set { endClientIdentifier = value; }
        }

        /// <summary>
        /// Clears all three order defaults, so OnSend adds nothing to orders until a user sets
        /// them.
        /// </summary>
        protected override void OnInitExecutionProvider ()
        {
            Account = string.Empty;
            ClientID = string.Empty;
            EndClientIdentifier = string.Empty;
        }

        protected override void OnSend(NewOrderSingle order)
        {
            // The cast throws InvalidCastException if the order is not a FIXNewOrderSingle, so
            // only FIX orders can pass through this provider.
            FIXNewOrderSingle fixOrder = (FIXNewOrderSingle)order;

            // An order's own value always wins. If the order's Account is "X", it stays "X". If it
            // is empty and Account is "A1", the order gets "A1". If both are empty, nothing
            // changes.
            if (string.IsNullOrEmpty(fixOrder.Account) && !string.IsNullOrEmpty(Account))
                fixOrder.Account = Account;

            // Tag 109 is read and written by its number because no typed property is used for it;
            // in FIX, tag 109 is ClientID.
            if (string.IsNullOrEmpty(fixOrder.GetStringValue(109)) && !string.IsNullOrEmpty(ClientID))
                fixOrder.SetStringValue(109, ClientID);

            if (string.IsNullOrEmpty(fixOrder.SecondaryClOrdID) && !string.IsNullOrEmpty(EndClientIdentifier))
                fixOrder.SecondaryClOrdID = EndClientIdentifier;
            
            // The defaults must be filled in first so they are on the order when the base send
            // builds and sends the message.
            base.OnSend(order);
        }

        protected override void OnSend(OrderCancelRequest request)
        {   
            // The request is answered with a rejection with reason BrokerOption, and base.OnSend
            // is not called, so it never goes down the base send path.
            base.Reject(request, CxlRejReason.BrokerOption, "Order Cancel Request are not accepted yet");
        }

        protected override void OnSend(OrderCancelReplaceRequest request)
        {
            base.Reject(request, CxlRejReason.BrokerOption, "Order Cancel Request are not accepted yet");
        }

        /// <summary>
        /// A pass-through override whose only effect is the Browsable(true) attribute, which lets
        /// property grids show and edit the base bar factory.
        /// </summary>
        [Browsable(true)]
        public override IBarFactory BarFactory
        {
            get { return base.BarFactory; }
            set { base.BarFactory = value; }
        }

        private string priceUsername;
        [Category("Session (PRICE)")]
        [DisplayName("Username")]
        public string PriceUsername
        {
            get { return priceUsername; }
            set { priceUsername = value; }
        }

        /// <summary>
        /// PasswordPropertyText makes property grids mask the value on screen; it is still held and
        /// returned as plain text.
        /// </summary>
        private string pricePassword;
        [Category("Session (PRICE)")]
        [DisplayName("Password")]
        [PasswordPropertyText(true)]
        public string PricePassword
        {
            get { return pricePassword; }
            set { pricePassword = value; }
        }

        private string orderUsername;
        [Category("Session (ORDER)")]
        [DisplayName("Username")]
        public string OrderUsername
        {
            get { return orderUsername; }
            set { orderUsername = value; }
        }

        private string orderPassword;
        [Category("Session (ORDER)")]
        [DisplayName("Password")]
        [PasswordPropertyText(true)]
        public string OrderPassword
        {
            get { return orderPassword; }
            set { orderPassword = value; }
        }

        protected override void OnInitSettings()
        {
            // Base init runs first, so the values assigned below replace anything it set for these
            // properties.
            base.OnInitSettings();

            // The dictionary path is built from the installation's FIX directory with a
            // forward-slash separator.
            DataDictionary = string.Format(@"{0}/FIX42-LanroRo.xml", Framework.Installation.FIXDir.FullName);

            // PRICE
            PriceUsername = string.Empty;
            PricePassword = string.Empty;

            // ORDER 
            OrderUsername = string.Empty;
            OrderPassword = string.Empty;
        }

        protected override void OnValidateSettings(ProviderSettingErrorList errors)
        {
            base.OnValidateSettings(errors);

            // Blank or whitespace-only credentials produce only warnings, not errors, and they are
            // checked only for sessions that are enabled. For example, a disabled PRICE session
            // with an empty username produces no message.
            if (PriceSessionEnabled) 
             {
                // The backing fields are read directly; they hold the same values the properties
                // return.
                if (string.IsNullOrWhiteSpace(priceUsername))
                    errors.AddWarning(@"Check required parameter for PRICE SESSION 'Username'. If empty no PRICE session will be created");
             
                if (string.IsNullOrWhiteSpace(pricePassword))
                     errors.AddWarning(@"Check required parameter for PRICE SESSION 'Password'. If empty no PRICE session will be created");
             }

            if (OrderSessionEnabled)  
            {
                if (string.IsNullOrWhiteSpace(orderUsername))
                    errors.AddWarning(@"Check required parameter for ORDER SESSION 'Username'. If empty no ORDER session will be created");

                if (string.IsNullOrWhiteSpace(orderPassword))
                    errors.AddWarning(@"Check required parameter for ORDER SESSION 'Password'. If empty no ORDER session will be created");
            }
        }

        #region IExecutionProvider Members

        /// <summary>
        /// These explicit implementations are reachable only through an IExecutionProvider
        /// reference. Adding or removing a handler there acts on the base event, so there is one
        /// set of subscribers either way.
        /// </summary>
        event ExecutionReportEventHandler IExecutionProvider.ExecutionReport
        {
            add { base.ExecutionReport += value; }
            remove { base.ExecutionReport -= value; }
        }

        event OrderCancelRejectEventHandler IExecutionProvider.OrderCancelReject
        {
            add { base.OrderCancelReject += value; }
            remove { base.OrderCancelReject -= value; }
        }

        #endregion

        #region IMarketDataProvider Members

        /// <summary>
        /// Getting or setting the filter through the interface reads or writes the base
        /// MarketDataFilter, so both views share one filter.
        /// </summary>
        IMarketDataFilter IMarketDataProvider.MarketDataFilter
        {
            get { return base.MarketDataFilter; }
            set { base.MarketDataFilter = value; }
        }

        /// <summary>
        /// Every market-data event below forwards add and remove to the base event of the same
        /// name, so handlers attached through IMarketDataProvider receive whatever the base raises.
        /// </summary>
        event MarketDataRequestRejectEventHandler IMarketDataProvider.MarketDataRequestReject
        {
            add { base.MarketDataRequestReject += value; }
            remove { base.MarketDataRequestReject -= value; }
        }

        event MarketDataSnapshotEventHandler IMarketDataProvider.MarketDataSnapshot
        {
            add { base.MarketDataSnapshot += value; }
            remove { base.MarketDataSnapshot -= value; }
        }

        event MarketDataEventHandler IMarketDataProvider.NewMarketData
        {
            add { base.NewMarketData += value; }
            remove { base.NewMarketData -= value; }
        }

        event QuoteEventHandler IMarketDataProvider.NewQuote
        {
            add { base.NewQuote += value; }
            remove { base.NewQuote -= value; }
        }

        event TradeEventHandler IMarketDataProvider.NewTrade
        {
            add { base.NewTrade += value; }
            remove { base.NewTrade -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewBar
        {
            add { base.NewBar += value; }
            remove { base.NewBar -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewBarOpen
        {
            add { base.NewBarOpen += value; }
            remove { base.NewBarOpen -= value; }
        }

        event BarSliceEventHandler IMarketDataProvider.NewBarSlice
        {
            add { base.NewBarSlice += value; }
            remove { base.NewBarSlice -= value; }
        }

        event BarEventHandler IMarketDataProvider.NewMarketBar
        {
            add { base.NewMarketBar += value; }
            remove { base.NewMarketBar -= value; }
        }

        event MarketDepthEventHandler IMarketDataProvider.NewMarketDepth
        {
            add { base.NewMarketDepth += value; }
            remove { base.NewMarketDepth -= value; }
        }

        event FundamentalEventHandler IMarketDataProvider.NewFundamental
        {
            add { base.NewFundamental += value; }
            remove { base.NewFundamental -= value; }
        }

        event CorporateActionEventHandler IMarketDataProvider.NewCorporateAction
        {
            add { base.NewCorporateAction += value; }
            remove { base.NewCorporateAction -= value; }
        }

        #endregion
    }
}

/*
 * Adapts the OEC client library to the provider interfaces for market data, order execution,
 * instrument lookup and historical bars. FIX-style requests come in through the Send* methods, are
 * turned into OEC client calls, and their results return through OEC callbacks that are translated
 * back into provider events. A set of dictionaries links each OEC order ID to the originating
 * NewOrderSingle, its ClOrdID and any pending cancel or replace request. Execution reports and
 * cancel rejects pass through an ItemDispatcher queue before being raised, while quotes, trades
 * and bars are raised directly. Connect must complete login before most requests succeed, because
 * login starts the dispatcher, sets the connected flag and triggers the contract download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using OEC.API;
using OEC.Data;
using DrameTix.Data;
using DrameTix.Providers;
using DrameTix.Providers.Design;
using DrameTix.FIX;
using DrameTix.Instruments;
using BackgroundQueue;
using Events;
using Logging;
using OecEditors;
using Orders;
using Positions;
using SelectorEditors;

namespace DrameTix.OEC {
    [DefaultProperty("Username")]
    public class OpenECry : IMarketDataProvider, IExecutionProvider, IInstrumentProvider, IHistoricalDataProvider, IProvider {

        #region Fields Private

        /// <summary>
        /// FIX tag numbers used with ContainsField and GetStringValue to tell whether an optional
        /// field is present, or to read it generically from any FIX message type.
        /// </summary>
        const int FixTagAccount = 1;
        const int FixTagClOrdID = 11;
        const int FixTagOrigClOrdID = 41;
        const int FixTagSymbol = 55;
        const int FixTagSecurityType = 167;
        const int FixTagSecurityExchange = 207;

        string host;
        int port;
        string username;
        string password;
        bool autoReconnect;
        string account;
        string exchangeFilter;
        bool loggingEnabled;
        /// <summary>
        /// Created lazily by the first Connect call and kept for later reconnects, so it stays null
        /// until then and GetOecClient returns null before that.
        /// </summary>
        OECClient client;
        /// <summary>
        /// Set only by OnLoginComplete and cleared by OnDisconnected; every request path checks it
        /// first, and IsConnected and Status derive from it.
        /// </summary>
        bool isConnected;
        /// <summary>
        /// When set, CallOnTrade, CallOnQuote, CallOnBarOpen and CallOnBar pass each item through
        /// it, and a null result drops the item.
        /// </summary>
        IMarketDataFilter marketDataFilter;

        /// <summary>
        /// Receives every trade and quote after they are published and raises bar events back into
        /// this class through the handlers attached in the BarFactory setter.
        /// </summary>
        IBarFactory barFactory;
        /// <summary>
        /// Queues execution reports and cancel rejects; OnItemReceived raises them as events, and
        /// it runs only between OnLoginComplete and OnDisconnected.
        /// </summary>
        ItemDispatcher dispatcher;
        PropertyLogger logger;

        /// <summary>
        /// An entry exists while quotes or trades are subscribed for the symbol, and it also holds
        /// the last bid, ask and trade values used by OnPriceTick to detect changes.
        /// </summary>
        Dictionary<string, PositionState> instrumentsDict;                // Instrument Symbol -> PositionState
        /// <summary>
        /// Filled when an order is sent and read by OnOrderConfirmed, which copies the link into
        /// orderIdSimOrderLinkDict under the confirmed order ID.
        /// </summary>
        Dictionary<int, OrderAverage> newSimOrderLinkDict;             // request ID -> OrderAverage
        /// <summary>
        /// Looked up by every order callback; a missing entry produces a "Unable to find
        /// NewOrderSingle" error instead of a report.
        /// </summary>
        Dictionary<int, OrderAverage> orderIdSimOrderLinkDict;         // OEC.API.Order ID -> OrderAverage
        
        /// <summary>
        /// Lets cancel and replace requests, which identify orders by OrigClOrdID, find the OEC
        /// order; a confirmed replace moves the entry to the new ClOrdID.
        /// </summary>
        Dictionary<string, int> clOrderIdDict;          // ClOrdID -> OEC.API.Order ID
        /// <summary>
        /// At most one pending cancel per order, because Dictionary.Add throws on a duplicate key;
        /// entries are removed on confirm or reject.
        /// </summary>
        Dictionary<int, FIXOrderCancelRequest> orderCancelRequests;   // OEC.API.Order ID -> FIXOrderCancelRequest
        Dictionary<int, FIXOrderCancelReplaceRequest> orderCancelReplaceRequests;   // OEC.API.Order ID -> FIXOrderCancelReplaceRequest

        /// <summary>
        /// Keyed by the OEC subscription ID from RequestBars, so OnBarsReceived can find the
        /// request that a batch of bars belongs to.
        /// </summary>
        Dictionary<int, HistoricalDataRequest> requests;

        #endregion

        #region Properties

        #region Settings

        #region Network

        /// <summary>
        /// Used only when Connect calls client.Connect, so a change takes effect on the next
        /// connection.
        /// </summary>
        [Category("Settings - Network")]
        [Description("OEC Server host or address")]
        [DefaultValue("sim.openecry.com")]
        public string Host {
            get { return host; }
            set { host = value; }
        }

        [Category("Settings - Network")]
        [Description("OEC Server port")]
        [DefaultValue(9200)]
        public int Port {
            get { return port; }
            set { port = value; }
        }

        #endregion

        #region Login

        [DefaultValue("")]
        [Category("Settings - Login")]
        [Description("User name - case sensitive")]
        public string Username {
            get { return username; }
            set { username = value; }
        }

        [DefaultValue("")]
        [PasswordPropertyText(true)]
        [Category("Settings - Login")]
        [Description("Password - case sensitive")]
        public string Password {
            get { return password; }
            set { password = value; }
        }        

        #endregion

        #region Network

        [DefaultValue(true)]
        [Category("Settings - Network")]
        [Description("If true, API will automatically restore connection when disconnected")]
        public bool AutoReconnect {
            get { return autoReconnect; }
            set { autoReconnect = value; }
        }

        #endregion

        #region Execution

        /// <summary>
        /// Used by SendNewOrderSingle when the order carries no FIX Account field.
        /// </summary>
        [Editor(typeof(AccountSelectorEditor), typeof(UITypeEditor))]
        [Category("Settings - Execution")]
        public string Account {
            get { return this.account; }
            set { account = value; }
        }

        #endregion

        #region Instruments

        /// <summary>
        /// Parsed in OnLoginComplete as a comma-separated list of exchange names, compared exactly
        /// after trimming; when no names remain, every base contract's contracts are requested.
        /// </summary>
        [Category("Settings - Instruments")]
        [Description("Use this option to reduce the downloading of contracts at connect. CME,IPE - download contracts from these exchanges only, <empty value> - download all contracts.")]
        public string ExchangeFilter {
            get { return exchangeFilter; }
            set { exchangeFilter = value; }
        }

        #endregion

        #endregion

        #region Session Data

        /// <summary>
        /// Always returns null; the value only gives the property grid a row to host
        /// OpenECryEditor.
        /// </summary>
        [Category("Session Data")]
        [Description("Click ellipse(...) to view available exchanges, contracts and trader accounts.")]
        [Editor(typeof(OpenECryEditor), typeof(UITypeEditor))]
        public object SessionData {
            get { return null; }
        }

        #endregion

        #region Logging

        /// <summary>
        /// Read at each log call, so it can be switched on or off while connected.
        /// </summary>
        [DefaultValue(false)]
        [Category("Logging")]
        public bool LoggingEnabled {
            get { return loggingEnabled; }
            set { loggingEnabled = value; }
        }

        #endregion

        #region Info

        [Category("Info")]
        public byte Id {
            get { return 22; }
        }

        [Category("Info")]
        public string Name {
            get { return "PROVIDER_NAME"; }
        }

        [Category("Info")]
        public string Title {
            get { return "PROVIDER_TITLE"; }
        }

        [Category("Info")]
        public string URL {
            get { return "PROVIDER_URL"; }
        }

        #endregion

        #region Status

        [Category("Status")]
        public bool IsConnected {
            get { return isConnected; }
        }

        /// <summary>
        /// Derived solely from isConnected, so only Connected and Disconnected are ever reported.
        /// </summary>
        [Category("Status")]
        public ProviderStatus Status {
            get {
                if (!IsConnected) return ProviderStatus.Disconnected;
                return ProviderStatus.Connected;
            }
        }

        #endregion

        internal OECClient GetOecClient() {
            return client;
        }
        
        #endregion

        #region Events

        #region IMarketDataProvider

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

        #endregion

        #region IExecutionProvider

        public event ExecutionReportEventHandler ExecutionReport;
        public event OrderCancelRejectEventHandler OrderCancelReject;

        #endregion

        #region IInstrumentProvider

        public event SecurityDefinitionEventHandler SecurityDefinition;

        #endregion

        #region IHistoricalDataProvider

        public event HistoricalTradeEventHandler NewHistoricalTrade;
        public event HistoricalQuoteEventHandler NewHistoricalQuote;

        public event HistoricalBarEventHandler NewHistoricalBar;
        public event HistoricalMarketDepthEventHandler NewHistoricalMarketDepth;

        public event HistoricalDataEventHandler HistoricalDataRequestCompleted;
        public event HistoricalDataEventHandler HistoricalDataRequestCancelled;
        public event HistoricalDataErrorEventHandler HistoricalDataRequestError;

        #endregion

        #region IProvider

        public event EventHandler StatusChanged;
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event ProviderErrorEventHandler Error;

        #endregion

        #endregion
        
        #region Chapter 3.8.3. Event Publishing for BarFactory

        /// <summary>
        /// Detaches the three bar handlers from the previous factory before attaching them to the
        /// new one, so a replaced factory no longer raises bar events through this provider.
        /// Setting null detaches without reattaching.
        /// </summary>
        [Category("Bar Factory")]
        public IBarFactory BarFactory {
            get { return barFactory; }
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

        #endregion

        #region Chapter 3.8.4. Event Publishing for MarketDataFilter

        [Browsable(false)]
        public IMarketDataFilter MarketDataFilter {
            get { return marketDataFilter; }
            set { marketDataFilter = value; }
        }

        #endregion       

        #region Chapter 3.8.5. Methods for publishing MarketData events

        /// <summary>
        /// Subscribes or unsubscribes each related symbol; each symbol has one OEC subscription
        /// shared by quotes and trades, with two flags in its PositionState tracking which of the
        /// two are wanted. Errors are reported per symbol, and the loop continues with the next
        /// one.
        /// </summary>
        public void SendMarketDataRequest(FIXMarketDataRequest request) {
            if (!isConnected) {
                ReportError("Not connected");
                return;
            }

            bool sub_trade = false, sub_quote = false;

            #region Type of data

            // Only the first MDEntryType decides the kind of data. Bid or offer selects quotes
            // only when MarketDepth is 1, and a trade entry selects trades; any other value leaves
            // both flags false.
            if (request.NoMDEntryTypes > 0) {
                switch (request.GetMDEntryTypesGroup(0).MDEntryType) {
                    case '0': // bid
                    case '1': // offer
                        sub_quote = request.MarketDepth == 1;
                        break;

                    case '2': // trade
                        sub_trade = true;
                        break;
                }
            }

            #endregion

            #region Loop thru instruments

            for (int i = 0; i < request.NoRelatedSym; i++) {
                FIXRelatedSymGroup related_group = request.GetRelatedSymGroup(i);

                // The FIX symbol is the instrument's own symbol, which is mapped to this
                // provider's symbol through GetSymbol(Name) before it is looked up among the
                // downloaded OEC contracts.
                Instrument instrument = InstrumentManager.Instruments[related_group.Symbol];
                string symbol = instrument.GetSymbol(Name);
                
                Contract contract = client.Contracts[symbol];
                if (contract == null) {
                    ReportError(string.Format("Contract {0} not found", symbol));
                    continue;
                }

                switch (request.SubscriptionRequestType) {

                    #region Subscribe

                    // The OEC subscription is made only for the first request on a symbol; later
                    // requests just raise the quote (SetIsActive) or trade (SetIsClosed) flag on
                    // the existing entry.
                    case '1': // snapshot plus updates
                        PositionState data;
                        bool new_subscription;
                        if (instrumentsDict.TryGetValue(symbol, out data)) {
                            new_subscription = false;
                        } else {
                            data = new PositionState(instrument);
                            instrumentsDict.Add(symbol, data);
                            new_subscription = true;
                        }
                        if (sub_quote) data.SetIsActive(true);
                        if (sub_trade) data.SetIsClosed(true);
                        if (new_subscription) client.Subscribe(contract);
                        break;                    

                    #endregion

                    #region Unsubscribe

                    // Clears only the flags this request covers and unsubscribes once both are
                    // off. For example, after subscribing quotes and trades, a trade-only
                    // unsubscribe keeps the contract subscribed for quotes.
                    case '2': // disable previous
                        PositionState data2;
                        if (!instrumentsDict.TryGetValue(symbol, out data2)) continue;
                        if (sub_quote) data2.SetIsActive(false);
                        if (sub_trade) data2.SetIsClosed(false);
                        if (data2.IsActive() || data2.IsClosed()) continue;
                        instrumentsDict.Remove(symbol);
                        client.Unsubscribe(contract);
                        break;
                    
                    #endregion

                    default:
                        ReportError(string.Format("SubscriptionRequestType {0} not implemented", request.SubscriptionRequestType));
                        continue;
                }
            }

            #endregion
        }

        #endregion

        #region Chapter 3.8.6. Methods BEGIN for publishing ExecutionReport and OrderCancelReject events

        /// <summary>
        /// Builds an OEC order draft from a FIX NewOrderSingle and sends it; any failure before or
        /// during sending is answered with a rejected ExecutionReport through SendReject instead of
        /// an exception.
        /// </summary>
        public void SendNewOrderSingle(NewOrderSingle order) {
            #region Fill draft 

            if (!isConnected) {
                SendReject(order, "Not connected");
                return;
            }

            OrderDraft draft = client.CreateDraft();

            // An explicit FIX Account field wins; otherwise the configured Account property is
            // used, and an unknown name in either case leads to a reject.
            if (order.ContainsField(FixTagAccount)) {
                draft.Account = client.Accounts[order.Account];
            } else {
                draft.Account = client.Accounts[Account];
            }
            if (draft.Account == null) {
                SendReject(order, "Unable to determine account");
                return;
            }

            Instrument instrument = InstrumentManager.Instruments[order.Symbol];

            draft.Contract = client.Contracts[instrument.GetSymbol(Name)];

            // Limit orders carry the limit in Price, stop orders carry StopPx in Price, and
            // stop-limit orders carry the stop in Price and the limit in Price2.
            switch (order.OrdType) {
                case OrdType.Market:
                    draft.Type = global::OEC.Data.OrderType.Market;
                    break;
                case OrdType.Limit:
                    draft.Type = global::OEC.Data.OrderType.Limit;
                    draft.Price = order.Price;
                    break;
                case OrdType.Stop:
                    draft.Type = global::OEC.Data.OrderType.Stop;
                    draft.Price = order.StopPx;
                    break;
                case OrdType.StopLimit:
                    draft.Type = global::OEC.Data.OrderType.StopLimit;
                    draft.Price = order.StopPx;
                    draft.Price2 = order.Price;
                    break;
            }

            // SellShort has no OEC counterpart here and goes out as a plain Sell.
            switch (order.Side) {
                case Side.Buy:
                    draft.Side = global::OEC.Data.OrderSide.Buy;
                    break;
                case Side.Sell:
                case Side.SellShort:
                    draft.Side = global::OEC.Data.OrderSide.Sell;
                    break;
            }

            // Any TimeInForce other than GTC, FOK and IOC, including Day, maps to OrderFlags.None.
            switch (order.TimeInForce) {
                case TimeInForce.GTC:
                    draft.Flags = OrderFlags.GTC;
                    break;
                case TimeInForce.FOK:
                    draft.Flags = OrderFlags.FOK;
                    break;
                case TimeInForce.IOC:
                    draft.Flags = OrderFlags.IOC;
                    break;
                default:
                    draft.Flags = OrderFlags.None;
                    break;
            }

            draft.Quantity = (int)order.OrderQty;

            #endregion

            try {
                if (loggingEnabled) Log("New Order Single", draft);
                Order o = client.SendOrder(draft);
                // The ID returned right after SendOrder serves as the key that OnOrderConfirmed
                // later receives as reqID; the link is stored only after SendOrder succeeds.
                newSimOrderLinkDict.Add(o.ID, new OrderAverage(order));
                if (loggingEnabled) Log("Sent orders", o);
            } catch (Exception e) {
                SendReject(order, e.Message);
            }
        }

        /// <summary>
        /// Cancels the OEC order found by OrigClOrdID; the request is stored before CancelOrder so
        /// that OnCommandUpdated can build the pending, cancelled or reject message from it. An
        /// unknown OrigClOrdID produces a provider error but no cancel reject.
        /// </summary>
        public void SendOrderCancelRequest(OrderCancelRequest request) {
            if (!isConnected) {
                SendReject(request, CxlRejResponseTo.CancelRequest, "Not connected");
                return;
            }

            int order_id;
            if (clOrderIdDict.TryGetValue(request.OrigClOrdID, out order_id)) {
                try {
                    Order o = client.Orders[order_id];
                    if (loggingEnabled) Log("Cancel Order Request", o);
                    // Throws if a cancel for this order is still pending, and the catch below
                    // turns that into a cancel reject.
                    orderCancelRequests.Add(order_id, request);
                    client.CancelOrder(o);
                } catch (Exception e) {
                    FIXOrderCancelRequest pending;
                    // Removes the entry only if it is this request, so a failed duplicate does not
                    // erase the earlier cancel that is still pending.
                    if (orderCancelRequests.TryGetValue(order_id, out pending) && ReferenceEquals(pending, request)) orderCancelRequests.Remove(order_id);
                    SendReject(request, CxlRejResponseTo.CancelRequest, e.Message);
                }

            } else {
                ReportError(string.Format("Unable to find KeyValuePair<origClId, orderId> for {0}", request.OrigClOrdID));
            }
        }

        /// <summary>
        /// Modifies the existing OEC order through a draft copied from it, replacing type, prices
        /// and quantity from the request; side and time in force are kept from the draft. The
        /// request is stored by order ID before ModifyOrder for use by OnCommandUpdated.
        /// </summary>
        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request) {
            if (!isConnected) {
                SendReject(request, CxlRejResponseTo.CancelReplaceRequest, "Not connected");
                return;
            }
            int order_id;
            if (clOrderIdDict.TryGetValue(request.OrigClOrdID, out order_id)) {
                OrderDraft draft = client.CreateDraft(client.Orders[order_id]);
                switch (request.OrdType) {
                    case OrdType.Market:
                        draft.Type = global::OEC.Data.OrderType.Market;
                        break;
                    case OrdType.Limit:
                        draft.Type = global::OEC.Data.OrderType.Limit;
                        draft.Price = request.Price;
                        break;
                    case OrdType.Stop:
                        draft.Type = global::OEC.Data.OrderType.Stop;
                        draft.Price = request.StopPx;
                        break;
                    case OrdType.StopLimit:
                        draft.Type = global::OEC.Data.OrderType.StopLimit;
                        draft.Price = request.StopPx;
                        draft.Price2 = request.Price;
                        break;
                }
                draft.Quantity = (int)request.OrderQty;

                try {
                    if (loggingEnabled) Log("Cancel Replace Request", draft);
                    // As with cancels, a second replace while one is pending throws on Add and is
                    // answered with a cancel reject.
                    orderCancelReplaceRequests.Add(order_id, request);
                    client.ModifyOrder(draft);
                } catch (Exception e) {
                    FIXOrderCancelReplaceRequest pending;
                    // Removes the entry only when it holds this request, so a pending earlier
                    // replace stays tracked.
                    if (orderCancelReplaceRequests.TryGetValue(order_id, out pending) && ReferenceEquals(pending, request)) orderCancelReplaceRequests.Remove(order_id);
                    SendReject(request, CxlRejResponseTo.CancelReplaceRequest, e.Message);
                }

            } else {
                ReportError(string.Format("Unable to find KeyValuePair<origClId, orderId> for {0}", request.OrigClOrdID));
            }
        }

        public void SendOrderStatusRequest(OrderStatusRequest request) {
            // Always throws, so callers must not rely on status requests with this provider.
            throw new Exception("OEC: No support for OrderStatusRequest");
        }

        #endregion

        #region Chapter 3.8.7. Methods END for publishing ExecutionReport and OrderCancelReject events

        #region Chapter 3.8.8. Other Methods

        #region Chapter 3.8.8.1. GetBrokerInfo

        /// <summary>
        /// Builds one BrokerAccount per OEC account with buying power, per-currency balance fields
        /// and average positions; when disconnected it reports an error and returns an empty
        /// BrokerInfo.
        /// </summary>
        public BrokerInfo GetBrokerInfo() {
            BrokerInfo result = new BrokerInfo();
            if (isConnected) {
                foreach (global::OEC.API.Account acc in client.Accounts) {
                    BrokerAccount ba = new BrokerAccount(acc.Name);

                    Balance bal = acc.TotalBalance;
                    // Buying power is net liquidating value less settle P&L plus open P&L less
                    // initial margin, all from TotalBalance. For example 100000 - 2000 + 500 -
                    // 10000 gives 88500.
                    ba.BuyingPower = bal.NetLiquidatingValue -  bal.SettlePnL + bal.OpenPnL - bal.InitialMargin;

                    ba.AddField("OEC.Spec", acc.Spec);
                    ba.AddField("OEC.Type", acc.Type.ToString());
                    if (acc.Trader != null) {
                        ba.AddField("OEC.Trader", acc.Trader.Name);
                        ba.AddField("OEC.TraderCategory", acc.Trader.Category.Name);
                    }

                    // Each balance field is keyed by name and currency, so an account with two
                    // currencies gets two sets of these six fields.
                    foreach (Balance balance in acc.Balances) {
                        string currency = balance.Currency.Name;
                        ba.AddField("OEC.initialMargin", currency, balance.InitialMargin.ToString());
                        ba.AddField("OEC.maintenanceMargin", currency, balance.MaintenanceMargin.ToString());
                        ba.AddField("OEC.netLiquidatingValue", currency, balance.NetLiquidatingValue.ToString());
                        ba.AddField("OEC.openPnL", currency, balance.OpenPnL.ToString());
                        ba.AddField("OEC.realizedPnL", currency, balance.RealizedPnL.ToString());
                        ba.AddField("OEC.settlePnL", currency, balance.SettlePnL.ToString());
                    }

                    foreach (global::OEC.API.Position pos in acc.AvgPositions) {
                        BrokerPosition bp = new BrokerPosition();
                        bp.Symbol = pos.Contract.BaseSymbol;
                        // An empty string is passed as the fallback, so contracts of other kinds
                        // still appear with an empty security type.
                        bp.SecurityType = GetSecurityType(pos.Contract, "");
                        bp.SecurityExchange = pos.Contract.Exchange.Name;
                        bp.Currency = pos.Contract.Currency.Name;
                        bp.MaturityDate = pos.Contract.ExpirationDate;
                        bp.LongQty = pos.Long.Volume;
                        bp.ShortQty = pos.Short.Volume;
                        // Net quantity is long minus short volume, for example 5 long and 2 short
                        // give 3.
                        bp.Qty = bp.LongQty - bp.ShortQty;
                        bp.AddCustomField("OEC.currencyGain", pos.CurrencyGain.ToString());
                        bp.AddCustomField("OEC.currencyInitialMargin", pos.CurrencyInitialMargin.ToString());
                        bp.AddCustomField("OEC.currencyMaintenanceMargin", pos.CurrencyMaintenanceMargin.ToString());
                        bp.AddCustomField("OEC.currencyNetGain", pos.CurrencyNetGain.ToString());
                        bp.AddCustomField("OEC.currencyOTE", pos.CurrencyOTE.ToString());
                        bp.AddCustomField("OEC.currencySettlePnL", pos.CurrencySettlePnL.ToString());
                        bp.AddCustomField("OEC.date", pos.Date.ToString());
                        bp.AddCustomField("OEC.displayContractSymbol", pos.DisplayContractSymbol);
                        bp.AddCustomField("OEC.gain", pos.Gain.ToString());
                        bp.AddCustomField("OEC.initialMargin", pos.InitialMargin.ToString());
                        bp.AddCustomField("OEC.long.price", pos.Long.Price.ToString());
                        bp.AddCustomField("OEC.long.volume", pos.Long.Volume.ToString());
                        bp.AddCustomField("OEC.maintenanceMargin", pos.MaintenanceMargin.ToString());
                        bp.AddCustomField("OEC.net.price", pos.Net.Price.ToString());
                        bp.AddCustomField("OEC.net.volume", pos.Net.Volume.ToString());
                        bp.AddCustomField("OEC.netGain", pos.NetGain.ToString());
                        bp.AddCustomField("OEC.openCommissions", pos.OpenCommissions.ToString());
                        bp.AddCustomField("OEC.OTE", pos.OTE.ToString());
                        bp.AddCustomField("OEC.realizedCommissions", pos.RealizedCommissions.ToString());
                        bp.AddCustomField("OEC.settlePnL", pos.SettlePnL.ToString());
                        bp.AddCustomField("OEC.short.price", pos.Short.Price.ToString());
                        bp.AddCustomField("OEC.short.volume", pos.Short.Volume.ToString());
                        ba.AddPosition(bp);
                    }

                    result.Accounts.Add(ba);
                }
            } else {
                ReportError("Not connected");
            }


            return result;
        }

        #endregion

        #region Chapter 3.8.8.2. RegisterOrder

        public void RegisterOrder(NewOrderSingle order) {
        }

        #endregion

        #region Chapter 3.8.8.3. SecurityDefinition Request/Response

        /// <summary>
        /// Scans every downloaded OEC contract, keeps those matching the optional symbol, security
        /// type and exchange fields, and raises one SecurityDefinition event per match after the
        /// scan finishes.
        /// </summary>
        public void SendSecurityDefinitionRequest(FIXSecurityDefinitionRequest request) {

            // CHECK CONNECT
            if (!isConnected) {
                ReportError("Not connected");
                return;
            }

            // EXTRACT FILTER
            string sym_filter = request.ContainsField(FixTagSymbol) ? request.Symbol : null;
            string sec_type_filter = request.ContainsField(FixTagSecurityType) ? request.SecurityType : null;
            string exchange_filter = request.ContainsField(FixTagSecurityExchange) ? request.SecurityExchange : null;

            // GO THRU CONTRACTS AND APPLY FILTER
            List<FIXSecurityDefinition> list = new List<FIXSecurityDefinition>();

            foreach (Contract contract in client.Contracts.Values) {

                // Passing null as the fallback drops contracts that are not options, futures or
                // forex.
                string type = GetSecurityType(contract, null);
                if (type == null) continue;

                if (sym_filter != null) {
                    if (!contract.BaseSymbol.StartsWith(sym_filter, StringComparison.CurrentCultureIgnoreCase)) continue;
                }

                if (sec_type_filter != null) {
                    if (sec_type_filter != type) continue;
                }

                if (exchange_filter != null) {
                    if (!contract.Exchange.Name.StartsWith(exchange_filter, StringComparison.CurrentCultureIgnoreCase)) continue;
                }
                
                // CREATE SECURITY DEFINITION FOR FILTERED CONTRACT

                FIXSecurityDefinition sec_def = new FIXSecurityDefinition();
                sec_def.SecurityReqID = request.SecurityReqID;
                sec_def.SecurityResponseID = request.SecurityReqID;
                sec_def.SecurityResponseType = request.SecurityRequestType;
                
                sec_def.SecurityID = contract.Symbol; // Unique symbol

                sec_def.SecurityType = type;
                sec_def.SecuritySubType = contract.ContractGroup.Name;
                sec_def.SecurityExchange = contract.Exchange.Name;
                sec_def.Currency = contract.Currency.Name;
                sec_def.SecurityDesc = contract.Name;

                // For contracts with an expiration the Symbol is the base symbol plus
                // MaturityDate; otherwise the full contract symbol is used.
                if (contract.HasExpiration) {
                    sec_def.Symbol = contract.BaseSymbol;
                    sec_def.MaturityDate = contract.ExpirationDate;
                } else {
                    sec_def.Symbol = contract.Symbol;
                }

                if (type == "OPT") {
                    // Follows the FIX PutOrCall convention of 0 for put and 1 for call.
                    sec_def.PutOrCall = contract.Put ? 0 : 1;
                    sec_def.StrikePrice = (double)contract.Strike;
                }

                sec_def.TickSize = contract.TickSize;

                list.Add(sec_def);
            }

            // TotNoRelatedSym is filled in only here, once the total is known, so every message
            // carries the same count; with no matches no event is raised at all.
            foreach (FIXSecurityDefinition sec_def in list) {
                sec_def.TotNoRelatedSym = list.Count;
                if (SecurityDefinition != null) {
                    SecurityDefinition(this, new SecurityDefinitionEventArgs(sec_def));
                }
            }            
        }

        #endregion

        #region Chapter 3.8.8.4. Historical Data Request / Response

        [Category("Settings - Historical Data")]
        public HistoricalDataType DataType {
            // Reports support for intraday bars and daily bars only.
            get { return HistoricalDataType.Bar | HistoricalDataType.Daily; }
        }

        [Category("Settings - Historical Data")]
        public HistoricalDataRange DataRange {
            get { return HistoricalDataRange.BeginEnd; }
        }

        [TypeConverter(typeof(BarSizesTypeConverter))]
        [Category("Settings - Historical Data")]
        public int[] BarSizes {
           get { return new int[0]; }
        }

        [Category("Settings - Historical Data")]
        public int MaxConcurrentRequests {
            get { return -1; }
        }

        /// <summary>
        /// Requests historical bars from OEC for the request's contract and range, storing the
        /// request under the returned subscription ID so OnBarsReceived can route the bars and
        /// detect completion.
        /// </summary>
        public void SendHistoricalDataRequest(HistoricalDataRequest request) {
            string symbol = (request.Instrument as Instrument).GetSymbol(Name);

            Contract contract = client.Contracts[symbol];
            if (contract == null) {
                NotifyError(request, string.Format("Contract {0} not found", request.Instrument.Symbol));
                return;                
            }

            // OEC takes the bar size in minutes: intraday BarSize is divided by 60, so 300 becomes
            // 5, and daily requests use 1440, which equals 24 times 60. Other data types leave it
            // at 0.
            int barSize = 0;
            switch (request.DataType) {
                case HistoricalDataType.Bar:
                    barSize = (int)(request.BarSize / 60L);
                    break;
                case HistoricalDataType.Daily:
                    barSize = 1440;
                    break;
            }

            try {
                Subscription subscription = client.RequestBars(contract, request.BeginDate, request.EndDate, SubscriptionType.History, barSize);
                requests.Add(subscription.ID, request);
            } catch (Exception e) {
                NotifyError(request, e.Message);
            }
        }

        /// <summary>
        /// Does nothing, so a request already sent keeps delivering bars and its entry stays in
        /// requests until an empty batch arrives.
        /// </summary>
        public void CancelHistoricalDataRequest(string requestId) {
            // not supported by OEC
        }

        #endregion

        #endregion

        #endregion

        #region Methods
        #region Constructors

        /// <summary>
        /// Sets defaults matching the DefaultValue attributes, creates all tracking dictionaries
        /// and the dispatcher, and registers the instance with ProviderManager. No connection is
        /// opened here.
        /// </summary>
        public OpenECry() {
            client = null;
            host = "sim.openecry.com";
            port = 9200;
            username = "";
            password = "";
            autoReconnect = true;
            account = "";
            exchangeFilter = string.Empty;
            loggingEnabled = false;
            isConnected = false;
            // Assigned through the property so the bar handlers are attached to this factory.
            BarFactory = new BarFactory(false);
            instrumentsDict = new Dictionary<string, PositionState>();
            newSimOrderLinkDict = new Dictionary<int, OrderAverage>();
            orderIdSimOrderLinkDict = new Dictionary<int, OrderAverage>();
            clOrderIdDict = new Dictionary<string, int>();
            orderCancelRequests = new Dictionary<int, FIXOrderCancelRequest>();
            orderCancelReplaceRequests = new Dictionary<int, FIXOrderCancelReplaceRequest>();
            requests = new Dictionary<int, HistoricalDataRequest>();

            dispatcher = new ItemDispatcher();
            dispatcher.ItemReceived += OnItemReceived;
            logger = new PropertyLogger();

            ProviderManager.Add(this);
        }

        #endregion

        #region Chapter 3.8.9.4 Connect / Disconnect

        /// <summary>
        /// Connects asynchronously: the outcome arrives later through OnLoginComplete or
        /// OnLoginFailed. Event handlers are attached only when the client is first created, so
        /// repeated connects do not attach them twice.
        /// </summary>
        public void Connect() {
            if (isConnected) return;

            if (client == null) {
                client = new OECClient();
                client.UUID = "YOUR_OEC_API_UUID";

                #region Setup Events Handlers

                client.OnLoginComplete += OnLoginComplete;
                client.OnLoginFailed += OnLoginFailed;
                client.OnDisconnected += OnDisconnected;
                client.OnError += OnError;

                client.OnPriceTick += OnPriceTick;

                client.OnOrderConfirmed += OnOrderConfirmed;
                client.OnOrderStateChanged += OnOrderStateChanged;
                client.OnOrderFilled += OnOrderFilled;

                client.OnCommandUpdated += OnCommandUpdated;

                client.OnBarsReceived += OnBarsReceived;

                #endregion
            }
            // Exceptions thrown by the connect call are reported as provider errors, and
            // isConnected stays false.
            try {
                client.Connect(host, port, username, password, autoReconnect);
            } catch (Exception e) {
                ReportError(e.ToString());
            }
        }

        /// <summary>
        /// Starts the connection and then lets ProviderManager wait up to the timeout for it to
        /// finish.
        /// </summary>
        public void Connect(int timeout) {
            Connect();
            ProviderManager.WaitConnected(this, timeout);
        }

        /// <summary>
        /// Returns early when not connected; otherwise the state change arrives through
        /// OnDisconnected.
        /// </summary>
        public void Disconnect() {
            if (!isConnected) return;
            client.Disconnect();            
        }

        public void Shutdown() {
            Disconnect();
        }

        #endregion

        #region Chapter 3.8.9.4. Connect / Disconnect Handlers

        /// <summary>
        /// Runs after a successful login. The dispatcher starts first so queued reports can be
        /// delivered, the connected flag is set before the Connected event, and then contracts are
        /// requested for each base contract whose exchange passes the filter.
        /// </summary>
        void OnLoginComplete() {
            dispatcher.Start();

            isConnected = true;

            if (Connected != null) Connected(this, EventArgs.Empty);

            HashSet<string> filter = new HashSet<string>();
            string exchanges = this.ExchangeFilter;
            if (exchanges != null) {
                // For example "CME, IPE" yields the set {CME, IPE}; blank items such as those from
                // a trailing comma are skipped.
                string[] items = exchanges.Split(',');
                foreach (string item in items) {
                    string key = item.Trim();
                    if (key != string.Empty) filter.Add(key);
                }
            }

            foreach (BaseContract baseContract in client.BaseContracts) {
                if (filter.Count == 0 || filter.Contains(baseContract.Exchange.Name))
                    client.RequestContracts(baseContract);
            }
        }

        void OnLoginFailed(FailReason reason) {
            if (loggingEnabled) Log("Login attempt failed", reason);
            ReportError(string.Format("Login failed. Reason: {0}", reason));
        }
        
        /// <summary>
        /// Stops report delivery and drops all market data subscription state, so subscriptions
        /// must be requested again after reconnecting. Only an intentional disconnect is also
        /// passed on as a provider error.
        /// </summary>
        void OnDisconnected(bool isIntentional) {
            dispatcher.Stop();

            instrumentsDict.Clear();

            if (loggingEnabled) Log("Disconnected", isIntentional);
            
            if (isIntentional) ReportError("Disconnected");

            isConnected = false;
            if (Disconnected != null) Disconnected(this, EventArgs.Empty);
        }

        void OnError(Exception e) {
            ReportError(string.Format("OnError {0}", e));
        }

        #endregion

        #region Market Data 

        /// <summary>
        /// Handles OEC price ticks for subscribed symbols only, comparing the tick with the
        /// previous values stored in the PositionState to decide whether a trade and/or quote event
        /// is due, then storing the new values for the next comparison.
        /// </summary>
        void OnPriceTick(Contract contract, Price newPrice) {
            PositionState data;

            if (instrumentsDict.TryGetValue(contract.Symbol, out data)) {

                // The previous bid is kept in Balance and BuyCount, the ask in MarketValue and
                // SellCount, and the last trade in Margin and OpenCount.
                bool bid_changed = newPrice.BidPrice != data.Balance() || newPrice.BidVol != data.BuyCount();
                bool ask_changed = newPrice.AskPrice != data.MarketValue() || newPrice.AskVol != data.SellCount();
                bool trade_changed = newPrice.LastPrice != data.Margin() || newPrice.LastVol != data.OpenCount();

                if (trade_changed) {
                    Trade trade = new Trade(Clock.Now, newPrice.LastPrice, newPrice.LastVol);
                    // A trade is raised only when last price or volume changed and the price is
                    // non-zero; for example a tick repeating 100.25 x 3 raises no trade, while
                    // 100.50 x 3 does.
                    if (trade.Price != 0) CallOnTrade(data.Instrument(), trade);
                }

                if (bid_changed || ask_changed) {
                    Quote quote = new Quote(Clock.Now, newPrice.BidPrice, newPrice.BidVol, newPrice.AskPrice, newPrice.AskVol);
                    CallOnQuote(data.Instrument(), quote);
                }

                // The stored values are updated even when nothing was raised, so the next tick is
                // compared with this one.
                data.SetBalance(newPrice.BidPrice);
                data.SetMarketValue(newPrice.AskPrice);
                data.SetMargin(newPrice.LastPrice);
                data.SetBuyCount(newPrice.BidVol);
                data.SetSellCount(newPrice.AskVol);
                data.SetOpenCount(newPrice.LastVol);
            }
        }

        #endregion

        #region Trading 

        /// <summary>
        /// Completes the order link: the NewOrderSingle stored under the request ID is indexed by
        /// the confirmed OEC order ID and its ClOrdID, enabling fills, state changes and cancels to
        /// find it.
        /// </summary>
        void OnOrderConfirmed(Order order, int reqID) {
            if (loggingEnabled) {
                Log("Order Confirmed", order);
                Log("reqId", reqID);
            }

            OrderAverage link;
            if (newSimOrderLinkDict.TryGetValue(reqID, out link)) {                
                orderIdSimOrderLinkDict.Add(order.ID, link);
                clOrderIdDict.Add(link.Order().ClOrdID, order.ID);                 
            } else {
                ReportError(string.Format("Unable to find NewOrderSingle for reqId {0}", reqID));
            }
        }

        /// <summary>
        /// Turns OEC order state changes into FIX execution reports for known orders; negative
        /// order IDs are ignored, and only the Sent and Rejected states produce a report.
        /// </summary>
        void OnOrderStateChanged(Order order, OrderState prevState) {
            if (order.ID < 0) return;

            if (loggingEnabled) Log("OnOrderStateChanged", order);

            OrderAverage link;
            if (orderIdSimOrderLinkDict.TryGetValue(order.ID, out link)) {

                ExecType execType = ExecType.Undefined;
                OrdStatus status = OrdStatus.Undefined;
                bool add = false;

                switch (order.CurrentState) {
                    case OrderState.Sent:
                        execType = ExecType.New;
                        status = OrdStatus.New;
                        add = true;
                        break;
                    case OrderState.Rejected:
                        execType = ExecType.Rejected;
                        status = OrdStatus.Rejected;
                        add = true;
                        break;
                }

                if (add) {
                    ExecutionReport report = new ExecutionReport();
                    report.TransactTime = Clock.Now;
                    // Both ClOrdID and OrigClOrdID are the link's current ClOrdID, which a
                    // confirmed replace may have changed from the original order's.
                    report.ClOrdID = link.ClOrdId();
                    report.OrigClOrdID = link.ClOrdId();
                    report.OrderID = order.ID.ToString();
                    report.Symbol = link.Order().Symbol;
                    report.SecurityType = link.Order().SecurityType;
                    report.SecurityExchange = link.Order().SecurityExchange;
                    report.Currency = link.Order().Currency;
                    report.Side = link.Order().Side;
                    report.OrdType = link.Order().OrdType;
                    report.OrderQty = link.Order().OrderQty;
                    report.Price = link.Order().Price;
                    report.StopPx = link.Order().StopPx;
                    report.LastPx = 0;
                    report.AvgPx = link.AvgPrice();
                    report.LastQty = 0;
                    report.CumQty = link.FilledQty();
                    report.LeavesQty = link.OrderQty();
                    report.ExecType = execType;
                    report.OrdStatus = status;
                    OnExecutionReport(report);
                }

                return;
            }
            ReportError(string.Format("Unable to find NewOrderSingle for ID {0}", order.ID));
        }

        /// <summary>
        /// Merges each fill into the order's running average and raises a fill or partial fill
        /// report for it.
        /// </summary>
        void OnOrderFilled(Order order, Fill fill) {
            if (loggingEnabled) {
                Log("OnOrderFilled", order);
                Log("fill", fill);
            }

            OrderAverage link;
            if (orderIdSimOrderLinkDict.TryGetValue(order.ID, out link)) {

                ExecutionReport report = new ExecutionReport();
                report.TransactTime = Clock.Now;
                report.ClOrdID = link.ClOrdId();
                report.OrderID = order.ID.ToString();
                report.ExecID = fill.ID.ToString();
                report.Symbol = link.Order().Symbol;
                report.SecurityType = link.Order().SecurityType;
                report.SecurityExchange = link.Order().SecurityExchange;
                report.Currency = link.Order().Currency;
                report.Side = link.Order().Side;
                report.OrdType = link.Order().OrdType;
                report.OrderQty = link.Order().OrderQty;
                report.Price = link.Order().Price;
                report.StopPx = link.Order().StopPx;

                // Must run before AvgPx, CumQty and LeavesQty are read, so the report includes
                // this fill.
                link.MergeFill(fill.Price, fill.Quantity);

                report.LastPx = fill.Price;
                report.AvgPx = link.AvgPrice();
                report.LastQty = fill.Quantity;
                report.CumQty = link.FilledQty();
                report.LeavesQty = link.OrderQty();

                // The remaining quantity from the link decides the status: above zero gives
                // PartialFill, otherwise Fill.
                if (link.OrderQty() > 0) {
                    report.ExecType = ExecType.PartialFill;
                    report.OrdStatus = OrdStatus.PartiallyFilled;
                } else {
                    report.ExecType = ExecType.Fill;
                    report.OrdStatus = OrdStatus.Filled;
                }
                
                OnExecutionReport(report);
                return;
            }

            ReportError(string.Format("Unable to find NewOrderSingle for ID {0}", order.ID));
        }

        /// <summary>
        /// Handles the lifecycle of cancel and modify commands: Sent raises a pending report,
        /// Confirmed a cancelled or replaced report, Rejected an OrderCancelReject. Each uses the
        /// FIX request stored in orderCancelRequests or orderCancelReplaceRequests, and every
        /// matched path returns, so the final error is reached only for an unknown order.
        /// </summary>
        void OnCommandUpdated(Order order, Command command) {
            if (loggingEnabled) {
                Log("OnCommandUpdated", order);
                Log("command", command);
            }
            
            // Commands of type None carry nothing to report.
            if (command.Type == CommandType.None) {
                return;
            }

            OrderAverage link;
            if (orderIdSimOrderLinkDict.TryGetValue(order.ID, out link)) {

                switch (command.State) {
                    // The stored request is kept at this stage; only Confirmed or Rejected remove
                    // it.
                    case CommandState.Sent:

                        #region Send ER for pending Cancel or Cancel/Replace

                        ExecutionReport report_snd = new ExecutionReport();
                        report_snd.TransactTime = Clock.Now;
                        report_snd.OrderID = order.ID.ToString();
                        report_snd.ExecID = command.ID.ToString();
                        report_snd.Symbol = link.Order().Symbol;
                        report_snd.SecurityType = link.Order().SecurityType;
                        report_snd.SecurityExchange = link.Order().SecurityExchange;
                        report_snd.Currency = link.Order().Currency;
                        report_snd.LastPx = 0;
                        report_snd.LastQty = 0;
                        report_snd.AvgPx = link.AvgPrice();
                        report_snd.CumQty = link.FilledQty();
                        report_snd.LeavesQty = link.OrderQty();

                        switch(command.Type) {

                            #region CommandType.Cancel

                            case CommandType.Cancel:

                                FIXOrderCancelRequest cmd;
                                if (!orderCancelRequests.TryGetValue(order.ID, out cmd)) {
                                    ReportError(string.Format("Unable to find FIXOrderCancelRequest for ID {0}", order.ID));
                                    return;
                                }

                                report_snd.ExecType = ExecType.PendingCancel;
                                report_snd.OrdStatus = OrdStatus.PendingCancel;
                                report_snd.ClOrdID = cmd.ClOrdID;
                                report_snd.OrigClOrdID = cmd.OrigClOrdID;

                                report_snd.Side = link.Order().Side;
                                report_snd.OrdType = link.Order().OrdType;
                                report_snd.OrderQty = link.Order().OrderQty;
                                report_snd.Price = link.Order().Price;
                                report_snd.StopPx = link.Order().StopPx;

                                break;

                            #endregion

                            #region CommandType.Modify

                            case CommandType.Modify:

                                FIXOrderCancelReplaceRequest repl;
                                if (!orderCancelReplaceRequests.TryGetValue(order.ID, out repl)) {
                                    ReportError(string.Format("Unable to find FIXOrderCancelReplaceRequest for ID {0}", order.ID));
                                    return;
                                }

                                report_snd.ExecType = ExecType.PendingReplace;
                                report_snd.OrdStatus = OrdStatus.PendingReplace;
                                report_snd.ClOrdID = repl.ClOrdID;
                                report_snd.OrigClOrdID = repl.OrigClOrdID;

                                report_snd.Side = link.Order().Side;
                                report_snd.OrdType = link.Order().OrdType;
                                report_snd.OrderQty = link.Order().OrderQty;
                                report_snd.Price = link.Order().Price;
                                report_snd.StopPx = link.Order().StopPx;

                                break;

                            #endregion

                        }
                        
                        OnExecutionReport(report_snd);
                        return;

                    #endregion

                    // The stored request is removed here, which also allows a new cancel or
                    // replace on the same order.
                    case CommandState.Confirmed:

                        #region Send ER for confirmed Cancel or Cancel/Replace

                        ExecutionReport report = new ExecutionReport();
                        report.TransactTime = Clock.Now;
                        report.OrderID = order.ID.ToString();
                        report.ExecID = command.ID.ToString();
                        report.Symbol = link.Order().Symbol;
                        report.SecurityType = link.Order().SecurityType;
                        report.SecurityExchange = link.Order().SecurityExchange;
                        report.Currency = link.Order().Currency;
                        report.LastPx = 0;
                        report.LastQty = 0;
                        report.AvgPx = link.AvgPrice();
                        report.CumQty = link.FilledQty();

                        switch (command.Type) {

                            #region CommandType.Cancel

                            case CommandType.Cancel:
                                FIXOrderCancelRequest cmd;
                                if (orderCancelRequests.TryGetValue(order.ID, out cmd)) {
                                    orderCancelRequests.Remove(order.ID);
                                } else {
                                    ReportError(string.Format("Unable to find FIXOrderCancelRequest for ID {0}", order.ID));
                                    return;
                                }

                                report.ExecType = ExecType.Cancelled;
                                report.OrdStatus = OrdStatus.Cancelled;
                                report.ClOrdID = cmd.ClOrdID;
                                report.OrigClOrdID = cmd.OrigClOrdID;

                                report.Side = link.Order().Side;
                                report.OrdType = link.Order().OrdType;
                                report.OrderQty = link.Order().OrderQty;
                                report.Price = link.Order().Price;
                                report.StopPx = link.Order().StopPx;

                                break;

                            #endregion

                            #region CommandType.Modify

                            case CommandType.Modify:
                                FIXOrderCancelReplaceRequest repl;
                                if (orderCancelReplaceRequests.TryGetValue(order.ID, out repl)) {
                                    orderCancelReplaceRequests.Remove(order.ID);

                                    // update ClOrdID just in this case !
                                    clOrderIdDict.Remove(repl.OrigClOrdID);
                                    clOrderIdDict.Add(repl.ClOrdID, order.ID);
                                    link.SetClOrdId(repl.ClOrdID);
                                    // Remaining quantity is the new total less what is already
                                    // filled; for example a replace to 10 after 3 filled leaves 7.
                                    link.SetOrderQty((int)repl.OrderQty - link.FilledQty());

                                } else {
                                    ReportError(string.Format("Unable to find FIXOrderCancelReplaceRequest for ID {0}", order.ID));
                                    return;
                                }

                                report.ExecType = ExecType.Replace;
                                report.OrdStatus = OrdStatus.Replaced;
                                report.ClOrdID = repl.ClOrdID;
                                report.OrigClOrdID = repl.OrigClOrdID;
                                ((FIXExecutionReport)report).Side = repl.Side;
                                ((FIXExecutionReport)report).OrdType = repl.OrdType;
                                report.OrderQty = repl.OrderQty;
                                report.Price = repl.Price;
                                report.StopPx = repl.StopPx;

                                break;

                            #endregion

                        }

                        // Set after the switch so that a confirmed replace reports the quantity
                        // just recomputed.
                        report.LeavesQty = link.OrderQty();

                        OnExecutionReport(report);
                        return;
                    #endregion

                    #region CommandState.Rejected

                    // The order stays live, so the reject reports OrdStatus New with the broker's
                    // result text, and the pending request is dropped so another can be sent.
                    case CommandState.Rejected:

                        OrderCancelReject cancelReject = new OrderCancelReject();
                        cancelReject.TransactTime = Clock.Now;
                        cancelReject.OrdStatus = OrdStatus.New;
                        cancelReject.CxlRejReason = CxlRejReason.BrokerOption;
                        cancelReject.Text = command.ResultComments;

                        switch (command.Type) {

                            #region CommandType.Cancel

                            case CommandType.Cancel:

                                FIXOrderCancelRequest request;
                                if (orderCancelRequests.TryGetValue(order.ID, out request)) {
                                    orderCancelRequests.Remove(order.ID);
                                } else {
                                    ReportError(string.Format("Unable to find FIXOrderCancelRequest for ID {0}", order.ID));
                                    return;
                                }
                                cancelReject.ClOrdID = request.ClOrdID;
                                cancelReject.OrigClOrdID = request.OrigClOrdID;
                                cancelReject.CxlRejResponseTo = CxlRejResponseTo.CancelRequest;

                                break;

                            #endregion

                            #region CommandType.Modify

                            case CommandType.Modify:

                                FIXOrderCancelReplaceRequest repl;
                                if (orderCancelReplaceRequests.TryGetValue(order.ID, out repl)) {
                                    orderCancelReplaceRequests.Remove(order.ID);
                                } else {
                                    ReportError(string.Format("Unable to find FIXOrderCancelReplaceRequest for ID {0}", order.ID));
                                    return;
                                }

                                cancelReject.ClOrdID = repl.ClOrdID;
                                cancelReject.OrigClOrdID = repl.OrigClOrdID;
                                cancelReject.CxlRejResponseTo = CxlRejResponseTo.CancelReplaceRequest;

                                break;

                            #endregion

                        }

                        OnOrderCancelReject(cancelReject);

                        return;
                    #endregion

                    default:
                        return;
                }
            }
            ReportError(string.Format("Unable to find NewOrderSingle for ID {0}", order.ID));
        }

        #endregion
        
        #region Historical Data

        /// <summary>
        /// Routes historical bars by subscription ID; an empty batch marks the end of the request,
        /// which is then removed and reported completed. Other batches are converted to intraday or
        /// daily bars by the request's data type.
        /// </summary>
        void OnBarsReceived(Subscription subscription, global::OEC.API.Bar[] bars) {
            HistoricalDataRequest request;
            if (requests.TryGetValue(subscription.ID, out request)) {
                if (bars.Length == 0) {
                    requests.Remove(subscription.ID);
                    NotifyCompleted(request);
                    return;
                }

                foreach (global::OEC.API.Bar bar in bars) {
                    DrameTix.Data.Bar b;
                    switch (request.DataType) {
                        case HistoricalDataType.Bar:
                            // Intraday bars keep the requested BarSize, while daily bars are built
                            // as Daily.
                            b = new DrameTix.Data.Bar(bar.Timestamp, bar.Open, bar.High, bar.Low, bar.Close, (long)bar.Volume, request.BarSize);
                            break;
                        case HistoricalDataType.Daily:
                            b = new Daily(bar.Timestamp, bar.Open, bar.High, bar.Low, bar.Close, (long)bar.Volume);
                            break;
                        default:
                            b = null;
                            break;
                    }
                    if (b != null) NotifyBar(request, b);
                }
                return;
            }
            ReportError(string.Format("Unable to find HistoricalDataRequest for id {0}", subscription.ID));
        }

        #endregion

        #region Chapter 3.8.11.1 Logging Methods [Optional]

        void Log(string o, object s) {
            logger.Log(string.Format("---------------------------- {0} ----------------------------", o), s);
        }

        #endregion

        #region Chapter 3.8.11.2 Error / Notification Methods

        /// <summary>
        /// Raises the provider Error event only when someone is subscribed.
        /// </summary>
        void NotifyError(int ID, int errorCode, string message) {
            if (Error != null) Error(new ProviderErrorEventArgs(this, ID, errorCode, message));
        }

        void ReportError(string message) {
            // General errors carry -1 as both ID and error code.
            NotifyError(-1, -1, message);
        }

        #endregion

        #region Chapter 3.8.11.3 Publishing Event Wrappers

        /// <summary>
        /// The market data filter may replace the trade or drop it by returning null; a surviving
        /// trade goes to subscribers first and then to the bar factory.
        /// </summary>
        private void CallOnTrade(IFIXInstrument instrument, Trade trade) {
            if (MarketDataFilter != null) {
                trade = MarketDataFilter.FilterTrade(trade, instrument.Symbol);
                if (trade == null) return;
            }

            if (NewTrade != null) NewTrade(this, new TradeEventArgs(trade, instrument, this));

            if (barFactory != null) barFactory.OnNewTrade(instrument, trade);
        }

        private void CallOnQuote(IFIXInstrument instrument, Quote quote) {
            if (MarketDataFilter != null) {
                quote = MarketDataFilter.FilterQuote(quote, instrument.Symbol);
                if (quote == null) return;
            }

            if (NewQuote != null) NewQuote(this, new QuoteEventArgs(quote, instrument, this));

            if (barFactory != null) barFactory.OnNewQuote(instrument, quote);
        }

        /// <summary>
        /// Bar events come back from the bar factory through the BarFactory handlers and pass the
        /// same filter before being raised.
        /// </summary>
        private void CallOnBarOpen(IFIXInstrument instrument, DrameTix.Data.Bar bar) {
            if (MarketDataFilter != null) bar = MarketDataFilter.FilterBarOpen(bar, instrument.Symbol);
            if (bar != null) {
                if (NewBarOpen != null) NewBarOpen(this, new BarEventArgs(bar, instrument, this));
            }
        }

        private void CallOnBar(IFIXInstrument instrument, DrameTix.Data.Bar bar) {
            if (MarketDataFilter != null) bar = MarketDataFilter.FilterBar(bar, instrument.Symbol);
            if (bar != null) {
                if (NewBar != null) NewBar(this, new BarEventArgs(bar, instrument, this));
            }
        }

        private void CallOnBarSlice(long barSize) {
            if (NewBarSlice != null) NewBarSlice(this, new BarSliceEventArgs(barSize, this));
        }

        #endregion

        #region Chapter 3.8.11.4 Sending Trading Events Methods

        /// <summary>
        /// Reports are only queued here; subscribers see them when the dispatcher delivers them to
        /// OnItemReceived, which requires the dispatcher started at login.
        /// </summary>
        private void OnExecutionReport(ExecutionReport report) {
            dispatcher.Enqueue(report);
        }

        private void OnOrderCancelReject(OrderCancelReject reject) {
            dispatcher.Enqueue(reject);
        }

        #endregion

        #region BarFactory Handlers

        private void OnBarOpenHandler(object sender, BarEventArgs e) {
            CallOnBarOpen(e.Instrument, e.Bar);
        }

        private void OnBarHandler(object sender, BarEventArgs e) {
            CallOnBar(e.Instrument, e.Bar);
        }

        private void OnBarSliceHandler(object sender, BarSliceEventArgs e) {
            CallOnBarSlice(e.BarSize);
        }

        #endregion

        #region Dispatcher Handlers

        /// <summary>
        /// Raises the trading event matching the item's type, catching exceptions from subscribers
        /// and turning them into provider errors so they do not escape the dispatcher.
        /// </summary>
        void OnItemReceived(object sender, ItemEventArgs e) {
            object item = e.GetItem();
            try {
                if (item is ExecutionReport && ExecutionReport != null) ExecutionReport(this, new ExecutionReportEventArgs((ExecutionReport)item));
                if (item is OrderCancelReject && OrderCancelReject != null) OrderCancelReject(this, new OrderCancelRejectEventArgs((OrderCancelReject)item));
            } catch (Exception ex) {
                ReportError(ex.Message);
            }
        }
        #endregion

        #region Chapter 3.8.11.5 Historical Data response

        /// <summary>
        /// Errors about historical requests go to HistoricalDataRequestError with error code 0, not
        /// to the general Error event.
        /// </summary>
        void NotifyError(HistoricalDataRequest request, string message) {
            if (HistoricalDataRequestError != null) {
                HistoricalDataErrorEventArgs args = new HistoricalDataErrorEventArgs(request.RequestId, request.Instrument, this, 0, message);
                HistoricalDataRequestError(this, args);
            }
        }

        void NotifyCompleted(HistoricalDataRequest request) {
            if (HistoricalDataRequestCompleted != null) {
                HistoricalDataEventArgs args = new HistoricalDataEventArgs(request.RequestId, request.Instrument, this, 0);
                HistoricalDataRequestCompleted(this, args);
            }
        }

        void NotifyBar(HistoricalDataRequest request, DrameTix.Data.Bar bar) {
            if (NewHistoricalBar != null) {
                HistoricalBarEventArgs args = new HistoricalBarEventArgs(bar, request.RequestId, request.Instrument, this, 0);
                NewHistoricalBar(this, args);
            }
        }

        #endregion

        #region Other (not in chapter 3.8.11)

        /// <summary>
        /// Builds a rejected ExecutionReport for an order that never reached OEC: nothing is
        /// filled, so CumQty is 0 and LeavesQty is the full order quantity.
        /// </summary>
        void SendReject(NewOrderSingle order, string s) {
            ExecutionReport er = new ExecutionReport();
            er.TransactTime = Clock.Now;
            er.ClOrdID = order.ClOrdID;
            er.OrigClOrdID = order.ClOrdID;
            er.Symbol = order.Symbol;
            er.SecurityType = order.SecurityType;
            er.SecurityExchange = order.SecurityExchange;
            er.Currency = order.Currency;
            er.Side = order.Side;
            er.OrdType = order.OrdType;
            er.OrderQty = order.OrderQty;
            er.Price = order.Price;
            er.StopPx = order.StopPx;
            er.TimeInForce = order.TimeInForce;
            er.LastPx = 0;
            er.AvgPx = 0;
            er.LastQty = 0;
            er.CumQty = 0;
            er.LeavesQty = order.OrderQty;
            er.ExecType = ExecType.Rejected;
            er.OrdStatus = OrdStatus.Rejected;
            er.Text = s;
            OnExecutionReport(er);
        }

        /// <summary>
        /// Reads both IDs by FIX tag from the base message, so one method serves both cancel and
        /// cancel-replace requests; OrdStatus is left Undefined.
        /// </summary>
        void SendReject(FIXMessage request, CxlRejResponseTo rejectResponseTo, string s) {
            OrderCancelReject ocr = new OrderCancelReject();
            ocr.TransactTime = Clock.Now;
            // The reject carries the request's own ClOrdID and the order's original one.
            ocr.OrigClOrdID = request.GetStringValue(FixTagOrigClOrdID);
            ocr.ClOrdID = request.GetStringValue(FixTagClOrdID);
            ocr.CxlRejResponseTo = rejectResponseTo;
            ocr.CxlRejReason = CxlRejReason.BrokerOption;
            ocr.OrdStatus = OrdStatus.Undefined;
            ocr.Text = s;
            OnOrderCancelReject(ocr);
        }
        
        /// <summary>
        /// Maps the base contract kind to a FIX security type string and returns the caller's
        /// fallback for any other kind, letting callers choose between skipping (null) and keeping
        /// (empty) such contracts.
        /// </summary>
        string GetSecurityType(Contract contract, string defVal) {
            switch (contract.BaseContract.ContractKind) {
                case ContractKind.Option:
                    return "OPT";
                case ContractKind.Future:
                    return "FUT";
                case ContractKind.Forex:
                    return "FOR";
                default:
                    return defVal;
            }            
        }

        #endregion
        #endregion
    }
}

/*
 * Bridges a broker API session (ApiConnection) to the platform's market data, execution and
 * instrument provider interfaces. Connect only starts the login; the adaptor's events then drive
 * everything else. Authentication sets the connected flag and the data subscriptions. Table
 * replies reach adaptor_OnMessage and are routed by label into the reference cache, the order and
 * trade event index, or the per-instrument market data state. Orders are tracked by command id
 * until the server acknowledges them, then by server order number, and ProcessExecutionReports
 * turns the indexed order and trade rows into execution reports.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System;
using System.Reflection;
using System.Collections.Generic;
using DrameTix.FIX;
using DrameTix.Data;
using DrameTix.Providers;
using DrameTix.Instruments;
using LogCategoryEditors;
using Design.Editors;
using Editors;
using ResourceStrings;
using MarketIndex;
using FixMapping;
using TradeApiClient;
using ReferenceCaching;
using InstrumentOrders;
using OrderFilling;
using CancelMessages;
using ReplaceRequests;
using Orders;
using Messages;
using TableReplies;
using ErrorDetails;
using ErrorArgs;
using OutgoingArgs;
using ReplyModes;
using Logging;
using NativeErrors;
using SubAccountReplies;
using AccountReplies;
using Design.ActiveLists;
using Replies;
using EmitentReplies;
using ExchangeReplies;
using PaperReplies;
using OrderReplies;
using MarketDataReplies;
using IntegerCodes;
using IntegerModes;
using IntegerFlags;
using CodeModel;
using StringModes;
using StringCodes;
using StringLabels;
using Markers;
using NewOrderTexts;
using TradeMessages;
using OrderHolding;
using FlagMessages;

namespace DrameTix.AD {
  public class AlfaDirect : IMarketDataProvider, IExecutionProvider, IInstrumentProvider {
    /// <summary>
    /// Created on the first Connect and reused on later reconnects, so its event handlers are
    /// attached only once.
    /// </summary>
    ApiConnection adaptor;
    /// <summary>
    /// Set and cleared only by the adaptor callbacks, not by Connect or Disconnect, so IsConnected
    /// lags behind those calls until the server answers.
    /// </summary>
    bool connected;
    /// <summary>
    /// Reference tables filled from incoming replies. Snapshots of it are read by GetBrokerInfo and
    /// SendSecurityDefinitionRequest, and it is cleared on disconnect.
    /// </summary>
    ReferenceDataCache cache;
    IBarFactory barFactory;
    /// <summary>
    /// Keyed by paper number, which is parsed from the instrument's CFICode. An entry exists while
    /// trades or quotes are subscribed, and market data rows for papers without an entry are
    /// ignored.
    /// </summary>
    Dictionary<int, InstrumentOrder> instruments;
    /// <summary>
    /// Correlates each outgoing command with its OpMsgIdBlock reply through pendingNewOrders and
    /// pendingCancels. It starts at 1.
    /// </summary>
    int nextCommandId;
    /// <summary>
    /// Orders sent but not yet acknowledged, keyed by command id. On a positive order number in the
    /// reply they move to workingOrders; otherwise they are reported as rejected.
    /// </summary>
    Dictionary<int, OrderFillTracker> pendingNewOrders;
    Dictionary<int, CancelRequestHolder> pendingCancels;
    Dictionary<int, PendingReplaceRequest> pendingReplaces;
    /// <summary>
    /// Live orders keyed by server order number. Entries are removed on a full fill or a cancel,
    /// and their trade and order events are only reported while they are present here.
    /// </summary>
    Dictionary<int, OrderFillTracker> workingOrders;
    /// <summary>
    /// Maps ClOrdID to server order number so a cancel request can find its order. It is added to
    /// and removed from together with workingOrders.
    /// </summary>
    Dictionary<string, int> orderNumbers;
    /// <summary>
    /// Order and trade rows indexed by order number. Each event is flagged once it has been
    /// reported, so a later replay of the same order number skips it.
    /// </summary>
    OrderEventIndex orders;

    /// <summary>
    /// The values set here match the DefaultValue attributes on the properties below, so the
    /// property grid shows them as unchanged.
    /// </summary>
    public AlfaDirect() {
      adaptor = null;
      connected = false;

      Username = string.Empty;
      Password = string.Empty;
      ConsoleOutputEnabled = false;
      LogFileOutputEnabled = false;
      LogCategory = LogCategory.System | LogCategory.Execution;
      RequestInstruments = false;
      DefaultAccount = "";

      cache = new ReferenceDataCache();
      // Assigned through the property rather than the field so the bar event handlers get
      // attached.
      BarFactory = new BarFactory(false);
      instruments = new Dictionary<int, InstrumentOrder>();
      nextCommandId = 1;
      pendingNewOrders = new Dictionary<int, OrderFillTracker>();
      pendingCancels = new Dictionary<int, CancelRequestHolder>();
      pendingReplaces = new Dictionary<int, PendingReplaceRequest>();
      workingOrders = new Dictionary<int, OrderFillTracker>();
      orderNumbers = new Dictionary<string, int>();
      orders = new OrderEventIndex();

      // Registration comes last, after every collection exists, because the manager can reach the
      // provider from then on.
      ProviderManager.Add(this);
    }

    [Category("Settings")]
    public string Username { get; set; }

    [Category("Settings")]
    [PasswordPropertyText(true)]
    public string Password { get; set; }

    [DefaultValue(false)]
    [DisplayName("Console")]
    [Category("Logging")]
    public bool ConsoleOutputEnabled { get; set; }

    [DefaultValue(false)]
    [DisplayName("File")]
    [Category("Logging")]
    public bool LogFileOutputEnabled { get; set; }

    [DisplayName("Category")]
    [DefaultValue(LogCategory.System | LogCategory.Execution)]
    [Category("Logging")]
    [Editor(typeof(LogCategoryEditor), typeof(UITypeEditor))]
    public LogCategory LogCategory { get; set; }

    [Category("Session")]
    [Description("Click ellipse(...) to view session data.")]
    [Editor(typeof(AlfaDirectTypeEditor), typeof(UITypeEditor))]
    public object SessionData => null;

    /// <summary>
    /// Passed to SetDataSubscriptions only when authentication completes, so a change while
    /// connected takes effect at the next login.
    /// </summary>
    [DefaultValue(false)]
    [Category("Session")]
    public bool RequestInstruments { get; set; }

    /// <summary>
    /// Used as the account code for any new order whose Account is null or empty.
    /// </summary>
    [DefaultValue("")]
    [Category("Execution")]
    [Editor(typeof(AccountSelectorEditor), typeof(UITypeEditor))]
    public string DefaultAccount { get; set; }

    /// <summary>
    /// Either output target turns logging on; adaptor_OnMsg then filters entries by LogCategory.
    /// </summary>
    internal bool IsLoggingEnabled() {
      return ConsoleOutputEnabled | LogFileOutputEnabled;
    }

    internal ReferenceDataCache GetStore() {
      return cache;
    }

    public event EventHandler StatusChanged;
    public event EventHandler Connected;
    public event EventHandler Disconnected;
    public event ProviderErrorEventHandler Error;

    [Category("Information")]
    public byte Id => 27;

    /// <summary>
    /// Name is also the key passed to the instrument's GetSymbol, GetSecurityExchange and
    /// GetCurrency, and it is written as SecurityIDSource. Changing its resource therefore changes
    /// those lookups.
    /// </summary>
    [Category("Information")]
    public string Name => StringTable.GetResource(5304);

    [Category("Information")]
    public string Title => StringTable.GetResource(5304);

    [Category("Information")]
    public string URL => StringTable.GetResource(5330);

    [Category("Status")]
    public bool IsConnected => connected;

    /// <summary>
    /// Only two states are reported, both derived from the connected flag; there is no intermediate
    /// state while a login is in flight.
    /// </summary>
    [Category("Status")]
    public ProviderStatus Status {
      get {
        if (!IsConnected) return ProviderStatus.Disconnected;
        else return ProviderStatus.Connected;
      }
    }

    /// <summary>
    /// Returns at once when already connected. Success is signalled later through the adaptor's
    /// Authenticated event. Failures are raised through the Error event instead of being thrown: a
    /// NativeException contributes only its message, and any other exception its full ToString
    /// text.
    /// </summary>
    public void Connect() {
      if (IsConnected) return;
      try {
        if (adaptor == null) {
          adaptor = new ApiConnection();
          adaptor.Authenticated += adaptor_OnConnected;
          adaptor.Disconnected += adaptor_OnDisconnected;
          adaptor.OutgoingMessageSent += adaptor_OnMsg;
          adaptor.ErrorRaised += adaptor_OnClientError;
          adaptor.MessageReceived += adaptor_OnMessage;
        }
        adaptor.Login(Username, Password);
      }
      catch (NativeException ex) {
        SendProviderErrorAsString(ex.Message);
      }
      catch (Exception ex) {
        SendProviderErrorAsString(ex.ToString());
      }
    }

    /// <summary>
    /// Starts the login, then blocks in ProviderManager.WaitConnected until the connected flag is
    /// set by adaptor_OnConnected or the timeout expires.
    /// </summary>
    public void Connect(int timeout) {
      Connect();
      ProviderManager.WaitConnected(this, timeout);
    }

    /// <summary>
    /// Does nothing when not connected. The state is cleared only when the adaptor raises
    /// Disconnected, not here.
    /// </summary>
    public void Disconnect() {
      if (!IsConnected) return;
      try {
        adaptor.Disconnect();
      }
      catch(NativeException ex) {
        SendProviderErrorAsString(ex.Message);
      }
      catch(Exception ex) {
        SendProviderErrorAsString(ex.ToString());
      }
    }

    public void Shutdown() {
      Disconnect();
    }

    /// <summary>
    /// Errors that do not belong to a request use -1 for both the request id and the code.
    /// </summary>
    void SendProviderError(int request, int errorCode, string errorText) {
      Error?.Invoke(new ProviderErrorEventArgs(this, request, errorCode, errorText));
    }

    void SendProviderErrorAsString(string text) {
      SendProviderError(-1, -1, text);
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
    /// Only the first MDEntryType group is examined. Type '2' (Trade) selects trades, while '0' or
    /// '1' (Bid or Offer) select quotes only when MarketDepth is 1. For example, a request with
    /// entry types 0 and 1 and depth 5 leaves both flags false, so a subscribe creates the entry
    /// without enabling anything. Each related symbol is handled independently, and an error on one
    /// does not stop the others.
    /// </summary>
    public void SendMarketDataRequest(FIXMarketDataRequest request) {
      bool subscribe_trade = false;
      bool subscribe_quote = false;
      if(request.NoMDEntryTypes > 0) {
        FIXMDEntryTypesGroup group = request.GetMDEntryTypesGroup(0);
        switch (group.MDEntryType) {
          case '2':
            subscribe_trade = true;
            break;
          case '0':
          case '1':
            if (request.MarketDepth == 1) subscribe_quote = true;
            break;
        }
      }
      for (int i = 0; i < request.NoRelatedSym; i++) {
        FIXRelatedSymGroup symbolGroup = request.GetRelatedSymGroup(i);
        // The paper number comes from CFICode, which SendSecurityDefinitionRequest fills with
        // paper_no.
        Instrument instrument = InstrumentManager.Instruments[symbolGroup.Symbol];
        string s = instrument.CFICode;
        int id;
        if (int.TryParse(s, out id)) {
          switch (request.SubscriptionRequestType) {
            case '1':
              InstrumentOrder d;
              bool new_instrument;
              if (instruments.TryGetValue(id, out d)) new_instrument = false;
              else {
                d = new InstrumentOrder(instrument);
                instruments.Add(id, d);
                new_instrument = true;
              }
              if (subscribe_trade) d.SetEnabled(true);
              if (subscribe_quote) d.SetActive(true);
              // The server filter is lifted only on the first subscription for a paper. A later
              // request that adds quotes to an existing trade subscription just sets the flag.
              if (new_instrument) adaptor.RemovePaperFilter(id);
              break;
            case '2':
              InstrumentOrder instr;
              if (!instruments.TryGetValue(id, out instr)) continue;
              if (subscribe_trade) instr.SetEnabled(false);
              if (subscribe_quote) instr.SetActive(false);
              // The entry and its filter are kept while either kind is still on. For example, with
              // trades and quotes both subscribed, unsubscribing trades leaves quotes active and
              // nothing is sent to the server.
              if (instr.GetEnabled() || instr.GetActive()) continue;
              instruments.Remove(id);
              adaptor.AddPaperFilter(id);
              break;
            default:
              SendProviderErrorAsString(string.Format(StringTable.GetResource(5382), request.SubscriptionRequestType));
              break;
          }
        }
        else {
          SendProviderErrorAsString(string.Format(StringTable.GetResource(5464), s));
        }
      }
    }

    [Category("Bar Factory")]
    public IBarFactory BarFactory {
      get { return barFactory; }
      // The old factory's handlers are detached before the new ones are attached, so replacing the
      // factory does not deliver bars twice. Delegates built from the same method compare equal,
      // which is what makes the removal work.
      set {
        if (barFactory != null) {
          barFactory.NewBarOpen -= new BarEventHandler(barFactory_NewBarOpen);
          barFactory.NewBar -= new BarEventHandler(barFactory_NewBar);
          barFactory.NewBarSlice -= new BarSliceEventHandler(barFactory_NewBarSlice);
        }
        barFactory = value;
        if (barFactory != null) {
          barFactory.NewBarOpen += new BarEventHandler(barFactory_NewBarOpen);
          barFactory.NewBar += new BarEventHandler(barFactory_NewBar);
          barFactory.NewBarSlice += new BarSliceEventHandler(barFactory_NewBarSlice);
        }
      }
    }

    [Browsable(false)]
    public IMarketDataFilter MarketDataFilter { get; set; }

    void barFactory_NewBarOpen(object sender, BarEventArgs e) {
      Bar bar = e.Bar;
      // The filter may return null to drop the bar, in which case no event is raised.
      if (MarketDataFilter != null) bar = MarketDataFilter.FilterBarOpen(bar, e.Instrument.Symbol);
      if (bar != null) NewBarOpen?.Invoke(this, new BarEventArgs(bar, e.Instrument, this));
    }

    void barFactory_NewBar(object sender, BarEventArgs e) {
      Bar bar = e.Bar;
      if (MarketDataFilter != null) bar = MarketDataFilter.FilterBar(bar, e.Instrument.Symbol);
      if (bar != null) NewBar?.Invoke(this, new BarEventArgs(bar, e.Instrument, this));
    }

    void barFactory_NewBarSlice(object sender, BarSliceEventArgs e) {
      // Bar slices are forwarded without passing through MarketDataFilter.
      NewBarSlice?.Invoke(this, new BarSliceEventArgs(e.BarSize, this));
    }

    public event ExecutionReportEventHandler ExecutionReport;
    public event OrderCancelRejectEventHandler OrderCancelReject;

    /// <summary>
    /// Builds the API order from the instrument's provider-specific symbol, exchange and currency.
    /// A side other than Buy or Sell leaves BuySellFlag unset, and an order type other than Limit
    /// or Stop leaves blank and price unset. The tracker is stored under a fresh command id before
    /// sending, so the acknowledgment can find it.
    /// </summary>
    public void SendNewOrderSingle(NewOrderSingle order) {
      API.NewOrder newOrder = new API.NewOrder();
      Instrument instrument = InstrumentManager.Instruments[order.Symbol];
      newOrder.p_code = instrument.GetSymbol(Name);
      newOrder.place_code = instrument.GetSecurityExchange(Name);
      if (string.IsNullOrEmpty(order.Account)) newOrder.acc_code = DefaultAccount;
      else newOrder.acc_code = order.Account;
      switch (order.Side) {
        case Side.Buy:
          newOrder.BuySellFlag = (string)(StringCode)StringModeCode.Primary;
          break;
        case Side.Sell:
          newOrder.BuySellFlag = (string)(StringCode)StringModeCode.Secondary;
          break;
      }
      switch (order.OrdType) {
        case OrdType.Limit:
          newOrder.blank = (string)(StringCode)TradeCodeKind.Alpha;
          newOrder.price = order.Price;
          break;
        case OrdType.Stop:
          newOrder.blank = (string)(StringCode)TradeCodeKind.Beta;
          newOrder.price = order.StopPx;
          break;
      }
      newOrder.price_currency = instrument.GetCurrency(Name);
      // The fractional part of the quantity is truncated by the int cast, so 10.7 is sent as 10.
      newOrder.paper_qty = (int)order.OrderQty;
      switch (order.TimeInForce) {
        // Day orders drop at midnight starting the next day. Every other TimeInForce gets the
        // current time as its drop time.
        case TimeInForce.Day: newOrder.ch_drop_time = DateTime.Today.AddDays(1); break;
        default: newOrder.ch_drop_time = DateTime.Now; break;
      }
      newOrder.user_comments = order.Text;
      newOrder.is_new_template = (string)(StringCode)Marker.Primary;
      newOrder.sign_time = DateTime.Now;
      newOrder.DocTemplate = cache.FindDocTemplate(StringTable.GetResource(5510));
      int o_id = NextCommandId();
      pendingNewOrders.Add(o_id, new OrderFillTracker(order, newOrder.p_code, newOrder.place_code));
      adaptor.SendNewOrder(o_id, newOrder);
    }

    /// <summary>
    /// The original order is found through OrigClOrdID. An unknown id sends nothing and raises an
    /// error. The holder pairs the working order with the request so a reject can report both ids.
    /// </summary>
    public void SendOrderCancelRequest(OrderCancelRequest request) {
      int ord_no;
      if (orderNumbers.TryGetValue(request.OrigClOrdID, out ord_no)) {
        API.DelOrder delOrder = new API.DelOrder();
        delOrder.ord_no = ord_no;
        delOrder.is_new_template = (string)(StringCode)Marker.Primary;
        delOrder.sign_time = DateTime.Now;
        delOrder.DocTemplate = cache.FindDocTemplate(StringTable.GetResource(5532));
        int id = NextCommandId();
        pendingCancels.Add(id, new CancelRequestHolder(workingOrders[ord_no].GetOrder(), request));
        adaptor.SendCancelOrder(id, delOrder);
      }
      else SendProviderErrorAsString(string.Format(StringTable.GetResource(5556), request.OrigClOrdID));
    }

    public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request) {
      SendProviderErrorAsString(StringTable.GetResource(5640));
    }

    public void SendOrderStatusRequest(OrderStatusRequest request) {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Each sub-account becomes an account with start_margin as BuyingPower and every non-null
    /// public property as a field. Each balance with a nonzero forword_rest becomes a position. The
    /// sign picks long or short, and the value is kept as is: a rest of -5 gives Qty -5 and
    /// ShortQty -5.
    /// </summary>
    public BrokerInfo GetBrokerInfo() {
      BrokerInfo info = new BrokerInfo();
      InstrumentCache ddp = cache.Snapshot();
      foreach (API.SubAccount subAccount in ddp.SubAccounts) {
        BrokerAccount account = new BrokerAccount(subAccount.acc_code);
        account.BuyingPower = subAccount.start_margin;
        foreach (var kvp in ToDictionary(subAccount)) account.AddField(kvp.Key, kvp.Value);
        info.Accounts.Add(account);
      }
      foreach (API.Balance balance in ddp.get_Balances()) {
        if (balance.forword_rest != 0) {
          BrokerPosition position = new BrokerPosition();
          position.Symbol = string.Format(StringTable.GetResource(5714), balance.p_code, balance.paper_no);
          position.SecurityType = string.Empty;
          position.SecurityExchange = balance.place_code;
          position.Qty = balance.forword_rest;
          if (balance.forword_rest > 0) position.LongQty = balance.forword_rest;
          if (balance.forword_rest < 0) position.ShortQty = balance.forword_rest;
          foreach (var kvp in ToDictionary(balance)) position.AddCustomField(kvp.Key, kvp.Value);
          // Accounts are looked up by acc_code among those added in the first loop.
          info.Accounts[balance.acc_code].AddPosition(position);
        }
      }
      return info;
    }

    public void RegisterOrder(NewOrderSingle order) {
    }

    /// <summary>
    /// Reads every public property by reflection and stores ToString of each non-null value under
    /// the property name. Null values produce no entry.
    /// </summary>
    private IDictionary<string, string> ToDictionary(object obj) {
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      PropertyInfo[] properties = obj.GetType().GetProperties();
      foreach (PropertyInfo propertyInfo in properties) {
        object objVal = propertyInfo.GetValue(obj, null);
        if (objVal != null) dictionary.Add(propertyInfo.Name, objVal.ToString());
      }
      return dictionary;
    }

    public event SecurityDefinitionEventHandler SecurityDefinition;

    /// <summary>
    /// FIX tags 55, 167 and 207 (Symbol, SecurityType, SecurityExchange) act as filters only when
    /// present. Symbol and exchange match as case-insensitive prefixes, and security type must
    /// match exactly. For example, a request carrying only tag 55 gets every paper whose composed
    /// symbol starts with that text, whatever its type or exchange.
    /// </summary>
    public void SendSecurityDefinitionRequest(FIXSecurityDefinitionRequest request) {
      InstrumentCache ddp = cache.Snapshot();
      string symbol = request.ContainsField(55) ? request.Symbol : null;
      string securityType = request.ContainsField(167) ? request.SecurityType : null;
      string securityExchange = request.ContainsField(207) ? request.SecurityExchange : null;
      List<FIXSecurityDefinition> securityDefinitions = new List<FIXSecurityDefinition>();
      foreach (API.Active active in ddp.Actives) {
        foreach (API.Paper paper in ddp.GetPapersByCode(active.p_code)) {
          // The symbol is the active's p_code, then a separator taken from the resource table,
          // then the paper number.
          string msftSymbol = active.p_code + StringTable.GetResource(5732) + paper.paper_no;
          string msftSecurityType = FixValueMapper.MapCodeToText(active.at_code);
          string msftSecurityExchange = paper.place_code;
          // Papers whose active type code maps to no text are left out of the reply.
          if (msftSecurityType == null || string.IsNullOrEmpty(msftSecurityType)) continue;
          if (symbol != null && !msftSymbol.StartsWith(symbol, StringComparison.CurrentCultureIgnoreCase)) continue;
          if (securityType != null && msftSecurityType != securityType) continue;
          if (securityExchange != null && !msftSecurityExchange.StartsWith(securityExchange, StringComparison.CurrentCultureIgnoreCase)) continue;
          FIXSecurityDefinition securityDefinition = new FIXSecurityDefinition();
          securityDefinition.SecurityReqID = request.SecurityReqID;
          // The response id combines the request id with a 1-based running index, so the third
          // match gets index 3.
          securityDefinition.SecurityResponseID = string.Format(StringTable.GetResource(5738), request.SecurityReqID, securityDefinitions.Count + 1);
          securityDefinition.SecurityResponseType = 4;
          securityDefinition.Symbol = msftSymbol;
          securityDefinition.SecurityType = msftSecurityType;
          securityDefinition.Currency = active.nominal_curr;
          securityDefinition.SecurityDesc = active.p_name;
          securityDefinition.SecurityExchange = msftSecurityExchange;
          securityDefinition.SecurityID = paper.p_code;
          securityDefinition.SecurityIDSource = Name;
          // The paper number is stored in CFICode so that SendMarketDataRequest can later parse it
          // back as the subscription key.
          securityDefinition.CFICode = paper.paper_no.ToString();
          // Put/call and strike are filled only when the mapped type equals this resource string.
          if (msftSecurityType == StringTable.GetResource(1100)) {
            securityDefinition.PutOrCall = FIXPutOrCall.ToFIX(FixValueMapper.ParsePutOrCall(active.at_code));
            securityDefinition.StrikePrice = active.strike;
          }
          securityDefinitions.Add(securityDefinition);
        }
      }
      // TotNoRelatedSym is known only after every match is collected, so the events are raised in
      // a second pass.
      foreach (FIXSecurityDefinition securityDefinition in securityDefinitions) {
        securityDefinition.TotNoRelatedSym = securityDefinitions.Count;
        OnSecurityDefinition(securityDefinition);
      }
    }

    void OnSecurityDefinition(FIXSecurityDefinition sd) {
      SecurityDefinition?.Invoke(this, new SecurityDefinitionEventArgs(sd));
    }

    /// <summary>
    /// The flag is set before raising Connected, so handlers already see IsConnected as true.
    /// Subscriptions are requested afterwards.
    /// </summary>
    void adaptor_OnConnected(object sender, EventArgs e) {
      connected = true;
      Connected?.Invoke(this, EventArgs.Empty);
      adaptor.SetDataSubscriptions(RequestInstruments);
    }

    /// <summary>
    /// Clears the reference cache, the instrument subscriptions (so snapshot flags start over) and
    /// the event index. The pending and working order dictionaries are kept.
    /// </summary>
    void adaptor_OnDisconnected(object sender, EventArgs e) {
      cache.Clear();
      instruments.Clear();
      orders.Clear();
      connected = false;
      Disconnected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A message is logged only when its mode's bit is set in LogCategory, and modes not listed are
    /// never logged. With the default System | Execution, System and Execution results are written
    /// and MarketInfo and MarketData are skipped.
    /// </summary>
    void adaptor_OnMsg(object sender, ResultEventArgs e) {
      if (IsLoggingEnabled()) {
        bool flag;
        switch (e.Result.GetMode()) {
          case ReplyMode.System: flag = (LogCategory & LogCategory.System) == LogCategory.System; break;
          case ReplyMode.MarketInfo: flag = (LogCategory & LogCategory.MarketInfo) == LogCategory.MarketInfo; break;
          case ReplyMode.MarketData: flag = (LogCategory & LogCategory.MarketData) == LogCategory.MarketData; break;
          case ReplyMode.Execution: flag = (LogCategory & LogCategory.Execution) == LogCategory.Execution; break;
          default: flag = false; break;
        }
        if (flag) TraceLog.WriteEntry(e.Result, ConsoleOutputEnabled, LogFileOutputEnabled);
      }
    }

    void adaptor_OnClientError(object sender, ErrorEventArgs e) {
      ErrorInfo error = e.Error;
      string text = error.Message;
      // The exception's full text is appended after the message on a new line.
      if (error.Exception != null)
        text += Environment.NewLine + error.Exception.ToString();
      SendProviderErrorAsString(text);
    }

    /// <summary>
    /// The reply is routed by comparing its table label with resource strings, and each cast relies
    /// on the label matching the reply type. An unmatched label is raised as an error carrying the
    /// label and its content.
    /// </summary>
    void adaptor_OnMessage(object sender, MessageEventArgs e) {
      TableReply message = e.Reply;
      string label = message.GetTableLabel();
      if (label == StringTable.GetResource(5756)) ProcessMessage((API.STBlock)message);
      else if (label == StringTable.GetResource(14)) ProcessMessage((SubAccountsReply)message);
      else if (label == StringTable.GetResource(28)) ProcessMessage((AccountsReply)message);
      else if (label == StringTable.GetResource(4694)) ProcessMessage((ActiveListContent)message);
      else if (label == StringTable.GetResource(800)) ProcessMessage((BalancesReply)message);
      else if (label == StringTable.GetResource(42)) ProcessMessage((EmitentsReply)message);
      else if (label == StringTable.GetResource(56)) ProcessMessage((ExchangesReply)message);
      else if (label == StringTable.GetResource(122)) ProcessMessage((PapersReply)message);
      else if (label == StringTable.GetResource(136)) ProcessMessage((OrdersReply)message);
      else if (label == StringTable.GetResource(148)) ProcessMessage((DocTemplatesReply)message);
      else if (label == StringTable.GetResource(166)) ProcessMessage((TradePlacesReply)message);
      else if (label == StringTable.GetResource(180)) ProcessMessage((TradesReply)message);
      else if (label == StringTable.GetResource(82)) ProcessMessage((MarketDataSnapshotReply)message);
      else if (label == StringTable.GetResource(70)) ProcessMessage((MarketDataUpdateReply)message);
      else if (label == StringTable.GetResource(100)) ProcessMessage((API.OpMsgIdBlock)message);
      else
        SendProviderErrorAsString(string.Format(StringTable.GetResource(5768), message.GetTableLabel(), message.GetContent()));
    }

    void ProcessMessage(API.STBlock block) {
    }

    /// <summary>
    /// Reference table rows go straight into the cache, where SendNewOrderSingle,
    /// SendOrderCancelRequest, GetBrokerInfo and security definitions read them.
    /// </summary>
    void ProcessMessage(SubAccountsReply block) {
      cache.AddSubAccounts(block.SubAccounts);
    }

    void ProcessMessage(AccountsReply block) {
      cache.AddAccounts(block.Accounts);
    }

    void ProcessMessage(ActiveListContent block) {
      cache.AddActives(block.Actives);
    }

    void ProcessMessage(BalancesReply block) {
      cache.AddBalances(block.Balances);
    }

    void ProcessMessage(EmitentsReply block) {
      cache.AddEmitents(block.Emitents);
    }

    void ProcessMessage(ExchangesReply block) {
      cache.AddExchanges(block.Exchanges);
    }

    void ProcessMessage(PapersReply block) {
      cache.AddPapers(block.Papers);
    }

    /// <summary>
    /// Each order row is indexed before its events are replayed. If the order is not yet in
    /// workingOrders, its events stay unflagged and are replayed again once the acknowledgment
    /// arrives.
    /// </summary>
    void ProcessMessage(OrdersReply block) {
      foreach (API.Order order in block.Orders) {
        orders.AddOrder(order);
        ProcessExecutionReports(order.ord_no);
      }
    }

    void ProcessMessage(DocTemplatesReply block) {
      cache.AddDocTemplates(block.DocTemplates);
    }

    void ProcessMessage(TradePlacesReply block) {
      cache.AddTradePlaces(block.TradePlaces);
    }

    /// <summary>
    /// Trade rows follow the same path as order rows, so a fill that arrives before the
    /// acknowledgment is still reported afterwards.
    /// </summary>
    void ProcessMessage(TradesReply block) {
      foreach (API.Trade trade in block.Trades) {
        orders.AddTrade(trade);
        ProcessExecutionReports(trade.ord_no);
      }
    }

    /// <summary>
    /// Only the first snapshot for a subscribed paper is used. It stores all six values and emits
    /// both a trade and a quote. Later snapshots for the same paper are ignored until disconnect
    /// clears the instrument.
    /// </summary>
    void ProcessMessage(MarketDataSnapshotReply data) {
      InstrumentOrder i;
      foreach (API.MarketData md in data.Data)
        if (instruments.TryGetValue(md.paper_no, out i) && !i.GetFlagged()) {
          i.SetFlagged(true);
          i.SetWeight(md.last_price);
          i.SetLevel(md.last_qty);
          i.SetRatio(md.buy);
          i.SetCount(md.buy_qty);
          i.SetThreshold(md.sell);
          i.SetPriority(md.sell_qty);
          OnSnapshot(i, true, true);
        }
    }

    /// <summary>
    /// Updates are applied only after a snapshot has flagged the instrument. A zero in any field
    /// means the field did not change, so it keeps its old value. For example, a row with only buy
    /// set to 101.5 updates the bid price and emits a quote but no trade.
    /// </summary>
    void ProcessMessage(MarketDataUpdateReply data) {
      InstrumentOrder i;
      bool trade_changed, quote_changed;
      foreach (API.MarketData md in data.Data)
        if (instruments.TryGetValue(md.paper_no, out i) && i.GetFlagged()) {
          trade_changed = false;
          quote_changed = false;
          if (md.last_price != 0) {
            i.SetWeight(md.last_price);
            trade_changed = true;
          }
          if (md.last_qty != 0) {
            i.SetLevel(md.last_qty);
            trade_changed = true;
          }
          if (md.buy != 0) {
            i.SetRatio(md.buy);
            quote_changed = true;
          }
          if (md.buy_qty != 0) {
            i.SetCount(md.buy_qty);
            quote_changed = true;
          }
          if (md.sell != 0) {
            i.SetThreshold(md.sell);
            quote_changed = true;
          }
          if (md.sell_qty != 0) {
            i.SetPriority(md.sell_qty);
            quote_changed = true;
          }
          OnSnapshot(i, trade_changed, quote_changed);
        }
    }

    /// <summary>
    /// Only replies whose LastMsgFlag equals the Active code are handled. The command id is then
    /// looked up in each pending dictionary, and each match is removed so the same reply cannot be
    /// handled twice.
    /// </summary>
    void ProcessMessage(API.OpMsgIdBlock block) {
      if (block.LastMsgFlag == (int)(NumericCode)ModeCode.Active) {
        if (pendingNewOrders.ContainsKey(block.CommandID)) {
          OrderFillTracker order = pendingNewOrders[block.CommandID];
          pendingNewOrders.Remove(block.CommandID);
          int ord_no;
          // A numeric Data value above zero is the server order number. A value of zero or less,
          // or a non-numeric one, means the order was rejected.
          if (int.TryParse(block.Data, out ord_no)) {
            if (ord_no > 0) {
              // The order number is stored through SetCumulativeQty, and CreateExecutionReport
              // reads it back as OrderID and ExecID.
              order.SetCumulativeQty(ord_no);
              workingOrders.Add(ord_no, order);
              orderNumbers.Add(order.GetOrder().ClOrdID, ord_no);
              SendExecutionReport(order, ExecType.New, OrdStatus.New, block.Text);
              // Replays any order or trade rows that arrived before this acknowledgment.
              ProcessExecutionReports(ord_no);
            }
            else SendExecutionReport(order, ExecType.Rejected, OrdStatus.Rejected, block.Text);
          }
          else SendExecutionReport(order, ExecType.Rejected, OrdStatus.Rejected, block.Text);
        }
        if (pendingCancels.ContainsKey(block.CommandID)) {
          CancelRequestHolder cancel = pendingCancels[block.CommandID];
          pendingCancels.Remove(block.CommandID);
          // Only a Status equal to the On code produces a cancel reject. Otherwise nothing is sent
          // here; the Cancelled report comes when the order row with the cancel status arrives.
          if (block.Status == (int)(NumericCode)FlagCode.On)
            SendOrderCancelReject(cancel, CxlRejResponseTo.OrderCancelRequest, CxlRejReason.BrokerOption, block.Text);
        }
        if (pendingReplaces.ContainsKey(block.CommandID)) {
          PendingReplaceRequest replace = pendingReplaces[block.CommandID];
          pendingReplaces.Remove(block.CommandID);
          if (block.Status == (int)(NumericCode)FlagCode.On)
            SendOrderCancelReject(replace, CxlRejResponseTo.OrderCancelReplaceRequest, CxlRejReason.BrokerOption, block.Text);
          if (block.Status == (int)(NumericCode)FlagCode.Off) {
            int ord_no = orderNumbers[replace.GetText()];
            OrderFillTracker old_order = workingOrders[ord_no];
            orderNumbers.Remove(replace.GetText());
            workingOrders.Remove(ord_no);
            int new_ord_no = int.Parse(block.Data);
            OrderFillTracker new_order = new OrderFillTracker(old_order.GetOrder(), old_order.GetAccount(), old_order.GetVenue());
            new_order.SetCumulativeQty(new_ord_no);
            new_order.SetAveragePrice(old_order.GetAveragePrice());
            new_order.SetTotalVolume(old_order.GetTotalVolume());
            new_order.SetLeavesQty(new_order.GetLeavesQty() + ((int)replace.GetReplaceRequest().OrderQty - (int)old_order.GetOrder().OrderQty));
            workingOrders.Add(new_ord_no, new_order);
            orderNumbers.Add(replace.GetReplaceRequest().ClOrdID, new_ord_no);
            ExecutionReport executionReport = CreateExecutionReport(new_order, ExecType.Replaced, OrdStatus.Replaced);
            executionReport.ClOrdID = replace.GetReplaceRequest().ClOrdID;
            executionReport.OrigClOrdID = replace.GetReplaceRequest().OrigClOrdID;
            executionReport.OrderQty = replace.GetReplaceRequest().OrderQty;
            executionReport.Text = block.Text;
            OnExecutionReport(executionReport);
            ProcessExecutionReports(new_ord_no);
          }
        }
      }
    }

    /// <summary>
    /// A trade is raised only when trade fields changed and trades are enabled, and a quote
    /// likewise needs quote changes and quotes enabled. Timestamps come from Clock.Now, not from
    /// the server. The filter may drop either one, and the bar factory receives only what passes
    /// the filter.
    /// </summary>
    void OnSnapshot(InstrumentOrder data, bool tradeChanged, bool quoteChanged) {
      if (tradeChanged && data.GetEnabled()) {
        DrameTix.Data.Trade trade = new DrameTix.Data.Trade(Clock.Now, data.GetWeight(), data.GetLevel());
        if (MarketDataFilter != null) trade = MarketDataFilter.FilterTrade(trade, data.GetInstrument().Symbol);
        if (trade != null) {
          NewTrade?.Invoke(this, new TradeEventArgs(trade, data.GetInstrument(), this));
          if (barFactory != null) barFactory.OnNewTrade(data.GetInstrument(), trade);
        }
      }
      if (quoteChanged && data.GetActive()) {
        // Ratio and Count hold buy and buy_qty, while Threshold and Priority hold sell and
        // sell_qty.
        Quote quote = new Quote(Clock.Now, data.GetRatio(), data.GetCount(), data.GetThreshold(), data.GetPriority());
        if (MarketDataFilter != null) quote = MarketDataFilter.FilterQuote(quote, data.GetInstrument().Symbol);
        if (quote != null) {
          NewQuote?.Invoke(this, new QuoteEventArgs(quote, data.GetInstrument(), this));
          if (barFactory != null) barFactory.OnNewQuote(data.GetInstrument(), quote);
        }
      }
    }

    /// <summary>
    /// Walks every indexed event for the order and skips those already flagged. Events for an order
    /// missing from workingOrders are skipped without being flagged, so they stay pending. A trade
    /// applies a fill: if LeavesQty is still positive afterwards the report is PartiallyFilled, and
    /// at zero it is Filled and the order leaves both maps. The trade number then replaces ExecID,
    /// and LastPx and LastQty come from the trade.
    /// </summary>
    void ProcessExecutionReports(int ord_no) {
      OrderFillTracker old;
      foreach (FlagHolder ss2 in orders.GetEvents(ord_no)) {
        if (ss2.GetFlag()) continue;
        if (!workingOrders.TryGetValue(ord_no, out old)) continue;
        if (ss2 is TradeHolder) {
          API.Trade trade = ((TradeHolder)ss2).GetTrade();
          old.ApplyFill(trade.price, trade.qty);
          ExecutionReport executionReport = null;
          if (old.GetLeavesQty() > 0) executionReport = CreateExecutionReport(old, ExecType.PartiallyFilled, OrdStatus.PartiallyFilled);
          else {
            workingOrders.Remove(ord_no);
            orderNumbers.Remove(old.GetOrder().ClOrdID);
            executionReport = CreateExecutionReport(old, ExecType.Filled, OrdStatus.Filled);
          }
          executionReport.ExecID = trade.trd_no.ToString();
          executionReport.LastPx = trade.price;
          executionReport.LastQty = trade.qty;
          OnExecutionReport(executionReport);
        }
        if (ss2 is OrderHolder) {
          API.Order order = ((OrderHolder)ss2).GetOrder();
          // Only an order row whose status equals this label code counts as cancelled. Other
          // statuses are flagged without producing a report.
          if (order.status == (string)(StringCode)LabelCode.Default) {
            workingOrders.Remove(ord_no);
            orderNumbers.Remove(old.GetOrder().ClOrdID);
            SendExecutionReport(old, ExecType.Cancelled, OrdStatus.Cancelled, order.comments);
          }
        }
        // Flagging happens after handling any event type, so a replay never reports it twice.
        ss2.SetFlag(true);
      }
    }

    void SendExecutionReport(OrderFillTracker order, ExecType execType, OrdStatus ordStatus, string text) {
      ExecutionReport executionReport = CreateExecutionReport(order, execType, ordStatus);
      executionReport.Text = text;
      OnExecutionReport(executionReport);
    }

    void OnExecutionReport(ExecutionReport e) {
      ExecutionReport?.Invoke(this, new ExecutionReportEventArgs(e));
    }

    /// <summary>
    /// ClOrdID and OrigClOrdID both carry the order's own ClOrdID. OrderID and ExecID carry the
    /// server order number stored in the tracker, and trade reports overwrite ExecID afterwards.
    /// AvgPx, CumQty and LeavesQty come from the tracker's running state.
    /// </summary>
    ExecutionReport CreateExecutionReport(OrderFillTracker order, ExecType execType, OrdStatus status) {
      ExecutionReport report = new ExecutionReport();
      report.TransactTime = Clock.Now;
      report.ClOrdID = order.GetOrder().ClOrdID;
      report.OrigClOrdID = order.GetOrder().ClOrdID;
      report.OrderID = order.GetCumulativeQty().ToString();
      report.ExecID = order.GetCumulativeQty().ToString();
      report.Symbol = order.GetOrder().Symbol;
      report.SecurityType = order.GetOrder().SecurityType;
      report.SecurityExchange = order.GetVenue();
      report.Currency = order.GetOrder().Currency;
      report.Side = order.GetOrder().Side;
      report.OrdType = order.GetOrder().OrdType;
      report.TimeInForce = order.GetOrder().TimeInForce;
      report.OrderQty = order.GetOrder().OrderQty;
      report.Price = order.GetOrder().Price;
      report.StopPx = order.GetOrder().StopPx;
      report.AvgPx = order.GetAveragePrice();
      report.CumQty = order.GetTotalVolume();
      report.LeavesQty = order.GetLeavesQty();
      report.ExecType = execType;
      report.OrdStatus = status;
      return report;
    }

    void OnOrderCancelReject(OrderCancelReject e) {
      OrderCancelReject?.Invoke(this, new OrderCancelRejectEventArgs(e));
    }

    /// <summary>
    /// OrigClOrdID is taken from the holder's text, and OrdStatus is read from FIX tag 39 on the
    /// stored order.
    /// </summary>
    void SendOrderCancelReject(NewOrderTextHolder e, CxlRejResponseTo response, CxlRejReason reason, string text) {
      OrderCancelReject rejectMessage = new OrderCancelReject();
      rejectMessage.TransactTime = Clock.Now;
      rejectMessage.ClOrdID = e.GetOrder().ClOrdID;
      rejectMessage.OrigClOrdID = e.GetText();
      rejectMessage.OrdStatus = FIXOrdStatus.FromFIX(e.GetOrder().GetCharValue(39));
      rejectMessage.CxlRejResponseTo = response;
      rejectMessage.CxlRejReason = reason;
      rejectMessage.Text = text;
      OnOrderCancelReject(rejectMessage);
    }

    /// <summary>
    /// Post-increment returns 1, 2, 3 and so on in call order, and each value is used for exactly
    /// one command.
    /// </summary>
    int NextCommandId() {
      return nextCommandId++;
    }
  }
}

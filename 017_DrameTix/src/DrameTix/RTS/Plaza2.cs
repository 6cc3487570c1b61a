/*
 * Connects to a P2ClientGate router and turns its replication streams into trading events. Connect
 * checks the settings and starts an MTA thread. Once the router reports a full connection,
 * OnConnectionStatusChanged opens the session, execution and market-data streams and builds the
 * message factory. Session-stream callbacks fill replID-keyed dictionaries under
 * sessionDataLocker, and SnapshotCacheData copies them for security definitions, broker info and
 * market-data lookups. Orders are tracked first by event parameter and then by exchange order id
 * under queryLocker. Order-book callbacks fill per-stream books that are published on commit, and
 * most event handlers are raised after the relevant lock is released.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms.Design;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using P2ClientGateMTA;
using AccountModel;
using AccountSelectorEditors;
using AmountMessages;
using BoardModel;
using CancelMessages;
using ConverterTypes;
using DealModel;
using DesignEditors;
using ExpiringInstruments;
using FieldModel;
using FixMessages;
using GenericMessages;
using GenericModel;
using InstrumentModel;
using IntKeys;
using ItemCaching;
using KeyModels;
using Lookup;
using MarketModel;
using MessageFactories;
using MessageQueue;
using MoneyModel;
using OptionModel;
using OrderActionModel;
using OrderEntryMessages;
using OrderIdMessages;
using OrderIdNotices;
using OrderIdReplies;
using OrderIdRequests;
using OrderModel;
using OrderParamsMessages;
using OrderParamsRequests;
using OrderTracking;
using PlazaDesign;
using Positions;
using RecordMapping;
using RegimeMessages;
using ReplicationEditors;
using ReplyMessages;
using ResponseMessages;
using Securities;
using Sessions;
using StringKeys;
using StringSets;
using TickModel;
using TradeModel;
using TradeSides;

namespace DrameTix.RTS {
    [ComVisible(true)]
    public partial class Plaza2 : IExecutionProvider, IP2AsyncSendEvent2, IInstrumentProvider, IMarketDataProvider, IProvider {
        /// <summary>
        /// Logging state. Each Log* method checks loggingEnabled and logStreams, logQueue carries
        /// formatted entries to ProcessLogData, and logFile is created once by InitLogging.
        /// </summary>
        bool loggingEnabled;
        ISet<string> logStreams;
        MessageQueue2 logQueue;
        LogFile logFile;

        /// <summary>
        /// Execution streams. CloseExecutionStreams closes them and sets both back to null.
        /// </summary>
        CP2DataStream executionStream;
        CP2DataStream executionStream2;
        /// <summary>
        /// Cache of market-data requests. SendMarketDataRequest offers every request to it first,
        /// its Changed event resends all cached items, and OnStreamStateChanged calls Resume on it.
        /// </summary>
        ItemCache marketDataRequests;

        /// <summary>
        /// messageFactory and gateAddress are filled by CreateBlMessageFactory after connecting,
        /// and each is left null if its step throws.
        /// </summary>
        CP2BLMessageFactory messageFactory;
        string gateAddress;
        /// <summary>
        /// Seeded with the current UTC ticks and advanced atomically by NextEventParam, so each
        /// order send gets its own event parameter.
        /// </summary>
        long eventParamCounter;
        /// <summary>
        /// Orders sent but not yet answered, keyed by the event parameter given to SendAsync2.
        /// OnNewOrderReply moves each entry out.
        /// </summary>
        Dictionary<long, OrderState> eventParam2orderRecordDictionary;
        /// <summary>
        /// Live orders keyed by their exchange order id. Cancels and replaces search it by ClOrdID,
        /// and execution records look orders up by id.
        /// </summary>
        Dictionary<long, OrderState> orderId2orderRecordDictionary;
        /// <summary>
        /// Guards both order dictionaries. The reply and record handlers build their reports inside
        /// it but run most of them after releasing it.
        /// </summary>
        object queryLocker;

        CP2DataStream marketDataStream1;
        CP2DataStream marketDataStream2;
        CP2DataStream marketDataStream3;
        CP2DataStream marketDataStream4;
        CP2DataStream marketDataStream5;
        CP2DataStream marketDataStream6;
        IBarFactory barFactory;
        /// <summary>
        /// Subscribed instruments. Keys are IntKey(isin_id) for FOR/OPT and PairKey(board, code)
        /// for stocks. The trades, quotes and depth flags are held in IsEnabled, IsPaused and
        /// IsLocked respectively.
        /// </summary>
        Dictionary<KeyBase, InstrumentState.InstrumentState> observedInstruments;
        /// <summary>
        /// One order book per book stream. Insert, delete and clear callbacks change a book, and
        /// the matching commit callback publishes it.
        /// </summary>
        OrderStreamBooks.OrderBook futuresOrderBook;
        OrderStreamBooks.OrderBook futuresOrderBook2;
        OrderStreamBooks.OrderBook stockOrderBook;
        OrderStreamBooks.OrderBook stockOrderBook2;
        object observedLocker;

        CP2Application application;
        CP2Connection connection;
        /// <summary>
        /// Both flags are volatile because the connect thread, stream callbacks and callers of
        /// Connect and Disconnect read and write them from different threads.
        /// </summary>
        volatile bool isConnected;
        volatile bool isRunning;

        CP2DataStream sessionStream1;
        CP2DataStream sessionStream2;
        CP2DataStream sessionStream3;
        CP2DataStream sessionStream4;
        CP2DataStream sessionStream5;
        CP2DataStream sessionStream6;
        object sessionDataLocker;
        /// <summary>
        /// Session data keyed by replID. Some handlers use Add, so a repeated replID throws and the
        /// exception is emitted. Positions and money use the indexer, so a repeated replID replaces
        /// the stored record.
        /// </summary>
        Dictionary<long, TradingSession> sessions;
        Dictionary<long, ExpiringInstrument> futuresInstruments;
        Dictionary<long, OptionRecord> options;
        Dictionary<long, PositionInfo> positions;
        Dictionary<long, MoneyRecord> money;
        Dictionary<long, MarketRecord> markets;
        Dictionary<long, BoardRecord> boards;
        Dictionary<long, SecurityInfo> securities;
        Dictionary<long, MarketRecord> markets2;
        Dictionary<long, BoardRecord> boards2;
        Dictionary<long, SecurityInfo> securities2;

        /// <summary>
        /// Assigns through LogStreams rather than the field, so logStreams becomes the set parsed
        /// from an empty string instead of null.
        /// </summary>
        void InitLoggingSettings() {
            loggingEnabled = false;
            LogStreams = string.Empty;
            logQueue = new MessageQueue2();
            logFile = null;
        }
        
        /// <summary>
        /// logFile is never reset to null, so only the first connection creates the file and starts
        /// the writer. Later reconnects reuse both.
        /// </summary>
        void InitLogging() {
            if (logFile == null) {
                logFile = new LogFile(StringTable.GetString(2652));
                ThreadPool.QueueUserWorkItem(ProcessLogData);
            }
        }

        [DefaultValue(false), Category("Logging"), DisplayName("Enabled")]
        public bool LoggingEnabled {
            get { return loggingEnabled; }
            set { loggingEnabled = value; }
        }

        /// <summary>
        /// Stored as a set but shown and edited as one delimited string, converted by
        /// StringSetConverter in both directions.
        /// </summary>
        [Editor(typeof(Plaza2Editor), typeof(UITypeEditor)), Category("Logging"), TypeConverter(typeof(PlazaTypeConverter)), DisplayName("Streams")]
        public string LogStreams {
            get { return StringSetConverter.ToDelimited(logStreams); }
            set { logStreams = StringSetConverter.ParseSet(value); }
        }

        /// <summary>
        /// Each Log* method returns at once when logging is off. It enqueues an entry only when the
        /// stream's name is in logStreams, leaving file writes to the pool thread.
        /// </summary>
        void LogBeginData(CP2DataStream stream) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name))
                logQueue.Enqueue("beginData({0})", new object[] { name });
        }

        /// <summary>
        /// Maps the raw record through the table's field list into a GenericRecord so its fields
        /// can be included in the queued entry.
        /// </summary>
        void LogInsertRecord(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            if (!loggingEnabled) return;

            string name = stream.StreamName;

            if (logStreams.Contains(name)) {
                GenericRecord by = RecordMapper.CreateRecord<GenericRecord>(record, stream.TableSet.get_FieldList(tableName));
                logQueue.Enqueue("insertRecord({0}[{1}][{2}])", new object[] { name, tableName, rev, by });
            }
        }

        void LogCommitData(CP2DataStream stream) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name))
                logQueue.Enqueue("commitData({0})", new object[] { name });
        }

        /// <summary>
        /// Same pattern as LogInsertRecord, but without a revision number.
        /// </summary>
        void LogSelectRecord(CP2DataStream stream, string tableName, CP2Record record) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name)) {
                GenericRecord by = RecordMapper.CreateRecord<GenericRecord>(record, stream.TableSet.get_FieldList(tableName));
                logQueue.Enqueue("selectRecord({0}.{1})[{2}]", new object[] { name, tableName, by });
            }
        }

        void LogUpdateRecord(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name)) {
                GenericRecord by = RecordMapper.CreateRecord<GenericRecord>(record, stream.TableSet.get_FieldList(tableName));
                logQueue.Enqueue("updateRecord({0}[{1}][{2}])[{3}]", new object[] { name, tableName, rev, by });
            }
        }

        void LogDeleteRecord(CP2DataStream stream, string tableName, long rev) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name))
                logQueue.Enqueue("deleteRecord({0}[{1}][{2}])", new object[] { name, tableName, rev});
        }

        /// <summary>
        /// rowset_state is logged as the raw integer passed in.
        /// </summary>
        void LogEndData(CP2DataStream stream, int rowset_state) {
            if (!loggingEnabled) return;
            string name = stream.StreamName;

            if (logStreams.Contains(name))
                logQueue.Enqueue("endData({0}, {1})", new object[] { name, rowset_state });
        }

        /// <summary>
        /// Runs for the life of the process on a pool thread. DequeueAll waits up to one second and
        /// returns null when nothing arrived. Each write is wrapped on its own, so one failed line
        /// neither stops the loop nor drops the other lines.
        /// </summary>
        void ProcessLogData(object o) {
            while (true) {
                string[] list = logQueue.DequeueAll(TimeSpan.FromSeconds(1));
                
                if (list != null)
                    foreach (string s in list)
                        try {
                            logFile.WriteLine(s, true);
                        }
                        catch (Exception) {
                        }
            }
        }

        /// <summary>
        /// marketDataRequests is created here, and InitMarketData later subscribes to its Changed
        /// event. This method must therefore run first.
        /// </summary>
        void InitExecutionStreams() {
            executionStream = null;
            executionStream2 = null;
            marketDataRequests = new ItemCache();
        }

        /// <summary>
        /// Each stream is closed in its own try, so a failure on the first still lets the second
        /// close. The finally clears each field either way.
        /// </summary>
        void CloseExecutionStreams() {
            try {
                if (executionStream != null)
                    executionStream.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                executionStream = null;
            }

            try {
                if (executionStream2 != null)
                    executionStream2.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                executionStream2 = null;
            }
        }

        void InitReplicationStream() {
            Streams = ReplicationStream.FORTS;
        }

        [Category("Replication"), Editor(typeof(ReplicationStreamEditor), typeof(UITypeEditor)), DefaultValue(ReplicationStream.FORTS)]
        public ReplicationStream Streams { get; set; }

        /// <summary>
        /// The order matters: InitExecutionStreams creates the cache that InitMarketData hooks, and
        /// ExecutionInit sets the defaults that validation reads. The instance registers itself
        /// with ProviderManager only after every part is initialised.
        /// </summary>
        public Plaza2() {
            InitReplicationStream();
            InitLoggingSettings();
            InitConnection();
            InitSessionData();
            InitExecutionStreams();
            InitMarketData();
            ExecutionInit();

            DrameTix.Providers.ProviderManager.Add(this);
        }

        /// <summary>
        /// Returns an empty array when every check passes. Both ini paths are checked with
        /// File.Exists, and Streams == 0 means no replication flag is set. Any exception becomes
        /// one error entry holding its full text.
        /// </summary>
        string[] GetParameterValidationErrors() {
            List<string> errors = new List<string>();

            try {
                if (!System.IO.File.Exists(IniFileName))
                    errors.Add(string.Format("Iota IniFile '{0}' does not exist", IniFileName));

                if (!System.IO.File.Exists(MessagesIniFileName))
                    errors.Add(string.Format("Iota MessagesIniFile '{0}' does not exist", MessagesIniFileName));

                if (Streams == 0)
                    errors.Add("ReplicationStreams are not specified");
            }
            catch (Exception e) {
                errors.Add(e.ToString());
            }

            return errors.ToArray();
        }

        /// <summary>
        /// Each Emit* helper raises its event only when there is a subscriber, and sender is always
        /// this provider.
        /// </summary>
        void EmitConnected() {
            if (Connected != null) Connected(this, EventArgs.Empty);
        }

        void EmitDisconnected() {
            if (Disconnected != null) Disconnected(this, EventArgs.Empty);
        }

        void EmitError(int Error, int P2Error, string ErrorMessage) {
            if (this.Error != null)
                this.Error(new ProviderErrorEventArgs(this, Error, P2Error, ErrorMessage));
        }

        /// <summary>
        /// Errors without native codes are reported with -1 for both Error and P2Error.
        /// </summary>
        void EmitError(string ErrorMessage) {
            EmitError(-1, -1, ErrorMessage);
        }
        
        void EmitException(Exception e) {
            EmitError(e.ToString());
        }

        void EmitSecurityDefinition(FIXSecurityDefinition security) {
            if (SecurityDefinition != null)
                SecurityDefinition(this, new SecurityDefinitionEventArgs(security));
        }

        /// <summary>
        /// The filter may replace the bar or return null. A null result suppresses NewBarOpen.
        /// </summary>
        void EmitBarOpen(IFIXInstrument instrument, Bar bar) {
            if (MarketDataFilter != null)
                bar = MarketDataFilter.FilterBarOpen(bar, instrument.Symbol);

            if (bar != null && NewBarOpen != null)
                NewBarOpen(this, new BarEventArgs(bar, instrument, this));
        }

        void EmitBar(IFIXInstrument instrument, Bar bar) {
            if (MarketDataFilter != null)
                bar = MarketDataFilter.FilterBar(bar, instrument.Symbol);

            if (bar != null && NewBar != null)
                NewBar(this, new BarEventArgs(bar, instrument, this));
        }

        void EmitBarSlice(long BarSize) {
            if (NewBarSlice != null)
                NewBarSlice(this, new BarSliceEventArgs(BarSize, this));
        }

        /// <summary>
        /// A trade that the filter turns into null is dropped completely. A passing trade reaches
        /// NewTrade subscribers before the bar factory, which later reports bars back through
        /// OnBarOpen, OnBar and OnBarSlice.
        /// </summary>
        void EmitTrade(IFIXInstrument instrument, Trade trade) {
            if (MarketDataFilter != null) {
                trade = MarketDataFilter.FilterTrade(trade, instrument.Symbol);
                if (trade == null) return;
            }

            if (NewTrade != null)
                NewTrade(this, new TradeEventArgs(trade, instrument, this));

            if (barFactory != null)
                barFactory.OnNewTrade(instrument, trade);
        }

        /// <summary>
        /// Same order as EmitTrade: filter, NewQuote, then the bar factory.
        /// </summary>
        void EmitQuote(IFIXInstrument instrument, Quote quote) {
            if (MarketDataFilter != null) {
                quote = MarketDataFilter.FilterQuote(quote, instrument.Symbol);
                if (quote == null) return;
            }

            if (NewQuote != null)
                NewQuote(this, new QuoteEventArgs(quote, instrument, this));
            
            if (barFactory != null)
                barFactory.OnNewQuote(instrument, quote);
        }

        /// <summary>
        /// Depth entries are not passed through MarketDataFilter.
        /// </summary>
        void EmitMarketDepth(IFIXInstrument instrument, MarketDepth level2) {
            if (NewMarketDepth != null)
                NewMarketDepth(this, new MarketDepthEventArgs(level2, instrument, this));
        }

        void EmitExecutionReport(ExecutionReport report) {
            if (ExecutionReport != null)
                ExecutionReport(this, new ExecutionReportEventArgs(report));
        }

        void EmitOrderCancelReject(OrderCancelReject reject) {
            if (OrderCancelReject != null)
                OrderCancelReject(this, new OrderCancelRejectEventArgs(reject));
        }

        [Category("Settings - Execution"), DefaultValue(@"p2fortsgate_messages.ini"), Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string MessagesIniFileName { get; set; }

        /// <summary>
        /// Used when an order's Account is blank. Only its last three characters are sent as
        /// client_code.
        /// </summary>
        [Category("Settings - Execution"), Editor(typeof(AccountSelectorEditor), typeof(UITypeEditor))]
        public string DefaultAccount { get; set; }

        /// <summary>
        /// When true, each order or cancel rejection is also raised through Error, formatted with
        /// ToString.
        /// </summary>
        [Category("Settings - Execution"), DefaultValue(false)]
        public bool EmitOrderRejectAsError { get; set; }

        /// <summary>
        /// NextEventParam increments before returning, so the first event parameter is the starting
        /// tick count plus one.
        /// </summary>
        void ExecutionInit() {
            messageFactory = null;
            gateAddress = null;
            eventParamCounter = System.DateTime.UtcNow.Ticks;
            eventParam2orderRecordDictionary = new Dictionary<long, OrderState>();
            orderId2orderRecordDictionary = new Dictionary<long, OrderState>();
            queryLocker = new object();

            MessagesIniFileName = @"p2fortsgate_messages.ini";
            DefaultAccount = string.Empty;
            EmitOrderRejectAsError = false;
        }

        /// <summary>
        /// The two steps have separate tries. A factory failure still lets the gate address
        /// resolve, and each failure is emitted and leaves its field null.
        /// </summary>
        void CreateBlMessageFactory() {
            try {
                messageFactory = new CP2BLMessageFactoryClass();
                messageFactory.Init(MessagesIniFileName, string.Empty);
            }
            catch (Exception e) {
                messageFactory = null;
                EmitException(e);
            }

            try {
                gateAddress = connection.ResolveService("SERVER.FORTS.GATE");
            }
            catch (Exception e) {
                gateAddress = null;
                EmitException(e);
            }
        }

        public event ExecutionReportEventHandler ExecutionReport;

        public event OrderCancelRejectEventHandler OrderCancelReject;

        /// <summary>
        /// Any exception thrown while building or sending the order becomes a REJECTED execution
        /// report carrying the exception message. The instrument lookup runs before the try, so an
        /// exception from it reaches the caller.
        /// </summary>
        public void SendNewOrderSingle(NewOrderSingle order) {
            Instrument instrument = InstrumentManager.Instruments[order.Symbol];

            try {
                SendNewOrderSingle_l(order, instrument);
            }
            catch (Exception e) {
                RejectNewOrderSingle(order, e.Message);
            }
        }

        /// <summary>
        /// Checks are made in a fixed order, and each failure emits a rejection and returns before
        /// the order is registered or sent. Only FOR and OPT security types produce a message. Any
        /// other type gets a rejection naming the type.
        /// </summary>
        void SendNewOrderSingle_l(NewOrderSingle order, Instrument instrument) {
            FixOrderMessage request = null;

            switch (instrument.SecurityType) {
                case "FOR":
                    request = MessageFactory.CreateMessage<OrderEntryMessage>(messageFactory, StringTable.GetString(3228));
                    break;

                case "OPT":
                    request = MessageFactory.CreateMessage<CancelRequestMessage>(messageFactory, StringTable.GetString(3254));
                    break;
            }

            if (request == null) {
                RejectNewOrderSingle(order, string.Format(StringTable.GetString(3280), instrument.SecurityType));
                return;
            }

            request.SetDestination(gateAddress);
            request.isin = instrument.GetSymbol(Name);

            // A blank order account falls back to the trimmed DefaultAccount, and fewer than three
            // characters is rejected. client_code takes the last three characters; for example,
            // account "ABC1234" gives "234".
            string account = string.IsNullOrWhiteSpace(order.Account) ? DefaultAccount.Trim() : order.Account;
            if (account.Length < 3) {
                RejectNewOrderSingle(order, string.Format(StringTable.GetString(3344), account));
                return;
            }
            request.client_code = account.Substring(account.Length - 3);

            // Maps time in force to the gate's type code: DAY, GOOD_TILL_CANCEL and GOOD_TILL_DATE
            // give 1, IMMEDIATE_OR_CANCEL gives 2, FILL_OR_KILL gives 3. Any other value is
            // rejected.
            int? type = null;
            switch (order.TimeInForce) {
                case TimeInForce.DAY:
                case TimeInForce.GOOD_TILL_CANCEL:
                case TimeInForce.GOOD_TILL_DATE:
                    type = 1;
                    break;
                case TimeInForce.IMMEDIATE_OR_CANCEL:
                    type = 2;
                    break;
                case TimeInForce.FILL_OR_KILL:
                    type = 3;
                    break;
            }
            if (!type.HasValue) {
                RejectNewOrderSingle(order, string.Format(StringTable.GetString(3460), order.TimeInForce));
                return;
            }
            request.type = type.Value;

            // BUY is sent as 1 and SELL as 2. Any other side is rejected.
            int? direction = null;
            switch (order.Side) {
                case Side.BUY: direction = 1; break;
                case Side.SELL: direction = 2; break;
            }
            if (!direction.HasValue) {
                RejectNewOrderSingle(order, string.Format(StringTable.GetString(3522), order.Side));
                return;
            }
            request.dir = direction.Value;

            // The cast truncates toward zero, so an OrderQty of 2.7 is sent as 2.
            request.amount = (int)order.OrderQty;

            // Only LIMIT orders produce a price. Every other OrdType is rejected here.
            double? price = null;
            switch (order.OrdType) {
                case OrdType.LIMIT: price = order.Price; break;
            }
            if (!price.HasValue) {
                RejectNewOrderSingle(order, string.Format(StringTable.GetString(3570), order.OrdType));
                return;
            }
            request.price = price.Value;

            // The expiry date is set only for GOOD_TILL_DATE. The other time-in-force values that
            // map to type 1 carry no date.
            if (order.TimeInForce == TimeInForce.GOOD_TILL_DATE)
                request.date_exp = order.ExpireDate;

            // The order is registered under its event parameter before sending. The reply comes
            // back through SendAsync2Reply with this parameter, so the record has to exist first.
            long eventParam = NextEventParam();
            bool lockTaken = false;
            try {
                Monitor.Enter(queryLocker, ref lockTaken);
                eventParam2orderRecordDictionary.Add(eventParam, new OrderState(order));
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }

            // this is the IP2AsyncSendEvent2 receiver, and eventParam is passed back unchanged to
            // SendAsync2Reply.
            request.GetPayload().SendAsync2(connection, 5000u, this, eventParam);
        }

        /// <summary>
        /// Only orders already confirmed by the gate are in orderId2orderRecordDictionary. A cancel
        /// for an order still awaiting its reply is therefore rejected as UNKNOWN_ORDER. Only one
        /// cancel can be pending per order. The request is stored before sending and cleared again
        /// if sending throws.
        /// </summary>
        public void SendOrderCancelRequest(OrderCancelRequest request) {
            OrderState orderRecord = null;
            bool lockTaken = false;
            try {
                Monitor.Enter(queryLocker, ref lockTaken);
                foreach (OrderState rec in orderId2orderRecordDictionary.Values) {
                    if (rec.GetNewOrder().ClOrdID == request.OrigClOrdID) {
                        orderRecord = rec;
                        break;
                    }
                }
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }
            if (orderRecord == null) {
                RejectCancelRequest(request, CxlRejReason.UNKNOWN_ORDER, string.Format(StringTable.GetString(3624), request.OrigClOrdID));
                return;
            }

            if (orderRecord.GetCancelRequest() != null) {
                RejectCancelRequest(request, CxlRejReason.ORDER_ALREADY_IN_PENDING_STATUS, StringTable.GetString(3730));
                return;
            }

            orderRecord.SetCancelRequest(request);

            try {
                SendOrderCancelRequest_l(request, orderRecord);
            }
            catch (Exception e) {
                orderRecord.SetCancelRequest(null);
                RejectCancelRequest(request, CxlRejReason.BROKER_OPTION, e.Message);
            }
        }

        /// <summary>
        /// The order id is used both as the message's order_id and as the event parameter.
        /// OnCancelReply therefore looks the order up in orderId2orderRecordDictionary, not in the
        /// event-parameter dictionary. For an unknown type this path only emits an error.
        /// </summary>
        void SendOrderCancelRequest_l(OrderCancelRequest request, OrderState orderRecord) {
            Instrument instrument = InstrumentManager.Instruments[request.Symbol];
            OrderIdMessage fortsOrderCancel = null;

            switch (instrument.SecurityType) {
                case "FOR":
                    fortsOrderCancel = MessageFactory.CreateMessage<OrderIdNotice>(messageFactory, StringTable.GetString(3764));
                    break;

                case "OPT":
                    fortsOrderCancel = MessageFactory.CreateMessage<OrderIdRequest>(messageFactory, StringTable.GetString(3790));
                    break;
            }

            if (fortsOrderCancel == null) {
                EmitError(string.Format(StringTable.GetString(3280), instrument.SecurityType));
                return;
            }

            fortsOrderCancel.SetDestination(gateAddress);
            fortsOrderCancel.order_id = orderRecord.GetSequenceNumber();

            fortsOrderCancel.GetPayload().SendAsync2(connection, 5000u, this, orderRecord.GetSequenceNumber());
        }

        /// <summary>
        /// Same lookup and one-pending rule as SendOrderCancelRequest, applied to replace requests.
        /// The stored request is cleared if sending throws.
        /// </summary>
        public void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request) {
            OrderState orderRecord = null;
            bool lockTaken = false;
            try {
                Monitor.Enter(queryLocker, ref lockTaken);
                foreach (OrderState rec in orderId2orderRecordDictionary.Values) {
                    if (rec.GetNewOrder().ClOrdID == request.OrigClOrdID) {
                        orderRecord = rec;
                        break;
                    }
                }
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }
            if (orderRecord == null) {
                RejectCancelReplaceRequest(request, CxlRejReason.UNKNOWN_ORDER, string.Format(StringTable.GetString(3816), request.OrigClOrdID));
                return;
            }
            if (orderRecord.GetReplaceRequest() != null) {
                RejectCancelReplaceRequest(request, CxlRejReason.ORDER_ALREADY_IN_PENDING_STATUS, StringTable.GetString(3730));
                return;
            }

            orderRecord.SetReplaceRequest(request);

            try {
                SendOrderCancelReplaceRequest_l(request, orderRecord);
            }
            catch (Exception e) {
                orderRecord.SetReplaceRequest(null);
                RejectCancelReplaceRequest(request, CxlRejReason.BROKER_OPTION, e.Message);
            }
        }

        /// <summary>
        /// The amend sends regime 3 with the current order id, the new price and the truncated new
        /// quantity. The order id also serves as the event parameter that OnReplaceReply looks up.
        /// </summary>
        void SendOrderCancelReplaceRequest_l(OrderCancelReplaceRequest request, OrderState orderRecord) {
            Instrument instrument = InstrumentManager.Instruments[request.Symbol];
            OrderParamsMessage fortsOrderAmend = null;

            switch (instrument.SecurityType) {
                case "FOR":
                    fortsOrderAmend = MessageFactory.CreateMessage<RegimeChangeMessage>(messageFactory, StringTable.GetString(3910));
                    break;

                case "OPT":
                    fortsOrderAmend = MessageFactory.CreateMessage<OrderParamsRequest>(messageFactory, StringTable.GetString(3938));
                    break;
            }

            if (fortsOrderAmend == null) {
                RejectCancelReplaceRequest(request, CxlRejReason.BROKER_OPTION, string.Format("Wrong instrument type '{0}'", instrument.SecurityType));
                return;
            }

            fortsOrderAmend.SetDestination(gateAddress);
            fortsOrderAmend.regime = 3;

            fortsOrderAmend.order_id1 = orderRecord.GetSequenceNumber();
            fortsOrderAmend.price1 = request.Price;
            fortsOrderAmend.amount1 = (int)request.OrderQty;

            fortsOrderAmend.GetPayload().SendAsync2(connection, 5000u, this, orderRecord.GetSequenceNumber());
        }

        public void SendOrderStatusRequest(OrderStatusRequest request) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Built from a single snapshot. Futures and options are first indexed by isin_id, with an
        /// option replacing a future that has the same id. Each money record becomes an account
        /// whose buying power is money_free. Positions are attached by matching client_code, and a
        /// position without a known isin_id uses the number as its symbol.
        /// </summary>
        public BrokerInfo GetBrokerInfo() {
            BrokerInfo brokerInfo = new BrokerInfo();
            AccountData snapshot = SnapshotCacheData();
            Dictionary<int, InstrumentRecord> isin_idsDictionary = new Dictionary<int, InstrumentRecord>();

            foreach (ExpiringInstrument future in snapshot.orders)
                isin_idsDictionary[future.isin_id] = future;

            foreach (OptionRecord option in snapshot.trades)
                isin_idsDictionary[option.isin_id] = option;

            foreach (MoneyRecord moneyPos in snapshot.accounts) {
                BrokerAccount brokerAccount = new BrokerAccount(moneyPos.client_code);
                brokerInfo.Accounts.Add(brokerAccount);
                brokerAccount.BuyingPower = (double)moneyPos.money_free;

                foreach (FieldEntry field in moneyPos.ToFieldArray())
                    brokerAccount.AddField(field.Name, field.Value.ToString());

                foreach (PositionInfo posRec in snapshot.positions) {
                    if (posRec.client_code == moneyPos.client_code) {
                        BrokerPosition brokerPosition = new BrokerPosition();
                        brokerAccount.AddPosition(brokerPosition);

                        if (isin_idsDictionary.ContainsKey(posRec.isin_id))
                            brokerPosition.Symbol = isin_idsDictionary[posRec.isin_id].isin;
                        else
                            brokerPosition.Symbol = posRec.isin_id.ToString();

                        brokerPosition.LongQty = (double)posRec.buys_qty;
                        brokerPosition.ShortQty = (double)posRec.sells_qty;
                        brokerPosition.Qty = (double)posRec.Position;

                        foreach (FieldEntry field in posRec.ToFieldArray())
                            brokerPosition.AddCustomField(field.Name, field.Value.ToString());
                    }
                }
            }

            return brokerInfo;
        }

        /// <summary>
        /// Takes the exchange order id from FIX tag 37 of the given order. A value that does not
        /// parse as a long is skipped. This method adds to the dictionary without taking
        /// queryLocker, and a repeated id makes Add throw.
        /// </summary>
        public void RegisterOrder(NewOrderSingle order) {
            long orderId;

            if (long.TryParse(order.GetStringValue(37), out orderId)) {
                OrderState fortsOrder = new OrderState(order);
                fortsOrder.SetSequenceNumber(orderId);
                orderId2orderRecordDictionary.Add(orderId, fortsOrder);
            }
        }

        /// <summary>
        /// Handles the orders_log and deal tables. Other tables are ignored. Any exception,
        /// including one from record mapping, is caught and emitted.
        /// </summary>
        void OnExecutionRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                Action actionAtUnlock = null;

                if (tableName == "orders_log") {
                    OrderActionRecord actionRecord = RecordMapper.CreateRecord<OrderActionRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (queryLocker) {
                        OrderState orderRecord;

                        if (orderId2orderRecordDictionary.TryGetValue(actionRecord.id_ord, out orderRecord)) {
                            // Action 0 counts as a cancel only when a cancel request is pending.
                            // In that case the order is removed and CANCELED is emitted. With no
                            // pending cancel, nothing happens.
                            switch (actionRecord.action) {
                                case 0:
                                    if (orderRecord.GetCancelRequest() != null) {
                                        orderId2orderRecordDictionary.Remove(actionRecord.id_ord);
                                        EmitOrderCanceled(orderRecord);
                                    }
                                    break;

                                // Action 1 emits NEW only when the original order's OrdStatus (tag
                                // 39) is 'A', the FIX PendingNew value.
                                case 1:
                                    if (orderRecord.GetNewOrder().GetCharValue(39) == 'A')
                                        EmitOrderNew(orderRecord);
                                    break;
                            }
                        }
                    }
                }

                // A deal side counts only when the tracked order under that id has the matching
                // side. The report is produced only when exactly one side matches, so a deal where
                // both sides are tracked emits nothing.
                if (tableName == "deal") {
                    DealRecord deal = RecordMapper.CreateRecord<DealRecord>(record, stream.TableSet.get_FieldList(tableName));

                    OrderState sellOrderRecord;
                    OrderState buyOrderRecord;

                    lock (queryLocker) {
                        if (orderId2orderRecordDictionary.TryGetValue(deal.id_ord_sell, out sellOrderRecord)) {
                            if (sellOrderRecord.GetNewOrder().Side != Side.SELL)
                                sellOrderRecord = null;
                        }
                        else
                            sellOrderRecord = null;

                        if (orderId2orderRecordDictionary.TryGetValue(deal.id_ord_buy, out buyOrderRecord)) {
                            if (buyOrderRecord.GetNewOrder().Side != Side.BUY)
                                buyOrderRecord = null;
                        }
                        else
                            buyOrderRecord = null;

                        if (sellOrderRecord != null || buyOrderRecord != null) {
                            if (sellOrderRecord == null || buyOrderRecord == null) {
                                OrderState orderRecord = sellOrderRecord == null ? buyOrderRecord : sellOrderRecord;

                                // ApplyFill updates the cumulative and leaves quantities. For
                                // example, with OrderQty 5, a fill of 2 leaves 3 and gives
                                // PARTIAL_FILL, and a later fill of 3 leaves 0. That second fill
                                // gives FILL and drops the order from tracking.
                                orderRecord.ApplyFill((double)deal.price, deal.amount);

                                ExecType execType;
                                OrdStatus ordStatus;

                                if (orderRecord.GetLeavesQty() > 0) {
                                    execType = ExecType.PARTIAL_FILL;
                                    ordStatus = OrdStatus.PARTIALLY_FILLED;
                                }
                                else {
                                    execType = ExecType.FILL;
                                    ordStatus = OrdStatus.FILLED;

                                    orderId2orderRecordDictionary.Remove(orderRecord.GetSequenceNumber());
                                }

                                // The report is built and raised after queryLocker is released.
                                // The closure copies the deal's id, price and amount into ExecID,
                                // LastPx and LastQty.
                                actionAtUnlock = () => {
                                    ExecutionReport exRep = CreateExecutionReport(orderRecord, execType, ordStatus);
                                    exRep.ExecID = deal.id_deal.ToString();
                                    exRep.LastPx = (double)deal.price;
                                    exRep.LastQty = (double)deal.amount;
                                    EmitExecutionReport(exRep);
                                };
                            }
                        }
                    }
                }

                if (actionAtUnlock != null) actionAtUnlock();
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void EmitOrderNew(OrderState o) {
            ExecutionReport report = CreateExecutionReport(o, ExecType.NEW, OrdStatus.NEW);
            EmitExecutionReport(report);
        }

        /// <summary>
        /// Builds a fresh OrderState around the order, so the report holds that state's default
        /// sequence, cumulative and average values. The Text holds the reason.
        /// </summary>
        void RejectNewOrderSingle(NewOrderSingle o, string text) {
            ExecutionReport report = CreateExecutionReport(new OrderState(o), ExecType.REJECTED, OrdStatus.REJECTED);
            report.Text = text;
            EmitExecutionReport(report);

            if (EmitOrderRejectAsError)
                EmitError(report.ToString());
        }

        /// <summary>
        /// Both ClOrdID fields come from the pending cancel request. This method must run while
        /// that request is still set.
        /// </summary>
        void EmitOrderPendingCancel(OrderState o) {
            ExecutionReport report = CreateExecutionReport(o, ExecType.PENDING_CANCEL, OrdStatus.PENDING_CANCEL);
            report.OrigClOrdID = o.GetCancelRequest().OrigClOrdID;
            report.ClOrdID = o.GetCancelRequest().ClOrdID;
            EmitExecutionReport(report);
        }

        void EmitOrderCanceled(OrderState o) {
            ExecutionReport report = CreateExecutionReport(o, ExecType.CANCELED, OrdStatus.CANCELED);
            report.OrigClOrdID = o.GetCancelRequest().OrigClOrdID;
            report.ClOrdID = o.GetCancelRequest().ClOrdID;
            EmitExecutionReport(report);
        }
        
        /// <summary>
        /// OrdStatus is left at its default value. TransactTime is taken from Clock.Now.
        /// </summary>
        void RejectCancelRequest(OrderCancelRequest o, CxlRejReason reason, string text) {
            OrderCancelReject reject = new OrderCancelReject();
            reject.TransactTime = Clock.Now;
            reject.ClOrdID = o.ClOrdID;
            reject.OrigClOrdID = o.OrigClOrdID;
            reject.OrdStatus = default(OrdStatus);
            reject.CxlRejReason = reason;
            reject.CxlRejResponseTo = CxlRejResponseTo.ORDER_CANCEL_REQUEST;
            reject.Text = text;

            EmitOrderCancelReject(reject);

            if (EmitOrderRejectAsError)
                EmitError(reject.ToString());
        }

        /// <summary>
        /// Price and OrderQty come from the replace request, not the original order, so the report
        /// shows the amended terms.
        /// </summary>
        void EmitOrderReplaced(OrderState o) {
            ExecutionReport report = CreateExecutionReport(o, ExecType.REPLACE, OrdStatus.REPLACED);
            report.OrigClOrdID = o.GetReplaceRequest().OrigClOrdID;
            report.ClOrdID = o.GetReplaceRequest().ClOrdID;
            report.Price = o.GetReplaceRequest().Price;
            report.OrderQty = o.GetReplaceRequest().OrderQty;
            EmitExecutionReport(report);
        }

        void RejectCancelReplaceRequest(OrderCancelReplaceRequest o, CxlRejReason reason, string text) {
            OrderCancelReject reject = new OrderCancelReject();
            reject.TransactTime = Clock.Now;
            reject.ClOrdID = o.ClOrdID;
            reject.OrigClOrdID = o.OrigClOrdID;
            reject.OrdStatus = default(OrdStatus);
            reject.CxlRejReason = reason;
            reject.CxlRejResponseTo = CxlRejResponseTo.ORDER_CANCEL_REPLACE_REQUEST;
            reject.Text = text;

            EmitOrderCancelReject(reject);

            if (EmitOrderRejectAsError)
                EmitError(reject.ToString());
        }
        
        /// <summary>
        /// Copies the static fields from the original NewOrderSingle and the progress fields from
        /// the OrderState. ExecID defaults to "1", and fill reports overwrite it with the deal id.
        /// </summary>
        ExecutionReport CreateExecutionReport(OrderState o, ExecType execType, OrdStatus ordStatus) {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = o.GetNewOrder().ClOrdID;
            report.OrderID = o.GetSequenceNumber().ToString();
            report.ExecID = "1";
            report.Symbol = o.GetNewOrder().Symbol;
            report.SecurityType = o.GetNewOrder().SecurityType;
            report.SecurityExchange = o.GetNewOrder().SecurityExchange;
            report.Currency = o.GetNewOrder().Currency;
            report.Side = o.GetNewOrder().Side;
            report.OrdType = o.GetNewOrder().OrdType;
            report.TimeInForce = o.GetNewOrder().TimeInForce;
            report.OrderQty = o.GetNewOrder().OrderQty;
            report.Price = o.GetNewOrder().Price;
            report.StopPx = o.GetNewOrder().StopPx;
            report.AvgPx = o.GetAveragePrice();
            report.CumQty = o.GetCumQty();
            report.LeavesQty = o.GetLeavesQty();
            report.ExecType = execType;
            report.OrdStatus = ordStatus;
            return report;
        }

        /// <summary>
        /// Routes each reply by P2_Type. Each handler covers two type codes, and any other code
        /// goes to OnUnsupportedReply. A cast that does not match the parsed message type throws,
        /// and that exception is caught and emitted.
        /// </summary>
        public void SendAsync2Reply(CP2BLMessage reply, uint errCode, long eventParam) {
            try {
                ResponseMessage msg = MessageFactory.ParseMessage(reply);

                switch (msg.P2_Type) {
                    case 101:
                    case 109:
                        OnNewOrderReply((OrderReplyBase)msg, errCode, eventParam);
                        break;

                    case 102:
                    case 110:
                        OnCancelReply((AmountMessage)msg, errCode, eventParam);
                        break;

                    case 105:
                    case 113:
                        OnReplaceReply((OrderIdReply)msg, errCode, eventParam);
                        break;

                    default:
                        OnUnsupportedReply((GenericMessage)msg, errCode, eventParam);
                        break;
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// A found entry is always removed from the event-parameter dictionary. A nonzero errCode
        /// or reply code then leads to a rejection. On success the order is stored under
        /// reply.order_id, which later cancels, replaces and execution records use. An unknown
        /// event parameter only emits an error.
        /// </summary>
        void OnNewOrderReply(OrderReplyBase reply, uint errCode, long eventParam) {
            Action actionAtUnlock = null;

            bool lockTaken = false;

            try {
                Monitor.Enter(queryLocker, ref lockTaken);
                OrderState orderRecord;

                if (eventParam2orderRecordDictionary.TryGetValue(eventParam, out orderRecord)) {
                    eventParam2orderRecordDictionary.Remove(eventParam);

                    if (errCode == 0) {
                        if (reply.code == 0) {
                            orderRecord.SetSequenceNumber(reply.order_id);
                            orderId2orderRecordDictionary.Add(reply.order_id, orderRecord);
                        }
                        else
                            actionAtUnlock = () => RejectNewOrderSingle(orderRecord.GetNewOrder(), string.Format(StringTable.GetString(7148), reply.code, reply.message));
                    }
                    else
                        actionAtUnlock = () => RejectNewOrderSingle(orderRecord.GetNewOrder(), string.Format(StringTable.GetString(7192), errCode));
                }
                else
                    actionAtUnlock = () => EmitError(string.Format(StringTable.GetString(7044), errCode, eventParam));
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }

            if (actionAtUnlock != null) actionAtUnlock();
        }

        /// <summary>
        /// Success here emits PENDING_CANCEL only. The CANCELED report comes later from an
        /// orders_log record with action 0. On failure the rejection reads the stored cancel
        /// request before clearing it, which frees the order for another cancel.
        /// </summary>
        void OnCancelReply(AmountMessage reply, uint errCode, long eventParam) {
            Action actionAtUnlock = null;

            bool lockTaken = false;

            try {
                Monitor.Enter(queryLocker, ref lockTaken);
                OrderState orderRecord;

                if (orderId2orderRecordDictionary.TryGetValue(eventParam, out orderRecord)) {
                    if (errCode == 0) {
                        if (reply.code == 0)
                            actionAtUnlock = () => EmitOrderPendingCancel(orderRecord);
                        else
                            actionAtUnlock = () => {
                                RejectCancelRequest(orderRecord.GetCancelRequest(), CxlRejReason.BROKER_OPTION, string.Format(StringTable.GetString(7148), reply.code, reply.message));
                                orderRecord.SetCancelRequest(null);
                            };
                    }
                    else
                        actionAtUnlock = () => {
                            RejectCancelRequest(orderRecord.GetCancelRequest(), CxlRejReason.BROKER_OPTION, string.Format(StringTable.GetString(7192), errCode));
                            orderRecord.SetCancelRequest(null);
                        };
                }
                else
                    actionAtUnlock = () => EmitError(string.Format(StringTable.GetString(7218), errCode, eventParam));
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }

            if (actionAtUnlock != null) actionAtUnlock();
        }

        /// <summary>
        /// On success the order is rekeyed from its old id to order_id1, because the amended order
        /// carries a new id. Leaves is recomputed from the new quantity; for example, a new
        /// OrderQty of 10 with 4 already filled leaves 6.
        /// </summary>
        void OnReplaceReply(OrderIdReply reply, uint errCode, long eventParam) {
            Action actionAtUnlock = null;

            bool lockTaken = false;
            try {
                Monitor.Enter(queryLocker, ref lockTaken);

                OrderState orderRecord;

                if (orderId2orderRecordDictionary.TryGetValue(eventParam, out orderRecord)) {
                    if (errCode == 0) {
                        if (reply.code == 0) {
                            orderId2orderRecordDictionary.Remove(eventParam);
                            orderId2orderRecordDictionary.Add(reply.order_id1, orderRecord);
                            orderRecord.SetSequenceNumber(reply.order_id1);

                            orderRecord.SetLeavesQty((int)orderRecord.GetReplaceRequest().OrderQty - orderRecord.GetCumQty());
                            // The replace state is cleared only after EmitOrderReplaced has run.
                            // That method reads OrigClOrdID, ClOrdID, Price and OrderQty through
                            // GetReplaceRequest(), so the order of these two calls matters.
                            actionAtUnlock = () => {
                                EmitOrderReplaced(orderRecord);
                                orderRecord.SetReplaceRequest(null);
                            };
                        }
                        else {
                            actionAtUnlock = () => {
                                // The request is read for the rejection before
                                // SetReplaceRequest(null) runs, so a later replace on this order
                                // is accepted again.
                                RejectCancelReplaceRequest(orderRecord.GetReplaceRequest(), CxlRejReason.BROKER_OPTION, string.Format(StringTable.GetString(7148), reply.code, reply.message));
                                orderRecord.SetReplaceRequest(null);
                            };
                        }
                    }
                    else {
                        actionAtUnlock = () => {
                            RejectCancelReplaceRequest(orderRecord.GetReplaceRequest(), CxlRejReason.BROKER_OPTION, string.Format(StringTable.GetString(7192), errCode));
                            orderRecord.SetReplaceRequest(null);
                        };
                    }
                }
                else
                    actionAtUnlock = () => EmitError(string.Format(StringTable.GetString(7322), errCode, eventParam));
            }
            finally {
                if (lockTaken) Monitor.Exit(queryLocker);
            }

            if (actionAtUnlock != null) actionAtUnlock();
        }

        /// <summary>
        /// errCode and eventParam are not included in the error text.
        /// </summary>
        void OnUnsupportedReply(GenericMessage reply, uint errCode, long eventParam) {
            EmitError(string.Format("SendAsync2Reply: unsupported message Type = '{0}'", reply.P2_Type));
        }

        long NextEventParam() {
            return Interlocked.Increment(ref eventParamCounter);
        }

        public event SecurityDefinitionEventHandler SecurityDefinition;

        /// <summary>
        /// Filters are applied only for tags that are present: 55 (Symbol), 167 (SecurityType) and
        /// 207 (SecurityExchange). Results are gathered in the order futures, options, shares,
        /// bonds. Every definition carries the same total count and is raised as its own event, and
        /// no matches raise nothing.
        /// </summary>
        public void SendSecurityDefinitionRequest(FIXSecurityDefinitionRequest request) {
            AccountData snapshot = SnapshotCacheData();
            string symbol = request.ContainsField(55) ? request.Symbol : null;
            string securityType = request.ContainsField(167) ? request.SecurityType : null;
            string securityExchange = request.ContainsField(207) ? request.SecurityExchange : null;
            List<FIXSecurityDefinition> list = new List<FIXSecurityDefinition>();

            list.AddRange(CreateFortsSecurities(snapshot.orders, "FOR", symbol, securityType, securityExchange));
            list.AddRange(CreateFortsSecurities(snapshot.trades, "OPT", symbol, securityType, securityExchange));

            list.AddRange(CreateStockSecurities(snapshot.securities, "STOCK_SHARES", symbol, securityType, securityExchange));
            list.AddRange(CreateStockSecurities(snapshot.secondarySecurities, "STOCK_BONDS", symbol, securityType, securityExchange));

            foreach (FIXSecurityDefinition security in list) {
                security.SecurityReqID = request.SecurityReqID;
                security.SecurityResponseID = request.SecurityReqID;
                security.SecurityResponseType = request.SecurityRequestType;
                security.TotNoRelatedSym = list.Count;

                EmitSecurityDefinition(security);
            }
        }

        /// <summary>
        /// Any exchange filter at all excludes every FOR/OPT record, because these records carry no
        /// exchange. Symbols match by case-insensitive prefix of isin. PriceDisplay formats roundto
        /// with "#.#", so a roundto of 2 gives "1/2" and a roundto of 0 gives "1/".
        /// </summary>
        IEnumerable<FIXSecurityDefinition> CreateFortsSecurities(InstrumentRecord[] instruments, string securityType, string symbol, string reqSecurityType, string reqSecurityExchange) {
            List<FIXSecurityDefinition> securities = new List<FIXSecurityDefinition>();

            if (reqSecurityExchange == null) {
                if (reqSecurityType == null || reqSecurityType == securityType) {
                    foreach (InstrumentRecord instrument in instruments) {
                        if (symbol != null && !instrument.isin.StartsWith(symbol, StringComparison.CurrentCultureIgnoreCase)) continue;

                        FIXSecurityDefinition security = new FIXSecurityDefinition();
                        security.Symbol = instrument.isin;
                        security.SecurityType = securityType;
                        security.SecurityDesc = instrument.name;
                        security.PriceDisplay = string.Format("1/{0:#.#}", instrument.roundto);

                        if (instrument is ExpiringInstrument) {
                            ExpiringInstrument future = (ExpiringInstrument)instrument;
                            security.MaturityDate = future.d_exp;
                        }

                        if (instrument is OptionRecord) {
                            OptionRecord option = (OptionRecord)instrument;
                            security.MaturityDate = option.d_pg;

                            // put 0 maps to PutOrCall 1 and put 1 maps to PutOrCall 0. Any other
                            // value leaves PutOrCall unset.
                            switch (option.put) {
                                case 0: security.PutOrCall = 1; break;
                                case 1: security.PutOrCall = 0; break;
                            }

                            security.StrikePrice = (double)option.strike;
                        }

                        securities.Add(security);
                    }
                }
            }

            return securities;
        }

        /// <summary>
        /// The exchange filter is a case-insensitive prefix match on SECBOARD, and the symbol
        /// filter a prefix match on SECCODE.
        /// </summary>
        IEnumerable<FIXSecurityDefinition> CreateStockSecurities(SecurityInfo[] instruments, string securityType, string symbol, string reqSecurityType, string reqSecurityExchange) {
            List<FIXSecurityDefinition> securities = new List<FIXSecurityDefinition>();

            if (reqSecurityType == null || reqSecurityType == securityType) {
                foreach (SecurityInfo instrument in instruments) {
                    if (symbol != null && !instrument.SECCODE.StartsWith(symbol, StringComparison.CurrentCultureIgnoreCase)) continue;
                    if (reqSecurityExchange != null && !instrument.SECBOARD.StartsWith(reqSecurityExchange, StringComparison.CurrentCultureIgnoreCase)) continue;

                    FIXSecurityDefinition security = new FIXSecurityDefinition();
                    security.Symbol = instrument.SECCODE;
                    security.SecurityType = securityType;
                    security.SecurityExchange = instrument.SECBOARD;
                    security.Currency = instrument.CURRENCYID;
                    security.SecurityDesc = instrument.SECNAME;
                    security.PriceDisplay = string.Format("1/{0:#.#}", instrument.DECIMALS);
                    security.TickSize = (double)instrument.MINSTEP;

                    securities.Add(security);
                }
            }

            return securities;
        }

        [Category("Settings - Market Data - FORTS"), DefaultValue(AggrDepth.AGGR5)]
        public AggrDepth MarketDepth { get; set; }

        /// <summary>
        /// When true, OnFuturesTrade drops aggregated records whose nosystem field is nonzero.
        /// </summary>
        [Category("Settings - Market Data - FORTS"), DefaultValue(false)]
        public bool FilterNoSystemTrades { get; set; }

        /// <summary>
        /// The BarFactory property is assigned rather than the field, so the new factory's bar
        /// events are hooked. marketDataRequests must already exist for the Changed subscription.
        /// </summary>
        void InitMarketData() {
            MarketDepth = AggrDepth.AGGR5;
            FilterNoSystemTrades = false;
            BarFactory = new BarFactory(false);

            observedInstruments = new Dictionary<KeyBase, InstrumentState.InstrumentState>();
            futuresOrderBook = new OrderStreamBooks.OrderBook();
            futuresOrderBook2 = new OrderStreamBooks.OrderBook();
            stockOrderBook = new OrderStreamBooks.OrderBook();
            stockOrderBook2 = new OrderStreamBooks.OrderBook();
            observedLocker = new object();

            marketDataRequests.Changed += OnMarketDataRequestsChanged;
        }

        /// <summary>
        /// Same close pattern as CloseExecutionStreams, repeated for all six streams.
        /// </summary>
        void CloseMarketDataStreams() {
            try {
                if (marketDataStream1 != null)
                    marketDataStream1.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream1 = null;
            }

            try {
                if (marketDataStream2 != null)
                    marketDataStream2.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream2 = null;
            }

            try {
                if (marketDataStream3 != null)
                    marketDataStream3.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream3 = null;
            }

            try {
                if (marketDataStream4 != null)
                    marketDataStream4.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream4 = null;
            }

            try {
                if (marketDataStream5 != null)
                    marketDataStream5.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream5 = null;
            }

            try {
                if (marketDataStream6 != null)
                    marketDataStream6.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                marketDataStream6 = null;
            }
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
        /// When TryAdd returns true the cache holds the request and nothing else happens. Only the
        /// first related symbol is used. The instrument's symbol and exchange are matched against
        /// the current snapshot, so an instrument not yet replicated gives an error and no
        /// subscription.
        /// </summary>
        public void SendMarketDataRequest(FIXMarketDataRequest request) {
            if (marketDataRequests.TryAdd(request))
                return;

            Instrument i = InstrumentManager.Instruments[request.GetRelatedSymGroup(0).Symbol];
            string symbol = i.GetSymbol(Name);
            string exchange = i.GetSecurityExchange(Name);
            AccountData snapshot = SnapshotCacheData();
            KeyBase outInstrumentId = null;

            switch (i.SecurityType) {
                case "FOR":
                case "OPT":
                    InstrumentRecord[] fortsInstruments = new InstrumentRecord[0];

                    switch (i.SecurityType) {
                        case "FOR":
                            fortsInstruments = snapshot.orders;
                            break;

                        case "OPT":
                            fortsInstruments = snapshot.trades;
                            break;
                    }

                    // Linear search by isin. The IntKey built from isin_id has to match the key
                    // InsertFuturesBookRecord and OnFuturesTrade build.
                    foreach (InstrumentRecord fortsInstrument in fortsInstruments) {
                        if (fortsInstrument.isin == symbol) {
                            outInstrumentId = new IntKey(fortsInstrument.isin_id);
                            break;
                        }
                    }

                    if (outInstrumentId == null) {
                        EmitError(string.Format("Instrument Id for '{0}' could not be found", symbol));
                        return;
                    }

                    break;

                case "STOCK_SHARES":
                case "STOCK_BONDS":
                    SecurityInfo[] stockInstruments = new SecurityInfo[0];

                    switch (i.SecurityType) {
                        case "STOCK_SHARES":
                            stockInstruments = snapshot.securities;
                            break;

                        case "STOCK_BONDS":
                            stockInstruments = snapshot.secondarySecurities;
                            break;
                    }

                    // Both board and code must match. The PairKey has to equal the one built by
                    // InsertStockBookRecord and OnStockTrade.
                    foreach (SecurityInfo secInfoListRec in stockInstruments) {
                        if (secInfoListRec.SECBOARD == exchange && secInfoListRec.SECCODE == symbol) {
                            outInstrumentId = new PairKey(secInfoListRec.SECBOARD, secInfoListRec.SECCODE);
                            break;
                        }
                    }

                    if (outInstrumentId == null) {
                        EmitError(string.Format("Instrument Id for '{0}.{1}' could not be found", symbol, exchange));
                        return;
                    }

                    break;

                default:
                    EmitError(string.Format("Wrong instrument type '{0}'", i.SecurityType));
                    return;
            }

            bool tradesRequested = false;
            bool quotesRequested = false;
            bool depthRequested = false;

            // Only the first MDEntryType group is read. Type '2' asks for trades. Types '0' and
            // '1' ask for top-of-book quotes when MarketDepth is 1 and for full depth otherwise.
            FIXMDEntryTypesGroup mdEntryTypesGroup = request.GetMDEntryTypesGroup(0);

            switch (mdEntryTypesGroup.MDEntryType) {
                case '2':
                    tradesRequested = true;
                    break;

                case '0':
                case '1':
                    if (request.MarketDepth == 1)
                        quotesRequested = true;
                    else
                        depthRequested = true;
                    break;
            }

            // Subscription type '1' creates the state if needed and sets the requested flag. Type
            // '2' clears the flag and drops the state once no flag is left. Any other subscription
            // type changes nothing.
            switch (request.SubscriptionRequestType) {
                case '1':
                    lock (observedLocker) {
                        InstrumentState.InstrumentState observed;

                        if (!observedInstruments.TryGetValue(outInstrumentId, out observed)) {
                            observed = new InstrumentState.InstrumentState(i);
                            observedInstruments.Add(outInstrumentId, observed);
                        }

                        if (tradesRequested) observed.SetIsEnabled(true);
                        if (quotesRequested) observed.SetIsPaused(true);
                        if (depthRequested) observed.SetIsLocked(true);
                    }
                    break;

                case '2':
                    lock (observedLocker) {
                        InstrumentState.InstrumentState holder;

                        if (observedInstruments.TryGetValue(outInstrumentId, out holder)) {
                            if (tradesRequested) holder.SetIsEnabled(false);
                            if (quotesRequested) holder.SetIsPaused(false);
                            if (depthRequested) holder.SetIsLocked(false);

                            if (!holder.GetIsEnabled() && !holder.GetIsPaused() && !holder.GetIsLocked())
                                observedInstruments.Remove(outInstrumentId);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The old factory is unhooked before the new one is hooked, so a replaced factory stops
        /// raising events through this provider and handlers are never attached twice.
        /// </summary>
        [Category("Bar Factory")]
        public IBarFactory BarFactory {
            get { return barFactory; }
            set {
                if (barFactory != null) {
                    barFactory.NewBarOpen -= OnBarOpen;
                    barFactory.NewBar -= OnBar;
                    barFactory.NewBarSlice -= OnBarSlice;
                }
                barFactory = value;
                if (barFactory != null) {
                    barFactory.NewBarOpen += OnBarOpen;
                    barFactory.NewBar += OnBar;
                    barFactory.NewBarSlice += OnBarSlice;
                }
            }
        }

        [Browsable(false)]
        public IMarketDataFilter MarketDataFilter { get; set; }

        void OnBarOpen(object sender, BarEventArgs e) {
            EmitBarOpen(e.Instrument, e.Bar);
        }

        void OnBar(object sender, BarEventArgs e) {
            EmitBar(e.Instrument, e.Bar);
        }

        void OnBarSlice(object sender, BarSliceEventArgs e) {
            EmitBarSlice(e.BarSize);
        }

        /// <summary>
        /// Only the orders_aggr table is used, mapped as a DealRecord. The lookup holds
        /// observedLocker only briefly, and the trade is emitted outside it. The trade time is
        /// Clock.Now, not a time from the record.
        /// </summary>
        void OnFuturesTrade(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == "orders_aggr") {
                    DealRecord aggr = RecordMapper.CreateRecord<DealRecord>(record, stream.TableSet.get_FieldList(tableName));
                    bool found;
                    InstrumentState.InstrumentState observed;

                    lock (observedLocker)
                        found = observedInstruments.TryGetValue(new IntKey(aggr.isin_id), out observed);

                    if (found && observed.GetIsEnabled()) {
                        if (aggr.nosystem == 0 || !FilterNoSystemTrades)
                            EmitTrade(observed.GetInstrument(), new Trade(Clock.Now, (double)aggr.price, aggr.amount));
                    }
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// The stock trade is keyed by board and code. QUANTITY is cast to int.
        /// </summary>
        void OnStockTrade(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == "ob_aggr") {
                    TradeRecord secInfo = RecordMapper.CreateRecord<TradeRecord>(record, stream.TableSet.get_FieldList(tableName));
                    bool found;
                    InstrumentState.InstrumentState observed;

                    lock (observedLocker)
                        found = observedInstruments.TryGetValue(new PairKey(secInfo.SECBOARD, secInfo.SECCODE), out observed);

                    if (found && observed.GetIsEnabled()) {
                        EmitTrade(observed.GetInstrument(), new Trade(Clock.Now, (double)secInfo.PRICE, (int)secInfo.QUANTITY));
                    }
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnFuturesBookInsert(CP2DataStream stream, string tableName, CP2Record record) {
            InsertFuturesBookRecord(stream, tableName, record, futuresOrderBook);
        }

        void OnFuturesBook2Insert(CP2DataStream stream, string tableName, CP2Record record) {
            InsertFuturesBookRecord(stream, tableName, record, futuresOrderBook2);
        }

        /// <summary>
        /// Only ol_filt rows are applied. Each row is upserted into the given book under its
        /// isin_id, with the replication id, revision and action passed through.
        /// </summary>
        void InsertFuturesBookRecord(CP2DataStream stream, string tableName, CP2Record record, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "ol_filt") {
                    TickRecord update = RecordMapper.CreateRecord<TickRecord>(record, stream.TableSet.get_FieldList(tableName));
                    KeyBase book = new IntKey(update.isin_id);
                    packetsStorage.Upsert(book, update.replID, update.replRev, update.replAct, update.dir, (double)update.price, (int)update.volume);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnStockBookInsert(CP2DataStream stream, string tableName, CP2Record record) {
            InsertStockBookRecord(stream, tableName, record, stockOrderBook);
        }

        void OnStockBook2Insert(CP2DataStream stream, string tableName, CP2Record record) {
            InsertStockBookRecord(stream, tableName, record, stockOrderBook2);
        }

        /// <summary>
        /// BUYSELL is converted by SideParser to the same sbyte direction the futures rows carry,
        /// so one book type serves both markets.
        /// </summary>
        void InsertStockBookRecord(CP2DataStream stream, string tableName, CP2Record record, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "orders") {
                    OrderRecord update = RecordMapper.CreateRecord<OrderRecord>(record, stream.TableSet.get_FieldList(tableName));
                    KeyBase book = new PairKey(update.SECBOARD, update.SECCODE);
                    sbyte dir = SideParser.ToSide(update.BUYSELL);
                    packetsStorage.Upsert(book, update.replID, update.replRev, update.replAct, dir, (double)update.PRICE, update.QUANTITY);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnFuturesBookDelete(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            DeleteFuturesBookRecord(stream, tableName, rev, record, futuresOrderBook);
        }

        void OnFuturesBook2Delete(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            DeleteFuturesBookRecord(stream, tableName, rev, record, futuresOrderBook2);
        }

        /// <summary>
        /// Removes the entry with this revision from the book. Tables other than ol_filt are
        /// ignored.
        /// </summary>
        void DeleteFuturesBookRecord(CP2DataStream stream, string tableName, long rev, CP2Record record, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "ol_filt") {
                    packetsStorage.Remove(rev);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnFuturesBookOrderDelete(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            DeleteOrderRecord(stream, tableName, rev, record, futuresOrderBook);
        }

        void OnFuturesBook2OrderDelete(CP2DataStream stream, string tableName, long rev, CP2Record record) {
            DeleteOrderRecord(stream, tableName, rev, record, futuresOrderBook2);
        }

        /// <summary>
        /// Same as DeleteFuturesBookRecord but for the orders table. The futures delete-order
        /// handlers route into it.
        /// </summary>
        void DeleteOrderRecord(CP2DataStream stream, string tableName, long rev, CP2Record record, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "orders") {
                    packetsStorage.Remove(rev);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnFuturesBookCommit(CP2DataStream stream) {
            PublishOrderBooks(stream, futuresOrderBook);
        }

        void OnFuturesBook2Commit(CP2DataStream stream) {
            PublishOrderBooks(stream, futuresOrderBook2);
        }

        void OnStockBookCommit(CP2DataStream stream) {
            PublishOrderBooks(stream, stockOrderBook);
        }

        void OnStockBook2Commit(CP2DataStream stream) {
            PublishOrderBooks(stream, stockOrderBook2);
        }

        /// <summary>
        /// The keys are copied under observedLocker, so TakeOwnerBooks runs without holding the
        /// lock. Each book's instrument is looked up again, and an unsubscribe in between just
        /// skips that book.
        /// </summary>
        void PublishOrderBooks(CP2DataStream stream, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                KeyBase[] keys;

                lock (observedLocker) {
                    keys = new KeyBase[observedInstruments.Count];
                    observedInstruments.Keys.CopyTo(keys, 0);
                }

                OrderBooks.OrderBook[] books = packetsStorage.TakeOwnerBooks(keys);

                foreach (OrderBooks.OrderBook book in books) {
                    bool found;
                    InstrumentState.InstrumentState observed;

                    lock (observedLocker)
                        found = observedInstruments.TryGetValue(book.GetSession(), out observed);

                    if (!found) continue;

                    IFIXInstrument instrument = observed.GetInstrument();
                    DateTime now = Clock.Now;

                    // A depth subscriber first gets one Reset per side, then one Insert per level
                    // in the book's sorted order, starting at level 0.
                    if (observed.GetIsLocked()) {
                        List<MarketDepth> depths = new List<MarketDepth>();
                        depths.Add(new MarketDepth(now, string.Empty, -1, MDOperation.Reset, MDSide.Bid, -1d, -1));
                        depths.Add(new MarketDepth(now, string.Empty, -1, MDOperation.Reset, MDSide.Ask, -1d, -1));

                        for (int level = 0; level < book.GetBids().Count; level++)
                            depths.Add(new MarketDepth(now, string.Empty, level, MDOperation.Insert, MDSide.Bid, book.GetBids().Keys[level], book.GetBids().Values[level]));

                        for (int level = 0; level < book.GetAsks().Count; level++)
                            depths.Add(new MarketDepth(now, string.Empty, level, MDOperation.Insert, MDSide.Ask, book.GetAsks().Keys[level], book.GetAsks().Values[level]));

                        foreach (MarketDepth depth in depths)
                            EmitMarketDepth(instrument, depth);
                    }

                    // Quotes use the first bid and ask levels, and an empty side reports price 0
                    // and size 0. The last values sent are kept in the Spread, Offset, Quantity
                    // and Priority fields. For example, an unchanged bid 100 x 5 and ask 101 x 3
                    // emits no repeat quote.
                    if (observed.GetIsPaused()) {
                        double bid = 0;
                        double ask = 0;
                        int bidSize = 0;
                        int askSize = 0;

                        if (book.GetBids().Count > 0) {
                            bid = book.GetBids().Keys[0];
                            bidSize = book.GetBids().Values[0];
                        }

                        if (book.GetAsks().Count > 0) {
                            ask = book.GetAsks().Keys[0];
                            askSize = book.GetAsks().Values[0];
                        }

                        if (observed.GetSpread() != bid || observed.GetQuantity() != bidSize || observed.GetOffset() != ask || observed.GetPriority() != askSize) {
                            observed.SetSpread(bid);
                            observed.SetOffset(ask);
                            observed.SetQuantity(bidSize);
                            observed.SetPriority(askSize);
                            EmitQuote(instrument, new Quote(now, bid, bidSize, ask, askSize));
                        }
                    }
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnFuturesBookClearDeleted(CP2DataStream stream, string tableName, long rev) {
            ClearFuturesBook(stream, tableName, rev, futuresOrderBook);
        }

        void OnFuturesBook2ClearDeleted(CP2DataStream stream, string tableName, long rev) {
            ClearFuturesBook(stream, tableName, rev, futuresOrderBook2);
        }

        /// <summary>
        /// Drops every ol_filt entry with a revision older than rev. Other tables are ignored.
        /// </summary>
        void ClearFuturesBook(CP2DataStream stream, string tableName, long rev, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "ol_filt") {
                    packetsStorage.RemoveOlderThan(rev);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnStockBookClearDeleted(CP2DataStream stream, string tableName, long rev) {
            ClearStockBook(stream, tableName, rev, stockOrderBook);
        }

        void OnStockBook2ClearDeleted(CP2DataStream stream, string tableName, long rev) {
            ClearStockBook(stream, tableName, rev, stockOrderBook2);
        }

        void ClearStockBook(CP2DataStream stream, string tableName, long rev, OrderStreamBooks.OrderBook packetsStorage) {
            try {
                if (tableName == "orders") {
                    packetsStorage.RemoveOlderThan(rev);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Resends every cached request through SendMarketDataRequest, each of which first passes
        /// through TryAdd again.
        /// </summary>
        void OnMarketDataRequestsChanged(object sender, EventArgs e) {
            try {
                FIXMarketDataRequest[] requests = marketDataRequests.GetItems<FIXMarketDataRequest>();

                foreach (FIXMarketDataRequest request in requests)
                    SendMarketDataRequest(request);
            }
            catch (Exception e1) {
                EmitException(e1);
            }
        }

        void InitConnection() {
            application = null;
            connection = null;
            IniFileName = @"P2ClientGate.ini";
            Host = @"localhost";
            Port = 4001;
            AppName = @"p2clientgate_forts";
            isConnected = false;
            isRunning = false;
        }

        [Editor(typeof(FileNameEditor), typeof(UITypeEditor)), DefaultValue(@"P2ClientGate.ini"), Category("Settings")]
        public string IniFileName { get; set; }

        [DefaultValue(@"localhost"), Category("Settings")]
        public string Host { get; set; }

        [Category("Settings"), DefaultValue((uint)4001)]
        public uint Port { get; set; }

        [DefaultValue(@"p2clientgate_forts"), Category("Settings")]
        public string AppName { get; set; }

        public event EventHandler StatusChanged;

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event ProviderErrorEventHandler Error;

        [Category("Info")]
        public byte Id { get { return 0x25; } }

        [Category("Info")]
        public string Name { get { return ("RTS"); } }

        [Category("Info")]
        public string Title { get { return StringTable.GetString(4642); } }

        [Category("Info")]
        public string URL { get { return "www.drametix.com"; } }

        [Category("Status")]
        public bool IsConnected { get { return isConnected; } }

        [Category("Status")]
        public ProviderStatus Status { get { if (!IsConnected) return ProviderStatus.OFFLINE; return ProviderStatus.ONLINE; } }

        /// <summary>
        /// Does nothing while already connected or running. Validation errors are emitted one by
        /// one, and connecting stops there. The connect thread gets the MTA apartment, and this
        /// method blocks on the started event passed to it as the start parameter.
        /// </summary>
        public void Connect() {
            if (!isConnected && !isRunning) {
                string[] errors = GetParameterValidationErrors();

                if (errors.Length > 0) {
                    foreach (string error in errors)
                        EmitError(error);
                    return;
                }

                Thread connectThread = new Thread(new ParameterizedThreadStart(RunConnection));
                connectThread.Name = @"RTS-ConnectThread";
                connectThread.SetApartmentState(ApartmentState.MTA);

                ManualResetEvent started = new ManualResetEvent(false);
                isRunning = true;
                connectThread.Start(started);
                started.WaitOne();
            }
        }

        /// <summary>
        /// Returns after ProviderManager.WaitConnected has waited up to the given timeout.
        /// </summary>
        public void Connect(int timeout) {
            Connect();
            DrameTix.Providers.ProviderManager.WaitConnected(this, timeout);
        }

        /// <summary>
        /// Clears isRunning only. Nothing in this method closes streams or raises Disconnected.
        /// </summary>
        public void Disconnect() {
            isRunning = false;
        }

        public void Shutdown() {
            Disconnect();
        }

        /// <summary>
        /// Both the connection flag and the router flag must be set. Streams open in the order
        /// session, execution, market data, then the message factory. isConnected and Connected
        /// come last. Any other status emits an error and clears isRunning.
        /// </summary>
        void OnConnectionStatusChanged(CP2Connection conn, TConnectionStatus state) {
            if (state.HasFlag(TConnectionStatus.CS_CONNECTION_CONNECTED)
             && state.HasFlag(TConnectionStatus.CS_ROUTER_CONNECTED)) {
                InitLogging();
                OpenSessionStreams();
                OpenExecutionStreams();
                OpenMarketDataStreams();
                CreateBlMessageFactory();
                isConnected = true;
                EmitConnected();
                return;
            }

            EmitError(string.Format(StringTable.GetString(4866), state));
            isRunning = false;
        }

        /// <summary>
        /// Only exposes the account editor in the property grid, and always returns null.
        /// </summary>
        [Category("Session Data"), Editor(typeof(AccountUITypeEditor), typeof(UITypeEditor))]
        public object SessionData { 
            get {
                return null;
            } 
        }

        /// <summary>
        /// Copies every session dictionary into arrays under sessionDataLocker. Callers then read a
        /// consistent set without holding the lock. The field names differ from the sources: orders
        /// holds futures, trades options, accounts money, holdings markets, quotes boards, and the
        /// secondary arrays come from the second stock stream.
        /// </summary>
        internal AccountData SnapshotCacheData() {
            AccountData snapshot = new AccountData();
            bool lockTaken = false;

            try {
                Monitor.Enter(sessionDataLocker, ref lockTaken);
                snapshot.sessions = new TradingSession[sessions.Count];
                sessions.Values.CopyTo(snapshot.sessions, 0);

                snapshot.orders = new ExpiringInstrument[futuresInstruments.Count];
                futuresInstruments.Values.CopyTo(snapshot.orders, 0);

                snapshot.trades = new OptionRecord[options.Count];
                options.Values.CopyTo(snapshot.trades, 0);

                snapshot.accounts = new MoneyRecord[money.Count];
                money.Values.CopyTo(snapshot.accounts, 0);

                snapshot.positions = new PositionInfo[positions.Count];
                positions.Values.CopyTo(snapshot.positions, 0);

                snapshot.holdings = new MarketRecord[markets.Count];
                markets.Values.CopyTo(snapshot.holdings, 0);

                snapshot.quotes = new BoardRecord[boards.Count];
                boards.Values.CopyTo(snapshot.quotes, 0);

                snapshot.securities = new SecurityInfo[securities.Count];
                securities.Values.CopyTo(snapshot.securities, 0);

                snapshot.secondaryHoldings = new MarketRecord[markets2.Count];
                markets2.Values.CopyTo(snapshot.secondaryHoldings, 0);

                snapshot.secondaryQuotes = new BoardRecord[boards2.Count];
                boards2.Values.CopyTo(snapshot.secondaryQuotes, 0);

                snapshot.secondarySecurities = new SecurityInfo[securities2.Count];
                securities2.Values.CopyTo(snapshot.secondarySecurities, 0);
            }
            finally {
                if (lockTaken) Monitor.Exit(sessionDataLocker);
            }

            return snapshot;
        }

        /// <summary>
        /// The lock and every dictionary are created here. SnapshotCacheData and the record
        /// handlers assume none of them is null.
        /// </summary>
        void InitSessionData() {
            sessionStream1 = null;
            sessionStream2 = null;
            sessionStream3 = null;
            sessionStream4 = null;
            sessionStream5 = null;
            sessionStream6 = null;

            sessionDataLocker = new object();
            sessions = new Dictionary<long, TradingSession>();
            futuresInstruments = new Dictionary<long, ExpiringInstrument>();
            options = new Dictionary<long, OptionRecord>();
            positions = new Dictionary<long, PositionInfo>();
            money = new Dictionary<long, MoneyRecord>();
            markets = new Dictionary<long, MarketRecord>();
            boards = new Dictionary<long, BoardRecord>();
            securities = new Dictionary<long, SecurityInfo>();
            markets2 = new Dictionary<long, MarketRecord>();
            boards2 = new Dictionary<long, BoardRecord>();
            securities2 = new Dictionary<long, SecurityInfo>();
        }

        /// <summary>
        /// Same close pattern as the other stream groups, repeated for all six session streams.
        /// </summary>
        void CloseSessionStreams() {
            try {
                if (sessionStream1 != null)
                    sessionStream1.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream1 = null;
            }

            try {
                if (sessionStream2 != null)
                    sessionStream2.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream2 = null;
            }

            try {
                if (sessionStream3 != null)
                    sessionStream3.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream3 = null;
            }

            try {
                if (sessionStream4 != null)
                    sessionStream4.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream4 = null;
            }

            try {
                if (sessionStream5 != null)
                    sessionStream5.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream5 = null;
            }

            try {
                if (sessionStream6 != null)
                    sessionStream6.Close();
            }
            catch (Exception e) {
                EmitException(e);
            }
            finally {
                sessionStream6 = null;
            }
        }

        /// <summary>
        /// Tables are matched by names from StringTable. A replID already present makes Add throw,
        /// and the exception is emitted and the record skipped.
        /// </summary>
        void OnFuturesSessionRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(4916)) {
                    ExpiringInstrument future = RecordMapper.CreateRecord<ExpiringInstrument>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        futuresInstruments.Add(future.replID, future);
                }

                if (tableName == StringTable.GetString(4954)) {
                    TradingSession session = RecordMapper.CreateRecord<TradingSession>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        sessions.Add(session.replID, session);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnOptionRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(4972)) {
                    OptionRecord option = RecordMapper.CreateRecord<OptionRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        options.Add(option.replID, option);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Uses the indexer, so a later record with the same replID replaces the earlier one.
        /// </summary>
        void OnPositionRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(5010)) {
                    PositionInfo position = RecordMapper.CreateRecord<PositionInfo>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        positions[position.replID] = position;
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        void OnMoneyRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(5030)) {
                    MoneyRecord moneyRecord = RecordMapper.CreateRecord<MoneyRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        money[moneyRecord.replID] = moneyRecord;
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Fills the primary stock dictionaries. Each table name is checked in turn, and other
        /// tables are ignored.
        /// </summary>
        void OnSecurityRecord(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(5042)) {
                    MarketRecord market = RecordMapper.CreateRecord<MarketRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        markets.Add(market.replID, market);
                }
                else if (tableName == StringTable.GetString(5060)) {
                    BoardRecord board = RecordMapper.CreateRecord<BoardRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        boards.Add(board.replID, board);
                }
                else if (tableName == StringTable.GetString(5076)) {
                    SecurityInfo security = RecordMapper.CreateRecord<SecurityInfo>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        securities.Add(security.replID, security);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Same tables as OnSecurityRecord, stored in the secondary dictionaries that
        /// SnapshotCacheData exposes as the secondary arrays.
        /// </summary>
        void OnSecurityRecord2(CP2DataStream stream, string tableName, CP2Record record) {
            try {
                if (tableName == StringTable.GetString(5042)) {
                    MarketRecord market = RecordMapper.CreateRecord<MarketRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        markets2.Add(market.replID, market);
                }
                else if (tableName == StringTable.GetString(5060)) {
                    BoardRecord board = RecordMapper.CreateRecord<BoardRecord>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        boards2.Add(board.replID, board);
                }
                else if (tableName == StringTable.GetString(5076)) {
                    SecurityInfo security = RecordMapper.CreateRecord<SecurityInfo>(record, stream.TableSet.get_FieldList(tableName));

                    lock (sessionDataLocker)
                        securities2.Add(security.replID, security);
                }
            }
            catch (Exception e) {
                EmitException(e);
            }
        }

        /// <summary>
        /// Only DS_STATE_CLOSE_COMPLETE acts, resuming the market-data request cache. Other states
        /// are ignored.
        /// </summary>
        void OnStreamStateChanged(CP2DataStream stream, TDataStreamState rowset_state) {
            if (rowset_state == TDataStreamState.DS_STATE_CLOSE_COMPLETE)
                marketDataRequests.Resume();
        }
    }
}

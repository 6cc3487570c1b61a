/*
 * Connects to an order and market-data gateway over TCP, logs in, subscribes instruments to quote
 * and trade topics, and sends, cancels and replaces orders, turning the gateway's replies into the
 * platform's quote, trade and order events. Connect opens the socket, arms an asynchronous receive
 * loop and sends the init message. Until an init response reports success, ReceiveCallback parses
 * and dispatches each read itself. After that it only queues reads and wakes a dedicated thread
 * running NewMessage. Both paths frame messages with GetMessagesFromReceiveData, sharing one
 * partial-message buffer, and route them by header type through SwitchMessageByType. Platform
 * orders are tied to client numbers at send time and to gateway numbers only by a successful
 * new-order reply, so Cancel and Replace work only after that reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using OpenQuant.API.Plugins;
using OpenQuant.API;

using System.Net;
using System.Net.Sockets;
using System.Threading;
using OpenQuant.Midania.Messages;
using OpenQuant.Midania.Design;
using System.IO;
using System.Collections;

namespace OpenQuant.Midania
{
    /// <summary>
    /// State here is touched by the platform's calls into the overrides, by the socket receive
    /// callback and by the dispatch thread; only newMessageQueue is guarded by a lock.
    /// </summary>
    public class Scorpion : UserProvider
    {
        /// <summary>
        /// The first topic ID is "oq1001". The field only grows, so topic IDs are not reused across
        /// unsubscribes or reconnects.
        /// </summary>
        private int topicNumber = 1001;
        /// <summary>
        /// The init message sends this value unchanged, which is 1 on a fresh instance. Later
        /// builders pre-increment it. SwitchMessageByType overwrites it with each incoming header's
        /// ID, so outgoing IDs continue from the last one received.
        /// </summary>
        private int messageNumber = 1;
        /// <summary>
        /// The first order sent gets client number 100001. A number is used up even when Send later
        /// rejects the order locally, so gaps in the sequence are normal.
        /// </summary>
        private int clientOrderNumber = 100001;

        private const string CATEGORY_CONNECTION = "Connection";
        private const string DEFAULT_USERNAME = "";
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_USERNAME)]
        public string Username { get; set; }

        private const string DEFAULT_PASSWORD = "";
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_PASSWORD)]
        [PasswordPropertyText(true)]
        public string Password { get; set; }

        private const string DEFAULT_HOST = "localhost";
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_HOST)]
        public string Host { get; set; }

        /// <summary>
        /// The default 0 goes unchanged into the endpoint Connect builds, so a real port has to be
        /// set before connecting.
        /// </summary>
        private const int DEFAULT_PORT = 0;
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_PORT)]
        public int Port { get; set; }

        /// <summary>
        /// Copied into the init message only; nothing else in this class reads it.
        /// </summary>
        private const string DEFAULT_APIVERSION = "1.47";
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_APIVERSION)]
        public string APIVersion { get; set; }

        /// <summary>
        /// Copied into the init message only.
        /// </summary>
        private const int DEFAULT_ORDERSDATAFEEDCHECKACTIVE = 1;
        [Category(CATEGORY_CONNECTION)]
        [DefaultValue(DEFAULT_ORDERSDATAFEEDCHECKACTIVE)]
        public int OrdersDataFeedCheckActive { get; set; }

        private const string CATEGORY_LOG = "Logging";
        private const string DEFAULT_LOGPATH = "";
        [Category(CATEGORY_LOG)]
        [DefaultValue(DEFAULT_LOGPATH)]
        [Editor(typeof(FileBrowserEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LogPath
        {
            // The getter reads the file editor's static directory and the setter discards its
            // value, so the constructor's assignment has no effect. Connect appends
            // "midaniaLog.txt" with no separator, so the directory value is expected to end with
            // one.
            get { return FileBrowserEditor.logFilesDir; }
            private set { }
        }

        private const string CATEGORY_SESSION = "Session";
        private const string DEFAULT_SESSIONID = "";
        [Category(CATEGORY_SESSION)]
        [DefaultValue(DEFAULT_SESSIONID)]
        public string SessionID { get; private set; }

        private const string CATEGORY_ACCOUNT = "Account";
        private const int DEFAULT_ACCOUNT = 0;
        [Category(CATEGORY_ACCOUNT)]
        [DefaultValue(DEFAULT_ACCOUNT)]
        [Editor(typeof(AccountSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int Account { get; set; }

        /// <summary>
        /// Replaced on each Connect and set to null by Disconnect. After a gateway terminate or a
        /// closed read, it stays open until the next Connect closes it.
        /// </summary>
        private Socket clientSocket;
        private EventWaitHandle receiveDone;
        /// <summary>
        /// Opened by Connect and closed by Disconnect. LogToFile writes only while isConnected is
        /// true, so traffic before a successful init response, including the init message itself,
        /// is not logged.
        /// </summary>
        private StreamWriter swLog;
        /// <summary>
        /// Keyed, like quoteBidAsk and topics, by the shortened symbol the topic asks for. The
        /// quote and trade handlers look it up by the market data identifier the gateway sends
        /// back, so the two must match.
        /// </summary>
        private Dictionary<string, Instrument> subscribedInstrument;
        /// <summary>
        /// Holds the last known bid and ask per shortened symbol. Each best bid/ask message changes
        /// only one side, and the quote emitted for it carries the other side's stored values.
        /// </summary>
        private Dictionary<string, BidAskPair> quoteBidAsk;
        /// <summary>
        /// Maps a shortened symbol to the topic ID it was created with. CreateNIRemoveTopicMessage
        /// needs that ID to remove the topic.
        /// </summary>
        private Dictionary<string, string> topics;
        /// <summary>
        /// Keyed by account number. Entries are added or overwritten by account list messages and
        /// never removed.
        /// </summary>
        private Dictionary<int, AccountListMessageAccountDetails> accounts;
        /// <summary>
        /// Filled by Send just before the order goes out. Every reply handler resolves a client
        /// order number back to the platform order through this map.
        /// </summary>
        private Dictionary<int, Order> ordersByClientNum;
        /// <summary>
        /// Gets an entry only when a new-order reply reports success. Cancel and Replace both need
        /// the gateway number stored here.
        /// </summary>
        private Dictionary<int, long> scorpionNumByClientNum;
        /// <summary>
        /// Keeps NewMessage looping. It is volatile because it is cleared on other threads; it is
        /// always cleared before newMessageWH is set, so the woken thread leaves its loop.
        /// </summary>
        private volatile bool newMessageReceiveFlag;
        /// <summary>
        /// Holds the bytes of a message whose end byte has not arrived yet. It is passed by ref to
        /// GetMessagesFromReceiveData on both the inline path and the thread path, so a message
        /// split across reads is joined whichever path handles the next read.
        /// </summary>
        private byte[] newMessageBuffer;
        /// <summary>
        /// Auto-reset, so several Set calls made while the thread is busy collapse into one
        /// wake-up. Nothing is lost by this, because each pass drains the whole queue.
        /// </summary>
        private EventWaitHandle newMessageWH;
        private Thread newMessageThread;
        /// <summary>
        /// Raw socket reads waiting to be framed. The receive callback enqueues and NewMessage
        /// drains, each under a lock on this queue.
        /// </summary>
        private Queue<byte[]> newMessageQueue;
        
        /// <summary>
        /// Uses messageNumber directly rather than GetMessageID. Like the other builders, it
        /// returns the encoded message after Message.AddSeparator, ready for SendCommand.
        /// </summary>
        private byte[] CreateInitMessage()
        {
            InitMessage initMessage = new InitMessage();
            initMessage.MessageID = messageNumber;
            initMessage.User = Username;
            initMessage.Password = Password;
            initMessage.APIVersion = APIVersion;
            initMessage.OrdersDataFeedCheckActive = OrdersDataFeedCheckActive;

            byte[] initMessageByte = initMessage.GetBytes();
            byte[] initMessageByteWithSeparator = Message.AddSeparator(initMessageByte);

            return initMessageByteWithSeparator;
        }
        /// <summary>
        /// Built only by Disconnect, which sends it while the socket is still open.
        /// </summary>
        private byte[] CreateTerminateMessage(string sessionID)
        {
            TerminateMessage terminateMessage = new TerminateMessage();
            terminateMessage.MessageID = GetMessageID();
            terminateMessage.SessionID = SessionID;

            byte[] terminateMessageByte = terminateMessage.GetBytes();
            byte[] terminateMessageByteWithSeparator = Message.AddSeparator(terminateMessageByte);
            return terminateMessageByteWithSeparator;
        }

        /// <summary>
        /// Cuts the platform symbol down to its first two '@' parts, so "X@Y@Z" becomes "X@Y". A
        /// symbol with no '@' throws IndexOutOfRangeException. That short form is the topic key and
        /// the object sent to the gateway. The local topicNumber hides the field, and
        /// GetTopicNumber advances the field.
        /// </summary>
        private byte[] CreateNICreateTopicMessage(Instrument instrument)
        {
            string topicNumber = GetTopicNumber();
            string symbol = instrument.GetSymbol(name);
            symbol = symbol.Split('@')[0] + "@" + symbol.Split('@')[1];
            string exchange = instrument.GetExchange(name);
            // Throws ArgumentException if the shortened symbol already has a topic. Subscribe
            // guards against a repeat of it.
            topics.Add(symbol, topicNumber);

            NICreateTopicMessage niCreateTopicMessage = new NICreateTopicMessage();
            niCreateTopicMessage.header.MessageID = GetMessageID();
            niCreateTopicMessage.header.SessionID = SessionID;
            niCreateTopicMessage.TopicID = topicNumber;
            niCreateTopicMessage.BidAskLayerListSize = 3;
            niCreateTopicMessage.ReceiveBidAskLayers = 3;
            niCreateTopicMessage.ReceiveLast = 1;
            niCreateTopicMessage.RequestedResponseType = 'A';
            niCreateTopicMessage.NumberOfMemberObjects = 1;
            niCreateTopicMessage.marketDataObjects.Add(new MarketDataObjects(6, symbol));

            byte[] niCreateTopicMessageByte = niCreateTopicMessage.GetBytes();
            byte[] niCreateTopicMessageByteWithSeparator = Message.AddSeparator(niCreateTopicMessageByte);
            return niCreateTopicMessageByteWithSeparator;
        }
        /// <summary>
        /// Looks up the topic ID under the same shortened key Subscribe used. The indexer throws
        /// KeyNotFoundException if no topic exists; Unsubscribe calls this only for subscribed
        /// symbols, and Subscribe registers both maps together.
        /// </summary>
        private byte[] CreateNIRemoveTopicMessage(Instrument instrument)
        {
            string symbol = instrument.GetSymbol(name);
            symbol = symbol.Split('@')[0] + "@" + symbol.Split('@')[1];
            string exchange = instrument.GetExchange(name);

            NIRemoveTopicMessage niRemoveTopicMessage = new NIRemoveTopicMessage();
            niRemoveTopicMessage.header.MessageID = GetMessageID();
            niRemoveTopicMessage.header.SessionID = SessionID;
            niRemoveTopicMessage.TopicID = topics[symbol];

            byte[] niRemoveTopicMessageByte = niRemoveTopicMessage.GetBytes();
            byte[] niRemoveTopicMessageByteWithSeparator = Message.AddSeparator(niRemoveTopicMessageByte);
            // The entry is removed after the message is built, so a later Subscribe for the same
            // symbol can add a fresh topic.
            topics.Remove(symbol);
            return niRemoveTopicMessageByteWithSeparator;
        }

        /// <summary>
        /// Each line is prefixed with the time of day from the platform clock. While disconnected,
        /// the message is dropped without error.
        /// </summary>
        public void LogToFile(string message)
        {
            if (isConnected)
            {
                swLog.WriteLine(Clock.Now.TimeOfDay + "   " + message);
            }
        }

        /// <summary>
        /// Post-increment: it returns "oq1001" and leaves the field at 1002.
        /// </summary>
        public string GetTopicNumber()
        {
            return "oq" + topicNumber++.ToString();
        }

        /// <summary>
        /// Pre-increment: if the last incoming header carried ID 57, this returns 58.
        /// </summary>
        public int GetMessageID()
        {
            return ++messageNumber;
        }

        /// <summary>
        /// Post-increment: it returns 100001 and leaves the field at 100002.
        /// </summary>
        private int GetClientOrderNumber()
        {
            return clientOrderNumber++;
        }
        /// <summary>
        /// The format is "left.right", giving minimum digit counts for the integer and fraction
        /// parts. Comma and dot both count as the decimal mark. For example, value "3,5" with
        /// format "4.2" gives "0003.50", and "7" with "2.3" gives "07.000". Longer parts are kept
        /// whole, not cut. A format without '.' throws IndexOutOfRangeException.
        /// </summary>
        public static string GetDoubleToStringData(string value, string format)
        {
            string left = "";
            string right = "";
            string resultPrice = "";
            string[] numberFormat = format.Split('.');
            int leftLength = int.Parse(numberFormat[0]);
            int rightLength = int.Parse(numberFormat[1]);
            
            string[] str = value.Replace(',', '.').Split('.');
            left = str[0];
            if (str.Length > 1)
            {
                right = str[1];
            }
            
            resultPrice = left.PadLeft(leftLength, '0') + '.' + right.PadRight(rightLength, '0');
            return resultPrice;
        }

        /// <summary>
        /// The collections are created once here and reused across reconnects, so subscriptions,
        /// topics, accounts and order maps carry over from one session to the next.
        /// </summary>
        public Scorpion()
        {
            name = "Midania Scorpion";
            description = "Midania Scorpion Provider";
            id = 118;
            url = "http://www.provider.example/";

            Username = DEFAULT_USERNAME;
            Password = DEFAULT_PASSWORD;
            Host = DEFAULT_HOST;
            Port = DEFAULT_PORT;
            APIVersion = DEFAULT_APIVERSION;
            SessionID = DEFAULT_SESSIONID;
            Account = DEFAULT_ACCOUNT;
            LogPath = DEFAULT_LOGPATH;


            receiveDone = new EventWaitHandle(false, EventResetMode.AutoReset);
            subscribedInstrument = new Dictionary<string, Instrument>();
            quoteBidAsk = new Dictionary<string, BidAskPair>();
            topics = new Dictionary<string, string>();

            accounts = new Dictionary<int, AccountListMessageAccountDetails>();

            ordersByClientNum = new Dictionary<int, Order>();
            scorpionNumByClientNum = new Dictionary<int, long>();

            newMessageReceiveFlag = false;
            newMessageBuffer = null;
            // Auto-reset, so each Set releases a single WaitOne in NewMessage.
            newMessageWH = new EventWaitHandle(false, EventResetMode.AutoReset);
            newMessageQueue = new Queue<byte[]>();
        }

        /// <summary>
        /// Returns once the init message is sent; the connected state and the Connected event come
        /// later, from ReceiveInitResponseMessage. The log is reopened in append mode, and the
        /// blank line written directly marks each attempt, since LogToFile is gated on the
        /// connection.
        /// </summary>
        protected override void Connect()
        {
            if (isConnected)
            {
                return;
            }
            if (swLog != null)
            {
                swLog.Close();
            }
            swLog = new StreamWriter(LogPath + "midaniaLog.txt", true);
            swLog.AutoFlush = true;
            swLog.WriteLine();

            // Clears any socket left by an earlier session or failed attempt. A gateway terminate
            // or a closed read leaves one behind, because Disconnect returns early once
            // isConnected is false.
            if (clientSocket != null)
            {
                // A socket whose connection attempt failed is only closed, as Shutdown would throw.
                if (clientSocket.Connected)
                {
                    clientSocket.Shutdown(SocketShutdown.Both);
                    clientSocket.Disconnect(false);
                }
                clientSocket.Close();
                clientSocket = null;
            }

            // Host is an IPv4 address or a name, such as the "localhost" default, that has one.
            IPAddress ip = Array.Find(Dns.GetHostAddresses(Host), address => address.AddressFamily == AddressFamily.InterNetwork);
            IPEndPoint remoteEP = new IPEndPoint(ip, Port);
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                clientSocket.Connect(remoteEP);

            }
            catch (Exception ex)
            {
                // A failed connect reports the error and stops before the receive loop starts or
                // the init message is sent; the unconnected socket is closed by the next Connect.
                base.EmitError(ex.Message);
                return;
            }
            // The receive loop is armed before the init message is sent, so the init response is
            // picked up by ReceiveCallback.
            Receive(clientSocket);

            byte[] initMessage = CreateInitMessage();
            SendCommand(clientSocket, initMessage);

        }
        /// <summary>
        /// Acts only while connected. It sends the terminate message, then shuts down and closes
        /// the socket. Closing the socket ends the pending receive; ReceiveCallback's
        /// ObjectDisposedException handler covers that case.
        /// </summary>
        protected override void Disconnect()
        {
            if (!isConnected)
            {
                return;
            }

            byte[] terminateMessageByteWithSeparator = CreateTerminateMessage(SessionID);
            SendCommand(clientSocket, terminateMessageByteWithSeparator);

            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Disconnect(false);
            clientSocket.Close();
            clientSocket = null;

            // The flag is cleared before the wait handle is set, so NewMessage, once woken,
            // finishes its pass and leaves the loop instead of waiting again.
            if (newMessageReceiveFlag)
            {
                newMessageReceiveFlag = false;
                newMessageWH.Set();
            }

            // ReceiveTerminateMessage and ReceiveInitResponseMessage act only while this is true,
            // so once it is cleared here they raise no second Disconnected.
            isConnected = false;
            EmitDisconnected();

            // The log is closed last. Any later LogToFile call writes nothing, because isConnected
            // is already false.
            try
            {
                swLog.Close();
            }
            catch (Exception ex)
            {
                base.EmitError(ex.Message);
            }
        }
        protected override void Shutdown()
        {
            Disconnect();
        }

        /// <summary>
        /// Duplicates are detected on the shortened symbol, so two instruments whose symbols share
        /// the first two '@' parts map to one subscription. While disconnected, the topic is still
        /// recorded in all three maps but no request is sent.
        /// </summary>
        protected override void Subscribe(Instrument instrument)
        {
            // Keyed on the shortened form, as the topics are.
            string symbol = instrument.GetSymbol(name);
            symbol = symbol.Split('@')[0] + "@" + symbol.Split('@')[1];
            string exchange = instrument.GetExchange(name);

            if (subscribedInstrument.ContainsKey(symbol))
            {
                return;
            }
            byte[] niCreateTopicRequest = CreateNICreateTopicMessage(instrument);
            if (isConnected)
            {
                SendCommand(clientSocket, niCreateTopicRequest);
            }

            subscribedInstrument.Add(symbol, instrument);
            quoteBidAsk.Add(symbol, new BidAskPair());

        }
        /// <summary>
        /// Mirrors Subscribe. The topic entry is dropped even while disconnected, when no remove
        /// request goes out.
        /// </summary>
        protected override void Unsubscribe(Instrument instrument)
        {
            string symbol = instrument.GetSymbol(name);
            symbol = symbol.Split('@')[0] + "@" + symbol.Split('@')[1];
            string exchange = instrument.GetExchange(name);
            if (!subscribedInstrument.ContainsKey(symbol))
            {
                return;
            }

            byte[] niRemoveTopicRequest = CreateNIRemoveTopicMessage(instrument);
            if (isConnected)
            {
                SendCommand(clientSocket, niRemoveTopicRequest);
            }

            if (subscribedInstrument.ContainsKey(symbol))
            {
                subscribedInstrument.Remove(symbol);
            }
            if (quoteBidAsk.ContainsKey(symbol))
            {
                quoteBidAsk.Remove(symbol);
            }
        }

        /// <summary>
        /// to send a new order
        /// </summary>
        /// <param name="order"></param>
        protected override void Send(Order order)
        {
            string symbol = order.Instrument.GetSymbol(name);

            string exchange = order.Instrument.GetExchange(name);

            string currency = order.Instrument.Currency;

            int clientOrderNumber = GetClientOrderNumber();

            NINewOrders nINewOrders = new NINewOrders();
            nINewOrders.header.MessageID = GetMessageID();
            nINewOrders.header.SessionID = SessionID;
            nINewOrders.CheckSave = 'S';
            nINewOrders.SendingType = 'A';
            nINewOrders.NumberOfOrders = 1;

            nINewOrders.ordersDetails.ClientOrderNumber = clientOrderNumber;
            nINewOrders.ordersDetails.NISecurityIdentifier = symbol.Split('@')[0];
            nINewOrders.ordersDetails.IncludeExtraIdentifiers = '1';
            nINewOrders.ordersDetails.ISIN = symbol.Split('@')[2];
            nINewOrders.ordersDetails.Currency = currency;

            if (!accounts.ContainsKey(Account))
            {

                base.EmitRejected(order, "Unknown Account");
                return;
            }
            nINewOrders.ordersDetails.Bank = accounts[Account].Bank;
            nINewOrders.ordersDetails.Branch = accounts[Account].Branch;
            nINewOrders.ordersDetails.Account = accounts[Account].Account;
            nINewOrders.ordersDetails.BuySell = (order.Side == OrderSide.Buy) ? 'B' : 'S';
            nINewOrders.ordersDetails.Quantity = (int)order.Qty;
            switch (order.Type)
            {
                case OrderType.Market:
                    nINewOrders.ordersDetails.LimitType = "MKT";
                    break;
                case OrderType.Limit:
                    nINewOrders.ordersDetails.LimitType = "LMT";
                    break;
                default:
                    base.EmitRejected(order, "Unavailable order type! Support only Market and Limit orders");
                    return;
            }
            // The price is sent for market orders as well, as the double's default string form.
            nINewOrders.ordersDetails.LimitPrice = order.Price.ToString();
            nINewOrders.ordersDetails.DMAExchange = exchange;
            nINewOrders.ordersDetails.ExecutionInstructions = "";
            nINewOrders.ordersDetails.ExchangeDestination = "";

            byte[] nINewOrdersByte = nINewOrders.GetBytes();
            byte[] niNewOrdersPRequestWithSeparator = Message.AddSeparator(nINewOrdersByte);
            // The order is registered before sending, so the reply, which the dispatch thread may
            // handle before SendCommand returns, finds it.
            ordersByClientNum.Add(clientOrderNumber, order);
            SendCommand(clientSocket, niNewOrdersPRequestWithSeparator);

        }
        /// <summary>
        /// Finds the client number by scanning ordersByClientNum for this exact order object. It
        /// needs the gateway number as well, so cancelling before a successful new-order reply
        /// raises an "Unknown Order" error and sends nothing.
        /// </summary>
        protected override void Cancel(Order order)
        {
            int clientOrderNumber = -1;
            long scorpionOrderNumber = -1;
            foreach (KeyValuePair<int, Order> item in ordersByClientNum)
            {
                if (item.Value == order)
                {
                    clientOrderNumber = item.Key;
                    if (scorpionNumByClientNum.ContainsKey(clientOrderNumber))
                    {
                        scorpionOrderNumber = scorpionNumByClientNum[clientOrderNumber];
                    }
                }
            }
            if (clientOrderNumber == -1 || scorpionOrderNumber == -1)
            {
                base.EmitError("Unknown Order");
                return;
            }

            NICancelOrders nICancelOrders = new NICancelOrders();
            nICancelOrders.header.MessageID = GetMessageID();
            nICancelOrders.header.SessionID = SessionID;
            nICancelOrders.NumberOfOrders = 1;
            nICancelOrders.ordersDetails.ScorpionOrderNumber = scorpionOrderNumber;

            byte[] niCancelOrdersByte = nICancelOrders.GetBytes();
            byte[] niCancelOrdersByteWithSeparator = Message.AddSeparator(niCancelOrdersByte);
            SendCommand(clientSocket, niCancelOrdersByteWithSeparator);
        }
        /// <summary>
        /// Uses the same lookup as Cancel and has the same requirement for a gateway number. The
        /// new price goes out as the double's default string, and the new quantity is cut to an
        /// int.
        /// </summary>
        protected override void Replace(Order order, double newQty, double newPrice, double newStopPrice)
        {
            int clientOrderNumber = -1;
            long scorpionOrderNumber = -1;
            foreach (KeyValuePair<int, Order> item in ordersByClientNum)
            {
                if (item.Value == order)
                {
                    clientOrderNumber = item.Key;
                    if (scorpionNumByClientNum.ContainsKey(clientOrderNumber))
                    {
                        scorpionOrderNumber = scorpionNumByClientNum[clientOrderNumber];
                    }
                }
            }
            if (clientOrderNumber == -1 || scorpionOrderNumber == -1)
            {
                base.EmitError("Unknown Order");
                return;
            }

            NIUpdateOrders nIUpdateOrders = new NIUpdateOrders();
            nIUpdateOrders.header.MessageID = GetMessageID();
            nIUpdateOrders.header.SessionID = SessionID;
            nIUpdateOrders.NumberOfOrders = 1;
            nIUpdateOrders.ordersDetails.ScorpionOrderNumber = scorpionOrderNumber;
            nIUpdateOrders.ordersDetails.LimitPrice = newPrice.ToString();
            nIUpdateOrders.ordersDetails.Qtty = (int)newQty;

            byte[] niUpdateOrdersByte = nIUpdateOrders.GetBytes();
            byte[] niUpdateOrdersByteWithSeparator = Message.AddSeparator(niUpdateOrdersByte);
            SendCommand(clientSocket, niUpdateOrdersByteWithSeparator);
        }

        /// <summary>
        /// Send errors are written to the log rather than thrown. A failed send therefore leaves a
        /// "SEND ERROR" line followed by a "SEND" line for the same bytes.
        /// </summary>
        private void SendCommand(Socket client, byte[] byteData)
        {
            try
            {
                client.Send(byteData);
            }
            catch (Exception ex)
            {
                LogToFile("SEND ERROR: " + ASCIIEncoding.ASCII.GetString(byteData) + " " + ex.Message);
            }
            LogToFile("SEND: " + ASCIIEncoding.ASCII.GetString(byteData));
        }
        /// <summary>
        /// Starts the first read of up to 4095 bytes into the buffer of a fresh StateObject.
        /// ReceiveCallback re-arms the same state after each read, so only one receive is pending
        /// at a time.
        /// </summary>
        private void Receive(Socket client)
        {
            try
            {
                StateObject state = new StateObject(client);
                client.BeginReceive(state.buffer, 0, 4095, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);

            }
            catch (Exception e)
            {
                base.EmitError(e.Message);
                LogToFile("RECEIVE ERROR: " + e.Message);
            }
        }

        /// <summary>
        /// Copies exactly the bytes read, because the state buffer is reused by the next read.
        /// Before login there is no dispatch thread, so the read is framed and dispatched here;
        /// this is how the init response reaches ReceiveInitResponseMessage. After login, the read
        /// is only queued and the thread is signalled.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.socket;
                state.bytesRead = client.EndReceive(ar);

                // A zero-byte read means the peer closed the connection. The loop then stops
                // without re-arming, and the session ends as on the gateway's terminate message.
                if (state.bytesRead > 0)
                {
                    byte[] messageData = new byte[state.bytesRead];
                    Buffer.BlockCopy(state.buffer, 0, messageData, 0, state.bytesRead);

                    lock (newMessageQueue)
                    {
                        newMessageQueue.Enqueue(messageData);
                    }

                    if (isConnected)
                    {
                        newMessageWH.Set();
                    }
                    else
                    {
                        // Any messages after the init response in the same read are dispatched
                        // here as well; later reads go to the dispatch thread.
                        Queue<byte[]> resultQueue = new Queue<byte[]>();
                        try
                        {
                            GetMessagesFromReceiveData(newMessageQueue, ref newMessageBuffer, resultQueue);
                        }
                        catch (Exception)
                        {
                            // Messages framed before the exception are still dispatched below;
                            // only the unread queue contents are logged.
                            string dataReceived = "";
                            foreach(byte[] itm in newMessageQueue)
                            {
                                dataReceived += ASCIIEncoding.ASCII.GetString(itm) + " ||| ";
                            }

                            LogToFile("EXCEPTION IN GetMessagesFromReceiveData " + dataReceived);
                        }

                        while (resultQueue.Count > 0)
                        {
                            byte[] message = resultQueue.Dequeue();
                            SwitchMessageByType(message);
                        }
                    }

                    LogToFile("RECV: " + ASCIIEncoding.ASCII.GetString(messageData));

                    // Re-arms only after the current read has been queued or dispatched, so reads
                    // reach the parser in arrival order.
                    client.BeginReceive(state.buffer, 0, 4095, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    ReceiveTerminateMessage(null);
                }

            }
            catch (ObjectDisposedException ex)
            {
                LogToFile("CHECK DISCONNECT: " + ex.Message);
            }
            catch (Exception e)
            {
                base.EmitError(e.Message);
                LogToFile("RECEIVECALLBACK ERROR: " + e.Message);
            }
        }
        /// <summary>
        /// Runs on the dispatch thread started by ReceiveInitResponseMessage. Each pass frames
        /// everything queued under the lock, then dispatches outside it so the receive callback can
        /// keep enqueuing. The first pass runs at once on start, and later passes follow each
        /// signal.
        /// </summary>
        public void NewMessage()
        {
            while (newMessageReceiveFlag)
            {
                Queue<byte[]> resultQueue = new Queue<byte[]>();
                lock (newMessageQueue)
                {
                    try
                    {
                        GetMessagesFromReceiveData(newMessageQueue, ref newMessageBuffer, resultQueue);
                    }
                    catch (Exception)
                    {
                        string dataReceived = "";
                        foreach (byte[] itm in newMessageQueue)
                        {
                            dataReceived += ASCIIEncoding.ASCII.GetString(itm) + " ||| ";
                        }

                        LogToFile("EXCEPTION IN GetMessagesFromReceiveData " + dataReceived);
                    }
                }
                while (resultQueue.Count > 0)
                {
                    byte[] message = resultQueue.Dequeue();

                    // A message that fails to be handled is reported; the thread goes on to the
                    // next one.
                    try
                    {
                        SwitchMessageByType(message);
                    }
                    catch (Exception e)
                    {
                        base.EmitError(e.Message);
                        LogToFile("NEWMESSAGE ERROR: " + e.Message);
                    }
                }
                // An auto-reset Set that arrived during the pass lets this return at once, so a
                // read queued mid-pass is handled on the next loop.
                newMessageWH.WaitOne();
            }
        }

        /// <summary>
        /// Splits raw reads into messages framed by byte 1 (start) and byte 3 (end). Frame bytes
        /// are stripped. An unfinished tail is kept in messageBuffer for the next read (null when no
        /// message is begun; empty when a read ended right after a start byte). For example, reads
        /// [1,'a','b'] and ['c',3] produce "abc".
        /// </summary>
        public void GetMessagesFromReceiveData(Queue<byte[]> messageQueue, ref byte[] messageBuffer, Queue<byte[]> resultQueue)
        {

            while (messageQueue.Count > 0)
            {
                byte[] messageData = messageQueue.Dequeue();

                // These hold the last start and end positions seen in this read and are reset
                // after each completed message. Bytes before a start byte with no buffered
                // message, and bytes between an end and the next start, are dropped.
                int startMessage = -1;  // 1
                int endMessage = -1;    // 3

                for (int i = 0; i < messageData.Length; i++)
                {
                    if (messageData[i] == 1)
                    {
                        startMessage = i;
                    }
                    if (messageData[i] == 3)
                    {
                        endMessage = i;
                    }

                    // The read began with the tail of a buffered message. For example, buffer "ab"
                    // and read ['c',3] give endMessage 1 and a joined message "abc" of length 3.
                    if (endMessage > -1 && startMessage == -1 && messageBuffer != null) // пришла только часть сообщения
                    {
                        int tmp = messageBuffer.Length + endMessage;
                        byte[] message = new byte[tmp];
                        Buffer.BlockCopy(messageBuffer, 0, message, 0, messageBuffer.Length);
                        Buffer.BlockCopy(messageData, 0, message, messageBuffer.Length, endMessage);

                        startMessage = -1;
                        endMessage = -1;
                        messageBuffer = null;

                        resultQueue.Enqueue(message);
                    }

                    // A whole frame inside one read. For example, [1,'x','y',3] gives start 0, end
                    // 3 and a message of length 2, "xy".
                    if (startMessage > -1 && endMessage > -1 && startMessage < endMessage)
                    {
                        int tmpmessage = endMessage - startMessage - 1;
                        byte[] message = new byte[tmpmessage];
                        Buffer.BlockCopy(messageData, startMessage + 1, message, 0, tmpmessage);
                        startMessage = -1;
                        endMessage = -1;

                        resultQueue.Enqueue(message);
                    }


                }
                // A start byte with no end after it: the rest of the read becomes the new buffer,
                // replacing any earlier one. For example, [..,3,1,'p'] leaves "p".
                if (startMessage > -1 && endMessage == -1)
                {
                    int tmpmessagebuf = messageData.Length - startMessage - 1;
                    messageBuffer = new byte[tmpmessagebuf];
                    Buffer.BlockCopy(messageData, startMessage + 1, messageBuffer, 0, tmpmessagebuf);
                }

                // пришла только часть сообщения, придется ждать
                if (startMessage == -1 && endMessage == -1 && messageBuffer != null)
                {
                    int tmpmessagebuf = messageData.Length + messageBuffer.Length;

                    byte[] prevdata = new byte[messageBuffer.Length];
                    Buffer.BlockCopy(messageBuffer, 0, prevdata, 0, messageBuffer.Length);

                    messageBuffer = new byte[tmpmessagebuf];
                    Buffer.BlockCopy(prevdata, 0, messageBuffer, 0, prevdata.Length);
                    Buffer.BlockCopy(messageData, 0, messageBuffer, prevdata.Length, messageData.Length);
                }
            }
        }

        /// <summary>
        /// Decodes the header to get the type and the message ID, then hands the whole framed
        /// message to the handler for that type. Types 3502 and 3504 are dropped without a log
        /// line; unlisted types are logged with their raw text.
        /// </summary>
        public void SwitchMessageByType(byte[] message)
        {
            byte[] header = Message.GetHeader(message);
            byte[] body = Message.GetBody(message);
            HeaderMessage headerMessage = new HeaderMessage(header);
            // This makes the next GetMessageID return one more than the ID just received, for
            // example 41 after an incoming 40.
            messageNumber = headerMessage.MessageID;

            switch (headerMessage.MessageType)
            {
                case 1:
                    LogToFile("INIT");
                    break;
                case 2:
                    LogToFile("TERMINATE");
                    ReceiveTerminateMessage(message);
                    break;
                case 3:
                    LogToFile("INIT RESPONSE " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveInitResponseMessage(message);
                    break;
                case 4:
                    ReceiveAccountListMessage(message);
                    break;
                case 7:
                    ReceiveServicesCommunicationStatus(message);
                    break;
                case 8:
                    LogToFile("SERVICES COMMUNICATION WARNINGS " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveServicesCommunicationWarnings(message);
                    break;
                case 10:
                    LogToFile("SYNTAX REJECT " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveSyntaxReject(message);
                    break;
                case 3501:
                    ReceiveNISecurityLookupResponse(message);
                    break;
                case 3502:
                    break;
                case 3503:
                    ReceiveNIFutureChainResponse(message);
                    break;
                case 3504:
                    break;
                case 3505:
                    LogToFile("NON ISRAELI STOCK FUNDAMENTAL DATA " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIStockFundamentalData(message);
                    break;
                case 3506:
                    LogToFile("NON ISRAELI OPTION FUNDAMENTAL DATA " + ASCIIEncoding.ASCII.GetString(message));
                    break;
                case 3507:
                    LogToFile("NON ISRAELI FUTURE FUNDAMENTAL DATA " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIFutureFundamentalData(message);
                    break;
                case 3508:
                    ReceiveNIBidAskLayers(message);
                    break;
                case 3509:
                    ReceiveNILasts(message);
                    break;
                case 3510:
                    ReceiveNIBestBidAsk(message);
                    break;

                case 5501:
                    LogToFile("NON ISRAELI NEW ORDERS REPLY " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNINewOrdersReply(message);
                    break;
                case 5502:
                    LogToFile("NON ISRAELI UPDATE ORDERS REPLY " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIUpdateOrdersReply(message);
                    break;
                case 5503:
                    LogToFile("NON ISRAELI CANCEL ORDERS REPLY " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNICancelOrdersReply(message);
                    break;
                case 5504:
                    LogToFile("NON ISRAELI ORDERS TO CLIENT " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIOrdersToClient(message);
                    break;
                case 5505:
                    LogToFile("NON ISRAELI EXECUTION TO CLIENT " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIExecutionToClient(message);
                    break;
                case 5506:
                    LogToFile("NON ISRAELI POSITION RECORD " + ASCIIEncoding.ASCII.GetString(message));
                    ReceiveNIPositionRecord(message);
                    break;
                default:
                    LogToFile("UNKNOWN MESSAGE ID " + ASCIIEncoding.ASCII.GetString(message));
                    break;
            }
        }

        /// <summary>
        /// A status of 1 while disconnected marks the session live, starts the dispatch thread and
        /// emits Connected. The flag is set before Start, so the thread's loop runs. A status of 0
        /// while connected stops the thread and emits Disconnected but leaves the socket open. Any
        /// other combination, such as status 0 on first login, changes nothing but SessionID.
        /// </summary>
        public void ReceiveInitResponseMessage(byte[] message)
        {
            InitResponseMessage initResponseMessage = new InitResponseMessage(message);
            SessionID = initResponseMessage.header.SessionID;

            if (initResponseMessage.StatusFlag == 1 && !isConnected)
            {
                isConnected = true;
                newMessageReceiveFlag = true;
                newMessageThread = new Thread(NewMessage);
                newMessageThread.Name = "newMessageThread" + newMessageThread.ManagedThreadId;
                newMessageThread.Start();

                base.EmitConnected();
            }
            if (initResponseMessage.StatusFlag == 0 && isConnected)
            {
                if (newMessageReceiveFlag)
                {
                    newMessageReceiveFlag = false;
                    newMessageWH.Set();
                }

                isConnected = false;
                base.EmitDisconnected();

            }
        }

        /// <summary>
        /// Reached from a terminate message or from a zero-byte read, when the argument is null;
        /// the argument is not read. It stops the dispatch thread and emits Disconnected, but
        /// leaves the socket and the log open.
        /// </summary>
        public void ReceiveTerminateMessage(byte[] message)
        {
            if (isConnected)
            {
                if (newMessageReceiveFlag)
                {
                    newMessageReceiveFlag = false;
                    newMessageWH.Set();
                }

                isConnected = false;
                EmitDisconnected();

            }
        }

        /// <summary>
        /// Adds or overwrites accounts by account number, then hands this same dictionary instance
        /// to the account selector editor, so the property grid offers the accounts received so
        /// far.
        /// </summary>
        public void ReceiveAccountListMessage(byte[] message)
        {
            AccountListMessage accountListMessage = new AccountListMessage(message);

            foreach (AccountListMessageAccountDetails item in accountListMessage.accountDetails)
            {
                if (!accounts.ContainsKey(item.Account))
                {
                    accounts.Add(item.Account, item);
                }
                else
                {
                    accounts[item.Account] = item;
                }
            }
            AccountSelectorEditor.accounts = accounts;
        }

        /// <summary>
        /// Looks only for service code 5 with subcodes "TD" and "IQ", each counted as up when its
        /// status is 1. The result is logged and raises no event.
        /// </summary>
        public void ReceiveServicesCommunicationStatus(byte[] message)
        {
            ServicesCommunicationStatus servicesCommunicationStatus = new ServicesCommunicationStatus(message);

            bool td1Status = false;
            bool iq1Status = false;
            foreach (ServicesDetails services in servicesCommunicationStatus.servicesDetails)
            {
                if (services.ServiceCode == 5 && services.ServiceSubCode == "TD" && services.Status == 1)
                {
                    td1Status = true;
                }
                if (services.ServiceCode == 5 && services.ServiceSubCode == "IQ" && services.Status == 1)
                {
                    iq1Status = true;
                }
            }
            if (!td1Status)
            {
                LogToFile("TD1 is not connected");
            }
            else
            {
                LogToFile("TD1 is connected");
            }
            if (!iq1Status)
            {
                LogToFile("IQ1 is not connected");
            }
            else
            {
                LogToFile("IQ1 is connected");
            }
        }

        public void ReceiveServicesCommunicationWarnings(byte[] message)
        {
            ServicesCommunicationWarnings servicesCommunicationWarnings = new ServicesCommunicationWarnings(message);
        }

        public void ReceiveSyntaxReject(byte[] message)
        {
            SyntaxReject syntaxReject = new SyntaxReject(message);
        }

        public void ReceiveNISecurityLookupResponse(byte[] message)
        {
            NISecurityLookupResponse nISecurityLookupResponse = new NISecurityLookupResponse(message);
        }
        public void ReceiveNIFutureChainResponse(byte[] message)
        {
            NIFutureChainResponse nIFutureChainResponse = new NIFutureChainResponse(message);
        }
        private void ReceiveNIStockFundamentalData(byte[] message)
        {
            NIStockFundamentalData nIStockFundamentalData = new NIStockFundamentalData(message);
        }

        public void ReceiveNIFutureFundamentalData(byte[] message)
        {
            NIFutureFundamentalData nIFutureFundamentalData = new NIFutureFundamentalData(message);
        }
        public void ReceiveNIBidAskLayers(byte[] message)
        {
            NIBidAskLayers nIBidAskLayers = new NIBidAskLayers(message);
        }

        /// <summary>
        /// The trimmed market data identifier must equal the shortened symbol used at subscribe
        /// time. The trade is stamped with the platform clock, and its size is cut to an int.
        /// </summary>
        public void ReceiveNILasts(byte[] message)
        {
            NILasts nILasts = new NILasts(message);
            string symbol = nILasts.MarketDataIdentifier.Trim();
            if (subscribedInstrument.ContainsKey(symbol))
            {
                EmitNewTrade(subscribedInstrument[symbol], Clock.Now, nILasts.Price, (int)nILasts.Size);
            }
        }
        /// <summary>
        /// PriceType 'A' updates the ask side and 'B' the bid side; any other type changes neither
        /// but still emits a quote from the stored pair. Before the first ask arrives, the ask
        /// fields hold whatever a new BidAskPair starts with.
        /// </summary>
        public void ReceiveNIBestBidAsk(byte[] message)
        {
            NIBestBidAsk nIBestBidAsk = new NIBestBidAsk(message);
            string symbol = nIBestBidAsk.MarketDataIdentifier.Trim();
            string exchange = nIBestBidAsk.niBestBidAskLayersDetails.ExchangeID.Trim();

            if (quoteBidAsk.ContainsKey(symbol))
            {
                BidAskPair cBidAsk = quoteBidAsk[symbol];

                switch (nIBestBidAsk.PriceType)
                {
                    case 'A':
                        cBidAsk.AskPrice = nIBestBidAsk.niBestBidAskLayersDetails.Price;
                        cBidAsk.AskSize = (int)nIBestBidAsk.niBestBidAskLayersDetails.Size;
                        break;
                    case 'B':
                        cBidAsk.BidPrice = nIBestBidAsk.niBestBidAskLayersDetails.Price;
                        cBidAsk.BidSize = (int)nIBestBidAsk.niBestBidAskLayersDetails.Size;
                        break;
                }
                EmitNewQuote(subscribedInstrument[symbol], Clock.Now, cBidAsk.BidPrice, cBidAsk.BidSize, cBidAsk.AskPrice, cBidAsk.AskSize);
            }
        }

        public void ReceiveNINewOrdersReply(byte[] message)
        {
            NINewOrdersReply nINewOrdersReply = new NINewOrdersReply(message);

            foreach (NINewOrdersReplyOrdersDetails item in nINewOrdersReply.ordersDetails)
            {
                // Success requires a known client number, OrderSent 1 and Status 0 or blank. Only then
                // is the gateway number recorded.
                if (ordersByClientNum.ContainsKey(item.ClientOrderNumber) && item.OrderSent == 1 && (item.Status == 0 || item.Status == NINewOrdersReplyOrdersDetails.statusBlank))
                {
                    scorpionNumByClientNum.Add(item.ClientOrderNumber, item.ScorpionOrderNumber);
                }
                else
                {
                    // The rejection text carries the numeric status, for example "Error: 7". The
                    // order stays in ordersByClientNum.
                    EmitRejected(ordersByClientNum[item.ClientOrderNumber], "Error: " + item.Status);
                    LogToFile("Rejected: Error " + item.Status);
                }
            }
        }
        public void ReceiveNIUpdateOrdersReply(byte[] message)
        {
            NIUpdateOrdersReply nIUpdateOrdersReply = new NIUpdateOrdersReply(message);
        }

        public void ReceiveNICancelOrdersReply(byte[] message)
        {
            NICancelOrdersReply nICancelOrdersReply = new NICancelOrdersReply(message);
        }
        /// <summary>
        /// Maps the gateway's order status to platform events. Only statuses 2, 3, 4, 5, 6, 8 and
        /// 16 raise one; fills come from execution messages instead, so statuses 9 and 10 are only
        /// logged.
        /// </summary>
        public void ReceiveNIOrdersToClient(byte[] message)
        {
            NIOrdersToClient nIOrdersToClient = new NIOrdersToClient(message);
            if (!ordersByClientNum.ContainsKey(nIOrdersToClient.ClientOrderNumber))
            {
                base.EmitError("Unknown order's number OrdersToClient");
                LogToFile("Unknown order's number OrdersToClient: " + nIOrdersToClient.ClientOrderNumber);
                return;
            }
            Order order = ordersByClientNum[nIOrdersToClient.ClientOrderNumber];

            switch (nIOrdersToClient.ScorpionStatus)
            {
                case 0: // New Sent 
                    LogToFile("New Sent");
                    break;
                case 1: // Pending new 
                    LogToFile("Pending new " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 2: // Accepted
                    EmitAccepted(order);
                    LogToFile("Accepted: " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 3: // Pending Cancel
                    EmitPendingCancel(order);
                    break;
                case 4: // Cancelled
                    EmitCancelled(order);
                    LogToFile("Cancelled: " + nIOrdersToClient.NISecurityIdentifier);
                    ordersByClientNum.Remove(nIOrdersToClient.ClientOrderNumber);
                    scorpionNumByClientNum.Remove(nIOrdersToClient.ClientOrderNumber);
                    break;
                case 5: // Pending Replace
                    EmitPendingReplace(order);
                    LogToFile("PendingReplace: " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 6: // Replaced
                    EmitReplaced(order);
                    LogToFile("Replaced: " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 7: // Suspended
                    LogToFile("Suspended");
                    break;
                case 8: // Rejected
                    EmitRejected(order, nIOrdersToClient.BrokerRejectionReason);
                    LogToFile("Rejected: " + nIOrdersToClient.NISecurityIdentifier + " " + nIOrdersToClient.BrokerRejectionReason);
                    break;
                case 9: // Partially Filled
                    LogToFile("Partially Filled " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 10: // Filled
                    LogToFile("Filled " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 11: // Not Filled
                    LogToFile("Not Filled");
                    break;
                case 12: // Done For Day
                    LogToFile("Done For Day");
                    break;
                case 13: // Stopped
                    LogToFile("Stopped");
                    break;
                case 14: // Expired
                    LogToFile("Expired");
                    break;
                case 15: // Pending Transmit
                    LogToFile("Pending Transmit");
                    break;
                case 16: // Cancel Reject
                    // The cancel reject reports the order's current platform status along with the
                    // broker's reason.
                    EmitCancelReject(order, order.Status, nIOrdersToClient.BrokerRejectionReason);
                    LogToFile("CancelReject " + nIOrdersToClient.NISecurityIdentifier);
                    break;
                case 17: // Replace Sent
                    LogToFile("Replace Sent");
                    break;
                case 18: // Cancel Sent
                    LogToFile("Cancel Sent");
                    break;
                case 19: // Not Sent
                    LogToFile("Not Sent");
                    break;
                case 99: // Unknown
                    LogToFile("Unknown");
                    break;
                default:
                    LogToFile("Unknown order status: " + nIOrdersToClient.ScorpionStatus);
                    break;
            }
            ordersByClientNum[nIOrdersToClient.ClientOrderNumber] = order;
        }

        /// <summary>
        /// Each execution message raises one fill with its own price and quantity, so partial fills
        /// add up on the platform order. No map entry is removed on a full fill.
        /// </summary>
        public void ReceiveNIExecutionToClient(byte[] message)
        {
            NIExecutionToClient nIExecutionToClient = new NIExecutionToClient(message);
            if (!ordersByClientNum.ContainsKey(nIExecutionToClient.ClientOrderNumber))
            {
                base.EmitError("Unknown order's number ExecutionToClient: " + nIExecutionToClient.ClientOrderNumber);
                LogToFile("Unknown order's number ExecutionToClient: " + nIExecutionToClient.ClientOrderNumber);
                return;
            }
            Order order = ordersByClientNum[nIExecutionToClient.ClientOrderNumber];

            EmitFilled(order, nIExecutionToClient.ExecutionPrice, nIExecutionToClient.ExecutionQuantity);
            LogToFile("Filled: " + nIExecutionToClient.NISecurityIdentifier + " " + nIExecutionToClient.ExecutionPrice + " " + nIExecutionToClient.ExecutionQuantity);

            ordersByClientNum[nIExecutionToClient.ClientOrderNumber] = order;
        }

        public void ReceiveNIPositionRecord(byte[] message)
        {
            NIPositionRecord nIPositionRecord = new NIPositionRecord(message);
        }

        /// <summary>
        /// Returns pairs of offset and length, one pair per framed message in a single buffer. For
        /// [1,'a','b',3], it returns [1, 2]: the payload starts at index 1 and is 2 bytes long. The
        /// counter restarts after each start byte.
        /// </summary>
        public List<int> GetMessagePositionAndLength(byte[] input)
        {
            List<int> result = new List<int>();
            int tmp = 0;
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == 1)
                {
                    result.Add(i + 1);
                    tmp = 0;
                }
                if (input[i] == 3)
                {
                    result.Add(tmp - 1);
                }
                tmp++;
            }
            return result;
        }
    }
}

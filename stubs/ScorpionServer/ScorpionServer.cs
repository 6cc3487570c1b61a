// Stand-in for the Scorpion gateway, which can't be had here. It listens on 127.0.0.1 and speaks
// the framing and fixed-width messages that the Midania Scorpion plug-in (031) reads and writes:
// each message is SOH, the 26-byte header and the body, then ETX. It answers the login (one
// password for every user) with the session and the user's account; streams, for each symbol of a
// topic, best bids, best asks and trades at prices worked out from the symbol; and runs the orders:
// an order of no quantity is rejected, a market order and a limit order that reaches the market are
// filled at once at the market, and other limit orders work until they are replaced or cancelled.
// A cancel or replace of an order that is no longer working is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using OpenQuant.Midania.Messages;

namespace ScorpionServer
{
    public class Server
    {
        // The one account every user trades in: bank, branch and account number.
        public const int Bank = 12;
        public const int Branch = 345;
        public const int AccountNumber = 123456;

        // The order states of an orders-to-client message that the server reports.
        private const int Accepted = 2;
        private const int PendingCancel = 3;
        private const int Cancelled = 4;
        private const int PendingReplace = 5;
        private const int Replaced = 6;
        private const int Rejected = 8;
        private const int Filled = 10;
        private const int CancelReject = 16;

        private readonly TcpListener listener;
        private readonly string password;
        private readonly List<Session> sessions = new List<Session>();
        private int sessionNumber;
        private int orderNumber = 5000;
        private int executionNumber;
        // Market data ticks since the start; each moves every price.
        private int tick;

        public Server(int port, string password)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.password = password;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8895;
            string password = args.Length > 1 ? args[1] : "secret";
            Server server = new Server(port, password);
            server.Start();
            Console.WriteLine("Scorpion stand-in listening on 127.0.0.1:{0}, password {1}, account {2}; Ctrl+C ends it", server.Port, password, AccountNumber);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
            thread = new Thread(Stream);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
                foreach (Session session in sessions)
                    session.Socket.Close();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Session session = new Session(listener.AcceptSocket());
                    Thread thread = new Thread(() => Read(session));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // Stop ends the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Reads a client's bytes and handles each message between SOH and ETX, whatever reads
        /// it arrives in.
        /// </summary>
        private void Read(Session session)
        {
            List<byte> message = null;
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                while ((count = session.Socket.Receive(buffer)) > 0)
                    for (int i = 0; i < count; i++)
                    {
                        if (buffer[i] == Message.SOH)
                            message = new List<byte>();
                        else if (buffer[i] == Message.ETX && message != null)
                        {
                            Handle(session, message.ToArray());
                            message = null;
                        }
                        else if (message != null)
                            message.Add(buffer[i]);
                    }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (sessions)
                sessions.Remove(session);
            session.Socket.Close();
        }

        private void Handle(Session session, byte[] message)
        {
            HeaderMessage header = new HeaderMessage(message);
            switch (header.MessageType)
            {
                case 1:
                    Login(session, message);
                    break;
                case 2:
                    session.Socket.Shutdown(SocketShutdown.Both);
                    break;
                case NICreateTopicMessage.messageType:
                    int members = Number(message, NICreateTopicMessage.numberOfMemberObjectsPos, NICreateTopicMessage.numberOfMemberObjectsLen);
                    lock (session)
                        for (int i = 0; i < members; i++)
                            session.Topics.Add(new Topic(Text(message, NICreateTopicMessage.topicIDPos, NICreateTopicMessage.topicIDLen),
                                Text(message, NICreateTopicMessage.marketDataObjectsPos + i * MarketDataObjects.totalLen + MarketDataObjects.idValuePos, MarketDataObjects.idValueLen)));
                    break;
                case NIRemoveTopicMessage.messageType:
                    string topicID = Text(message, NIRemoveTopicMessage.topicIDPos, NIRemoveTopicMessage.topicIDLen);
                    lock (session)
                        session.Topics.RemoveAll(topic => topic.ID == topicID);
                    break;
                case NINewOrders.messageType:
                    NewOrder(session, header, message);
                    break;
                case NIUpdateOrders.messageType:
                    Update(session, header, message);
                    break;
                case NICancelOrders.messageType:
                    Cancel(session, header, message);
                    break;
            }
        }

        /// <summary>
        /// Accepts the right password with a new session, its service ports and the user's
        /// account; refuses another with its reason.
        /// </summary>
        private void Login(Session session, byte[] message)
        {
            bool accepted = Text(message, InitMessage.passwordPos, InitMessage.passwordLen) == password;
            session.ID = accepted ? "SCORP" + Interlocked.Increment(ref sessionNumber) : "";
            byte[] reply = NewMessage(session, 3, InitResponseMessage.totalLen);
            Put(reply, InitResponseMessage.statusFlagPos, InitResponseMessage.statusFlagLen, accepted ? 1 : 0);
            for (int pos = InitResponseMessage.servicePortTASEMarketDataPos; pos < InitResponseMessage.rejectionReasonPos; pos += 5)
                Put(reply, pos, 5, Port);
            if (!accepted)
                Put(reply, InitResponseMessage.rejectionReasonPos, InitResponseMessage.rejectionReasonLen, "Wrong user name or password");
            Send(session, reply);
            if (!accepted)
                return;

            byte[] accounts = NewMessage(session, 4, AccountListMessage.accountDetailsPos + AccountListMessageAccountDetails.totalLen);
            Put(accounts, AccountListMessage.numberOfAccountsPos, AccountListMessage.numberOfAccountsLen, 1);
            int pos0 = AccountListMessage.accountDetailsPos;
            Put(accounts, pos0 + AccountListMessageAccountDetails.bankPos, AccountListMessageAccountDetails.bankLen, Bank);
            Put(accounts, pos0 + AccountListMessageAccountDetails.branchPos, AccountListMessageAccountDetails.branchLen, Branch);
            Put(accounts, pos0 + AccountListMessageAccountDetails.accountPos, AccountListMessageAccountDetails.accountLen, AccountNumber);
            Put(accounts, pos0 + AccountListMessageAccountDetails.activePos, AccountListMessageAccountDetails.activeLen, 1);
            Put(accounts, pos0 + AccountListMessageAccountDetails.marginAllocationPos, AccountListMessageAccountDetails.marginAllocationLen, 1000000);
            Put(accounts, pos0 + AccountListMessageAccountDetails.marginRequirementPos, AccountListMessageAccountDetails.marginRequirementLen, 0);
            Send(session, accounts);
            lock (sessions)
                sessions.Add(session);
        }

        /// <summary>
        /// Every 100 ms each topic's symbols get a best bid, a best ask and a trade.
        /// </summary>
        private void Stream()
        {
            while (true)
            {
                Thread.Sleep(100);
                int now = Interlocked.Increment(ref tick);
                Session[] all;
                lock (sessions)
                    all = sessions.ToArray();
                foreach (Session session in all)
                {
                    Topic[] topics;
                    lock (session)
                        topics = session.Topics.ToArray();
                    foreach (Topic topic in topics)
                    {
                        double price = Price(topic.Identifier, now);
                        int size = 100 * (1 + now % 5);
                        Send(session, BestBidAsk(session, topic, 'B', price - 0.05, size));
                        Send(session, BestBidAsk(session, topic, 'A', price + 0.05, size));
                        byte[] last = NewMessage(session, NILasts.messageType, NILasts.totalLen);
                        Put(last, NILasts.marketDataIdentifierPos, NILasts.marketDataIdentifierLen, topic.Identifier);
                        Put(last, NILasts.topicIDPos, NILasts.topicIDLen, topic.ID);
                        Put(last, NILasts.timePos, NILasts.timeLen, DateTime.Now.ToString("HHmmss"));
                        Put(last, NILasts.pricePos, NILasts.priceLen, price);
                        Put(last, NILasts.sizePos, NILasts.sizeLen, size);
                        Put(last, NILasts.tradeIndicatorPos, NILasts.tradeIndicatorLen, "");
                        Put(last, NILasts.dailyVolumePos, NILasts.dailyVolumeLen, now * 100);
                        Send(session, last);
                    }
                }
            }
        }

        private byte[] BestBidAsk(Session session, Topic topic, char side, double price, int size)
        {
            byte[] message = NewMessage(session, NIBestBidAsk.messageType, NIBestBidAsk.totalLen);
            Put(message, NIBestBidAsk.marketDataIdentifierPos, NIBestBidAsk.marketDataIdentifierLen, topic.Identifier);
            Put(message, NIBestBidAsk.topicIDPos, NIBestBidAsk.topicIDLen, topic.ID);
            Put(message, NIBestBidAsk.priceTypePos, NIBestBidAsk.priceTypeLen, side.ToString());
            int layer = NIBestBidAsk.niBestBidAskLayersDetailsPos;
            Put(message, layer + NIBestBidAskLayersDetails.exchangeIDPos, NIBestBidAskLayersDetails.exchangeIDLen, topic.Identifier.Split('@')[1]);
            Put(message, layer + NIBestBidAskLayersDetails.pricePos, NIBestBidAskLayersDetails.priceLen, price);
            Put(message, layer + NIBestBidAskLayersDetails.sizePos, NIBestBidAskLayersDetails.sizeLen, size);
            return message;
        }

        /// <summary>
        /// The price of a security (the symbol up to its first '@') at a tick: from 10 to 209
        /// by its letters, rising by 0.05 a tick over ten ticks.
        /// </summary>
        private static double Price(string symbol, int tick)
        {
            int sum = 0;
            foreach (char c in symbol.Split('@')[0])
                sum += c;
            return 10 + sum % 200 + 0.05 * (tick % 10);
        }

        private void NewOrder(Session session, HeaderMessage header, byte[] message)
        {
            int details = NINewOrders.ordersDetailsPos;
            Order order = new Order();
            order.ClientNumber = Number(message, details + NINewOrdersOrdersDetails.clientOrderNumberPos, NINewOrdersOrdersDetails.clientOrderNumberLen);
            order.Number = Interlocked.Increment(ref orderNumber);
            order.Security = Text(message, details + NINewOrdersOrdersDetails.niSecurityIdentifierPos, NINewOrdersOrdersDetails.niSecurityIdentifierLen);
            order.Exchange = Text(message, details + NINewOrdersOrdersDetails.dmaExchangePos, NINewOrdersOrdersDetails.dmaExchangeLen);
            order.BuySell = (char)message[details + NINewOrdersOrdersDetails.buySellPos];
            order.Quantity = Number(message, details + NINewOrdersOrdersDetails.quantityPos, NINewOrdersOrdersDetails.quantityLen);
            order.LimitType = Text(message, details + NINewOrdersOrdersDetails.limitTypePos, NINewOrdersOrdersDetails.limitTypeLen);
            order.LimitPrice = Decimal(message, details + NINewOrdersOrdersDetails.limitPricePos, NINewOrdersOrdersDetails.limitPriceLen);

            byte[] reply = NewMessage(session, NINewOrdersReply.messageType, NINewOrdersReply.ordersDetailsPos + NINewOrdersReplyOrdersDetails.totalLen);
            Put(reply, NINewOrdersReply.originalMessageIDPos, NINewOrdersReply.originalMessageIDLen, header.MessageID);
            Put(reply, NINewOrdersReply.numberOfOrdersPos, NINewOrdersReply.numberOfOrdersLen, 1);
            int record = NINewOrdersReply.ordersDetailsPos;
            Put(reply, record + NINewOrdersReplyOrdersDetails.clientOrderNumberPos, NINewOrdersReplyOrdersDetails.clientOrderNumberLen, order.ClientNumber);
            Put(reply, record + NINewOrdersReplyOrdersDetails.scorpionOrderNumberPos, NINewOrdersReplyOrdersDetails.scorpionOrderNumberLen, order.Number);
            Put(reply, record + NINewOrdersReplyOrdersDetails.orderSentPos, NINewOrdersReplyOrdersDetails.orderSentLen, 1);
            Put(reply, record + NINewOrdersReplyOrdersDetails.brokerCodePos, NINewOrdersReplyOrdersDetails.brokerCodeLen, 1);
            // A blank status: a new order sent to the exchange.
            Put(reply, record + NINewOrdersReplyOrdersDetails.statusPos, NINewOrdersReplyOrdersDetails.statusLen, "");
            Put(reply, record + NINewOrdersReplyOrdersDetails.warningTextPos, NINewOrdersReplyOrdersDetails.warningTextLen, "");
            Send(session, reply);

            order.Status = order.Quantity > 0 ? Accepted : Rejected;
            lock (session)
                session.Orders[order.Number] = order;
            Send(session, OrdersToClient(session, header, order, order.Status, order.Status == Rejected ? "Quantity must be positive" : ""));
            if (order.Status == Accepted)
                Match(session, header, order);
        }

        /// <summary>
        /// Replaces the quantity and limit price of a working order, which is then filled if it
        /// reaches the market.
        /// </summary>
        private void Update(Session session, HeaderMessage header, byte[] message)
        {
            int details = NIUpdateOrders.ordersDetailsPos;
            Order order = Working(session, header, message, details + NIUpdateOrdersOrdersDetails.scorpionOrderNumberPos, NIUpdateOrdersReply.messageType);
            if (order == null)
                return;
            Send(session, OrdersToClient(session, header, order, PendingReplace, ""));
            order.Quantity = Number(message, details + NIUpdateOrdersOrdersDetails.qttyPos, NIUpdateOrdersOrdersDetails.qttyLen);
            order.LimitPrice = Decimal(message, details + NIUpdateOrdersOrdersDetails.limitPricePos, NIUpdateOrdersOrdersDetails.limitPriceLen);
            order.Status = Replaced;
            Send(session, OrdersToClient(session, header, order, Replaced, ""));
            Match(session, header, order);
        }

        private void Cancel(Session session, HeaderMessage header, byte[] message)
        {
            Order order = Working(session, header, message, NICancelOrders.ordersDetailsPos + NICancelOrdersOrdersDetails.scorpionOrderNumberPos, NICancelOrdersReply.messageType);
            if (order == null)
                return;
            Send(session, OrdersToClient(session, header, order, PendingCancel, ""));
            order.Status = Cancelled;
            Send(session, OrdersToClient(session, header, order, Cancelled, ""));
        }

        /// <summary>
        /// Answers an update or cancel with its reply, and gives its order while that works; one
        /// that has been filled, cancelled or rejected gets a cancel reject, and null is returned.
        /// </summary>
        private Order Working(Session session, HeaderMessage header, byte[] message, int numberPos, int replyType)
        {
            Order order;
            lock (session)
                session.Orders.TryGetValue(Number(message, numberPos, 10), out order);
            bool working = order != null && (order.Status == Accepted || order.Status == Replaced);

            byte[] reply = NewMessage(session, replyType, NICancelOrdersReply.ordersDetailsPos + NICancelOrdersReplyOrdersDetails.totalLen);
            Put(reply, NICancelOrdersReply.originalMessageIDPos, NICancelOrdersReply.originalMessageIDLen, header.MessageID);
            Put(reply, NICancelOrdersReply.numberOfOrdersPos, NICancelOrdersReply.numberOfOrdersLen, 1);
            int record = NICancelOrdersReply.ordersDetailsPos;
            Put(reply, record + NICancelOrdersReplyOrdersDetails.clientOrderNumberPos, NICancelOrdersReplyOrdersDetails.clientOrderNumberLen, order != null ? order.ClientNumber : 0);
            Put(reply, record + NICancelOrdersReplyOrdersDetails.scorpionOrderNumberPos, NICancelOrdersReplyOrdersDetails.scorpionOrderNumberLen, Number(message, numberPos, 10));
            Put(reply, record + NICancelOrdersReplyOrdersDetails.statusPos, NICancelOrdersReplyOrdersDetails.statusLen, working ? 0 : 1);
            Send(session, reply);

            if (working)
                return order;
            if (order != null)
                Send(session, OrdersToClient(session, header, order, CancelReject, "Order is not working"));
            return null;
        }

        /// <summary>
        /// Fills a market order, or a limit order that reaches the other side, at that side's
        /// price.
        /// </summary>
        private void Match(Session session, HeaderMessage header, Order order)
        {
            double price = Price(order.Security, tick) + (order.BuySell == 'B' ? 0.05 : -0.05);
            if (order.LimitType == "LMT" && (order.BuySell == 'B' ? order.LimitPrice < price : order.LimitPrice > price))
                return;
            order.Status = Filled;
            byte[] message = NewMessage(session, NIExecutionToClient.messageType, NIExecutionToClient.totalLen);
            Put(message, NIExecutionToClient.originalMessageIDPos, NIExecutionToClient.originalMessageIDLen, header.MessageID);
            Put(message, NIExecutionToClient.clientOrderNumberPos, NIExecutionToClient.clientOrderNumberLen, order.ClientNumber);
            Put(message, NIExecutionToClient.scorpionOrderNumberPos, NIExecutionToClient.scorpionOrderNumberLen, order.Number);
            Put(message, NIExecutionToClient.scorpionExecutionNumberPos, NIExecutionToClient.scorpionExecutionNumberLen, Interlocked.Increment(ref executionNumber));
            Put(message, NIExecutionToClient.niSecurityIdentifierPos, NIExecutionToClient.niSecurityIdentifierLen, order.Security);
            Put(message, NIExecutionToClient.ordersScorpionStatusPos, NIExecutionToClient.ordersScorpionStatusLen, Filled);
            Put(message, NIExecutionToClient.bankPos, NIExecutionToClient.bankLen, Bank);
            Put(message, NIExecutionToClient.branchPos, NIExecutionToClient.branchLen, Branch);
            Put(message, NIExecutionToClient.accountPos, NIExecutionToClient.accountLen, AccountNumber);
            Put(message, NIExecutionToClient.buySellPos, NIExecutionToClient.buySellLen, order.BuySell.ToString());
            Put(message, NIExecutionToClient.orderBalancePos, NIExecutionToClient.orderBalanceLen, 0);
            Put(message, NIExecutionToClient.executionQuantityPos, NIExecutionToClient.executionQuantityLen, order.Quantity);
            Put(message, NIExecutionToClient.executionPricePos, NIExecutionToClient.executionPriceLen, price);
            Put(message, NIExecutionToClient.executionStatusPos, NIExecutionToClient.executionStatusLen, "F");
            Put(message, NIExecutionToClient.isLastRecordPos, NIExecutionToClient.isLastRecordLen, 1);
            Put(message, NIExecutionToClient.rowNumberPos, NIExecutionToClient.rowNumberLen, 1);
            Send(session, message);
        }

        private byte[] OrdersToClient(Session session, HeaderMessage header, Order order, int status, string reason)
        {
            byte[] message = NewMessage(session, NIOrdersToClient.messageType, NIOrdersToClient.totalLen);
            Put(message, NIOrdersToClient.originalMessadeIDPos, NIOrdersToClient.originalMessageIDLen, header.MessageID);
            Put(message, NIOrdersToClient.clientOrderNumberPos, NIOrdersToClient.clientOrderNumberLen, order.ClientNumber);
            Put(message, NIOrdersToClient.scorpionOrderNumberPos, NIOrdersToClient.scorpionOrderNumberLen, order.Number);
            Put(message, NIOrdersToClient.scorpionStatusPos, NIOrdersToClient.scorpionStatusLen, status);
            Put(message, NIOrdersToClient.brokerRejectionreasonPos, NIOrdersToClient.brokerRejectionreasonLen, reason);
            Put(message, NIOrdersToClient.niSecurityIdentifierPos, NIOrdersToClient.niSecurityIdentifierLen, order.Security);
            Put(message, NIOrdersToClient.bankPos, NIOrdersToClient.bankLen, Bank);
            Put(message, NIOrdersToClient.branchPos, NIOrdersToClient.branchLen, Branch);
            Put(message, NIOrdersToClient.accountPos, NIOrdersToClient.accountLen, AccountNumber);
            Put(message, NIOrdersToClient.buySellPos, NIOrdersToClient.buySellLen, order.BuySell.ToString());
            Put(message, NIOrdersToClient.quantityPos, NIOrdersToClient.quantityLen, order.Quantity);
            Put(message, NIOrdersToClient.balancePos, NIOrdersToClient.balanceLen, order.Status == Filled || order.Status == Cancelled ? 0 : order.Quantity);
            Put(message, NIOrdersToClient.limitTypePos, NIOrdersToClient.limitTypeLen, order.LimitType);
            Put(message, NIOrdersToClient.limitPricePos, NIOrdersToClient.limitPriceLen, order.LimitPrice);
            Put(message, NIOrdersToClient.dmaExchangePos, NIOrdersToClient.dmaExchangeLen, order.Exchange);
            Put(message, NIOrdersToClient.executionInstructionsPos, NIOrdersToClient.executionInstructionsLen, "");
            Put(message, NIOrdersToClient.isLastRecordPos, NIOrdersToClient.isLastRecordLen, 1);
            Put(message, NIOrdersToClient.rowNumberPos, NIOrdersToClient.rowNumberLen, 1);
            return message;
        }

        /// <summary>
        /// A message of the length given, blank after its header.
        /// </summary>
        private static byte[] NewMessage(Session session, int type, int length)
        {
            byte[] message = new byte[length];
            Put(message, 0, length, "");
            HeaderMessage header = new HeaderMessage();
            header.MessageType = type;
            header.MessageID = Interlocked.Increment(ref session.MessageID);
            header.SessionID = session.ID;
            Buffer.BlockCopy(header.GetBytes(), 0, message, 0, HeaderMessage.totalLen);
            return message;
        }

        private static void Send(Session session, byte[] message)
        {
            byte[] framed = Message.AddSeparator(message);
            try
            {
                lock (session.Socket)
                    session.Socket.Send(framed);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Writes a field: text left-aligned and padded with spaces, numbers right-aligned and
        /// padded with zeros, prices with five decimals.
        /// </summary>
        private static void Put(byte[] message, int pos, int len, object value)
        {
            string text;
            if (value is string)
                text = ((string)value).PadRight(len);
            else if (value is double)
                text = ((double)value).ToString("F5", CultureInfo.InvariantCulture).PadLeft(len, '0');
            else
                text = value.ToString().PadLeft(len, '0');
            Encoding.ASCII.GetBytes(text, 0, len, message, pos);
        }

        private static string Text(byte[] message, int pos, int len)
        {
            return Encoding.ASCII.GetString(message, pos, len).Trim();
        }

        private static int Number(byte[] message, int pos, int len)
        {
            return int.Parse(Text(message, pos, len), CultureInfo.InvariantCulture);
        }

        private static double Decimal(byte[] message, int pos, int len)
        {
            return double.Parse(Text(message, pos, len), CultureInfo.InvariantCulture);
        }

        private class Session
        {
            public readonly Socket Socket;
            public readonly List<Topic> Topics = new List<Topic>();
            public readonly Dictionary<int, Order> Orders = new Dictionary<int, Order>();
            public string ID = "";
            public int MessageID;

            public Session(Socket socket)
            {
                Socket = socket;
            }
        }

        private class Topic
        {
            public readonly string ID;
            public readonly string Identifier;

            public Topic(string id, string identifier)
            {
                ID = id;
                Identifier = identifier;
            }
        }

        private class Order
        {
            public int ClientNumber;
            public int Number;
            public string Security;
            public string Exchange;
            public char BuySell;
            public int Quantity;
            public string LimitType;
            public double LimitPrice;
            public int Status;
        }
    }
}

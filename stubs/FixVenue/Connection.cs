// One FIX session of the venue stand-in (see FixVenue.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using QuickFix;

namespace FixVenue
{
    internal class Connection
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly Venue venue;
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly MessageFactory factory = new DefaultMessageFactory();
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private string beginString;
        private string senderCompID;
        private string targetCompID;
        private int nextSeqNum = 1;
        private int heartBtInt;
        private DateTime lastSent;

        public Connection(Venue venue, TcpClient client)
        {
            this.venue = venue;
            this.client = client;
            stream = client.GetStream();
        }

        public void Start()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Close()
        {
            client.Close();
        }

        private void Run()
        {
            try
            {
                StringBuilder buffer = new StringBuilder();
                byte[] chunk = new byte[4096];
                int count;
                while ((count = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer.Append(Latin1.GetString(chunk, 0, count));
                    string text;
                    while ((text = Session.NextMessage(buffer)) != null)
                        if (!Receive(text))
                            return;
                }
            }
            catch (Exception)
            {
                // The connection closed, or a message the venue can't read: the session ends.
            }
            finally
            {
                client.Close();
                venue.Remove(this);
            }
        }

        /// <summary>
        /// Handles one message; false closes the connection.
        /// </summary>
        private bool Receive(string text)
        {
            int checkSum = text.LastIndexOf("\u000110=", StringComparison.Ordinal);
            if (text.Substring(checkSum + 4, 3) != Message.checkSum(text.Substring(0, checkSum + 1)).ToString("000"))
                return true;
            // The incoming MsgSeqNum is never checked, so a gap or a repeated number draws no
            // ResendRequest and no logout here, unlike a FIX session layer, which checks each
            // number against the one it expects.
            Header header = new Message(text).getHeader();
            string msgType = header.getString(35);
            if (beginString == null)
            {
                if (msgType != "A")
                    return false;
                beginString = header.getString(8);
                senderCompID = header.getString(56);
                targetCompID = header.getString(49);
            }
            Message message = factory.create(beginString, msgType);
            message.setString(text);
            switch (msgType)
            {
                case "A":
                    Message logon = Create("A");
                    logon.setInt(98, 0);
                    logon.setString(108, message.getString(108));
                    heartBtInt = message.getInt(108);
                    // ResetSeqNumFlag is echoed back, but no counter is reset here, unlike a FIX
                    // session, where both sides start again at 1; the outgoing counter is at 1
                    // only because a first logon comes before anything is sent.
                    if (message.isSetField(141))
                        logon.setString(141, message.getString(141));
                    Send(logon);
                    Console.WriteLine("Logon {0}", header.getString(49) + "->" + header.getString(56));
                    return true;
                case "1":
                    Message heartbeat = Create("0");
                    heartbeat.setString(112, message.getString(112));
                    Send(heartbeat);
                    return true;
                case "5":
                    Send(Create("5"));
                    Console.WriteLine("Logout {0}", header.getString(49) + "->" + header.getString(56));
                    return false;
                case "0":
                case "b":
                    return true;
                case "V":
                    OnMarketDataRequest(message);
                    return true;
                case "c":
                    OnSecurityDefinitionRequest(message);
                    return true;
                case "D":
                    OnNewOrderSingle(message);
                    return true;
                case "F":
                case "G":
                    OnCancelOrReplace(message, msgType == "G");
                    return true;
                // ResendRequest, SequenceReset and session-level Reject messages also land here
                // and get a business message reject, whereas a FIX session layer handles those
                // itself.
                default:
                    // Business message reject: unsupported message type.
                    Message reject = Create("j");
                    reject.setString(45, header.getString(34));
                    reject.setString(372, msgType);
                    reject.setInt(380, 3);
                    reject.setString(58, "Unsupported message type " + msgType);
                    Send(reject);
                    return true;
            }
        }

        private Message Create(string msgType)
        {
            return factory.create(beginString, msgType);
        }

        /// <summary>
        /// Each sent message gets the next sequence number, but none is stored, so nothing can be
        /// resent on request as a FIX counterparty would expect.
        /// </summary>
        private void Send(Message message)
        {
            lock (this)
            {
                Header header = message.getHeader();
                header.setString(8, beginString);
                header.setString(49, senderCompID);
                header.setString(56, targetCompID);
                header.setInt(34, nextSeqNum++);
                header.setString(52, DateTime.UtcNow.ToString(UtcTimeStampField.Format, CultureInfo.InvariantCulture));
                byte[] bytes = Latin1.GetBytes(message.ToString());
                lastSent = DateTime.UtcNow;
                try
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    client.Close();
                }
            }
        }

        private void OnMarketDataRequest(Message request)
        {
            string mdReqID = request.getString(262);
            if (request.getChar(263) == '2')
            {
                lock (subscriptions)
                    subscriptions.RemoveAll(subscription => subscription.MDReqID == mdReqID);
                return;
            }
            StringBuilder entryTypes = new StringBuilder();
            for (uint i = 1; request.isSetField(267) && i <= request.getInt(267); i++)
                entryTypes.Append(request.getGroup(i, new QuickFix42.MarketDataRequest.NoMDEntryTypes()).getChar(269));
            int updateType = request.isSetField(265) ? request.getInt(265) : 0;
            for (uint i = 1; i <= request.getInt(146); i++)
            {
                string symbol = request.getGroup(i, new QuickFix42.MarketDataRequest.NoRelatedSym()).getString(55);
                if (!venue.Knows(symbol) || updateType > 1)
                {
                    Message reject = Create("Y");
                    reject.setString(262, mdReqID);
                    reject.setChar(281, venue.Knows(symbol) ? '3' : '0');
                    reject.setString(58, venue.Knows(symbol) ? "Unsupported MDUpdateType " + updateType : "Unknown symbol " + symbol);
                    Send(reject);
                    continue;
                }
                Subscription subscription = new Subscription();
                subscription.MDReqID = mdReqID;
                subscription.Symbol = symbol;
                subscription.MarketDepth = request.getInt(264);
                subscription.MDUpdateType = updateType;
                subscription.EntryTypes = entryTypes.ToString();
                SendUpdate(subscription, venue.Step);
                if (request.getChar(263) == '1')
                    lock (subscriptions)
                        subscriptions.Add(subscription);
            }
        }

        /// <summary>
        /// The subscriptions' updates, and a heartbeat after HeartBtInt seconds without sending.
        /// </summary>
        public void SendUpdates(int step)
        {
            // Only the outgoing side is timed: a peer that goes silent gets no TestRequest and is
            // never disconnected, unlike a FIX session, which sends a TestRequest after a silent
            // interval and drops the peer if no answer comes.
            if (heartBtInt > 0 && (DateTime.UtcNow - lastSent).TotalSeconds >= heartBtInt)
                Send(Create("0"));
            lock (subscriptions)
                foreach (Subscription subscription in subscriptions)
                    SendUpdate(subscription, step);
        }

        /// <summary>
        /// A full refresh of the book and the last trade, or the changes to the levels sent before
        /// as an incremental refresh: deleted levels, then new and changed ones, each level
        /// identified by its side and price. A request without entry types gets mass quotes.
        /// </summary>
        private void SendUpdate(Subscription subscription, int step)
        {
            Book book = Venue.GetBook(subscription.Symbol, step, subscription.MarketDepth);
            if (subscription.EntryTypes.Length == 0)
            {
                SendMassQuote(subscription, book);
                return;
            }
            Dictionary<string, KeyValuePair<double, int>> levels = new Dictionary<string, KeyValuePair<double, int>>();
            Dictionary<string, char> types = new Dictionary<string, char>();
            foreach (char type in subscription.EntryTypes)
                foreach (KeyValuePair<double, int> level in type == '0' ? book.Bids : type == '1' ? book.Asks : type == '2' ? new List<KeyValuePair<double, int>> { new KeyValuePair<double, int>(book.TradePrice, book.TradeSize) } : new List<KeyValuePair<double, int>>())
                {
                    string id = type + level.Key.ToString("0.00000", CultureInfo.InvariantCulture);
                    levels[id] = level;
                    types[id] = type;
                }
            Message message = Create(subscription.MDUpdateType == 0 ? "W" : "X");
            message.setString(262, subscription.MDReqID);
            if (subscription.MDUpdateType == 0)
            {
                message.setString(55, subscription.Symbol);
                foreach (KeyValuePair<string, KeyValuePair<double, int>> level in levels)
                {
                    QuickFix.Group entry = new QuickFix42.MarketDataSnapshotFullRefresh.NoMDEntries();
                    entry.setChar(269, types[level.Key]);
                    entry.setDouble(270, level.Value.Key);
                    entry.setInt(271, level.Value.Value);
                    message.addGroup(entry);
                }
            }
            else
            {
                foreach (KeyValuePair<string, KeyValuePair<double, int>> level in subscription.Levels)
                    if (!levels.ContainsKey(level.Key))
                        message.addGroup(Entry('2', level.Key, level.Value));
                foreach (KeyValuePair<string, KeyValuePair<double, int>> level in levels)
                    if (!subscription.Levels.ContainsKey(level.Key) || subscription.Levels[level.Key].Value != level.Value.Value || level.Key[0] == '2')
                        message.addGroup(Entry('0', level.Key, level.Value));
                subscription.Levels = levels;
                if (!message.isSetField(268))
                    return;
            }
            Send(message);
        }

        /// <summary>
        /// The book as one quote set, named by the request's MDReqID, with a quote entry for each
        /// level (its number from 1 the entry's id) that holds the bid and the offer of the level;
        /// the client acknowledges each mass quote by its QuoteID.
        /// </summary>
        private void SendMassQuote(Subscription subscription, Book book)
        {
            Message massQuote = Create("i");
            massQuote.setString(117, venue.NextId("Q"));
            QuickFix.Group quoteSet = new QuickFix44.MassQuote.NoQuoteSets();
            quoteSet.setString(302, subscription.MDReqID);
            quoteSet.setInt(304, book.Bids.Count);
            for (int level = 0; level < book.Bids.Count; level++)
            {
                QuickFix.Group entry = new QuickFix44.MassQuote.NoQuoteSets.NoQuoteEntries();
                entry.setInt(299, level + 1);
                entry.setInt(134, book.Bids[level].Value);
                entry.setInt(135, book.Asks[level].Value);
                entry.setDouble(188, book.Bids[level].Key);
                entry.setDouble(190, book.Asks[level].Key);
                quoteSet.addGroup(entry);
            }
            massQuote.addGroup(quoteSet);
            Send(massQuote);
        }

        private QuickFix.Group Entry(char action, string id, KeyValuePair<double, int> level)
        {
            QuickFix.Group entry = new QuickFix42.MarketDataIncrementalRefresh.NoMDEntries();
            entry.setChar(279, action);
            entry.setChar(269, id[0]);
            entry.setString(278, id);
            entry.setDouble(270, level.Key);
            entry.setInt(271, level.Value);
            return entry;
        }

        private void OnSecurityDefinitionRequest(Message request)
        {
            // Request type 3 lists all securities; the others name one by its symbol.
            List<string> symbols = new List<string>(request.getInt(321) == 3 ? venue.Symbols : new List<string>());
            if (request.getInt(321) != 3 && request.isSetField(55) && venue.Knows(request.getString(55)))
                symbols.Add(request.getString(55));
            if (symbols.Count == 0)
            {
                Message reject = Create("d");
                reject.setString(320, request.getString(320));
                reject.setString(322, venue.NextId("R"));
                reject.setInt(323, 6);
                reject.setString(58, "No security matches the request");
                Send(reject);
            }
            foreach (string symbol in symbols)
            {
                Message definition = Create("d");
                definition.setString(320, request.getString(320));
                definition.setString(322, venue.NextId("R"));
                definition.setInt(323, 4);
                definition.setInt(393, symbols.Count);
                definition.setString(55, symbol);
                definition.setString(22, "8");
                definition.setString(48, symbol);
                definition.setString(167, "FOR");
                if (symbol.Length == 6)
                    definition.setString(15, symbol.Substring(3));
                Send(definition);
            }
        }

        private void OnNewOrderSingle(Message request)
        {
            Order order = new Order();
            order.ClOrdID = request.getString(11);
            order.OrigClOrdID = order.ClOrdID;
            order.OrderID = venue.NextId("O");
            order.Symbol = request.getString(55);
            order.Side = request.getChar(54);
            order.OrdType = request.isSetField(40) ? request.getChar(40) : '\0';
            order.OrderQty = request.isSetField(38) ? request.getDouble(38) : 0;
            order.Price = request.isSetField(44) ? request.getDouble(44) : 0;
            order.Request = request;
            string error = null;
            int reason = 0;
            if (!venue.Knows(order.Symbol))
            {
                error = "Unknown symbol " + order.Symbol;
                reason = 1;
            }
            else if (order.OrderQty <= 0)
                error = "Order quantity must be positive";
            else if (!IsMarket(order) && !IsLimit(order))
                error = "Unsupported order type " + order.OrdType;
            else if (IsLimit(order) && order.Price <= 0)
                error = "Limit order without a price";
            else if (!venue.Add(order))
            {
                error = "Duplicate ClOrdID " + order.ClOrdID;
                reason = 6;
            }
            if (error != null)
            {
                order.OrdStatus = '8';
                Message report = Report(order, '8');
                report.setInt(103, reason);
                report.setString(58, error);
                Send(report);
                return;
            }
            order.OrdStatus = '0';
            Send(Report(order, '0'));
            FillIfCrossed(order);
        }

        private void OnCancelOrReplace(Message request, bool replace)
        {
            Order order = venue.Find(request.getString(41));
            if (order == null || order.OrdStatus != '0' && order.OrdStatus != '5')
            {
                Message reject = Create("9");
                reject.setString(37, order == null ? "NONE" : order.OrderID);
                reject.setString(11, request.getString(11));
                reject.setString(41, request.getString(41));
                reject.setChar(39, order == null ? '8' : order.OrdStatus);
                reject.setChar(434, replace ? '2' : '1');
                reject.setInt(102, order == null ? 1 : 0);
                reject.setString(58, order == null ? "Unknown order " + request.getString(41) : "Too late to " + (replace ? "replace" : "cancel"));
                Send(reject);
                return;
            }
            venue.Rename(order, request.getString(11));
            if (!replace)
            {
                order.OrdStatus = '4';
                Send(Report(order, '4'));
                return;
            }
            if (request.isSetField(38))
                order.OrderQty = request.getDouble(38);
            if (request.isSetField(44))
                order.Price = request.getDouble(44);
            order.OrdStatus = '5';
            Send(Report(order, '5'));
            FillIfCrossed(order);
        }

        private static bool IsMarket(Order order)
        {
            return order.OrdType == '1' || order.OrdType == 'C';
        }

        private static bool IsLimit(Order order)
        {
            return order.OrdType == '2' || order.OrdType == 'F';
        }

        /// <summary>
        /// Fills a market order, or a limit order whose price reaches the other side, at the best
        /// price of the other side.
        /// </summary>
        private void FillIfCrossed(Order order)
        {
            // A working limit order is checked only when it is entered or replaced, never on later
            // ticks, so the market moving through its price never fills it, unlike a matching
            // venue; a fill also takes the whole quantity at the top level, whatever size that
            // level shows.
            Book book = Venue.GetBook(order.Symbol, venue.Step, 1);
            bool buy = order.Side == '1';
            double price = buy ? book.Asks[0].Key : book.Bids[0].Key;
            if (IsLimit(order) && (buy ? order.Price < price : order.Price > price))
                return;
            order.CumQty = order.OrderQty;
            order.AvgPx = price;
            order.OrdStatus = '2';
            Message report = Report(order, '2');
            report.setDouble(31, price);
            report.setDouble(32, order.OrderQty);
            Send(report);
        }

        private Message Report(Order order, char execType)
        {
            Message report = Create("8");
            report.setString(37, order.OrderID);
            report.setString(11, order.ClOrdID);
            report.setString(41, order.OrigClOrdID);
            report.setString(17, venue.NextId("E"));
            report.setChar(20, '0');
            report.setChar(150, execType);
            report.setChar(39, order.OrdStatus);
            foreach (int tag in new int[] { 1, 15, 59, 167, 460 })
                if (order.Request.isSetField(tag) && order.Request.getString(tag) != "")
                    report.setString(tag, order.Request.getString(tag));
            report.setString(55, order.Symbol);
            report.setChar(54, order.Side);
            report.setDouble(38, order.OrderQty);
            report.setChar(40, order.OrdType);
            if (IsLimit(order))
                report.setDouble(44, order.Price);
            report.setDouble(151, order.OrdStatus == '0' || order.OrdStatus == '5' ? order.OrderQty - order.CumQty : 0);
            report.setDouble(14, order.CumQty);
            report.setDouble(6, order.AvgPx);
            return report;
        }
    }
}

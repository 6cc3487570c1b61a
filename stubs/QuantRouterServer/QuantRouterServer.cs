// Stand-in for the QuantRouter router, which can't be had here. It listens on 127.0.0.1 and speaks
// the router's messages as the client library (028) frames them: logon (one password for every
// user) and logon status, heartbeats, logout, subscriptions to the symbols it is given, answered
// with ticks (bid, ask, trade) and level 2 updates every half second, order commands on its one
// broker route (2) answered with execution reports and cancel rejects, and that broker's account
// with its open orders and positions after logon and after each order change. Prices are worked
// out from the platform's symbol, which subscriptions and orders carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using DrameTix.QuantRouterLib.Data;
using DrameTix.QuantRouterLib.Messages;
using DrameTix.QuantRouterLib.Tcp;

namespace QuantRouterServer
{
    public class Server : Stubs.TcpServer
    {
        public const byte Route = 2;

        private readonly string password;
        private readonly HashSet<string> symbols;

        public Server(int port, string password, string[] symbols)
            : base(port)
        {
            this.password = password;
            this.symbols = new HashSet<string>(symbols);
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8883;
            string password = args.Length > 1 ? args[1] : "secret";
            string[] symbols = args.Length > 2 ? args[2].Split(',') : new string[] { "MSFT", "IBM", "ES", "EURUSD" };
            Server server = new Server(port, password, symbols);
            server.Start();
            Console.WriteLine("QuantRouter stand-in listening on 127.0.0.1:{0}, password {1}; Ctrl+C ends it", server.Port, password);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void Serve(TcpClient client)
        {
            new Session(this, client).Run();
        }

        /// <summary>
        /// The mid price of a symbol, from its letters: 20 to 219.
        /// </summary>
        public static double BasePrice(string symbol)
        {
            int sum = 0;
            foreach (char c in symbol)
                sum = sum * 31 + c;
            return 20 + (sum & 0xffff) % 200;
        }

        private class Order
        {
            public string Symbol;
            public char Side;
            public char OrdType;
            public double Qty;
            public double Price;
            public char Status;
            public double AvgPx;
        }

        private class Session
        {
            private readonly Server server;
            private readonly TcpClient client;
            private readonly BinaryWriter writer;
            // The symbol of each subscription, and the round it began at.
            private readonly Dictionary<int, KeyValuePair<string, int>> subscriptions = new Dictionary<int, KeyValuePair<string, int>>();
            private readonly Dictionary<int, Order> orders = new Dictionary<int, Order>();
            private readonly Dictionary<string, double> positions = new Dictionary<string, double>();
            private string account;
            private int round;
            private int execId;

            public Session(Server server, TcpClient client)
            {
                this.server = server;
                this.client = client;
                writer = new BinaryWriter(client.GetStream());
            }

            public void Run()
            {
                Timer ticker = new Timer(delegate { SendTicks(); }, null, 500, 500);
                try
                {
                    BinaryReader reader = new BinaryReader(client.GetStream());
                    while (Answer(TcpConnection.Read(reader)))
                    {
                    }
                }
                catch (Exception)
                {
                    // The client went away.
                }
                ticker.Dispose();
                client.Close();
            }

            private void Send(Message message)
            {
                lock (writer)
                    TcpConnection.Write(writer, message);
            }

            /// <summary>
            /// Answers one message; false ends the session.
            /// </summary>
            private bool Answer(Message message)
            {
                if (message is MsgLogon)
                {
                    MsgLogon logon = (MsgLogon)message;
                    MsgLogonStatus status = new MsgLogonStatus();
                    status.Data.IsLoggedIn = logon.Data.Password == server.password;
                    status.Data.Text = status.Data.IsLoggedIn ? string.Empty : "Invalid user name or password";
                    Send(status);
                    account = logon.Data.Username;
                    if (status.Data.IsLoggedIn)
                        SendBrokerInfo();
                    return status.Data.IsLoggedIn;
                }
                if (message is MsgLogout)
                {
                    Send(new MsgLogout(string.Empty));
                    return false;
                }
                if (message is MsgHeartbeat)
                    Send(new MsgHeartbeat(new Heartbeat()));
                else if (message is MsgSubscribe)
                    Subscribe((MsgSubscribe)message);
                else if (message is MsgUnsubscribe)
                    lock (subscriptions)
                        subscriptions.Remove(((MsgUnsubscribe)message).RequestId);
                else if (message is MsgCommand)
                    Execute(((MsgCommand)message).Data);
                return true;
            }

            private void Subscribe(MsgSubscribe subscribe)
            {
                SubscriptionStatus status = new SubscriptionStatus();
                status.RequestId = subscribe.RequestId;
                status.Status = (byte)(server.symbols.Contains(subscribe.ProviderSymbol) ? 1 : 2);
                if (status.Status == 2)
                    status.Text = "Unknown symbol " + subscribe.ProviderSymbol;
                Send(new MsgSubscriptionStatus(status));
                if (status.Status == 1)
                {
                    // Prices go by the platform's symbol, which orders carry too.
                    lock (subscriptions)
                        subscriptions[subscribe.RequestId] = new KeyValuePair<string, int>(subscribe.Symbol, round);
                    SendTicks(subscribe.RequestId, subscribe.Symbol, 0);
                }
            }

            private void SendTicks()
            {
                int n = Interlocked.Increment(ref round);
                KeyValuePair<int, KeyValuePair<string, int>>[] list;
                lock (subscriptions)
                    list = new List<KeyValuePair<int, KeyValuePair<string, int>>>(subscriptions).ToArray();
                try
                {
                    foreach (KeyValuePair<int, KeyValuePair<string, int>> subscription in list)
                        SendTicks(subscription.Key, subscription.Value.Key, n - subscription.Value.Value);
                }
                catch (Exception)
                {
                    // The client went away; Run ends the session.
                }
            }

            /// <summary>
            /// A bid, an ask and a trade around the symbol's price, which steps up by 0.01 a round
            /// for four rounds of the subscription and back, less than the spread, so the quote
            /// never crosses; the first round adds three depth levels a side, later ones update
            /// the best level.
            /// </summary>
            private void SendTicks(int requestId, string symbol, int n)
            {
                double mid = BasePrice(symbol) + 0.01 * (n % 5);
                SendTick(new Tick(), requestId, TickType.Bid, mid - 0.01, 100 * (1 + n % 3));
                SendTick(new Tick(), requestId, TickType.Ask, mid + 0.01, 200);
                SendTick(new Tick(), requestId, TickType.Last, mid, 100);
                for (byte side = 0; side < 2; side++)
                {
                    for (int position = 0; position < (n == 0 ? 3 : 1); position++)
                    {
                        Level2 level2 = new Level2();
                        level2.Action = (byte)(n == 0 ? 0 : 1);
                        level2.Side = side;
                        level2.Position = position;
                        SendTick(level2, requestId, TickType.MarketDepth, side == 0 ? mid - 0.01 * (position + 1) : mid + 0.01 * (position + 1), 100 * (position + 1));
                    }
                }
            }

            private void SendTick(Tick tick, int requestId, TickType type, double price, int size)
            {
                tick.RequestId = requestId;
                tick.SourceId = Route;
                tick.TickType = type;
                tick.DateTime = DateTime.Now;
                tick.Price = Math.Round(price, 2);
                tick.Size = size;
                Send(tick is Level2 ? new MsgLevel2((Level2)tick) : (Message)new MsgTick(tick));
            }

            private void Execute(Command command)
            {
                Order order;
                orders.TryGetValue(command.CommandId, out order);
                if (command.CommandType == CommandType.Send)
                {
                    order = new Order();
                    order.Symbol = command.GetValue(55, string.Empty);
                    order.Side = command.GetValue(54, '1');
                    order.OrdType = command.GetValue(40, '1');
                    order.Qty = command.GetValue(38, 0.0);
                    order.Price = command.GetValue(44, 0.0);
                    orders[command.CommandId] = order;
                    string text = command.ProviderId != Route ? "Unknown route " + command.ProviderId
                        : order.Qty <= 0 ? "Order quantity must be positive"
                        : order.OrdType != '1' && order.OrdType != '2' ? "Only market and limit orders are taken"
                        : null;
                    if (text != null)
                    {
                        order.Status = '8';
                        SendReport(command.CommandId, order, '8', text);
                        return;
                    }
                    order.Status = '0';
                    SendReport(command.CommandId, order, '0', null);
                }
                else if (order == null || order.Status != '0')
                {
                    OrderCancelReject reject = new OrderCancelReject();
                    reject.CommandId = command.CommandId;
                    reject[39] = order == null ? '8' : order.Status;
                    reject[434] = command.CommandType == CommandType.Cancel ? '1' : '2';
                    reject[102] = order == null ? 1 : 0;
                    reject[58] = order == null ? "Unknown order" : "Order is no longer working";
                    Send(new MsgOrderCancelReject(reject));
                    return;
                }
                else if (command.CommandType == CommandType.Cancel)
                {
                    order.Status = '4';
                    SendReport(command.CommandId, order, '4', null);
                }
                else
                {
                    order.Qty = command.GetValue(38, order.Qty);
                    order.Price = command.GetValue(44, order.Price);
                    SendReport(command.CommandId, order, '5', null);
                }
                // A market order, or a limit at or through the other side, fills at that side.
                double mid = BasePrice(order.Symbol);
                double fill = order.Side == '1' ? mid + 0.01 : mid - 0.01;
                if (order.Status == '0' && (order.OrdType == '1' || (order.Side == '1' ? order.Price >= fill : order.Price <= fill)))
                {
                    order.Status = '2';
                    order.AvgPx = fill;
                    double qty;
                    positions.TryGetValue(order.Symbol, out qty);
                    positions[order.Symbol] = qty + (order.Side == '1' ? order.Qty : -order.Qty);
                    SendReport(command.CommandId, order, '2', null);
                }
                SendBrokerInfo();
            }

            private void SendReport(int commandId, Order order, char execType, string text)
            {
                ExecutionReport report = new ExecutionReport();
                report.CommandId = commandId;
                report[17] = "E" + Interlocked.Increment(ref execId);
                report[37] = "O" + commandId;
                report[150] = execType;
                report[39] = order.Status;
                report[55] = order.Symbol;
                report[54] = order.Side;
                report[40] = order.OrdType;
                report[38] = order.Qty;
                report[44] = order.Price;
                bool filled = order.Status == '2';
                report[14] = filled ? order.Qty : 0.0;
                report[151] = order.Status == '0' ? order.Qty : 0.0;
                report[6] = order.AvgPx;
                report[31] = filled ? order.AvgPx : 0.0;
                report[32] = filled ? order.Qty : 0.0;
                if (text != null)
                    report[58] = text;
                Send(new MsgReport(report));
            }

            /// <summary>
            /// The broker's one account, named after the user: cash, its working orders and its
            /// positions.
            /// </summary>
            private void SendBrokerInfo()
            {
                MsgBrokerInfo info = new MsgBrokerInfo();
                info.Data.ProviderId = Route;
                BrokerAccount brokerAccount = new BrokerAccount(account);
                double cash = 100000;
                foreach (KeyValuePair<int, Order> item in orders)
                {
                    Order order = item.Value;
                    if (order.Status == '2')
                        cash -= (order.Side == '1' ? 1 : -1) * order.Qty * order.AvgPx;
                    if (order.Status != '0')
                        continue;
                    BrokerOrder brokerOrder = new BrokerOrder();
                    brokerOrder.OrderID = "O" + item.Key;
                    brokerOrder.Symbol = order.Symbol;
                    brokerOrder.Side = order.Side;
                    brokerOrder.OrdType = order.OrdType;
                    brokerOrder.OrdStatus = order.Status;
                    brokerOrder.OrderQty = order.Qty;
                    brokerOrder.Price = order.Price;
                    brokerOrder.Currency = "USD";
                    brokerAccount.AddOrder(brokerOrder);
                }
                foreach (KeyValuePair<string, double> item in positions)
                {
                    BrokerPosition position = new BrokerPosition();
                    position.Symbol = item.Key;
                    position.Qty = item.Value;
                    position.LongQty = Math.Max(item.Value, 0);
                    position.ShortQty = Math.Max(-item.Value, 0);
                    position.Currency = "USD";
                    brokerAccount.AddPosition(position);
                }
                brokerAccount.BuyingPower = cash;
                brokerAccount.AddField("Cash", "USD", cash.ToString(System.Globalization.CultureInfo.InvariantCulture));
                info.Data.Accounts.Add(brokerAccount);
                Send(info);
            }
        }
    }
}

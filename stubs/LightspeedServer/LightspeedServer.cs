// Stand-in for the Lightspeed order server, which can't be had here. It listens on 127.0.0.1 and
// speaks the line framing and fixed-width records that the Lightspeed provider (023) reads and
// writes: each packet is one line, a tag and its fields. It answers the login (one password for
// every user) with an acceptance, a start-of-day system record and the user's account, or with a
// refusal; sends heartbeats; and runs a small market: orders are accepted or rejected, matched
// against the other side's working orders at the working order's price, and a market order's
// rest is cancelled. Cancels and replaces of working orders are confirmed, others refused. Each
// fill is followed by the user's position in the symbol and the account's buying power.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LightspeedServer
{
    public class Server : Stubs.TcpServer
    {
        // The reasons the records carry, one character each.
        private const char InvalidQuantity = 'Q';
        private const char NotWorking = 'W';
        private const char UserCancel = 'U';
        private const char NoLiquidity = 'L';

        /// <summary>
        /// The login refusal's text for a wrong user name or password.
        /// </summary>
        private const string AccessDenied = "AQUAFIN";

        /// <summary>
        /// The codes of the order records whose symbol is at 31 (they have a field between quantity
        /// and symbol); in the others it is at 25.
        /// </summary>
        private const string WideCodes = "UAHIZ";

        private readonly string password;
        private readonly object market = new object();
        private readonly Dictionary<string, Order> working = new Dictionary<string, Order>();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private int sequence;

        public Server(int port, string password)
            : base(port)
        {
            this.password = password;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8890;
            string password = args.Length > 1 ? args[1] : "secret";
            Server server = new Server(port, password);
            server.Start();
            Console.WriteLine("Lightspeed stand-in listening on 127.0.0.1:{0}, password {1}; Ctrl+C ends it", server.Port, password);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void Serve(TcpClient client)
        {
            new Session(this, client).Run();
        }

        private class Order
        {
            public Session Owner;
            public string Id;
            public char Side;
            public string Symbol;
            public double Price;
            public int Qty;
            public int Filled;
            public int Sequence;

            public int Leaves
            {
                get { return Qty - Filled; }
            }

            public bool IsBuy
            {
                get { return Side == 'B'; }
            }
        }

        private class Account
        {
            public int Number;
            public double BuyingPower = 1000000;
            public readonly Dictionary<string, int> Positions = new Dictionary<string, int>();
            public readonly Dictionary<string, double> Prices = new Dictionary<string, double>();
        }

        private class Session
        {
            private readonly Server server;
            private readonly TcpClient client;
            private readonly Stream stream;
            private Account account;

            public Session(Server server, TcpClient client)
            {
                this.server = server;
                this.client = client;
                stream = client.GetStream();
            }

            public void Run()
            {
                Timer heartbeat = new Timer(delegate { if (account != null) Send("H"); }, null, 1000, 1000);
                try
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string line;
                    while ((line = reader.ReadLine()) != null && Answer(line))
                    {
                    }
                }
                catch (Exception)
                {
                    // The client went away.
                }
                heartbeat.Dispose();
                lock (server.market)
                    foreach (Order order in new List<Order>(server.working.Values))
                        if (order.Owner == this)
                            server.working.Remove(order.Id);
                client.Close();
            }

            public void Send(string packet)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(packet + "\n");
                try
                {
                    lock (stream)
                        stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // The client went away; Run ends the session.
                }
            }

            /// <summary>
            /// Answers one packet; false ends the session.
            /// </summary>
            private bool Answer(string line)
            {
                if (line.Length == 0)
                    return true;
                switch (line[0])
                {
                    case 'L':
                        return Login(Field(line, 1, 6), Field(line, 7, 10));
                    case 'O':
                        return false;
                    case 'R':
                        return true;
                    case 'U':
                        if (account == null)
                            Send("+not logged in");
                        else
                            lock (server.market)
                                Execute(line.Substring(1));
                        return true;
                    default:
                        Send("+unknown packet type " + line[0]);
                        return true;
                }
            }

            private bool Login(string user, string password)
            {
                if (user.Length == 0 || password != server.password)
                {
                    Send("J" + AccessDenied);
                    return false;
                }
                lock (server.market)
                {
                    if (!server.accounts.TryGetValue(user, out account))
                    {
                        account = new Account();
                        account.Number = 1001 + server.accounts.Count;
                        server.accounts.Add(user, account);
                    }
                    Send("A" + "1".PadLeft(10) + "1".PadLeft(10));
                    // System event: start of day.
                    char[] system = Record('V', 11);
                    Put(system, 9, "S");
                    Send(system);
                    SendAccount();
                    foreach (string symbol in account.Positions.Keys)
                        SendPosition(symbol);
                }
                return true;
            }

            /// <summary>
            /// A record of the provider: a new order, a cancel or a replace.
            /// </summary>
            private void Execute(string record)
            {
                switch (record[0])
                {
                    case 'O':
                        NewOrder(record);
                        break;
                    case 'X':
                        Cancel(Field(record, 1, 16));
                        break;
                    case 'R':
                        Replace(Field(record, 1, 16), Field(record, 17, 16), int.Parse(Field(record, 33, 6)), Price(record, 39));
                        break;
                    default:
                        Send("+unknown record type " + record[0]);
                        break;
                }
            }

            private void NewOrder(string record)
            {
                int symbolAt = WideCodes.IndexOf(record[17]) >= 0 ? 31 : 25;
                Order order = new Order();
                order.Owner = this;
                order.Id = Field(record, 1, 16);
                order.Side = record[18];
                order.Qty = int.Parse(Field(record, 19, 6));
                order.Symbol = Field(record, symbolAt, 6);
                order.Price = Price(record, symbolAt + 6);
                if (order.Qty <= 0)
                {
                    Send(Reason('J', order.Id, InvalidQuantity));
                    return;
                }
                Accepted(order);
                Match(order);
            }

            private void Cancel(string id)
            {
                Order order;
                if (!server.working.TryGetValue(id, out order) || order.Owner != this)
                {
                    Send(Reason('Q', id, NotWorking));
                    return;
                }
                server.working.Remove(id);
                Cancelled(order, UserCancel);
            }

            /// <summary>
            /// A replace takes the order's new id, quantity and price; what has filled stays filled.
            /// </summary>
            private void Replace(string id, string oldId, int qty, double price)
            {
                Order order;
                if (!server.working.TryGetValue(oldId, out order) || order.Owner != this)
                {
                    Send(Reason('Q', id, NotWorking));
                    return;
                }
                if (qty <= order.Filled)
                {
                    Send(Reason('Q', id, InvalidQuantity));
                    return;
                }
                server.working.Remove(oldId);
                order.Id = id;
                order.Qty = qty;
                order.Price = price;
                Accepted(order);
                Match(order);
            }

            private void Accepted(Order order)
            {
                char[] accepted = Record('A', 107);
                Put(accepted, 9, order.Id);
                Put(accepted, 34, order.Side.ToString());
                Put(accepted, 36, order.Qty.ToString().PadLeft(6));
                Put(accepted, 48, order.Symbol);
                Put(accepted, 54, Scaled(order.Price));
                Send(accepted);
                order.Sequence = ++server.sequence;
                server.working[order.Id] = order;
            }

            /// <summary>
            /// Fills the order against the other side's working orders, best price first, then
            /// the oldest; a market order (no price) takes any price, and its rest is cancelled.
            /// </summary>
            private void Match(Order order)
            {
                while (order.Leaves > 0)
                {
                    Order best = null;
                    foreach (Order other in server.working.Values)
                    {
                        if (other.Symbol != order.Symbol || other.IsBuy == order.IsBuy || other == order)
                            continue;
                        if (order.Price != 0 && (order.IsBuy ? other.Price > order.Price : other.Price < order.Price))
                            continue;
                        if (best == null || (order.IsBuy ? other.Price < best.Price : other.Price > best.Price)
                            || (other.Price == best.Price && other.Sequence < best.Sequence))
                            best = other;
                    }
                    if (best == null)
                        break;
                    int qty = Math.Min(order.Leaves, best.Leaves);
                    best.Owner.Filled(best, qty, best.Price);
                    Filled(order, qty, best.Price);
                }
                if (order.Leaves > 0 && order.Price == 0)
                {
                    server.working.Remove(order.Id);
                    Cancelled(order, NoLiquidity);
                }
            }

            private void Filled(Order order, int qty, double price)
            {
                order.Filled += qty;
                if (order.Leaves == 0)
                    server.working.Remove(order.Id);
                char[] executed = Record('E', 70);
                Put(executed, 9, order.Id);
                Put(executed, 25, qty.ToString().PadLeft(6));
                Put(executed, 31, Scaled(price));
                Put(executed, 41, (++server.sequence).ToString().PadLeft(9));
                Send(executed);
                int position;
                account.Positions.TryGetValue(order.Symbol, out position);
                account.Positions[order.Symbol] = position + (order.IsBuy ? qty : -qty);
                account.Prices[order.Symbol] = price;
                account.BuyingPower -= (order.IsBuy ? qty : -qty) * price;
                SendPosition(order.Symbol);
                SendAccount();
            }

            private void Cancelled(Order order, char reason)
            {
                char[] cancelled = Record('C', 32);
                Put(cancelled, 9, order.Id);
                Put(cancelled, 25, order.Leaves.ToString().PadLeft(6));
                Put(cancelled, 31, reason.ToString());
                Send(cancelled);
            }

            private void SendAccount()
            {
                char[] information = Record('D', 30);
                Put(information, 10, ((long)Math.Round(account.BuyingPower * 100)).ToString().PadLeft(10, '0'));
                Put(information, 20, account.Number.ToString().PadLeft(10));
                Send(information);
            }

            private void SendPosition(string symbol)
            {
                int position = account.Positions[symbol];
                char[] holding = Record('P', 42);
                Put(holding, 9, position < 0 ? "S" : "L");
                Put(holding, 10, Math.Abs(position).ToString().PadLeft(6));
                Put(holding, 16, symbol);
                Put(holding, 22, Scaled(account.Prices[symbol]));
                Put(holding, 32, account.Number.ToString().PadLeft(10));
                Send(holding);
            }

            private void Send(char[] record)
            {
                Send("S" + new string(record));
            }
        }

        /// <summary>
        /// A record of the given type and size, blank after its time (milliseconds since midnight)
        /// and type.
        /// </summary>
        private static char[] Record(char type, int size)
        {
            char[] record = new string(' ', size).ToCharArray();
            Put(record, 0, ((int)DateTime.Now.TimeOfDay.TotalMilliseconds).ToString().PadLeft(8));
            record[8] = type;
            return record;
        }

        private static void Put(char[] record, int at, string value)
        {
            value.CopyTo(0, record, at, value.Length);
        }

        /// <summary>
        /// A record naming an order and the one-character reason of a reject or cancel reject.
        /// </summary>
        private static char[] Reason(char type, string id, char reason)
        {
            char[] record = Record(type, 26);
            Put(record, 9, id);
            record[25] = reason;
            return record;
        }

        /// <summary>
        /// A price in ten-thousandths, ten digits.
        /// </summary>
        private static string Scaled(double price)
        {
            return ((long)Math.Round(price * 10000)).ToString(CultureInfo.InvariantCulture).PadLeft(10, '0');
        }

        private static double Price(string record, int at)
        {
            return long.Parse(Field(record, at, 10), CultureInfo.InvariantCulture) / 10000.0;
        }

        private static string Field(string record, int at, int length)
        {
            return record.Substring(at, length).Trim();
        }
    }
}

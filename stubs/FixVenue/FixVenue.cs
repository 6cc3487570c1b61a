// Stand-in for the brokers' FIX gateways (OSLFIX, Currenex, Integral, Renmebex), which can't be
// reached here: a FIX 4.2, 4.3 and 4.4 acceptor on 127.0.0.1 that answers logon, test requests and
// logout on every session, whatever its comp ids, and sends heartbeats when idle; market data
// requests with full refreshes (MDUpdateType 0), incremental refreshes (MDUpdateType 1) or, for a
// request without entry types, mass quotes every half second, their prices worked out from the
// symbol; security definition requests with the symbols it lists; new orders with execution
// reports (market orders filled at the best price, limit orders filled when they cross, else left
// working), cancels and replaces of working orders; and rejects for unknown symbols and orders,
// order types it does not take, and messages it does not handle. Its messages are the QuickFix stand-in's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QuickFix;

namespace FixVenue
{
    public class Venue
    {
        private readonly TcpListener listener;
        private readonly List<string> symbols;
        private readonly List<Connection> connections = new List<Connection>();
        private readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        private Timer ticker;
        private int step;
        private int nextId;

        public Venue(int port, IEnumerable<string> symbols)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.symbols = new List<string>(symbols);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: FixVenue <port> <symbol>...");
                return;
            }
            Venue venue = new Venue(int.Parse(args[0], CultureInfo.InvariantCulture), new List<string>(args).GetRange(1, args.Length - 1));
            venue.Start();
            Console.WriteLine("FixVenue listening on 127.0.0.1:{0}", venue.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
            ticker = new Timer(Tick, null, 500, 500);
        }

        public void Stop()
        {
            ticker.Dispose();
            listener.Stop();
            lock (connections)
                foreach (Connection connection in connections.ToArray())
                    connection.Close();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Connection connection = new Connection(this, listener.AcceptTcpClient());
                    lock (connections)
                        connections.Add(connection);
                    connection.Start();
                }
            }
            catch (Exception)
            {
                // Stopped.
            }
        }

        internal void Remove(Connection connection)
        {
            lock (connections)
                connections.Remove(connection);
        }

        private void Tick(object state)
        {
            int now = Interlocked.Increment(ref step);
            lock (connections)
                foreach (Connection connection in connections.ToArray())
                    connection.SendUpdates(now);
        }

        internal int Step
        {
            get { return step; }
        }

        internal string NextId(string prefix)
        {
            return prefix + Interlocked.Increment(ref nextId);
        }

        internal bool Knows(string symbol)
        {
            return symbols.Contains(symbol);
        }

        internal List<string> Symbols
        {
            get { return symbols; }
        }

        /// <summary>
        /// The book of a symbol at a step: levels (up to 5) each side around a middle price that
        /// the symbol gives and the step moves, one tick apart, with sizes that change by step.
        /// </summary>
        internal static Book GetBook(string symbol, int step, int depth)
        {
            int sum = 0;
            foreach (char c in symbol)
                sum += c;
            double basePrice = 1 + (sum % 100) / 50.0;
            double tick = Math.Round(basePrice / 10000, 5);
            int wave = step % 8 < 4 ? step % 8 : 8 - step % 8;
            double middle = basePrice + tick * (wave - 2);
            Book book = new Book();
            for (int level = 0; level < (depth <= 0 ? 5 : Math.Min(depth, 5)); level++)
            {
                int size = 100000 * (level + 1 + step % 3);
                book.Bids.Add(new KeyValuePair<double, int>(Math.Round(middle - tick * (level + 1), 5), size));
                book.Asks.Add(new KeyValuePair<double, int>(Math.Round(middle + tick * (level + 1), 5), size));
            }
            book.TradePrice = step % 2 == 0 ? book.Bids[0].Key : book.Asks[0].Key;
            book.TradeSize = 100000 * (1 + step % 5);
            return book;
        }

        internal Order Find(string clOrdID)
        {
            lock (orders)
            {
                Order order;
                orders.TryGetValue(clOrdID, out order);
                return order;
            }
        }

        internal bool Add(Order order)
        {
            lock (orders)
            {
                if (orders.ContainsKey(order.ClOrdID))
                    return false;
                orders.Add(order.ClOrdID, order);
                return true;
            }
        }

        internal void Rename(Order order, string clOrdID)
        {
            lock (orders)
            {
                orders.Remove(order.ClOrdID);
                order.OrigClOrdID = order.ClOrdID;
                order.ClOrdID = clOrdID;
                orders[clOrdID] = order;
            }
        }
    }

    internal class Book
    {
        public readonly List<KeyValuePair<double, int>> Bids = new List<KeyValuePair<double, int>>();
        public readonly List<KeyValuePair<double, int>> Asks = new List<KeyValuePair<double, int>>();
        public double TradePrice;
        public int TradeSize;
    }

    internal class Order
    {
        public string ClOrdID;
        public string OrigClOrdID;
        public string OrderID;
        public string Symbol;
        public char Side;
        public char OrdType;
        public double OrderQty;
        public double Price;
        public double CumQty;
        public double AvgPx;
        public char OrdStatus;
        public Message Request;
    }

    internal class Subscription
    {
        public string MDReqID;
        public string Symbol;
        public int MarketDepth;
        public int MDUpdateType;
        public string EntryTypes;
        public Dictionary<string, KeyValuePair<double, int>> Levels = new Dictionary<string, KeyValuePair<double, int>>();
    }
}

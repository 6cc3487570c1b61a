// Stand-in for IQConnect, the IQFeed client program, which can't be had here. The IQFeed provider
// (005) starts it (IQConnect.exe, the native program beside this one, runs it under that name) and
// talks to it over four TCP ports on 127.0.0.1 whose numbers it reads from the registry (HKCU
// Software\DTN\IQFeed\Startup): admin, level 1, level 2 and lookup. This server listens on the
// ports the registry names (and ends if one is taken); where it names none, on free ones that it
// writes there at once, since the provider reads them only once a process; it also registers
// itself as installed (HKLM SOFTWARE\DTN\IQFeed, EXEDIR). It answers in
// the line protocol that 005 parses: the admin stats line and S,CONNECT; level 1 watches (w, r)
// with trades and quotes in the fields the client selects; level 2 depth; history lookups of ticks
// (HTT), interval bars (HIT) and daily bars (HDT). Prices are worked out from the symbol and the
// time. A symbol of other than upper-case letters, digits and . - # is unknown; a leading @ marks
// futures, whose depth has five levels. It ends when no client has been connected for 30 seconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace IQConnectServer
{
    public class Server
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static readonly TimeSpan SessionOpen = new TimeSpan(9, 30, 0);
        private static readonly TimeSpan SessionClose = new TimeSpan(16, 0, 0);

        private readonly List<Client> level1 = new List<Client>();
        private readonly List<Client> level2 = new List<Client>();
        private readonly DateTime started = DateTime.Now;
        private bool connected;
        private int clients;
        private DateTime idleSince = DateTime.Now;

        public static void Main(string[] args)
        {
            Server server = new Server();
            // Started with -autoconnect it is connected to the feed at once; otherwise when the
            // admin port asks (S,CONNECT).
            server.connected = Array.IndexOf(args, "-autoconnect") >= 0;
            server.Run();
        }

        private void Run()
        {
            string[] names = { "Level1Port", "Level2Port", "LookupPort", "AdminPort" };
            Action<Client>[] serve = { ServeLevel1, ServeLevel2, ServeLookup, ServeAdmin };
            TcpListener[] listeners = new TcpListener[names.Length];
            int[] ports = new int[names.Length];
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DTN\IQFeed\Startup"))
                for (int i = 0; i < names.Length; i++)
                {
                    int.TryParse(key == null ? null : Convert.ToString(key.GetValue(names[i]), Invariant), out ports[i]);
                    listeners[i] = new TcpListener(IPAddress.Loopback, ports[i]);
                    try
                    {
                        listeners[i].Start();
                    }
                    catch (SocketException ex)
                    {
                        Console.Error.WriteLine("IQConnect stand-in: {0} {1}: {2}", names[i], ports[i], ex.Message);
                        return;
                    }
                }
            if (Array.IndexOf(ports, 0) >= 0)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DTN\IQFeed\Startup"))
                    for (int i = 0; i < names.Length; i++)
                        if (ports[i] == 0)
                            key.SetValue(names[i], ((IPEndPoint)listeners[i].LocalEndpoint).Port.ToString(Invariant));
            for (int i = 0; i < names.Length; i++)
                Accept(listeners[i], serve[i]);
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DTN\IQFeed"))
                    key.SetValue("EXEDIR", AppDomain.CurrentDomain.BaseDirectory);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("IQConnect stand-in: not registered as installed ({0}); set MONO_REGISTRY_PATH to a folder of yours", ex.Message);
            }
            Console.WriteLine("IQConnect stand-in on 127.0.0.1, ports in the registry (HKCU Software\\DTN\\IQFeed\\Startup)");
            while (clients > 0 || DateTime.Now - idleSince < TimeSpan.FromSeconds(30))
            {
                Thread.Sleep(200);
                foreach (Client client in Clients(level1))
                    foreach (string symbol in client.Watched())
                    {
                        int n = client.Next(symbol);
                        if (n >= 0)
                            client.Send(Level1Update(client.Fields, symbol, n));
                    }
                foreach (Client client in Clients(level2))
                    foreach (string symbol in client.Watched())
                    {
                        int n = client.Next(symbol);
                        if (n >= 0)
                            client.Send(DepthRow("2", symbol, n % Levels(symbol), n));
                    }
            }
        }

        private void Accept(TcpListener listener, Action<Client> serve)
        {
            Thread thread = new Thread(delegate ()
            {
                while (true)
                {
                    Client client = new Client(listener.AcceptSocket());
                    Interlocked.Increment(ref clients);
                    Thread session = new Thread(delegate ()
                    {
                        try
                        {
                            serve(client);
                        }
                        catch (IOException)
                        {
                        }
                        finally
                        {
                            lock (level1)
                                level1.Remove(client);
                            lock (level2)
                                level2.Remove(client);
                            client.Close();
                            idleSince = DateTime.Now;
                            Interlocked.Decrement(ref clients);
                        }
                    });
                    session.IsBackground = true;
                    session.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private static Client[] Clients(List<Client> list)
        {
            lock (list)
                return list.ToArray();
        }

        /// <summary>
        /// The stats line comes first; field 12 is the state of the connection to the feed.
        /// </summary>
        private void ServeAdmin(Client client)
        {
            client.Send(string.Format(Invariant, "S,STATS,127.0.0.1,0,500,{0},{1},0,0,0,{2:MMM dd h:mmtt},{3:MMM dd h:mmtt},{4},6.0.0.0,stand-in,0,0,0,0,",
                Clients(level1).Sum(c => c.Watched().Length), clients, started, DateTime.Now, connected ? "Connected" : "Not Connected"));
            string line;
            while ((line = client.ReadLine()) != null)
                if (line == "S,CONNECT" && !connected)
                {
                    connected = true;
                    foreach (Client watcher in Clients(level1))
                        watcher.Send("S,SERVER CONNECTED,");
                }
        }

        private void ServeLevel1(Client client)
        {
            lock (level1)
                level1.Add(client);
            if (connected)
                client.Send("S,SERVER CONNECTED,");
            string line;
            while ((line = client.ReadLine()) != null)
                if (line.StartsWith("S,SELECT UPDATE FIELDS,"))
                    client.Fields = line.Split(',').Skip(2).Where(field => field.Length > 0).ToArray();
                else
                    Watch(client, line);
        }

        private void ServeLevel2(Client client)
        {
            lock (level2)
                level2.Add(client);
            string line;
            while ((line = client.ReadLine()) != null)
                if (Watch(client, line) && line[0] == 'w')
                {
                    // The book as it stands: one summary row a level.
                    string symbol = line.Substring(1);
                    for (int level = 0; level < Levels(symbol); level++)
                        client.Send(DepthRow("Z", symbol, level, 0));
                }
        }

        /// <summary>
        /// wSYMBOL watches a symbol, rSYMBOL stops; an unknown symbol is answered n,SYMBOL. True
        /// for a command on a known symbol.
        /// </summary>
        private static bool Watch(Client client, string line)
        {
            if (line.Length < 2 || (line[0] != 'w' && line[0] != 'r'))
                return false;
            string symbol = line.Substring(1);
            if (!Known(symbol))
            {
                client.Send("n," + symbol + ",");
                return false;
            }
            client.Watch(symbol, line[0] == 'w');
            return true;
        }

        private static void ServeLookup(Client client)
        {
            string line;
            while ((line = client.ReadLine()) != null)
            {
                string[] items = line.Split(',');
                if (items[0] == "S")
                    continue;
                string id = items[0] == "HIT" && items.Length > 9 ? items[9] : items[0] == "HTT" && items.Length > 8 ? items[8] : items[0] == "HDT" && items.Length > 6 ? items[6] : null;
                if (id == null)
                {
                    client.Send("E,!SYNTAX_ERROR!,");
                    continue;
                }
                if (!Known(items[1]))
                {
                    client.Send(id + ",E,Invalid symbol.,");
                    continue;
                }
                List<string> rows;
                try
                {
                    rows = History(items);
                }
                catch (FormatException)
                {
                    client.Send(id + ",E,!SYNTAX_ERROR!,");
                    continue;
                }
                if (rows.Count == 0)
                {
                    client.Send(id + ",E,!NO_DATA!,");
                    continue;
                }
                StringBuilder reply = new StringBuilder();
                foreach (string row in rows)
                    reply.Append(id).Append(',').Append(row).Append("\r\n");
                reply.Append(id).Append(",!ENDMSG!,");
                client.Send(reply.ToString());
            }
        }

        /// <summary>
        /// The rows of a history command, without the request id: ticks (HTT), bars of an interval
        /// of seconds (HIT) or days (HDT) of the session of each weekday between its begin and end,
        /// at most the number asked for, oldest first unless the direction is 0.
        /// </summary>
        private static List<string> History(string[] items)
        {
            string symbol = items[1];
            List<string> rows = new List<string>();
            string command = items[0];
            int interval = command == "HIT" ? int.Parse(items[2], Invariant) : 0;
            int first = command == "HIT" ? 3 : 2;
            string format = command == "HDT" ? "yyyyMMdd" : "yyyyMMdd HHmmss";
            DateTime begin = DateTime.ParseExact(items[first], format, Invariant);
            DateTime end = DateTime.ParseExact(items[first + 1], format, Invariant);
            string max = items[first + 2];
            string direction = items[command == "HDT" ? 5 : first + 5];
            if (interval <= 0 && command == "HIT")
                throw new FormatException();
            for (DateTime day = begin.Date; day <= end; day = day.AddDays(1))
            {
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                    continue;
                long total = 0;
                if (command == "HDT")
                {
                    double open = Price(symbol, day + SessionOpen), close = Price(symbol, day + SessionClose);
                    rows.Add(string.Format(Invariant, "{0:yyyy-MM-dd},{1:0.00},{2:0.00},{3:0.00},{4:0.00},{5},0,",
                        day, Math.Max(open, close) * 1.005, Math.Min(open, close) * 0.995, open, close, 100000 + (int)day.DayOfWeek * 1000));
                }
                else if (command == "HIT")
                    for (DateTime start = day + SessionOpen; start < day + SessionClose; start = start.AddSeconds(interval))
                    {
                        DateTime stamp = start.AddSeconds(interval);
                        if (start < begin || stamp > end)
                            continue;
                        double open = Price(symbol, start), close = Price(symbol, stamp);
                        long volume = 100 * (interval / 60 + 1);
                        total += volume;
                        rows.Add(string.Format(Invariant, "{0:yyyy-MM-dd HH:mm:ss},{1:0.00},{2:0.00},{3:0.00},{4:0.00},{5},{6},{7},",
                            stamp, Math.Max(open, close) + 0.05, Math.Min(open, close) - 0.05, open, close, total, volume, interval / 60 + 1));
                    }
                else
                {
                    // A trade before the session is an extended-hours one (basis E); then one
                    // every half hour of the session (basis C).
                    for (DateTime time = day.AddHours(8); time < day + SessionClose; time = time < day + SessionOpen ? day + SessionOpen : time.AddMinutes(30))
                    {
                        if (time < begin || time > end)
                            continue;
                        double last = Price(symbol, time);
                        int size = 100 * (1 + time.Minute % 7);
                        total += size;
                        rows.Add(string.Format(Invariant, "{0:yyyy-MM-dd HH:mm:ss.ffffff},{1:0.00},{2},{3},{4:0.00},{5:0.00},{6},{7},11,01,",
                            time, last, size, total, last - 0.01, last + 0.01, rows.Count + 1, time < day + SessionOpen ? 'E' : 'C'));
                    }
                }
            }
            int count;
            if (int.TryParse(max, NumberStyles.Integer, Invariant, out count) && count < rows.Count)
                rows.RemoveRange(count, rows.Count - count);
            if (direction == "0")
                rows.Reverse();
            return rows;
        }

        /// <summary>
        /// A level 1 update in the fields the client selected; even updates are trades (message
        /// contents C), odd ones quotes (b, a).
        /// </summary>
        private static string Level1Update(string[] fields, string symbol, int n)
        {
            double last = Price(symbol, n);
            int size = 100 * (1 + n % 5);
            StringBuilder line = new StringBuilder("Q,");
            foreach (string field in fields)
            {
                switch (field)
                {
                    case "Symbol":
                        line.Append(symbol);
                        break;
                    case "Last":
                    case "Extended Trade":
                        line.Append(last.ToString("0.00", Invariant));
                        break;
                    case "Last Size":
                    case "Extended Trade Size":
                    case "Bid Size":
                    case "Ask Size":
                        line.Append(size);
                        break;
                    case "Message Contents":
                        line.Append(n % 2 == 0 ? "C" : "ba");
                        break;
                    case "Bid":
                        line.Append((last - 0.01).ToString("0.00", Invariant));
                        break;
                    case "Ask":
                        line.Append((last + 0.01).ToString("0.00", Invariant));
                        break;
                }
                line.Append(',');
            }
            return line.ToString();
        }

        /// <summary>
        /// A level 2 row: Z for the book as it stands, 2 for an update. Futures levels are market
        /// maker ids MD01, MD02, ...; any other symbol has the one level of its market.
        /// </summary>
        private static string DepthRow(string code, string symbol, int level, int n)
        {
            double bid = Price(symbol, n) - 0.01 * (level + 1), ask = Price(symbol, n) + 0.01 * (level + 1);
            string marketMaker = Levels(symbol) == 1 ? "NSDQ" : "MD" + (level + 1).ToString("00", Invariant);
            DateTime now = DateTime.Now;
            return string.Format(Invariant, "{0},{1},{2},{3:0.00},{4:0.00},{5},{6},{7:HH:mm:ss.fff},{7:yyyy-MM-dd},52,{7:HH:mm:ss.fff},T,T,T,",
                code, symbol, marketMaker, bid, ask, 10 * (level + 1 + n % 3), 10 * (level + 2 + n % 3), now);
        }

        private static int Levels(string symbol)
        {
            return symbol[0] == '@' ? 5 : 1;
        }

        private static bool Known(string symbol)
        {
            string name = symbol.StartsWith("@") ? symbol.Substring(1) : symbol;
            return name.Length > 0 && name.All(c => (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '#');
        }

        /// <summary>
        /// A price of the symbol between 10 and 500, moving a little with n.
        /// </summary>
        private static double Price(string symbol, long n)
        {
            int hash = symbol.Aggregate(17, (h, c) => unchecked(h * 31 + c));
            double basePrice = 10 + (hash & 0x7fffffff) % 4900 / 10.0;
            return Math.Round(basePrice * (1 + 0.01 * Math.Sin(n / 7.0)), 2);
        }

        private static double Price(string symbol, DateTime time)
        {
            return Price(symbol, time.Ticks / TimeSpan.TicksPerMinute);
        }

        /// <summary>
        /// One connection: lines in, lines out (ending CR LF), and on the level ports the watched
        /// symbols with a count of the updates each has had.
        /// </summary>
        private class Client
        {
            private readonly Socket socket;
            private readonly StreamReader reader;
            private readonly Dictionary<string, int> watched = new Dictionary<string, int>();

            public string[] Fields = { "Symbol", "Last", "Last Size", "Message Contents", "Bid", "Ask", "Bid Size", "Ask Size" };

            public Client(Socket socket)
            {
                this.socket = socket;
                reader = new StreamReader(new NetworkStream(socket), Encoding.ASCII);
            }

            public string ReadLine()
            {
                return reader.ReadLine();
            }

            public void Send(string line)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
                lock (socket)
                    try
                    {
                        socket.Send(bytes);
                    }
                    catch (SocketException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
            }

            public void Watch(string symbol, bool watch)
            {
                lock (watched)
                    if (!watch)
                        watched.Remove(symbol);
                    else if (!watched.ContainsKey(symbol))
                        watched.Add(symbol, 0);
            }

            public string[] Watched()
            {
                lock (watched)
                    return watched.Keys.ToArray();
            }

            /// <summary>
            /// The number of the symbol's next update; -1 once it is no longer watched.
            /// </summary>
            public int Next(string symbol)
            {
                lock (watched)
                {
                    int n;
                    if (!watched.TryGetValue(symbol, out n))
                        return -1;
                    watched[symbol] = n + 1;
                    return n;
                }
            }

            public void Close()
            {
                socket.Close();
            }
        }
    }
}

// Stand-in for Kibot's web service, which can't be reached here. It serves the two requests the
// Kibot provider (009) makes, GetHistoricalData and the contract list, on this machine. The
// provider keeps its own address: point it here as an HTTP proxy (http_proxy=http://127.0.0.1:PORT,
// or WebRequest.DefaultWebProxy), and this server answers the proxied request. Prices are worked
// out from the symbol, interval and dates of each request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace KibotServer
{
    public class Server : Stubs.TcpServer
    {
        private readonly string[] contracts;

        /// <summary>
        /// contracts: "SYMBOL:ASSETTYPE" (STOCKS, FUTURES, INDEX, FOREX, OPTIONS) for the contract list.
        /// </summary>
        public Server(int port, string[] contracts)
            : base(port)
        {
            this.contracts = contracts;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            string[] contracts = args.Length > 1 ? args[1].Split(',') : new string[] { "MSFT:STOCKS", "IBM:STOCKS", "ES:FUTURES", "EURUSD:FOREX", "SPX:INDEX" };
            Server server = new Server(port, contracts);
            server.Start();
            Console.WriteLine("Kibot stand-in listening on 127.0.0.1:{0}; Ctrl+C ends it", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                }
                string body;
                try
                {
                    body = Answer(new Uri(new Uri("http://www.kibot.com"), requestLine.Split(' ')[1]));
                }
                catch (Exception ex)
                {
                    body = "500 Internal error: " + ex.Message + "\r\n";
                }
                byte[] content = Encoding.ASCII.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        public string Answer(Uri uri)
        {
            if (uri.AbsolutePath.Equals("/Contracts/UU", StringComparison.OrdinalIgnoreCase))
            {
                StringBuilder list = new StringBuilder("Symbol\tDescription\tAssetType\r\n");
                foreach (string contract in contracts)
                {
                    string[] parts = contract.Split(':');
                    list.AppendFormat("{0}\t\"{0} contract\"\t{1}\r\n", parts[0], parts[1]);
                }
                return list.ToString();
            }
            if (!uri.AbsolutePath.Equals("/uu.asmx/GetHistoricalData", StringComparison.OrdinalIgnoreCase))
                return "404 Not found\r\n";

            Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                    query[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
            string value;
            // Any non-empty user passes and the password is never read, unlike the real service,
            // which checks the credentials.
            if (!query.TryGetValue("user", out value) || value.Length == 0)
                return "401 Invalid user name or password\r\n";
            string symbol = query["symbol"];
            string interval = query["interval"];
            DateTime start = DateTime.ParseExact(query["startDate"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime end = query.TryGetValue("endDate", out value) ? DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture) : DateTime.Today;
            bool regularSession = query.TryGetValue("rth", out value) && value == "1";

            StringBuilder data = new StringBuilder();
            Random random = new Random(symbol.GetHashCode() ^ start.GetHashCode());
            double price = 20 + Math.Abs(symbol.GetHashCode() % 200);
            int minutes;
            for (DateTime day = start; day <= end; day = day.AddDays(1))
            {
                // Only weekends are skipped, so exchange holidays get bars too, which real market
                // history does not have.
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                    continue;
                if (interval == "daily")
                {
                    AppendBar(data, day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), random, ref price, 100000);
                }
                else if (interval == "tick")
                {
                    DateTime time = day.AddHours(9.5);
                    for (int i = 0; i < 20; i++, time = time.AddSeconds(random.Next(1, 60)))
                    {
                        price = Math.Round(price + (random.NextDouble() - 0.5) * 0.1, 2);
                        data.AppendFormat(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd,HH:mm:ss.ffffff},{1:0.00},{2:0.00},{3:0.00},{4}\r\n", time, price, price - 0.01, price + 0.01, random.Next(1, 10) * 100);
                    }
                }
                else if (int.TryParse(interval, out minutes))
                {
                    DateTime open = regularSession ? day.AddHours(9.5) : day;
                    DateTime close = regularSession ? day.AddHours(16) : day.AddDays(1);
                    for (DateTime time = open; time < close; time = time.AddMinutes(minutes))
                        AppendBar(data, time.ToString("yyyy-MM-dd,HH:mm:ss", CultureInfo.InvariantCulture), random, ref price, 1000);
                }
                else
                {
                    return "405 Data request error: unknown interval " + interval + "\r\n";
                }
            }
            return data.Length > 0 ? data.ToString() : "III No data\r\n";
        }

        private static void AppendBar(StringBuilder data, string time, Random random, ref double price, int volume)
        {
            double open = price;
            double close = Math.Round(open + (random.NextDouble() - 0.5), 2);
            double high = Math.Max(open, close) + Math.Round(random.NextDouble() * 0.3, 2);
            double low = Math.Min(open, close) - Math.Round(random.NextDouble() * 0.3, 2);
            data.AppendFormat(CultureInfo.InvariantCulture, "{0},{1:0.00},{2:0.00},{3:0.00},{4:0.00},{5}\r\n", time, open, high, low, close, random.Next(1, 100) * volume);
            price = close;
        }
    }
}

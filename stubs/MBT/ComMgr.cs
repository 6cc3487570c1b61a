// Stands in for the MBT SDK's COM libraries (MBTCOMLib, MBTQUOTELib, MBTORDERSLib), whose
// communication manager logs in to MB Trading's quote and order servers, which can't be reached
// here. Plain classes with only the members the MBTrading provider calls: the manager logs a user
// in (this file, with the market's prices), the quotes object streams level 1 quotes, trades and
// level 2 of the symbols advised (Quotes.cs), and the order client lists the user's accounts and
// the routes, and takes orders (Orders.cs, Accounts.cs). Everything runs in process, and every
// event is raised on the manager's own thread, a moment after the call that causes it, as the
// servers' answers would arrive.
using System;
using System.Collections.Generic;
using System.Threading;
using MBTORDERSLib;
using MBTQUOTELib;

namespace MBTCOMLib
{
    /// <summary>
    /// The servers whose connection state is reported.
    /// </summary>
    public enum enumServerIndex
    {
        SERVER_INDEX_NYC_QUOTE,
        SERVER_INDEX_CHICAGO_QUOTE
    }

    public enum enumConnectionState
    {
        enumConnectionState_OPENED,
        enumConnectionState_CLOSED
    }

    public class MbtComMgr
    {
        /// <summary>
        /// The servers' answers arrive this long after the request.
        /// </summary>
        private static readonly TimeSpan Latency = TimeSpan.FromMilliseconds(20);

        private readonly List<KeyValuePair<DateTime, Action>> queue = new List<KeyValuePair<DateTime, Action>>();
        private Thread thread;

        public MbtComMgr()
        {
            Quotes = new MbtQuotes(this);
            OrderClient = new MbtOrderClient(this);
        }

        public MbtQuotes Quotes { get; private set; }

        public MbtOrderClient OrderClient { get; private set; }

        public string NavVersion
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// The SDK shows its splash window while it logs in when this is set; the stand-in shows
        /// none.
        /// </summary>
        public bool EnableSplash { get; set; }

        /// <summary>
        /// Logs the user in: an empty user name or password is refused. The host is the index of
        /// the servers to log in to; the stand-in's servers are in process, so any index leads to
        /// them. The quote servers then open, one after the other.
        /// </summary>
        public bool DoLogin(int host, string user, string password)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
                return false;
            if (thread == null)
            {
                thread = new Thread(Run);
                thread.Name = "MBT communication manager";
                thread.IsBackground = true;
                thread.Start();
            }
            OrderClient.Login(user);
            Post(delegate { Quotes.SetState(enumServerIndex.SERVER_INDEX_NYC_QUOTE, enumConnectionState.enumConnectionState_OPENED); });
            Post(delegate { Quotes.SetState(enumServerIndex.SERVER_INDEX_CHICAGO_QUOTE, enumConnectionState.enumConnectionState_OPENED); });
            return true;
        }

        /// <summary>
        /// Runs the action on the manager's thread, a moment from now, after those posted before.
        /// </summary>
        internal void Post(Action action)
        {
            lock (queue)
            {
                queue.Add(new KeyValuePair<DateTime, Action>(DateTime.Now + Latency, action));
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Runs the posted actions in turn and, at every step of the market, publishes the prices
        /// of the advised symbols and fills the orders the market has reached.
        /// </summary>
        private void Run()
        {
            long step = Market.Step();
            while (true)
            {
                Action action = null;
                lock (queue)
                {
                    if (queue.Count > 0 && queue[0].Key <= DateTime.Now)
                    {
                        action = queue[0].Value;
                        queue.RemoveAt(0);
                    }
                    else
                        Monitor.Wait(queue, 10);
                }
                if (action != null)
                    action();
                if (Market.Step() != step)
                {
                    step = Market.Step();
                    Quotes.Publish();
                    OrderClient.Match();
                }
            }
        }
    }

    /// <summary>
    /// The stand-in's market: each symbol's price is worked out from its letters (10.00 to
    /// 409.99) and moves a cent at each step of 200 ms, up five cents and back down; the bid
    /// and ask are a cent under and over it.
    /// </summary>
    internal static class Market
    {
        public const double Tick = 0.01;

        public static long Step()
        {
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond / 200;
        }

        private static int Hash(string symbol)
        {
            int hash = 0;
            foreach (char c in symbol)
                hash = (hash * 31 + c) & 0xFFFFFF;
            return hash;
        }

        public static double Price(string symbol)
        {
            int wave = (int)(Step() % 10);
            return Math.Round(10 + Hash(symbol) % 40000 / 100.0 + (wave < 5 ? wave : 10 - wave) * Tick, 2);
        }

        public static double Bid(string symbol)
        {
            return Math.Round(Price(symbol) - Tick, 2);
        }

        public static double Ask(string symbol)
        {
            return Math.Round(Price(symbol) + Tick, 2);
        }

        /// <summary>
        /// The size at the best bid and ask: 100 to 900 shares.
        /// </summary>
        public static int Size(string symbol)
        {
            return 100 * (1 + Hash(symbol) % 9);
        }
    }
}

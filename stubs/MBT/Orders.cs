// Stands in for the order client of the MBT SDK's order library (MBTORDERSLib): it logs the user
// in to the order server, lists the accounts and routes (Accounts.cs), and takes orders, which it
// fills against the stand-in's market (ComMgr.cs) and reports through its events. Plain classes
// with only the members the MBTrading provider calls.
using System;
using System.Collections.Generic;
using System.Threading;
using MBTCOMLib;

namespace MBTORDERSLib
{
    public delegate void OrderEvent(MbtOpenOrder pOpenOrder);
    public delegate void OrderHistoryEvent(MbtOrderHistory pOrderHistory);

    /// <summary>
    /// Takes orders and reports them. Each order is first reported by its history: the token that
    /// Submit returned with the order's number (MBTORDER_TOKEN), then its acknowledgement
    /// (MBTORDER_ACKNOWLEDGE), or its rejection (MBTORDER_CANCELED) when the account lacks the
    /// buying power or the order is not one the market takes. It fills, at most the size shown at
    /// the best price at each step of the market, when the market reaches it (MBTORDER_MODIFIED,
    /// with the fill's price and quantity). A cancel is reported as taken (MBTORDER_OUT), then the
    /// order as taken out (MBTORDER_OUT_BY_SYSTEM), as is an immediate-or-cancel order the market
    /// does not fill at once. A replace takes the order out at the market (MBTORDER_OUT_BY_EXCHANGE)
    /// and puts it back with the new terms (MBTORDER_REPLACE_TOKEN), or is rejected
    /// (MBTORDER_REPLACE_REJECTED) when the order is no longer open or the new quantity is not
    /// above what is filled.
    /// </summary>
    public class MbtOrderClient
    {
        private const int Buy = 10000, Sell = 10001;
        private const int ImmediateOrCancel = 10010;
        private const int Limit = 10030, Market = 10031, Stop = 10032, StopLimit = 10033;

        private readonly MbtComMgr comMgr;
        private readonly Dictionary<string, MbtOpenOrder> orders = new Dictionary<string, MbtOpenOrder>();
        private readonly List<MbtPosition> positions = new List<MbtPosition>();
        private string user;
        private bool loggedIn;
        private int lastToken;
        private int lastOrderNumber;
        private int lastExecId;

        internal MbtOrderClient(MbtComMgr comMgr)
        {
            this.comMgr = comMgr;
            Accounts = new MbtAccounts();
            Routes = new List<MbtRoute>(MbtRoute.All);
        }

        public event OrderEvent OnOrderPendingNew;
        public event OrderEvent OnOrderAcknowledge;
        public event OrderEvent OnOrderModified;
        public event OrderEvent OnOrderPendingCancel;
        public event OrderEvent OnOrderPendingReplace;
        public event OrderEvent OnOrderRejected;
        public event OrderHistoryEvent OnOrderHistory;

        public MbtAccounts Accounts { get; private set; }

        public List<MbtRoute> Routes { get; private set; }

        /// <summary>
        /// The positions of the user's accounts, as they stand now.
        /// </summary>
        public List<MbtPosition> Positions
        {
            get
            {
                lock (positions)
                    return new List<MbtPosition>(positions);
            }
        }

        /// <summary>
        /// The SDK asks the user to confirm each order unless this is set; the stand-in asks
        /// nothing.
        /// </summary>
        public bool SilentMode { get; set; }

        /// <summary>
        /// The user's accounts: a margin account of 100,000 dollars and a cash account of 25,000,
        /// numbered after the user. They stay the same for the manager's later logins.
        /// </summary>
        internal void Login(string user)
        {
            if (this.user != user)
            {
                this.user = user;
                Accounts.Clear();
                Accounts.Add(new MbtAccount(this, user, user.ToUpperInvariant() + "1", enumAcctType.enumAcctTypeMargin, 100000));
                Accounts.Add(new MbtAccount(this, user, user.ToUpperInvariant() + "2", enumAcctType.enumAcctTypeCash, 25000));
            }
            loggedIn = true;
        }

        public void Disconnect()
        {
            loggedIn = false;
        }

        /// <summary>
        /// Sends an order; false, with the reason in the message, when the client is logged out,
        /// the account is not one of the user's, or the route is unknown (no route is the smart
        /// route, MBTX). Else the message is the order's token, which its first history names.
        /// The dates, option terms and further options are taken and not read.
        /// </summary>
        public bool Submit(int buySell, int quantity, string symbol, double price, double stopPrice, int timeInForce, int capacity, int orderType, int volumeType, int displayQuantity, MbtAccount account, string route, string prefMMID, double trailingOffset, double discPrice, DateTime goodTillDate, DateTime activationTime, int expirationMonth, int expirationYear, double strikePrice, string extra1, int extra2, int extra3, int extra4, string extra5, bool extra6, ref string message)
        {
            if (!loggedIn)
                return Refuse("Not logged in", ref message);
            if (account == null || !Accounts.Contains(account))
                return Refuse("Unknown account", ref message);
            if (string.IsNullOrEmpty(route))
                route = MbtRoute.All[0].Route;
            if (Array.Find(MbtRoute.All, delegate (MbtRoute r) { return r.Route == route; }) == null)
                return Refuse("Unknown route " + route, ref message);

            MbtOpenOrder order = new MbtOpenOrder();
            order.Token = message = "T" + Interlocked.Increment(ref lastToken);
            order.Account = account;
            order.BuySell = buySell;
            order.Quantity = quantity;
            order.Symbol = symbol;
            order.Price = price;
            order.StopPrice = stopPrice;
            order.TimeInForce = timeInForce;
            order.Capacity = capacity;
            order.OrderType = orderType;
            order.VolumeType = volumeType;
            order.DisplayQuantity = displayQuantity;
            order.Route = route;
            order.PrefMMID = prefMMID;
            order.TrailingOffset = trailingOffset;
            order.DiscPrice = discPrice;
            order.TraderID = user;
            order.Date = order.UTCDateTime = DateTime.UtcNow;
            comMgr.Post(delegate { Open(order); });
            return true;
        }

        /// <summary>
        /// Cancels an open order; false, with the reason in the message, when the order is not
        /// open.
        /// </summary>
        public bool Cancel(string orderNumber, ref string message)
        {
            MbtOpenOrder order = Find(orderNumber);
            if (order == null || !order.Open)
                return Refuse("Order " + orderNumber + " is not open", ref message);
            comMgr.Post(delegate
            {
                if (!order.Open)
                    return;
                Raise(OnOrderPendingCancel, order);
                History(order, "MBTORDER_OUT", order.Price, order.Quantity, "Cancel taken");
                Out(order, "Canceled");
            });
            return true;
        }

        /// <summary>
        /// Replaces an order's quantity, type, time in force and prices; false, with the reason
        /// in the message, when the order is unknown. The market rejects it for a closed order, a
        /// quantity not above the filled, or a rest that a new order could not be (Check).
        /// </summary>
        public bool Replace(string orderNumber, int quantity, int displayQuantity, int orderType, int timeInForce, double price, double stopPrice, double trailingOffset, double discPrice, int extra1, int extra2, bool extra3, ref string message)
        {
            MbtOpenOrder order = Find(orderNumber);
            if (order == null)
                return Refuse("Unknown order " + orderNumber, ref message);
            comMgr.Post(delegate
            {
                MbtOpenOrder rest = new MbtOpenOrder { Account = order.Account, BuySell = order.BuySell, Symbol = order.Symbol, Quantity = quantity - order.SharesFilled, OrderType = orderType, Price = price, StopPrice = stopPrice };
                string reason = !order.Open ? "Order " + orderNumber + " is not open" : rest.Quantity <= 0 ? "The quantity is not above the filled " + order.SharesFilled : Check(rest);
                if (reason != null)
                {
                    History(order, "MBTORDER_REPLACE_REJECTED", order.Price, order.Quantity, reason);
                    return;
                }
                Raise(OnOrderPendingReplace, order);
                History(order, "MBTORDER_OUT_BY_EXCHANGE", order.Price, order.Quantity, "Replace taken");
                order.Quantity = quantity;
                order.DisplayQuantity = displayQuantity;
                order.OrderType = orderType;
                order.TimeInForce = timeInForce;
                order.Price = price;
                order.StopPrice = stopPrice;
                order.TrailingOffset = trailingOffset;
                order.DiscPrice = discPrice;
                order.Triggered = false;
                History(order, "MBTORDER_REPLACE_TOKEN", order.Price, order.Quantity, "");
                Raise(OnOrderModified, order);
                Match(order);
            });
            return true;
        }

        /// <summary>
        /// Fills the open orders that the market has reached at its new step.
        /// </summary>
        internal void Match()
        {
            List<MbtOpenOrder> open;
            lock (orders)
                open = new List<MbtOpenOrder>(orders.Values);
            foreach (MbtOpenOrder order in open)
                if (order.Open && order.Acknowledged)
                    Match(order);
        }

        /// <summary>
        /// The server's side of a new order: its number, then its acknowledgement or rejection,
        /// and its first fill.
        /// </summary>
        private void Open(MbtOpenOrder order)
        {
            order.OrderNumber = (Interlocked.Increment(ref lastOrderNumber) + 1000).ToString();
            lock (orders)
                orders.Add(order.OrderNumber, order);
            Raise(OnOrderPendingNew, order);
            History(order, "MBTORDER_TOKEN", order.Price, order.Quantity, "");
            string reason = Check(order);
            if (reason != null)
            {
                Raise(OnOrderRejected, order);
                History(order, "MBTORDER_CANCELED", order.Price, order.Quantity, reason);
                return;
            }
            order.Open = order.Acknowledged = true;
            Raise(OnOrderAcknowledge, order);
            History(order, "MBTORDER_ACKNOWLEDGE", order.Price, order.Quantity, "");
            Match(order);
            if (order.Open && order.TimeInForce == ImmediateOrCancel)
                Out(order, "Immediate or cancel");
        }

        /// <summary>
        /// Why the market does not take the order, or null: a quantity that is not positive, a
        /// limit or stop price that is not, a price type the market has not, or a buy or short
        /// sale whose value (at its limit, else at the ask) is above the account's buying power.
        /// </summary>
        private static string Check(MbtOpenOrder order)
        {
            if (order.Quantity <= 0)
                return "The quantity must be positive";
            if (order.OrderType != Market && order.OrderType != Limit && order.OrderType != Stop && order.OrderType != StopLimit)
                return "Price type " + order.OrderType + " is not taken";
            if ((order.OrderType == Limit || order.OrderType == StopLimit) && order.Price <= 0 || (order.OrderType == Stop || order.OrderType == StopLimit) && order.StopPrice <= 0)
                return "The order's prices must be positive";
            double value = order.Quantity * (order.Price > 0 ? order.Price : MBTCOMLib.Market.Ask(order.Symbol));
            if (order.BuySell != Sell && value > order.Account.CurrentBP)
                return "The order's value " + value.ToString("F2") + " is above the buying power " + order.Account.CurrentBP.ToString("F2");
            return null;
        }

        /// <summary>
        /// Fills the order, up to the size at the best price, when the market reaches it: a market
        /// order at once, a limit order at the best price when that is at its limit or better, a
        /// stop order once the best price has reached its stop, as a market or limit order.
        /// </summary>
        private void Match(MbtOpenOrder order)
        {
            bool buy = order.BuySell == Buy;
            double best = buy ? MBTCOMLib.Market.Ask(order.Symbol) : MBTCOMLib.Market.Bid(order.Symbol);
            if ((order.OrderType == Stop || order.OrderType == StopLimit) && (buy ? best >= order.StopPrice : best <= order.StopPrice))
                order.Triggered = true;
            bool fills;
            switch (order.OrderType)
            {
                case Market: fills = true; break;
                case Limit: fills = buy ? best <= order.Price : best >= order.Price; break;
                case Stop: fills = order.Triggered; break;
                case StopLimit: fills = order.Triggered && (buy ? best <= order.Price : best >= order.Price); break;
                default: fills = false; break;
            }
            if (!fills)
                return;
            int quantity = Math.Min(order.Quantity - order.SharesFilled, MBTCOMLib.Market.Size(order.Symbol));
            order.SharesFilled += quantity;
            order.Open = order.SharesFilled < order.Quantity;
            GetPosition(order.Account, order.Symbol).Fill(buy ? quantity : -quantity, best);
            Raise(OnOrderModified, order);
            History(order, "MBTORDER_MODIFIED", best, quantity, "");
        }

        private MbtPosition GetPosition(MbtAccount account, string symbol)
        {
            lock (positions)
            {
                MbtPosition position = positions.Find(delegate (MbtPosition p) { return p.Account == account && p.Symbol == symbol; });
                if (position == null)
                    positions.Add(position = new MbtPosition(account, symbol));
                return position;
            }
        }

        private void Out(MbtOpenOrder order, string reason)
        {
            order.Open = false;
            History(order, "MBTORDER_OUT_BY_SYSTEM", order.Price, order.Quantity, reason);
        }

        private MbtOpenOrder Find(string orderNumber)
        {
            MbtOpenOrder order;
            lock (orders)
                orders.TryGetValue(orderNumber, out order);
            return order;
        }

        private void Raise(OrderEvent handler, MbtOpenOrder order)
        {
            if (handler != null)
                handler(order);
        }

        private void History(MbtOpenOrder order, string name, double price, int quantity, string message)
        {
            order.CurrentEvent = name;
            MbtOrderHistory history = new MbtOrderHistory(order, name, Interlocked.Increment(ref lastExecId), price, quantity, message);
            if (OnOrderHistory != null)
                OnOrderHistory(history);
        }

        private static bool Refuse(string reason, ref string message)
        {
            message = reason;
            return false;
        }
    }

    /// <summary>
    /// An order at the server, as it stands.
    /// </summary>
    public class MbtOpenOrder
    {
        public MbtAccount Account { get; internal set; }
        public bool Acknowledged { get; internal set; }
        public int BuySell { get; internal set; }
        public int Capacity { get; internal set; }
        public string CurrentEvent { get; internal set; }
        public DateTime Date { get; internal set; }
        public double DiscPrice { get; internal set; }
        public int DisplayQuantity { get; internal set; }
        public string OrderNumber { get; internal set; }
        public int OrderType { get; internal set; }
        public string PrefMMID { get; internal set; }
        public double Price { get; internal set; }
        public int Quantity { get; internal set; }
        public string RemoteID { get; internal set; }
        public string Route { get; internal set; }
        public int SharesFilled { get; internal set; }
        public double StopPrice { get; internal set; }
        public string Symbol { get; internal set; }
        public int TimeInForce { get; internal set; }
        public string Token { get; internal set; }
        public string TraderID { get; internal set; }
        public double TrailingOffset { get; internal set; }
        public DateTime UTCDateTime { get; internal set; }
        public int VolumeType { get; internal set; }

        public bool Replaceable
        {
            get { return Open; }
        }

        internal bool Open { get; set; }
        /// <summary>
        /// A stop order's stop has been reached.
        /// </summary>
        internal bool Triggered { get; set; }
    }

    /// <summary>
    /// One event of an order's history: the order as it stood, with the event's name, price,
    /// quantity and message.
    /// </summary>
    public class MbtOrderHistory
    {
        internal MbtOrderHistory(MbtOpenOrder order, string name, int execId, double price, int quantity, string message)
        {
            Account = order.Account;
            BuySell = order.BuySell;
            Capacity = order.Capacity;
            DiscPrice = order.DiscPrice;
            DisplayQuantity = order.DisplayQuantity;
            OrderNumber = order.OrderNumber;
            OrderType = order.OrderType;
            OrigTraderID = TraderID = order.TraderID;
            PrefMMID = order.PrefMMID;
            RemoteID = order.RemoteID;
            Route = order.Route;
            SharesFilled = order.SharesFilled;
            StopPrice = order.StopPrice;
            Symbol = order.Symbol;
            TimeInForce = order.TimeInForce;
            Token = order.Token;
            VolumeType = order.VolumeType;
            Event = name;
            ExecId = execId;
            Price = price;
            Quantity = quantity;
            Message = message;
            UTCDateTime = DateTime.UtcNow;
            Date = UTCDateTime.Date;
            Time = UTCDateTime.TimeOfDay;
        }

        public MbtAccount Account { get; private set; }
        public int BuySell { get; private set; }
        public int Capacity { get; private set; }
        public int ContractsAhead { get; private set; }
        public DateTime Date { get; private set; }
        public double DiscPrice { get; private set; }
        public int DisplayQuantity { get; private set; }
        public string Event { get; private set; }
        public int ExecId { get; private set; }
        public string Message { get; private set; }
        public string OrderNumber { get; private set; }
        public int OrderType { get; private set; }
        public string OrigTraderID { get; private set; }
        public string PrefMMID { get; private set; }
        public double Price { get; private set; }
        public int Quantity { get; private set; }
        public string RemoteID { get; private set; }
        public string Route { get; private set; }
        public int SharesFilled { get; private set; }
        public double StopPrice { get; private set; }
        public string Symbol { get; private set; }
        public TimeSpan Time { get; private set; }
        public int TimeInForce { get; private set; }
        public string Token { get; private set; }
        public string TraderID { get; private set; }
        public DateTime UTCDateTime { get; private set; }
        public int VolumeType { get; private set; }
    }
}

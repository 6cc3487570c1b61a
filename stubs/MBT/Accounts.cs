// Stands in for the accounts, positions and routes of the MBT SDK's order library (MBTORDERSLib):
// the user's two accounts, their positions from the fills of the day, and the routes orders can
// take. Plain classes with only the members the MBTrading provider and its accounts form call.
using System;
using System.Collections.Generic;
using MBTCOMLib;

namespace MBTORDERSLib
{
    public enum enumAcctType
    {
        enumAcctTypeCash,
        enumAcctTypeMargin
    }

    public enum enumAcctState
    {
        enumAcctStateNotLoaded,
        enumAcctStateLoaded
    }

    /// <summary>
    /// An account of the user. The morning values are the account's at login; the current ones
    /// follow the positions: the equity adds their realized and open profit, and buying power is
    /// four times the equity (twice overnight) less the value of the positions held.
    /// </summary>
    public class MbtAccount
    {
        private readonly MbtOrderClient client;

        internal MbtAccount(MbtOrderClient client, string customer, string account, enumAcctType type, double cash)
        {
            this.client = client;
            Bank = "MBT";
            Branch = "1";
            Customer = customer;
            Account = account;
            AcctType = type;
            BaseCurrency = "USD";
            MorningCash = MorningEquity = MorningExcess = cash;
            MorningBP = type == enumAcctType.enumAcctTypeMargin ? 4 * cash : cash;
            MornOvernightBP = type == enumAcctType.enumAcctTypeMargin ? 2 * cash : cash;
            MMRMultiplier = 1;
            PermedForEquities = PermedForFutures = true;
        }

        public string Account { get; private set; }
        public enumAcctType AcctType { get; private set; }
        public string Bank { get; private set; }
        public string BaseCurrency { get; private set; }
        public string Branch { get; private set; }
        public double Credit { get; private set; }
        public string Customer { get; private set; }
        public double MMRMultiplier { get; private set; }
        public double MorningBP { get; private set; }
        public double MorningCash { get; private set; }
        public double MorningEquity { get; private set; }
        public double MorningExcess { get; private set; }
        public double MornOvernightBP { get; private set; }
        public bool PermedForEquities { get; private set; }
        public bool PermedForForex { get; private set; }
        public bool PermedForFutures { get; private set; }
        public bool PermedForOptions { get; private set; }
        public enumAcctState State { get; private set; }

        /// <summary>
        /// Bank, branch, customer and account, separated by semicolons.
        /// </summary>
        public string SemiDelimited
        {
            get { return string.Join(";", Bank, Branch, Customer, Account); }
        }

        public double DailyRealizedPL
        {
            get { return Sum(delegate (MbtPosition p) { return p.RealizedPNL; }); }
        }

        public double CurrentEquity
        {
            get { return MorningEquity + DailyRealizedPL + Sum(delegate (MbtPosition p) { return p.OpenPNL; }); }
        }

        public double MMRUsed
        {
            get { return Sum(delegate (MbtPosition p) { return p.MMRUsed; }); }
        }

        public double CurrentExcess
        {
            get { return CurrentEquity - MMRUsed; }
        }

        public double CurrentBP
        {
            get { return MorningBP / MorningEquity * CurrentEquity - 4 * MMRUsed; }
        }

        public double CurrentOvernightBP
        {
            get { return MornOvernightBP / MorningEquity * CurrentEquity - 4 * MMRUsed; }
        }

        /// <summary>
        /// Asks the server for the account's values; the stand-in's are at hand, so the account
        /// is loaded at once.
        /// </summary>
        public void Load()
        {
            State = enumAcctState.enumAcctStateLoaded;
        }

        private double Sum(Func<MbtPosition, double> value)
        {
            double sum = 0;
            foreach (MbtPosition position in client.Positions)
                if (position.Account == this)
                    sum += value(position);
            return sum;
        }
    }

    public class MbtAccounts : List<MbtAccount>
    {
        /// <summary>
        /// The account whose SemiDelimited is the text, or null.
        /// </summary>
        public MbtAccount FindBySemiDelimited(string semiDelimited)
        {
            return Find(delegate (MbtAccount account) { return account.SemiDelimited == semiDelimited; });
        }
    }

    /// <summary>
    /// An account's position in a symbol, opened today: its size (positive long, negative short),
    /// its average price, and the profit of what has been closed. Margin is a quarter of its
    /// value.
    /// </summary>
    public class MbtPosition
    {
        internal MbtPosition(MbtAccount account, string symbol)
        {
            Account = account;
            Symbol = symbol;
            MMRPct = 25;
        }

        public MbtAccount Account { get; private set; }
        public string Symbol { get; private set; }
        public int AggregatePosition { get; private set; }
        public double IntradayPrice { get; private set; }
        public double RealizedPNL { get; private set; }
        public double Commission { get; private set; }
        public double MMRPct { get; private set; }
        public int OvernightPosition { get; private set; }
        public double OvernightPrice { get; private set; }
        public int PendingBuyShares { get; private set; }
        public int PendingSellShares { get; private set; }

        public int IntradayPosition
        {
            get { return AggregatePosition - OvernightPosition; }
        }

        public int CloseableShares
        {
            get { return Math.Abs(AggregatePosition); }
        }

        public double MMRUsed
        {
            get { return Math.Abs(AggregatePosition) * Market.Price(Symbol) * MMRPct / 100; }
        }

        internal double OpenPNL
        {
            get { return AggregatePosition * (Market.Price(Symbol) - IntradayPrice); }
        }

        /// <summary>
        /// Adds a fill (quantity negative for a sale): what closes the position realizes its
        /// profit, what opens or adds to it moves the average price.
        /// </summary>
        internal void Fill(int quantity, double price)
        {
            int closed = Math.Sign(quantity) != Math.Sign(AggregatePosition) ? Math.Min(Math.Abs(quantity), Math.Abs(AggregatePosition)) : 0;
            RealizedPNL += closed * Math.Sign(AggregatePosition) * (price - IntradayPrice);
            int opened = quantity - closed * Math.Sign(quantity);
            if (opened != 0)
                IntradayPrice = (IntradayPrice * (AggregatePosition + closed * Math.Sign(quantity)) + price * opened) / (AggregatePosition + quantity);
            AggregatePosition += quantity;
        }
    }

    /// <summary>
    /// A route orders can take to a market; the stand-in's routes all reach its one market.
    /// </summary>
    public class MbtRoute
    {
        internal static readonly MbtRoute[] All =
        {
            new MbtRoute("MBT Smart", "MBTX", true, false, false, false),
            new MbtRoute("Archipelago", "ARCA", true, true, false, true),
            new MbtRoute("Nasdaq", "NSDQ", true, true, true, false)
        };

        private MbtRoute(string name, string route, bool confirmCancel, bool sendDESSz, bool receiveDESSz, bool receiveLOCATE)
        {
            Name = name;
            Route = route;
            Connected = true;
            ConfirmCancel = confirmCancel;
            SendDESSz = sendDESSz;
            ReceiveDESSz = receiveDESSz;
            ReceiveLOCATE = receiveLOCATE;
        }

        public string Name { get; private set; }
        public string Route { get; private set; }
        public bool Connected { get; private set; }
        public bool ConfirmCancel { get; private set; }
        public bool SendDESSz { get; private set; }
        public bool ReceiveDESSz { get; private set; }
        public bool ReceiveLOCATE { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Providers;

namespace DrameTix.Instruments
{
    /// <summary>
    /// A tradable instrument: its FIX fields, the symbols, exchanges and currencies it has at each
    /// provider (alternative ids whose source is the provider's name), its legs, and the last
    /// trade, quote and bar its providers sent.
    /// </summary>
    [Serializable]
    public class Instrument : FIXInstrument
    {
        protected InstrumentType instrumentType;

        [NonSerialized]
        private Trade trade;

        [NonSerialized]
        private Quote quote;

        [NonSerialized]
        private Bar bar;

        private IPricer pricer;

        [field: NonSerialized]
        public event TradeEventHandler NewTrade;

        [field: NonSerialized]
        public event QuoteEventHandler NewQuote;

        [field: NonSerialized]
        public event BarEventHandler NewBar;

        [field: NonSerialized]
        public event BarEventHandler NewBarOpen;

        public Instrument()
        {
        }

        /// <summary>
        /// Creates the instrument and adds it to InstrumentManager.Instruments; a symbol already
        /// there throws ArgumentException.
        /// </summary>
        public Instrument(string symbol, string securityType)
        {
            this.Symbol = symbol;
            this.SecurityType = securityType;
            InstrumentManager.Instruments.Add(this);
        }

        public Trade Trade
        {
            get { return this.trade; }
        }

        public Quote Quote
        {
            get { return this.quote; }
        }

        public Bar Bar
        {
            get { return this.bar; }
        }

        /// <summary>
        /// The legs of a composite instrument, in the order added (AddGroup with a Leg).
        /// </summary>
        public Leg[] Legs
        {
            get
            {
                List<Leg> legs = new List<Leg>();
                for (int i = 0; i < this.NoLegs; i++)
                {
                    Leg leg = this.GetLegsGroup(i) as Leg;
                    if (leg != null)
                        legs.Add(leg);
                }
                return legs.ToArray();
            }
        }

        public IPricer Pricer
        {
            get { return this.pricer; }
            set { this.pricer = value; }
        }

        /// <summary>
        /// The pricer's price; without a pricer, the last price known: the last trade, else the
        /// middle of the last quote, else the close of the last bar, else 0.
        /// </summary>
        public double Price()
        {
            if (this.pricer != null)
                return this.pricer.Price(this);
            return this.LastPrice();
        }

        /// <summary>
        /// The pricer's price at the time; without a pricer, the last price known, as the
        /// instrument holds no history.
        /// </summary>
        public double Price(DateTime dateTime)
        {
            if (this.pricer != null)
                return this.pricer.Price(this, dateTime);
            return this.LastPrice();
        }

        private double LastPrice()
        {
            if (this.trade != null)
                return this.trade.Price;
            if (this.quote != null)
                return (this.quote.Bid + this.quote.Ask) / 2.0;
            if (this.bar != null)
                return this.bar.Close;
            return 0.0;
        }

        /// <summary>
        /// Adds an alternative id: the instrument's symbol, exchange and currency at the source
        /// (a provider's name).
        /// </summary>
        public void AddAltID(string source, string symbol, string exchange, string currency)
        {
            FIXSecurityAltIDGroup group = new FIXSecurityAltIDGroup();
            group.SecurityAltIDSource = source;
            group.SecurityAltID = symbol;
            group.SetStringValue(FIXFields.SecurityExchange, exchange);
            group.SetStringValue(FIXFields.Currency, currency);
            this.AddGroup(group);
        }

        /// <summary>
        /// The symbol at the provider; the instrument's own symbol where the provider has none.
        /// </summary>
        public string GetSymbol(string source)
        {
            FIXSecurityAltIDGroup group = this.GetSecurityAltIDGroup(source);
            if (group != null && !string.IsNullOrEmpty(group.SecurityAltID))
                return group.SecurityAltID;
            return this.Symbol;
        }

        public string GetSecurityExchange(string source)
        {
            FIXSecurityAltIDGroup group = this.GetSecurityAltIDGroup(source);
            if (group != null && !string.IsNullOrEmpty(group.GetStringValue(FIXFields.SecurityExchange)))
                return group.GetStringValue(FIXFields.SecurityExchange);
            return this.SecurityExchange;
        }

        public string GetCurrency(string source)
        {
            FIXSecurityAltIDGroup group = this.GetSecurityAltIDGroup(source);
            if (group != null && !string.IsNullOrEmpty(group.GetStringValue(FIXFields.Currency)))
                return group.GetStringValue(FIXFields.Currency);
            return this.Currency;
        }

        internal void OnNewTrade(object sender, TradeEventArgs args)
        {
            this.trade = args.Trade;
            if (this.NewTrade != null)
                this.NewTrade(sender, args);
        }

        internal void OnNewQuote(object sender, QuoteEventArgs args)
        {
            this.quote = args.Quote;
            if (this.NewQuote != null)
                this.NewQuote(sender, args);
        }

        internal void OnNewBar(object sender, BarEventArgs args)
        {
            this.bar = args.Bar;
            if (this.NewBar != null)
                this.NewBar(sender, args);
        }

        internal void OnNewBarOpen(object sender, BarEventArgs args)
        {
            if (this.NewBarOpen != null)
                this.NewBarOpen(sender, args);
        }

        public override string ToString()
        {
            return this.Symbol;
        }

        /// <summary>
        /// The format of the instrument's prices ("F2": two decimals).
        /// </summary>
        public string PriceDisplay { get; set; } = "F2";

        /// <summary>
        /// Keeps the instrument in InstrumentManager.Instruments, the framework's instruments;
        /// one made by the symbol's constructor is there already.
        /// </summary>
        public void Save()
        {
            if (!InstrumentManager.Instruments.Contains(this.Symbol))
                InstrumentManager.Instruments.Add(this);
        }

        // The instrument's data in the data store, each kind in its series (DataManager names them
        // after the symbol): "Trade", "Quote", "Daily", "MarketDepth" and "Bar.Time.60" for
        // bars of each type and size. A series is made at its first object; the file's Flush
        // writes them.

        public void Add(Trade trade)
        {
            this.Add("Trade", trade);
        }

        public void Add(Quote quote)
        {
            this.Add("Quote", quote);
        }

        public void Add(Bar bar)
        {
            this.Add("Bar." + bar.BarType + "." + bar.Size, bar);
        }

        public void Add(Daily daily)
        {
            this.Add("Daily", daily);
        }

        public void Add(MarketDepth marketDepth)
        {
            this.Add("MarketDepth", marketDepth);
        }

        private void Add(string name, IDataObject obj)
        {
            // Downloads add from several threads, and the store's series list is shared.
            lock (DataManager.Server)
            {
                IDataSeries series = DataManager.GetDataSeries(this, name) ?? DataManager.AddDataSeries(this, name);
                series.Add(obj.DateTime, obj);
            }
        }
    }
}

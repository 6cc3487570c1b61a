// Stands in for TT's managed API (TradingTechnologies.TTAPI): products, instruments and their
// lookups. Plain classes with only the members the TT provider calls; what a product lists comes
// from Exchange.cs.
using System;
using System.Collections.Generic;

namespace TradingTechnologies.TTAPI
{
    /// <summary>
    /// Product types are told apart by Id and print as their name. A product key holds market, type
    /// and name, and an instrument's key joins its product's name and series name with a space,
    /// which its details and formatted name read back. Instruments come from Exchange's listings
    /// and lookups, each with one order feed that always reports trading enabled and details fixed
    /// to USD. Each lookup and catalog subscription raises one update on its dispatcher when
    /// started, so handlers must be attached before Start; a product lookup never sets Error.
    /// </summary>
    public struct ProductType
    {
        public static readonly ProductType Future = new ProductType(1, "FUTURE");
        public static readonly ProductType Option = new ProductType(2, "OPTION");
        public static readonly ProductType Spread = new ProductType(3, "SPREAD");

        private ProductType(int id, string name)
            : this()
        {
            Id = id;
            Name = name;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public enum OptionType
    {
        NotSet,
        Call,
        Put
    }

    public enum InstrumentNameFormat
    {
        TTAPI
    }

    public struct MarketKey
    {
        internal MarketKey(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ProductKey
    {
        public ProductKey(string market, ProductType type, string name)
        {
            Market = new MarketKey(market);
            Type = type;
            Name = name;
        }

        /// <summary>
        /// The type by its name; an unknown name is taken as a future.
        /// </summary>
        public ProductKey(string market, string type, string name)
            : this(market, type == ProductType.Option.Name ? ProductType.Option : type == ProductType.Spread.Name ? ProductType.Spread : ProductType.Future, name)
        {
        }

        internal MarketKey Market { get; private set; }
        internal ProductType Type { get; private set; }
        internal string Name { get; private set; }

        public override string ToString()
        {
            return Market.Name + " " + Type + " " + Name;
        }
    }

    public class Product
    {
        internal Product(MarketKey market, ProductType type, string name)
        {
            Market = market;
            Type = type;
            Name = name;
            Description = name + " " + type.Name.ToLowerInvariant() + " (" + market.Name + ")";
        }

        public MarketKey Market { get; private set; }
        public ProductType Type { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
    }

    public struct InstrumentKey
    {
        internal InstrumentKey(MarketKey market, string seriesKey)
            : this()
        {
            MarketKey = market;
            SeriesKey = seriesKey;
        }

        public MarketKey MarketKey { get; private set; }
        public string SeriesKey { get; private set; }
    }

    public struct Date
    {
        private readonly DateTime date;

        internal Date(DateTime date)
        {
            this.date = date;
        }

        public DateTime ToDateTime()
        {
            return date;
        }
    }

    public class Currency
    {
        internal Currency(string code)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }

    public class Leg
    {
        internal Leg(int quantityRatio, Instrument instrument)
        {
            QuantityRatio = quantityRatio;
            Instrument = instrument;
        }

        public int QuantityRatio { get; private set; }
        public Instrument Instrument { get; private set; }
    }

    public class LegList : List<Leg>
    {
    }

    public class Instrument
    {
        private readonly LegList legs;

        internal Instrument(Product product, string name, DateTime expiry)
            : this(product, name, expiry, 0, OptionType.NotSet, null)
        {
        }

        internal Instrument(Product product, string name, DateTime expiry, decimal strike, OptionType optionType, LegList legs)
        {
            Product = product;
            Name = name;
            Expiry = expiry;
            this.legs = legs;
            Key = new InstrumentKey(product.Market, product.Name + " " + name);
            InstrumentDetails = new InstrumentDetails(this, strike, optionType);
        }

        public InstrumentKey Key { get; private set; }
        public Product Product { get; private set; }
        public InstrumentDetails InstrumentDetails { get; private set; }

        internal string Name { get; private set; }
        internal DateTime Expiry { get; private set; }

        /// <summary>
        /// A spread's legs; null for an outright.
        /// </summary>
        public LegList GetLegs()
        {
            return legs;
        }

        public OrderFeed[] GetValidOrderFeeds()
        {
            return new OrderFeed[] { new OrderFeed() };
        }
    }

    public class InstrumentDetails
    {
        private readonly Instrument instrument;

        internal InstrumentDetails(Instrument instrument, decimal strike, OptionType optionType)
        {
            this.instrument = instrument;
            StrikePrice = strike;
            OptionType = optionType;
            Currency = new Currency("USD");
        }

        public InstrumentKey Key { get { return instrument.Key; } }
        public Currency Currency { get; private set; }
        public Date ExpirationDate { get { return new Date(instrument.Expiry); } }
        public decimal StrikePrice { get; private set; }
        public OptionType OptionType { get; private set; }

        public string GetFormattedName(InstrumentNameFormat format)
        {
            return instrument.Key.SeriesKey;
        }
    }

    /// <summary>
    /// Finds a product by its key; the update is final.
    /// </summary>
    public class ProductLookupSubscription : DispatcherBoundSubscription
    {
        private readonly ProductKey key;

        public event EventHandler<ProductLookupSubscriptionEventArgs> Update;

        public ProductLookupSubscription(Session session, Dispatcher dispatcher, ProductKey key)
            : base(dispatcher)
        {
            this.key = key;
        }

        protected override void OnStart()
        {
            if (Update != null)
                Update(this, new ProductLookupSubscriptionEventArgs(Exchange.GetProduct(key)));
        }
    }

    public class ProductLookupSubscriptionEventArgs : EventArgs
    {
        internal ProductLookupSubscriptionEventArgs(Product product)
        {
            Product = product;
            IsFinal = true;
        }

        public bool IsFinal { get; private set; }
        public Exception Error { get; private set; }
        public Product Product { get; private set; }
    }

    /// <summary>
    /// Finds one contract of a product by its series name; the update is final, with the
    /// instrument or an error.
    /// </summary>
    public class InstrumentLookupSubscription : DispatcherBoundSubscription
    {
        private readonly ProductKey key;
        private readonly string series;

        public event EventHandler<InstrumentLookupSubscriptionEventArgs> Update;

        public InstrumentLookupSubscription(Session session, Dispatcher dispatcher, ProductKey key, string series)
            : base(dispatcher)
        {
            this.key = key;
            this.series = series;
        }

        protected override void OnStart()
        {
            Instrument instrument = Exchange.Find(key, series);
            Exception error = instrument == null ? new Exception(string.Format("Instrument {0} {1} not found", key, series)) : null;
            if (Update != null)
                Update(this, new InstrumentLookupSubscriptionEventArgs(instrument, error));
        }
    }

    public class InstrumentLookupSubscriptionEventArgs : EventArgs
    {
        internal InstrumentLookupSubscriptionEventArgs(Instrument instrument, Exception error)
        {
            Instrument = instrument;
            Error = error;
            IsFinal = true;
        }

        public bool IsFinal { get; private set; }
        public Exception Error { get; private set; }
        public Instrument Instrument { get; private set; }
    }

    /// <summary>
    /// Lists what a product trades.
    /// </summary>
    public class InstrumentCatalogSubscription : DispatcherBoundSubscription
    {
        private readonly Product product;

        public event EventHandler<InstrumentCatalogUpdatedEventArgs> InstrumentsUpdated;

        public InstrumentCatalogSubscription(Product product, Dispatcher dispatcher)
            : base(dispatcher)
        {
            this.product = product;
        }

        protected override void OnStart()
        {
            if (InstrumentsUpdated != null)
                InstrumentsUpdated(this, new InstrumentCatalogUpdatedEventArgs(Exchange.List(product)));
        }
    }

    public class InstrumentCatalogUpdatedEventArgs : EventArgs
    {
        internal InstrumentCatalogUpdatedEventArgs(List<Instrument> added)
        {
            Added = added;
        }

        public Exception Error { get; private set; }
        public List<Instrument> Added { get; private set; }
    }
}

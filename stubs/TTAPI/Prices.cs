// Stands in for TT's managed API (TradingTechnologies.TTAPI): prices, quantities, the inside
// market and time and sales of an instrument. Plain classes with only the members the TT provider
// calls; the market moves as Exchange.cs works it out.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TradingTechnologies.TTAPI
{
    /// <summary>
    /// A price in the instrument's ticks; the default value is not valid.
    /// </summary>
    public struct Price
    {
        private readonly double value;
        private readonly bool valid;

        internal Price(double value)
        {
            this.value = Math.Round(Math.Round(value / Exchange.TickSize) * Exchange.TickSize, 2);
            valid = true;
        }

        public bool IsValid
        {
            get { return valid; }
        }

        /// <summary>
        /// The instrument is ignored: every price is snapped to the one Exchange.TickSize and
        /// rounded to two decimals, unlike TT's API, whose prices follow the instrument's own tick
        /// size.
        /// </summary>
        public static Price FromDouble(Instrument instrument, double value)
        {
            return new Price(value);
        }

        /// <summary>
        /// The order is ignored here too, so the price is rounded as in the overload above.
        /// </summary>
        public static Price FromDouble(Order order, double value)
        {
            return new Price(value);
        }

        public double ToDouble()
        {
            return value;
        }

        public override string ToString()
        {
            return valid ? value.ToString(CultureInfo.InvariantCulture) : "-";
        }
    }

    /// <summary>
    /// A quantity in lots; the default value is not valid.
    /// </summary>
    public struct Quantity
    {
        private readonly int value;
        private readonly bool valid;

        internal Quantity(int value)
        {
            this.value = value;
            valid = true;
        }

        public bool IsValid
        {
            get { return valid; }
        }

        public static Quantity FromInt(Instrument instrument, int value)
        {
            return new Quantity(value);
        }

        public static Quantity FromInt(Order order, int value)
        {
            return new Quantity(value);
        }

        public int ToInt()
        {
            return value;
        }

        public static bool operator >(Quantity quantity, int value)
        {
            return quantity.value > value;
        }

        public static bool operator <(Quantity quantity, int value)
        {
            return quantity.value < value;
        }

        public override string ToString()
        {
            return valid ? value.ToString(CultureInfo.InvariantCulture) : "-";
        }
    }

    public enum FieldId
    {
        BestBidPrice,
        BestBidQuantity,
        BestAskPrice,
        BestAskQuantity
    }

    public class Field
    {
        internal Field(FieldId fieldId, object value)
        {
            FieldId = fieldId;
            Value = value;
        }

        public FieldId FieldId { get; private set; }
        public object Value { get; private set; }

        public bool HasValidValue
        {
            get { return Value != null; }
        }
    }

    /// <summary>
    /// The fields of one price update, and which of them changed since the last.
    /// </summary>
    public class Fields
    {
        private readonly Dictionary<FieldId, Field> fields = new Dictionary<FieldId, Field>();
        private readonly List<FieldId> changed = new List<FieldId>();

        internal Fields(Instrument instrument)
        {
            Instrument = instrument;
        }

        public Instrument Instrument { get; private set; }

        public Field this[FieldId id]
        {
            get { return fields[id]; }
        }

        public FieldId[] GetFieldIds()
        {
            return new List<FieldId>(fields.Keys).ToArray();
        }

        public FieldId[] GetChangedFieldIds()
        {
            return changed.ToArray();
        }

        internal void Set(FieldId id, object value, Fields previous)
        {
            fields[id] = new Field(id, value);
            if (previous == null || !previous.fields[id].Value.Equals(value))
                changed.Add(id);
        }
    }

    public enum UpdateType
    {
        All,
        Changed
    }

    public delegate void FieldsUpdatedEventHandler(object sender, FieldsUpdatedEventArgs e);

    public class FieldsUpdatedEventArgs : EventArgs
    {
        internal FieldsUpdatedEventArgs(UpdateType updateType, Fields fields)
        {
            UpdateType = updateType;
            Fields = fields;
        }

        /// <summary>
        /// Nothing in this stub sets Error, so it is always null, unlike TT's API, which reports a
        /// failed price subscription through it.
        /// </summary>
        public Exception Error { get; private set; }
        public UpdateType UpdateType { get; private set; }
        public Fields Fields { get; private set; }
    }

    public enum PriceSubscriptionType
    {
        InsideMarket
    }

    /// <summary>
    /// What a price subscription serves; the inside market is all there is here.
    /// </summary>
    public class PriceSubscriptionSettings
    {
        public PriceSubscriptionSettings(PriceSubscriptionType type)
        {
        }
    }

    /// <summary>
    /// The inside market of an instrument: all fields at the start, then those that change at
    /// each step of the market.
    /// </summary>
    public class PriceSubscription : DispatcherBoundSubscription
    {
        private readonly Instrument instrument;
        private Fields last;

        public event FieldsUpdatedEventHandler FieldsUpdated;

        public PriceSubscription(Instrument instrument, Dispatcher dispatcher)
            : base(dispatcher)
        {
            this.instrument = instrument;
        }

        public PriceSubscriptionSettings Settings { get; set; }

        protected override void OnStart()
        {
            OnTick();
            StartTimer();
        }

        protected override void OnTick()
        {
            double bid, ask;
            int bidSize, askSize;
            Exchange.Quote(instrument, Exchange.Now, out bid, out bidSize, out ask, out askSize);
            Fields fields = new Fields(instrument);
            fields.Set(FieldId.BestBidPrice, new Price(bid), last);
            fields.Set(FieldId.BestBidQuantity, new Quantity(bidSize), last);
            fields.Set(FieldId.BestAskPrice, new Price(ask), last);
            fields.Set(FieldId.BestAskQuantity, new Quantity(askSize), last);
            UpdateType type = last == null ? UpdateType.All : UpdateType.Changed;
            last = fields;
            if (FieldsUpdated != null && fields.GetChangedFieldIds().Length > 0)
                FieldsUpdated(this, new FieldsUpdatedEventArgs(type, fields));
        }
    }

    public class TimeAndSalesData
    {
        internal TimeAndSalesData(Price price, Quantity quantity)
        {
            TradePrice = price;
            TradeQuantity = quantity;
        }

        public Price TradePrice { get; private set; }
        public Quantity TradeQuantity { get; private set; }
    }

    public class TimeAndSalesEventArgs : EventArgs
    {
        internal TimeAndSalesEventArgs(Instrument instrument, List<TimeAndSalesData> data)
        {
            Instrument = instrument;
            Data = data;
        }

        /// <summary>
        /// As with FieldsUpdatedEventArgs, Error is never set in this stub and stays null, unlike
        /// TT's API, which reports a failed time and sales subscription through it.
        /// </summary>
        public Exception Error { get; private set; }
        public Instrument Instrument { get; private set; }
        public List<TimeAndSalesData> Data { get; private set; }
    }

    /// <summary>
    /// The trades of an instrument: one at the last price at each step of the market.
    /// </summary>
    public class TimeAndSalesSubscription : DispatcherBoundSubscription
    {
        private readonly Instrument instrument;

        public event EventHandler<TimeAndSalesEventArgs> Update;

        public TimeAndSalesSubscription(Instrument instrument, Dispatcher dispatcher)
            : base(dispatcher)
        {
            this.instrument = instrument;
        }

        protected override void OnStart()
        {
            StartTimer();
        }

        protected override void OnTick()
        {
            long step = Exchange.Now;
            List<TimeAndSalesData> data = new List<TimeAndSalesData>();
            data.Add(new TimeAndSalesData(new Price(Exchange.Last(instrument, step)), new Quantity(1 + (int)(step % 5))));
            if (Update != null)
                Update(this, new TimeAndSalesEventArgs(instrument, data));
        }
    }
}

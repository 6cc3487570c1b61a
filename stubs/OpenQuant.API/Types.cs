// Stand-in for the plug-in API of another host application (OpenQuant.API): the data types its
// plug-ins use, over the platform's own (see UserProvider.cs).
using System;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Providers;

namespace OpenQuant.API
{
    /// <summary>
    /// The platform's instrument as a plug-in sees it.
    /// </summary>
    public class Instrument
    {
        internal readonly DrameTix.Instruments.Instrument instrument;

        internal Instrument(DrameTix.Instruments.Instrument instrument)
        {
            this.instrument = instrument;
        }

        public string Symbol
        {
            get { return instrument.Symbol; }
        }

        /// <summary>
        /// Futures for the security type FUT, FX for FX, a stock for any other.
        /// </summary>
        public InstrumentType Type
        {
            get
            {
                switch (instrument.SecurityType)
                {
                    case "FUT":
                        return InstrumentType.Futures;
                    case "FX":
                        return InstrumentType.FX;
                    default:
                        return InstrumentType.Stock;
                }
            }
        }

        /// <summary>
        /// The symbol at a provider (by its name); the instrument's own where it has none there.
        /// </summary>
        public string GetSymbol(string providerName)
        {
            return instrument.GetSymbol(providerName);
        }

        /// <summary>
        /// The exchange at a provider (by its name); the instrument's own where it has none there.
        /// </summary>
        public string GetExchange(string providerName)
        {
            return instrument.GetSecurityExchange(providerName);
        }

        public string Currency
        {
            get { return instrument.Currency; }
        }
    }

    public enum InstrumentType
    {
        Stock,
        Futures,
        FX,
    }

    /// <summary>
    /// A price and size at a time; plug-ins keep order book levels in it and read only those two.
    /// </summary>
    public class Trade
    {
        public Trade(DateTime dateTime, double price, int size)
        {
            Price = price;
            Size = size;
        }

        public double Price { get; private set; }

        public int Size { get; private set; }
    }

    public enum BidAsk
    {
        Bid = MDSide.Bid,
        Ask = MDSide.Ask,
    }

    /// <summary>
    /// Init clears the side of the book, Add inserts a level, Update changes one.
    /// </summary>
    public enum OrderBookAction
    {
        Add = MDOperation.Insert,
        Update = MDOperation.Update,
        Init = MDOperation.Reset,
    }

    [Flags]
    public enum SubscriptionDataType
    {
        Null = 0,
        Quote = 1,
        Trade = 2,
        OrderBook = 4,
    }

    /// <summary>
    /// The values are the platform's history types, so a request of another (Tick) reaches the
    /// plug-in as a type it has no name for.
    /// </summary>
    public enum DataType
    {
        Trade = HistoricalDataType.Trade,
        Quote = HistoricalDataType.Quote,
        Bar = HistoricalDataType.Bar,
        Daily = HistoricalDataType.Daily,
    }

    /// <summary>
    /// The host's request for history, as the plug-in sees it; it counts what the plug-in
    /// returns.
    /// </summary>
    public class HistoricalDataRequest
    {
        internal readonly DrameTix.Providers.HistoricalDataRequest request;
        internal int count;

        internal HistoricalDataRequest(DrameTix.Providers.HistoricalDataRequest request, Instrument instrument)
        {
            this.request = request;
            Instrument = instrument;
        }

        public Instrument Instrument { get; private set; }

        public DataType DataType
        {
            get { return (DataType)request.DataType; }
        }

        public DateTime BeginDate
        {
            get { return request.BeginDate; }
        }

        public DateTime EndDate
        {
            get { return request.EndDate; }
        }

        /// <summary>
        /// Seconds per bar.
        /// </summary>
        public long BarSize
        {
            get { return request.BarSize; }
        }
    }

    public enum OrderSide
    {
        Buy = Side.Buy,
        Sell = Side.Sell,
    }

    public enum OrderType
    {
        Market = OrdType.Market,
        Limit = OrdType.Limit,
        Stop = OrdType.Stop,
        StopLimit = OrdType.StopLimit,
    }

    /// <summary>
    /// The values are the platform's order states, which the host reports.
    /// </summary>
    public enum OrderStatus
    {
        PendingNew = OrdStatus.PendingNew,
        New = OrdStatus.New,
        PartiallyFilled = OrdStatus.PartiallyFilled,
        Filled = OrdStatus.Filled,
        PendingCancel = OrdStatus.PendingCancel,
        Cancelled = OrdStatus.Cancelled,
        PendingReplace = OrdStatus.PendingReplace,
        Replaced = OrdStatus.Replaced,
        Rejected = OrdStatus.Rejected,
    }

    /// <summary>
    /// The host's order as the plug-in sees it, and the state the plug-in has reported for it: a
    /// replace takes its quantity and price once the plug-in reports it done.
    /// </summary>
    public class Order
    {
        internal readonly NewOrderSingle order;
        // The ClOrdID the order goes by (a replace's, once replaced); the ClOrdID of the cancel or
        // replace the plug-in was last asked for, and that replace (null after a cancel).
        internal string clOrdID;
        internal string requestClOrdID;
        internal OrderCancelReplaceRequest replace;
        internal double cumQty;
        internal double avgPx;

        internal Order(NewOrderSingle order, Instrument instrument)
        {
            this.order = order;
            clOrdID = order.ClOrdID;
            Instrument = instrument;
            Qty = order.OrderQty;
            Price = order.Price;
            Status = OrderStatus.PendingNew;
        }

        public Instrument Instrument { get; private set; }

        public OrderSide Side
        {
            get { return (OrderSide)order.Side; }
        }

        public OrderType Type
        {
            get { return (OrderType)order.OrdType; }
        }

        public double Qty { get; internal set; }

        public double Price { get; internal set; }

        public OrderStatus Status { get; internal set; }
    }

    public static class Clock
    {
        public static DateTime Now
        {
            get { return DrameTix.Clock.Now; }
        }
    }
}

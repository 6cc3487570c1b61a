// Stands in for the market behind OEC's servers, which can't be reached here: its exchanges,
// contract groups and contracts, and their prices, worked out from the contract and the clock,
// so every caller sees the same market.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace OEC.API
{
    public enum ContractKind
    {
        Future,
        Option,
        Forex
    }

    public enum SubscriptionType
    {
        History
    }

    public class Exchange
    {
        internal Exchange(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }
    }

    public class ContractGroup
    {
        internal ContractGroup(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }
    }

    public class Currency
    {
        internal Currency(int id, string name)
        {
            ID = id;
            Name = name;
        }

        public int ID { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// A product: its kind, where it trades, its tick, point value and margin, the price it
    /// trades around, and the contracts it lists.
    /// </summary>
    public class BaseContract
    {
        internal BaseContract(int id, string symbol, string name, ContractKind kind, Exchange exchange, ContractGroup group, double tickSize, double contractSize, double price, double margin)
        {
            ID = id;
            Symbol = symbol;
            Name = name;
            ContractKind = kind;
            Exchange = exchange;
            ContractGroup = group;
            TickSize = tickSize;
            ContractSize = contractSize;
            BasePrice = price;
            Margin = margin;
            Contracts = new List<Contract>();
        }

        public ContractKind ContractKind { get; private set; }

        public Exchange Exchange { get; private set; }

        internal int ID;
        internal string Symbol;
        internal string Name;
        internal ContractGroup ContractGroup;
        internal double TickSize;
        internal double ContractSize;
        internal double BasePrice;
        internal double Margin;
        internal List<Contract> Contracts;
    }

    /// <summary>
    /// A contract of a base contract: a future's delivery month, an option's strike and side, or
    /// a currency pair.
    /// </summary>
    public class Contract
    {
        internal Contract(int id, BaseContract baseContract, string symbol, string name, DateTime month, double price)
        {
            ID = id;
            BaseContract = baseContract;
            Symbol = symbol;
            Name = name;
            HasExpiration = month != DateTime.MinValue;
            if (HasExpiration)
            {
                ExpirationDate = Market.Expiry(month);
                Month = month.Month;
                Year = month.Year;
                MonthChar = Market.MonthChars[month.Month - 1];
                MonthYear = month.ToString("MMMyy", CultureInfo.InvariantCulture);
            }
            BasePrice = price;
        }

        public int ID { get; private set; }

        public BaseContract BaseContract { get; private set; }

        public string Symbol { get; private set; }

        public string Name { get; private set; }

        public string BaseSymbol { get { return BaseContract.Symbol; } }

        public Exchange Exchange { get { return BaseContract.Exchange; } }

        public ContractGroup ContractGroup { get { return BaseContract.ContractGroup; } }

        /// <summary>
        /// Every contract of the market trades in US dollars.
        /// </summary>
        public Currency Currency { get { return Market.Dollar; } }

        public ContractKind Type { get { return BaseContract.ContractKind; } }

        public double TickSize { get { return BaseContract.TickSize; } }

        /// <summary>
        /// The value of one point of price.
        /// </summary>
        public double ContractSize { get { return BaseContract.ContractSize; } }

        public double PriceMultiplier { get { return 1; } }

        /// <summary>
        /// The decimals of a price.
        /// </summary>
        public int PriceFormat
        {
            get
            {
                string tick = ((decimal)TickSize).ToString(CultureInfo.InvariantCulture);
                return tick.IndexOf('.') < 0 ? 0 : tick.Length - tick.IndexOf('.') - 1;
            }
        }

        public bool HasExpiration { get; private set; }

        public DateTime ExpirationDate { get; private set; }

        public int ExpirationMonth { get { return ExpirationDate.Month; } }

        public int Month { get; private set; }

        public int Year { get; private set; }

        public char MonthChar { get; private set; }

        public string MonthYear { get; private set; }

        public bool Put { get; internal set; }

        public double Strike { get; internal set; }

        /// <summary>
        /// Trading hours, exchange time.
        /// </summary>
        public TimeSpan StartTime { get { return Exchange.Name == "FOREX" ? TimeSpan.Zero : new TimeSpan(8, 30, 0); } }

        public TimeSpan StopTime { get { return Exchange.Name == "FOREX" ? new TimeSpan(23, 59, 0) : new TimeSpan(15, 15, 0); } }

        public ContractSortKey Key { get { return new ContractSortKey(this); } }

        /// <summary>
        /// The price the contract trades around; an option's underlying future.
        /// </summary>
        internal double BasePrice;
        internal Contract Underlying;
    }

    /// <summary>
    /// Orders contracts by base symbol, then expiration, then symbol.
    /// </summary>
    public class ContractSortKey : IComparable<ContractSortKey>
    {
        private readonly Contract contract;

        internal ContractSortKey(Contract contract)
        {
            this.contract = contract;
        }

        public int CompareTo(ContractSortKey other)
        {
            int result = string.CompareOrdinal(contract.BaseSymbol, other.contract.BaseSymbol);
            if (result == 0)
                result = contract.ExpirationDate.CompareTo(other.contract.ExpirationDate);
            return result != 0 ? result : string.CompareOrdinal(contract.Symbol, other.contract.Symbol);
        }
    }

    public class Price
    {
        public double BidPrice { get; internal set; }

        public int BidVol { get; internal set; }

        public double AskPrice { get; internal set; }

        public int AskVol { get; internal set; }

        public double LastPrice { get; internal set; }

        public int LastVol { get; internal set; }
    }

    public class Bar
    {
        public DateTime Timestamp { get; internal set; }

        public double Open { get; internal set; }

        public double High { get; internal set; }

        public double Low { get; internal set; }

        public double Close { get; internal set; }

        public int Volume { get; internal set; }
    }

    public class Subscription
    {
        internal Subscription(int id)
        {
            ID = id;
        }

        public int ID { get; private set; }
    }

    internal static class Market
    {
        /// <summary>
        /// The market moves one step every quarter second.
        /// </summary>
        public static readonly TimeSpan Step = TimeSpan.FromMilliseconds(250);

        public const string MonthChars = "FGHJKMNQUVXZ";

        public static readonly Currency Dollar = new Currency(1, "USD");

        /// <summary>
        /// The base contracts: futures list their next two contract months, the option a call and
        /// a put on the front E-mini, struck at its price; the currency pair is its one contract.
        /// </summary>
        public static List<BaseContract> List(DateTime today)
        {
            Exchange cme = new Exchange(1, "CME"), nymex = new Exchange(2, "NYMEX"), forex = new Exchange(3, "FOREX");
            ContractGroup indices = new ContractGroup(1, "Indices"), energy = new ContractGroup(2, "Energy"), currencies = new ContractGroup(3, "Currencies");
            BaseContract es = new BaseContract(1, "ES", "E-mini S&P 500", ContractKind.Future, cme, indices, 0.25, 50, 5000, 12000);
            List<BaseContract> list = new List<BaseContract>
            {
                es,
                new BaseContract(2, "NQ", "E-mini Nasdaq-100", ContractKind.Future, cme, indices, 0.25, 20, 17500, 17000),
                new BaseContract(3, "6E", "Euro FX", ContractKind.Future, cme, currencies, 0.00005, 125000, 1.08, 2500),
                new BaseContract(4, "CL", "Crude Oil", ContractKind.Future, nymex, energy, 0.01, 1000, 75, 6000),
                new BaseContract(5, "OES", "E-mini S&P 500 Options", ContractKind.Option, cme, indices, 0.25, 50, 0, 6000),
                new BaseContract(6, "EUR/USD", "Euro / US Dollar", ContractKind.Forex, forex, currencies, 0.00001, 100000, 1.08, 2000)
            };
            int id = 0;
            foreach (BaseContract baseContract in list)
            {
                if (baseContract.ContractKind == ContractKind.Forex)
                {
                    baseContract.Contracts.Add(new Contract(++id, baseContract, baseContract.Symbol, baseContract.Name, DateTime.MinValue, baseContract.BasePrice));
                    continue;
                }
                if (baseContract.ContractKind != ContractKind.Future)
                    continue;
                // Crude oil delivers every month, the others every quarter.
                int cycle = baseContract.Symbol == "CL" ? 1 : 3;
                DateTime month = new DateTime(today.Year, today.Month, 1);
                while (month.Month % cycle != 0 || Expiry(month) < today)
                    month = month.AddMonths(1);
                for (int i = 0; i < 2; i++, month = month.AddMonths(cycle))
                    baseContract.Contracts.Add(new Contract(++id, baseContract, baseContract.Symbol + MonthChars[month.Month - 1] + month.Year % 10,
                        baseContract.Name + " " + month.ToString("MMMyy", CultureInfo.InvariantCulture), month, baseContract.BasePrice * (1 + 0.002 * i)));
            }
            Contract front = es.Contracts[0];
            BaseContract options = list[4];
            double strike = Math.Round(front.BasePrice / 50) * 50;
            foreach (bool put in new bool[] { false, true })
            {
                Contract option = new Contract(++id, options, options.Symbol + front.MonthChar + front.Year % 10 + (put ? "P" : "C") + strike,
                    options.Name + " " + front.MonthYear + (put ? " Put " : " Call ") + strike, new DateTime(front.Year, front.Month, 1), 0);
                option.Put = put;
                option.Strike = strike;
                option.Underlying = front;
                options.Contracts.Add(option);
            }
            return list;
        }

        /// <summary>
        /// Contracts expire on the third Friday of their month.
        /// </summary>
        public static DateTime Expiry(DateTime month)
        {
            DateTime day = new DateTime(month.Year, month.Month, 15);
            return day.AddDays(((int)DayOfWeek.Friday - (int)day.DayOfWeek + 7) % 7);
        }

        /// <summary>
        /// The inside market and last trade at a time: the price swings two percent around the
        /// contract's price over some nine days, less within an hour and within a minute; the
        /// bid is a tick under the ask, and the last trade alternates between them. An option is
        /// worth its intrinsic value plus a time value that shrinks towards expiry.
        /// </summary>
        public static Price PriceAt(Contract contract, DateTime time)
        {
            long step = time.Ticks / Step.Ticks;
            double mid;
            if (contract.Underlying == null)
                mid = contract.BasePrice * (1 + 0.02 * Math.Sin(step * 2 * Math.PI / 3000000) + 0.004 * Math.Sin(step * 2 * Math.PI / 12720) + 0.001 * Math.Sin(step * 2 * Math.PI / 188 + contract.ID));
            else
            {
                double future = PriceAt(contract.Underlying, time).LastPrice;
                double years = Math.Max(0, (contract.ExpirationDate - time).TotalDays) / 365;
                mid = Math.Max(0, contract.Put ? contract.Strike - future : future - contract.Strike) + future * 0.06 * Math.Sqrt(years);
            }
            double tick = contract.TickSize;
            Price price = new Price();
            price.BidPrice = Math.Round(Math.Floor(mid / tick) * tick, 8);
            price.AskPrice = Math.Round(price.BidPrice + tick, 8);
            price.LastPrice = step % 2 == 0 ? price.BidPrice : price.AskPrice;
            price.BidVol = 5 + (int)((step * 7 + contract.ID) % 20);
            price.AskVol = 5 + (int)((step * 11 + contract.ID) % 20);
            price.LastVol = 1 + (int)((step + contract.ID) % 9);
            return price;
        }

        /// <summary>
        /// The bars of a size from start to end, weekends left out, each from the last trades of
        /// sixty points within it.
        /// </summary>
        public static List<Bar> Bars(Contract contract, DateTime start, DateTime end, TimeSpan size)
        {
            List<Bar> bars = new List<Bar>();
            for (DateTime time = start; time + size <= end; time += size)
            {
                if (time.DayOfWeek == DayOfWeek.Saturday || time.DayOfWeek == DayOfWeek.Sunday)
                    continue;
                Bar bar = new Bar();
                bar.Timestamp = time;
                bar.Low = double.MaxValue;
                for (int i = 0; i < 60; i++)
                {
                    Price price = PriceAt(contract, time + TimeSpan.FromTicks(size.Ticks * i / 60));
                    if (i == 0)
                        bar.Open = price.LastPrice;
                    bar.High = Math.Max(bar.High, price.LastPrice);
                    bar.Low = Math.Min(bar.Low, price.LastPrice);
                    bar.Close = price.LastPrice;
                    bar.Volume += price.LastVol;
                }
                bars.Add(bar);
            }
            return bars;
        }
    }
}

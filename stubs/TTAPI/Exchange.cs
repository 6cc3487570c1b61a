// Stands in for the exchanges behind TT's gateways, which can't be reached here: what each
// product lists and how its prices move, worked out from the product and contract names and the
// clock, so every caller sees the same market.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TradingTechnologies.TTAPI
{
    internal static class Exchange
    {
        /// <summary>
        /// The market moves one step every quarter second.
        /// </summary>
        public static readonly TimeSpan Step = TimeSpan.FromMilliseconds(250);

        public const double TickSize = 0.01;

        public static long Now
        {
            get { return DateTime.UtcNow.Ticks / Step.Ticks; }
        }

        public static Product GetProduct(ProductKey key)
        {
            return new Product(key.Market, key.Type, key.Name);
        }

        /// <summary>
        /// A future lists its next two quarterly contracts; an option a call and a put on the
        /// first of them, struck at its price; a spread the calendar spread between the two.
        /// </summary>
        public static List<Instrument> List(Product product)
        {
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            while (month.Month % 3 != 0 || Expiry(month) < DateTime.Today)
                month = month.AddMonths(1);
            Product future = new Product(product.Market, ProductType.Future, product.Name);
            Instrument front = new Instrument(future, SeriesName(month), Expiry(month));
            Instrument next = new Instrument(future, SeriesName(month.AddMonths(3)), Expiry(month.AddMonths(3)));
            List<Instrument> list = new List<Instrument>();
            if (product.Type.Id == ProductType.Future.Id)
                list.AddRange(new Instrument[] { front, next });
            else if (product.Type.Id == ProductType.Option.Id)
            {
                decimal strike = Math.Round((decimal)BasePrice(front.Key.SeriesKey));
                list.Add(new Instrument(product, front.Name + " C" + strike, front.Expiry, strike, OptionType.Call, null));
                list.Add(new Instrument(product, front.Name + " P" + strike, front.Expiry, strike, OptionType.Put, null));
            }
            else
                list.Add(new Instrument(product, front.Name + "-" + next.Name, front.Expiry, 0, OptionType.NotSet, new LegList { new Leg(1, front), new Leg(-1, next) }));
            return list;
        }

        /// <summary>
        /// A future's contract is named by its month ("Jun25") and found until it expires; other
        /// instruments are found among what their product lists.
        /// </summary>
        public static Instrument Find(ProductKey key, string series)
        {
            Product product = GetProduct(key);
            if (product.Type.Id != ProductType.Future.Id)
                return List(product).Find(delegate (Instrument instrument) { return instrument.Name == series; });
            int month = series == null || series.Length != 5 ? -1 : Array.IndexOf(CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames, series.Substring(0, 3)) + 1;
            int year;
            if (month < 1 || !int.TryParse(series.Substring(3), NumberStyles.None, CultureInfo.InvariantCulture, out year))
                return null;
            DateTime expiry = Expiry(new DateTime(2000 + year, month, 1));
            return expiry < DateTime.Today ? null : new Instrument(product, series, expiry);
        }

        /// <summary>
        /// The last traded price at a step: a swing of up to eight ticks around a price taken
        /// from the instrument's key.
        /// </summary>
        public static double Last(Instrument instrument, long step)
        {
            return Math.Round(BasePrice(instrument.Key.SeriesKey) + TickSize * Math.Round(8 * Math.Sin(step / 3.0)), 2);
        }

        /// <summary>
        /// The inside market at a step: one tick either side of the last price.
        /// </summary>
        public static void Quote(Instrument instrument, long step, out double bid, out int bidSize, out double ask, out int askSize)
        {
            double last = Last(instrument, step);
            bid = Math.Round(last - TickSize, 2);
            ask = Math.Round(last + TickSize, 2);
            bidSize = 1 + (int)(step % 7);
            askSize = 1 + (int)((step + 3) % 7);
        }

        private static double BasePrice(string seriesKey)
        {
            int hash = 0;
            foreach (char c in seriesKey)
                hash = unchecked(hash * 31 + c);
            return 20 + (hash & int.MaxValue) % 18000 * TickSize;
        }

        private static string SeriesName(DateTime month)
        {
            return month.ToString("MMM", CultureInfo.InvariantCulture) + (month.Year % 100).ToString("00");
        }

        /// <summary>
        /// Contracts expire on the third Friday of their month.
        /// </summary>
        private static DateTime Expiry(DateTime month)
        {
            DateTime day = new DateTime(month.Year, month.Month, 15);
            return day.AddDays(((int)DayOfWeek.Friday - (int)day.DayOfWeek + 7) % 7);
        }
    }
}

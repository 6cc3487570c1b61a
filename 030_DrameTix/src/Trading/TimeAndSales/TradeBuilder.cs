/*
 * Holds the price and size of the most recent time-and-sales print for one instrument and builds
 * Trade objects from them.
 */
using System;
using System.Runtime.CompilerServices;

using DrameTix.Data;
using DrameTix.Instruments;

using TradingTechnologies.TTAPI;

namespace Trading.TimeAndSales
{
    internal class TradeBuilder : MultiplierInstruments.MultiplierInstrument
    {
        private double price;

        private int size;

        private TimeAndSalesSubscription subscription;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TradeBuilder(DrameTix.FIX.IFIXInstrument instrument, decimal multiplier, TimeAndSalesSubscription timeAndSalesSubscription)
            : base(instrument, multiplier)
        {
            SetSubscription(timeAndSalesSubscription);
            price = 0.0;
            size = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TimeAndSalesSubscription GetSubscription()
        {
            return subscription;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetSubscription(TimeAndSalesSubscription value)
        {
            subscription = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTimeAndSales(TimeAndSalesData data)
        {
            // Each print overwrites the previous one; the price goes through PriceConverter with
            // the inherited Multiplier and the quantity through ToInt.
            price = PriceConverter.ToDouble(data.TradePrice, Multiplier);
            size = data.TradeQuantity.ToInt();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Trade BuildTrade()
        {
            // There is no change flag here: every call returns a Trade, with price and size 0
            // before any print and DateTime.MinValue as its time.
            return new Trade(DateTime.MinValue, price, size);
        }
    }
}

/*
 * Market data record that owns one order book for its instrument, built with the instrument's
 * price multiplier.
 */
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.Providers.Records;

using OrderBooks;

namespace DepthProvider
{
    class DepthRecord : MarketDataRecord
    {
        private OrderBook depth;

        /// <summary>
        /// The book is created once here and Depth always returns that same instance, so its ladder
        /// accumulates across calls.
        /// </summary>
        public DepthRecord(Instrument instrument, decimal priceMultiplier) : base(instrument)
        {
            SetDepth(new OrderBook(priceMultiplier));
        }

        public OrderBook Depth()
        {
            return depth;
        }

        private void SetDepth(OrderBook value)
        {
            depth = value;
        }
    }
}

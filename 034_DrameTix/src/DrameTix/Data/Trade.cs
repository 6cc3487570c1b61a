/*
 * Holds one trade: its time, price and size, and the provider it came from. The value constructor
 * leaves ProviderId 0; the copy constructor copies all four fields, setting the provider after the
 * chained call.
 */
using System;

namespace DrameTix.Data
{
    [Serializable]
    public class Trade : IMarketData
    {
        private DateTime dateTime;
        private byte providerId;
        private double price;
        private int size;

        public Trade(DateTime dateTime, double price, int size)
        {
            this.dateTime = dateTime;
            this.price = price;
            this.size = size;
        }

        /// <summary>
        /// trade must not be null, as its fields are read before this body runs.
        /// </summary>
        public Trade(Trade trade) : this(trade.dateTime, trade.price, trade.size)
        {
            this.providerId = trade.providerId;
        }

        public DateTime DateTime
        {
            get { return this.dateTime; }
            set { this.dateTime = value; }
        }

        public byte ProviderId
        {
            get { return this.providerId; }
            set { this.providerId = value; }
        }

        [PriceView]
        public double Price
        {
            get { return this.price; }
            set { this.price = value; }
        }

        [View]
        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        /// <summary>
        /// ProviderId is not shown.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} Price={1} Size={2}", this.dateTime, this.price, this.size);
        }
    }
}

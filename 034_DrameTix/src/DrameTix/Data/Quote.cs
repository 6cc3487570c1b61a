/*
 * Holds one bid and ask snapshot with their sizes and a time. Of the three constructors only the
 * copy constructor sets ProviderId; the others leave it 0, and the empty one also leaves the time
 * at DateTime.MinValue and every price and size at 0.
 */
using System;

namespace DrameTix.Data
{
    [Serializable]
    public class Quote : IMarketData
    {
        private DateTime dateTime;
        private byte providerId;
        private double bid;
        private int bidSize;
        private double ask;
        private int askSize;

        /// <summary>
        /// Nothing checks that the bid is below the ask or that the sizes are positive.
        /// </summary>
        public Quote(DateTime dateTime, double bid, int bidSize, double ask, int askSize)
        {
            this.dateTime = dateTime;
            this.bid = bid;
            this.bidSize = bidSize;
            this.ask = ask;
            this.askSize = askSize;
        }

        /// <summary>
        /// quote must not be null; the chained constructor copies the five market values, and the
        /// provider id is copied after it.
        /// </summary>
        public Quote(Quote quote) : this(quote.dateTime, quote.bid, quote.bidSize, quote.ask, quote.askSize)
        {
            this.providerId = quote.providerId;
        }

        public Quote()
        {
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
        public double Bid
        {
            get { return this.bid; }
            set { this.bid = value; }
        }

        [View]
        public int BidSize
        {
            get { return this.bidSize; }
            set { this.bidSize = value; }
        }

        [PriceView]
        public double Ask
        {
            get { return this.ask; }
            set { this.ask = value; }
        }

        [View]
        public int AskSize
        {
            get { return this.askSize; }
            set { this.askSize = value; }
        }

        /// <summary>
        /// ProviderId is not shown.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} Bid={1} BidSize={2} Ask={3} AskSize={4}", this.dateTime, this.bid, this.bidSize, this.ask, this.askSize);
        }
    }
}

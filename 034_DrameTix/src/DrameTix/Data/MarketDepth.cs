/*
 * Carries one change to an order book level: when it happened, which market maker quoted it, the
 * level's position and side, the operation, and the price and size. The seven-value constructor
 * leaves ProviderId 0 and Source null; the nine-value one chains to it and then fills those two.
 * All state stays settable afterwards, and the View and PriceView marks pick what viewers show.
 */
using System;

namespace DrameTix.Data
{
    /// <summary>
    /// One change of an order book level: Operation on the level at Position of the Side.
    /// </summary>
    [Serializable]
    public class MarketDepth : IMarketData
    {
        private DateTime dateTime;
        private byte providerId;
        private string marketMaker;
        private int position;
        private MDOperation operation;
        private MDSide side;
        private double price;
        private int size;

        /// <summary>
        /// Stores marketMaker as given, null included; nothing checks the position, price or size.
        /// </summary>
        public MarketDepth(DateTime dateTime, string marketMaker, int position, MDOperation operation, MDSide side, double price, int size)
        {
            this.dateTime = dateTime;
            this.marketMaker = marketMaker;
            this.position = position;
            this.operation = operation;
            this.side = side;
            this.price = price;
            this.size = size;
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

        public string MarketMaker
        {
            get { return this.marketMaker; }
            set { this.marketMaker = value; }
        }

        public int Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public MDOperation Operation
        {
            get { return this.operation; }
            set { this.operation = value; }
        }

        [View]
        public MDSide Side
        {
            get { return this.side; }
            set { this.side = value; }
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
        /// A level of the provider's book, quoted by the market maker at the source.
        /// </summary>
        public MarketDepth(DateTime dateTime, byte providerId, string marketMaker, string source, int position, MDOperation operation, MDSide side, double price, int size) : this(dateTime, marketMaker, position, operation, side, price, size)
        {
            // Runs after the chained constructor, so these two are the only fields it adds.
            this.providerId = providerId;
            Source = source;
        }

        /// <summary>
        /// An auto-property, unlike the others, which use the fields declared above; it is left out
        /// of ToString.
        /// </summary>
        public string Source { get; set; }

        public override string ToString()
        {
            // Shows time, side, operation, position, price and size; market maker, provider and
            // source are omitted.
            return string.Format("{0} {1} {2} {3} Price={4} Size={5}", this.dateTime, this.side, this.operation, this.position, this.price, this.size);
        }
    }
}

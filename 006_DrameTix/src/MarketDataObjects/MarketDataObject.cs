/*
 * Holds either a trade or a quote for an instrument as a timestamped data object, and Kind tells
 * which: 0 for a trade, 1 for a quote. Each constructor stores its payload, copies the payload's
 * DateTime and the instrument, and leaves the other payload null. The provider id stays zero until
 * it is set.
 */
using System;
using DrameTix.Data;
using DrameTix.FIX;

namespace MarketDataObjects
{
    internal class MarketDataObject : IDataObject
    {
        /// <summary>
        /// Readers choose GetTrade or GetQuote by this value; the other getter returns null.
        /// </summary>
        public int Kind;
        private Trade trade;
        private Quote quote;

        public Trade GetTrade()
        {
            return this.trade;
        }

        private void SetTrade(Trade trade)
        {
            this.trade = trade;
        }

        public Quote GetQuote()
        {
            return this.quote;
        }

        private void SetQuote(Quote quote)
        {
            this.quote = quote;
        }

        /// <summary>
        /// This is taken from the payload at construction but stays writable, so it can later
        /// differ from the payload's own time.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return this.dateTime;
            }
            set
            {
                this.dateTime = value;
            }
        }
        private DateTime dateTime;

        public IFIXInstrument Instrument
        {
            get
            {
                return this.instrument;
            }
            // The private setter means the instrument is fixed once the object is constructed.
            private set
            {
                this.instrument = value;
            }
        }
        private IFIXInstrument instrument;

        public byte ProviderId
        {
            get
            {
                return this.providerId;
            }
            set
            {
                this.providerId = value;
            }
        }
        private byte providerId;

        public MarketDataObject(IFIXInstrument instrument, Trade trade)
        {
            this.SetTrade(trade);
            // A null trade throws here, after SetTrade has already stored it.
            this.DateTime = trade.DateTime;
            this.Instrument = instrument;
            this.Kind = 0;
        }

        public MarketDataObject(IFIXInstrument instrument, Quote quote)
        {
            this.SetQuote(quote);
            this.DateTime = quote.DateTime;
            this.Instrument = instrument;
            this.Kind = 1;
        }
    }
}

/*
 * Ties a FIX market data request to its instrument, three flags that select trades, depth and
 * quotes, and a MarketDataBook of its own. The constructor stamps the creation time in UTC and
 * starts an empty book. Request, instrument and book have only private setters, so other classes
 * cannot replace them after construction. The flags and the creation time can be changed by
 * callers at any time.
 */
using MarketDataBooks;
using MarketLevels;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.FIXApplication;
using DrameTix.Instruments;
using System;

namespace MarketDataSubscriptions
{
    class MarketDataSubscription
    {
        private DateTime createdTime;

        private FIXMarketDataRequest request;

        private Instrument instrument;

        private bool tradesEnabled;

        private bool depthEnabled;

        private bool quotesEnabled;

        private MarketDataBook book;

        public MarketDataSubscription(FIXMarketDataRequest request, Instrument instrument, bool tradesEnabled, bool depthEnabled, bool quotesEnabled)
        {
            // Stored as UTC. SetCreatedTime stores whatever value it is given without converting
            // it.
            this.createdTime = DateTime.UtcNow;
            this.request = request;
            this.instrument = instrument;
            this.tradesEnabled = tradesEnabled;
            this.depthEnabled = depthEnabled;
            this.quotesEnabled = quotesEnabled;
            // Each subscription has its own book, so trade and quote duplicate suppression is
            // tracked per subscription.
            this.book = new MarketDataBook();
        }

        public DateTime GetCreatedTime()
        {
            return this.createdTime;
        }

        public void SetCreatedTime(DateTime value)
        {
            this.createdTime = value;
        }

        public FIXMarketDataRequest GetRequest()
        {
            return this.request;
        }

        private void SetRequest(FIXMarketDataRequest value)
        {
            this.request = value;
        }

        public Instrument GetInstrument()
        {
            return this.instrument;
        }

        private void SetInstrument(Instrument value)
        {
            this.instrument = value;
        }

        public bool GetTradesEnabled()
        {
            return this.tradesEnabled;
        }

        /// <summary>
        /// The flags are only stored here; nothing in this class reads them.
        /// </summary>
        public void SetTradesEnabled(bool value)
        {
            this.tradesEnabled = value;
        }

        public bool GetDepthEnabled()
        {
            return this.depthEnabled;
        }

        public void SetDepthEnabled(bool value)
        {
            this.depthEnabled = value;
        }

        public bool GetQuotesEnabled()
        {
            return this.quotesEnabled;
        }

        public void SetQuotesEnabled(bool value)
        {
            this.quotesEnabled = value;
        }

        public MarketDataBook GetBook()
        {
            return this.book;
        }

        private void SetBook(MarketDataBook value)
        {
            this.book = value;
        }
    }
}

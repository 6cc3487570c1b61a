/*
 * Pairs an instrument, held by the InstrumentHolder base, with the QuoteBuilder that turns its
 * market data entries into quotes, plus running and subscribed flags for callers to track. Both
 * flags start false and change only through their public setters.
 */
using QuickFix;
using QuickFix42;

using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

using InstrumentHolders;

namespace MarketData
{
    internal class MarketDataFeed : InstrumentHolder
    {
        /// <summary>
        /// Set only in the constructor because the setter is private, so a feed keeps the same
        /// builder for its whole life.
        /// </summary>
        private QuoteBuilding.QuoteBuilder settings;
        private bool running;
        private bool subscribed;

        public MarketDataFeed(Instrument instrument, QuoteBuilding.QuoteBuilder quoteBuilder)
            : base(instrument)
        {
            this.SetSettings(quoteBuilder);
            this.SetRunning(false);
            this.SetSubscribed(false);
        }

        public QuoteBuilding.QuoteBuilder GetSettings()
        {
            return this.settings;
        }

        private void SetSettings(QuoteBuilding.QuoteBuilder value)
        {
            this.settings = value;
        }

        public bool IsRunning()
        {
            return this.running;
        }

        public void SetRunning(bool value)
        {
            this.running = value;
        }

        public bool IsSubscribed()
        {
            return this.subscribed;
        }

        public void SetSubscribed(bool value)
        {
            this.subscribed = value;
        }
    }
}

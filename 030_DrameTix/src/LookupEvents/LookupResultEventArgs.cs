/*
 * Immutable event payload for an instrument lookup result, built by TtInstrumentLookup2 for
 * mapping failures, cache hits and each lookup update. IsFinal marks the last result for a
 * request, a non-null Error reports failure, and PriceMultiplier and Data are the values belonging
 * to the caller that made the request.
 */
using DrameTix.Execution;
using DrameTix.Instruments;
using System;

namespace LookupEvents
{
    class LookupResultEventArgs : EventArgs
    {
        private bool isFinal;
        private TradingTechnologies.TTAPI.Instrument instrument;
        private Exception error;
        private Decimal priceMultiplier;
        private object data;

        public LookupResultEventArgs(bool isFinal, TradingTechnologies.TTAPI.Instrument ttInstrument, Exception error, Decimal priceMultiplier, object data)
        {
            IsFinal = isFinal;
            Instrument = ttInstrument;
            Error = error;
            PriceMultiplier = priceMultiplier;
            Data = data;
        }

        public bool IsFinal
        {
            get { return isFinal; }
            private set { isFinal = value; }
        }

        public TradingTechnologies.TTAPI.Instrument Instrument
        {
            get { return instrument; }
            private set { instrument = value; }
        }

        public Exception Error
        {
            get { return error; }
            private set { error = value; }
        }

        /// <summary>
        /// Zero on a product-mapping failure; otherwise the requester's multiplier, which is 1.0
        /// when its symbol gave none.
        /// </summary>
        public Decimal PriceMultiplier
        {
            get { return priceMultiplier; }
            private set { priceMultiplier = value; }
        }

        public object Data
        {
            get { return data; }
            private set { data = value; }
        }
    }
}

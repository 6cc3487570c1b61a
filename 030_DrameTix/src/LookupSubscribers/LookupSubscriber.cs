/*
 * Records one caller waiting on a pending instrument lookup: the callback to notify, the price
 * multiplier taken from that caller's symbol, and an opaque data object handed back untouched.
 * TtInstrumentLookup2 keeps a list of these per product key and builds each caller's result from
 * its own values.
 */
using DrameTix.Instruments;
using System;

namespace LookupSubscribers
{
    class LookupSubscriber
    {
        private LookupEventHandlers.LookupResultEventHandler handler;
        private Decimal priceMultiplier;
        private object data;

        public LookupSubscriber(LookupEventHandlers.LookupResultEventHandler handler, Decimal priceMultiplier, object data)
        {
            Handler = handler;
            PriceMultiplier = priceMultiplier;
            Data = data;
        }

        public LookupEventHandlers.LookupResultEventHandler Handler
        {
            get { return handler; }
            private set { handler = value; }
        }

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

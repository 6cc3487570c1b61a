/*
 * Base for instruments that carry a decimal price multiplier alongside the held IFIXInstrument;
 * the protected constructor limits creation to subclasses, and the multiplier cannot change
 * afterward.
 */
using DrameTix.FIX;
using DrameTix.Instruments;
using System;

namespace MultiplierInstruments
{
    class MultiplierInstrument : InstrumentWrappers.InstrumentHolder
    {
        private Decimal multiplier;

        protected MultiplierInstrument(IFIXInstrument instrument, Decimal priceMultiplier)
          : base(instrument)
        {
            Multiplier = priceMultiplier;
        }

        public Decimal Multiplier
        {
            get { return multiplier; }
            private set { multiplier = value; }
        }
    }
}

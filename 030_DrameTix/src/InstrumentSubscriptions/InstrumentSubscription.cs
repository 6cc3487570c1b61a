/*
 * Read-only pairing of an Instrument with enabled and hedged flags, fixed at construction because
 * both setters are private; the instrument itself is held by the InstrumentHolder base.
 */
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace InstrumentSubscriptions
{
    class InstrumentSubscription : InstrumentWrappers.InstrumentHolder
    {
        private bool isEnabled;
        private bool isHedged;

        public InstrumentSubscription(Instrument instrument, bool isEnabled, bool isHedged)
          : base(instrument)
        {
            IsEnabled = isEnabled;
            IsHedged = isHedged;
        }

        public Instrument WrappedInstrument
        {
            // The cast relies on the base holder returning the Instrument passed to the
            // constructor.
            get { return (Instrument)GetInstrument(); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            private set { isEnabled = value; }
        }

        public bool IsHedged
        {
            get { return isHedged; }
            private set { isHedged = value; }
        }
    }
}

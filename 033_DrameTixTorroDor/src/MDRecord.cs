/*
 * Market data state for one instrument: the instrument, a tracker created with it, and two request
 * flags that start false and are set by callers.
 */
using DrameTix.Data;
using DrameTix.Instruments;

namespace DrameTix.TorroDor
{
    internal class MDRecord
    {
        public MDRecord(Instrument instrument)
        {
            this.Instrument = instrument;
            this.Tracker = new MDTracker();

            this.QuoteRequested = false;
            this.MDRequested = false;
        }

        public Instrument Instrument { get; private set; }
        public MDTracker Tracker { get; private set; }
        public bool QuoteRequested { get; set; }
        public bool MDRequested { get; set; }
    }
}

/*
 * Wraps an instrument so it displays as its FIX symbol, while comparing and hashing exactly as the
 * instrument does.
 */
using System;

using DrameTix.FIX;
using DrameTix.Instruments;

namespace InstrumentWrappers {
    internal class InstrumentItem {
        private Instrument instrument;

        public InstrumentItem(Instrument instrument) {
            this.instrument = instrument;
        }

        public Instrument Instrument {
            get {
                return instrument;
            }
        }

        public override string ToString() {
            // The instrument must be a FIXInstrument, or this cast throws.
            return ((DrameTix.FIX.FIXInstrument)instrument).Symbol;
        }

        public override int GetHashCode() {
            return instrument.GetHashCode();
        }

        public override bool Equals(Object o) {
            InstrumentItem other = o as InstrumentItem;
            // Comparing a wrapper with the bare instrument it holds also gives true, because a
            // non-wrapper argument is passed straight to the instrument's Equals.
            return other != null ? instrument.Equals(other.instrument) : instrument.Equals(o);
        }
    }
}

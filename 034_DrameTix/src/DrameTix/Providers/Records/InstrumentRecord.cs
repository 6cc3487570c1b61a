/*
 * Base record holding a FIX instrument, which a derived class's constructor sets once.
 */
using DrameTix.FIX;

namespace DrameTix.Providers.Records {
	public class InstrumentRecord {
		public IFIXInstrument Instrument { get; private set; }

		protected InstrumentRecord(IFIXInstrument instrument) {
			this.Instrument = instrument;
		}
	}
}

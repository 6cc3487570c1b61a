/*
 * Base class that keeps one FIX instrument given to its protected constructor; the setter is
 * private, so the instrument cannot be replaced after construction.
 */
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace InstrumentMessages
{
	internal class InstrumentHolder
	{
		private IFIXInstrument instrument;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected InstrumentHolder(IFIXInstrument instrument)
		{
			this.SetInstrument(instrument);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IFIXInstrument GetInstrument()
		{
			return this.instrument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInstrument(IFIXInstrument instrument)
		{
			this.instrument = instrument;
		}
	}
}

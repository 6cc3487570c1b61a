/*
 * Base for wrappers that carry an IFIXInstrument. The protected constructor lets only derived
 * classes create it, while the public setter lets any caller swap the wrapped instrument later.
 */
using DrameTix.FIX;
using System.Runtime.CompilerServices;

namespace InstrumentWrappers
{
    class InstrumentHolder
    {
        private IFIXInstrument instrument;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected InstrumentHolder(IFIXInstrument o)
        {
            SetInstrument(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IFIXInstrument GetInstrument()
        {
            return instrument;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInstrument(IFIXInstrument o)
        {
            instrument = o;
        }
    }
}

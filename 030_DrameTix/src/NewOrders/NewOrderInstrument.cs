/*
 * Ties a NewOrderSingle to the instrument it trades, which the InstrumentHolder base holds.
 */
using DrameTix.FIX;
using DrameTix.Instruments;

namespace NewOrders
{
    class NewOrderInstrument : InstrumentWrappers.InstrumentHolder
    {
        private NewOrderSingle order;

        public NewOrderInstrument(NewOrderSingle order, IFIXInstrument instrument)
          : base(instrument)
        {
            Order = order;
        }

        public Instrument WrappedInstrument
        {
            // The cast requires the held instrument to be an Instrument, although the constructor
            // accepts any IFIXInstrument.
            get { return (Instrument)GetInstrument(); }
        }

        public NewOrderSingle Order
        {
            get { return order; }
            private set { order = value; }
        }
    }
}

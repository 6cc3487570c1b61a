using System;
using DrameTix.FIX;

namespace DrameTix.Instruments
{
    /// <summary>
    /// One leg of a composite instrument: the leg's instrument, its side (the FIX Side char) and
    /// its ratio.
    /// </summary>
    [Serializable]
    public class Leg : FIXLegsGroup
    {
        private Instrument instrument;

        public Leg(Instrument instrument, char legSide, double legRatioQty)
        {
            this.instrument = instrument;
            this.LegSymbol = instrument.Symbol;
            this.LegSide = legSide;
            this.LegRatioQty = legRatioQty;
        }

        public Instrument Instrument
        {
            get { return this.instrument; }
        }
    }
}

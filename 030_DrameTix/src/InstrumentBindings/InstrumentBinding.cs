/*
 * Pairs an Instrument with its XTAPI TTInstrObj so code holding one can reach the other. Both
 * references are fixed at construction and exposed read-only.
 */
namespace InstrumentBindings;

using DrameTix.Instruments;
using System.Runtime.CompilerServices;

internal class InstrumentBinding
{
    private Instrument instrument;
    private XTAPI.TTInstrObj ttInstrument;

    public InstrumentBinding(Instrument instrument, XTAPI.TTInstrObj ttInstrument)
    {
        this.instrument = instrument;
        this.ttInstrument = ttInstrument;
    }

    public Instrument Instrument
    {
        get
        {
            return this.instrument;
        }
    }

    public XTAPI.TTInstrObj TtInstrument
    {
        get
        {
            return this.ttInstrument;
        }
    }
}

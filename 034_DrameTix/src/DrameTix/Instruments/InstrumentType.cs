/*
 * The four kinds held in an Instrument's instrumentType field.
 */
namespace DrameTix.Instruments
{
    public enum InstrumentType
    {
        Equity,
        Bond,
        Futures,
        Option,
    }
}

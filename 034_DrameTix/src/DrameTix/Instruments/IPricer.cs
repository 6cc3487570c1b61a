using System;

namespace DrameTix.Instruments
{
    /// <summary>
    /// Prices an instrument, now or at a time.
    /// </summary>
    public interface IPricer
    {
        double Price(Instrument instrument);

        double Price(Instrument instrument, DateTime dateTime);
    }
}

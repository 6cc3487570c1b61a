using System;

namespace DrameTix.Instruments
{
    /// <summary>
    /// Base of the instruments derived from another (futures, options).
    /// </summary>
    [Serializable]
    public class Derivative : Instrument
    {
    }
}

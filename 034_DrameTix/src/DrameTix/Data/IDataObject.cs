using System;

namespace DrameTix.Data
{
    /// <summary>
    /// One timed item of market data, as the data store and the providers hand it on.
    /// </summary>
    public interface IDataObject
    {
        DateTime DateTime { get; set; }

        byte ProviderId { get; set; }
    }
}

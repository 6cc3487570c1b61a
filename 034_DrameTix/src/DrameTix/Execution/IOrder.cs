using DrameTix.Instruments;

namespace DrameTix.Execution
{
    /// <summary>
    /// An order of the platform, as the order lists give it.
    /// </summary>
    public interface IOrder
    {
        Instrument Instrument { get; }
    }
}

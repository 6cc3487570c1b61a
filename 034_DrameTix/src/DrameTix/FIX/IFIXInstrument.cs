namespace DrameTix.FIX
{
    /// <summary>
    /// The instrument that market data and bars are reported for.
    /// </summary>
    public interface IFIXInstrument
    {
        string Symbol { get; set; }

        string SecurityType { get; set; }
    }
}

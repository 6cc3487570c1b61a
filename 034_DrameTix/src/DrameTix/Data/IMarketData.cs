namespace DrameTix.Data
{
    /// <summary>
    /// A data object sent live for an instrument: a trade, quote, bar or depth change.
    /// </summary>
    public interface IMarketData : IDataObject
    {
    }
}

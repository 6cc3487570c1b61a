namespace DrameTix.Providers
{
    /// <summary>
    /// An execution provider that passes orders on to several brokers (routes); an order's Route
    /// picks one.
    /// </summary>
    public interface IMultiRouteExecutionProvider : IExecutionProvider
    {
    }
}

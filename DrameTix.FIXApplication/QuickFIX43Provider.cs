using DrameTix.Providers;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX 4.3 provider: market data and execution.
    /// </summary>
    public abstract class QuickFIX43Provider : QuickFIXProvider, IMarketDataProvider, IExecutionProvider
    {
    }
}

using DrameTix.Providers;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX 4.2 provider: market data, execution and instruments.
    /// </summary>
    public abstract class QuickFIX42Provider : QuickFIXProvider, IMarketDataProvider, IExecutionProvider, IInstrumentProvider
    {
    }
}

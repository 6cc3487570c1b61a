using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX 4.2 provider: market data, execution and instruments, with the Emit calls its FIX
    /// application raises the provider's events through.
    /// </summary>
    public abstract class QuickFIX42Provider : Provider, IMarketDataProvider, IExecutionProvider, IInstrumentProvider
    {
        public void EmitQuote(Quote quote, Instrument instrument)
        {
            OnNewQuote(instrument, quote);
        }

        public void EmitTrade(Trade trade, Instrument instrument)
        {
            OnNewTrade(instrument, trade);
        }

        public void EmitMarketDepth(MarketDepth marketDepth, Instrument instrument)
        {
            OnNewMarketDepth(instrument, marketDepth);
        }

        public void EmitError(string message)
        {
            OnError(message);
        }

        internal void EmitMarketDataRequestReject(MarketDataRequestReject reject)
        {
            OnMarketDataRequestReject(reject);
        }

        internal void EmitExecutionReport(ExecutionReport report)
        {
            OnExecutionReport(report);
        }

        internal void EmitOrderCancelReject(OrderCancelReject reject)
        {
            OnOrderCancelReject(reject);
        }

        internal void EmitSecurityDefinition(FIXSecurityDefinition definition)
        {
            OnSecurityDefinition(definition);
        }
    }
}

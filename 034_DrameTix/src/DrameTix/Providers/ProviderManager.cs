using System;
using System.Threading;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;

namespace DrameTix.Providers
{
    /// <summary>
    /// The providers of this process. Providers add themselves, in their constructors and again
    /// in Connect; the lists by kind follow the interfaces each provider implements.
    /// </summary>
    public static class ProviderManager
    {
        private static ProviderList providers = new ProviderList();
        private static MarketDataProviderList marketDataProviders = new MarketDataProviderList();
        private static ExecutionProviderList executionProviders = new ExecutionProviderList();
        private static HistoricalDataProviderList historicalDataProviders = new HistoricalDataProviderList();
        private static IExecutionProvider defaultExecutionProvider;

        public static ProviderList Providers
        {
            get { return providers; }
        }

        public static MarketDataProviderList MarketDataProviders
        {
            get { return marketDataProviders; }
        }

        public static ExecutionProviderList ExecutionProviders
        {
            get { return executionProviders; }
        }

        public static HistoricalDataProviderList HistoricalDataProviders
        {
            get { return historicalDataProviders; }
        }

        /// <summary>
        /// The provider that orders built without one are sent through.
        /// </summary>
        public static IExecutionProvider DefaultExecutionProvider
        {
            get { return defaultExecutionProvider; }
            set { defaultExecutionProvider = value; }
        }

        /// <summary>
        /// Registers the provider. True when it is registered, also when it already was; false
        /// when another provider holds its Id, and then nothing changes.
        /// </summary>
        public static bool Add(IProvider provider)
        {
            lock (providers)
            {
                if (providers.Contains(provider))
                    return true;
                if (providers.Contains(provider.Id))
                    return false;
                providers.Register(provider);
                IMarketDataProvider marketDataProvider = provider as IMarketDataProvider;
                if (marketDataProvider != null)
                {
                    marketDataProviders.Register(provider);
                    // The instruments keep the last trade, quote and bar their providers send.
                    marketDataProvider.NewTrade += OnNewTrade;
                    marketDataProvider.NewQuote += OnNewQuote;
                    marketDataProvider.NewBar += OnNewBar;
                    marketDataProvider.NewBarOpen += OnNewBarOpen;
                }
                if (provider is IExecutionProvider)
                {
                    executionProviders.Register(provider);
                    // The orders keep the state their providers report.
                    ((IExecutionProvider)provider).ExecutionReport += OnExecutionReport;
                }
                if (provider is IHistoricalDataProvider)
                    historicalDataProviders.Register(provider);
            }
            return true;
        }

        /// <summary>
        /// Waits until the provider is connected or the timeout (milliseconds) has passed.
        /// </summary>
        public static void WaitConnected(IProvider provider, int timeout)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!provider.IsConnected && DateTime.Now < end)
                Thread.Sleep(10);
        }

        private static void OnNewTrade(object sender, TradeEventArgs args)
        {
            Instrument instrument = args.Instrument as Instrument;
            if (instrument != null)
                instrument.OnNewTrade(sender, args);
        }

        private static void OnNewQuote(object sender, QuoteEventArgs args)
        {
            Instrument instrument = args.Instrument as Instrument;
            if (instrument != null)
                instrument.OnNewQuote(sender, args);
        }

        private static void OnNewBar(object sender, BarEventArgs args)
        {
            Instrument instrument = args.Instrument as Instrument;
            if (instrument != null)
                instrument.OnNewBar(sender, args);
        }

        private static void OnNewBarOpen(object sender, BarEventArgs args)
        {
            Instrument instrument = args.Instrument as Instrument;
            if (instrument != null)
                instrument.OnNewBarOpen(sender, args);
        }

        /// <summary>
        /// The orders of OrderManager keep the state their providers report; a replace is
        /// reported under the new ClOrdID, its order found by the original one.
        /// </summary>
        private static void OnExecutionReport(object sender, ExecutionReportEventArgs args)
        {
            ExecutionReport report = args.ExecutionReport;
            SingleOrder order = OrderManager.Orders.All[report.ClOrdID] ?? OrderManager.Orders.All[report.OrigClOrdID];
            if (order == null)
                return;
            // A replace gives the order the ClOrdID its later reports and replaces go by.
            if (report.ExecType == ExecType.Replace)
                OrderManager.Orders.All.Add(report.ClOrdID, order);
            order.OnExecutionReport(report);
        }
    }
}

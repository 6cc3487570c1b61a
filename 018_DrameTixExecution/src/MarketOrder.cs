/*
 * Builds market orders on top of SingleOrder, fixing the order type to Market and filling in
 * provider, portfolio, instrument, side, quantity and optional text. No constructor here assigns
 * Price. The six public constructors mirror those of LimitOrder without the price argument. They
 * take explicit provider and portfolio, or the default provider and portfolio, or the defaults
 * with the instrument found by symbol.
 */
using DrameTix.FIX;

namespace DrameTix.Execution
{
    public class MarketOrder : SingleOrder
    {
        /// <summary>
        /// Stores each argument as given; none is checked, so a null provider or a zero or negative
        /// quantity passes through unchanged.
        /// </summary>
        public MarketOrder(DrameTix.Providers.IExecutionProvider provider, DrameTix.Instruments.Portfolio portfolio, DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            Provider = provider;
            Portfolio = portfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Text = text;
        }

        /// <summary>
        /// Text is left unassigned here and in the other overloads that have no text argument.
        /// </summary>
        public MarketOrder(DrameTix.Providers.IExecutionProvider provider, DrameTix.Instruments.Portfolio portfolio, DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            Provider = provider;
            Portfolio = portfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
        }

        public MarketOrder(DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            // The default provider and portfolio are read once, when the order is constructed.
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Text = text;
        }

        public MarketOrder(DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
        }

        public MarketOrder(string symbol, DrameTix.FIX.Side side, double qty, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            // A symbol whose lookup yields null makes the constructor throw ArgumentException with
            // the symbol in its message. This happens before provider, portfolio, side and
            // quantity are set.
            Instrument = DrameTix.Instruments.InstrumentManager.Instruments[symbol];
            if (Instrument == null)
                throw new System.ArgumentException("Instrument " + symbol + " is not found. Add instrument to InstrumentManager first.");
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Side = side;
            OrderQty = qty;
            Text = text;
        }

        public MarketOrder(string symbol, DrameTix.FIX.Side side, double qty)
        {
            OrdType = DrameTix.FIX.OrdType.Market;
            Instrument = DrameTix.Instruments.InstrumentManager.Instruments[symbol];
            if (Instrument == null)
                throw new System.ArgumentException("Instrument " + symbol + " is not found. Add instrument to InstrumentManager first.");
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Side = side;
            OrderQty = qty;
        }

        /// <summary>
        /// Private and empty: code outside the class cannot call it, and it sets no field, not even
        /// OrdType.
        /// </summary>
        MarketOrder()
        {
        }
    }
}

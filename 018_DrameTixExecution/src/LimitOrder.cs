/*
 * Builds limit orders on top of SingleOrder, fixing the order type to Limit and filling in
 * provider, portfolio, instrument, side, quantity, price and optional text. The six public
 * constructors form three pairs that differ only in whether text is given. One pair takes provider
 * and portfolio explicitly. One falls back to the default execution provider and default
 * portfolio. One does the same and also resolves the instrument from a symbol through
 * InstrumentManager.
 */
using DrameTix.FIX;

namespace DrameTix.Execution
{
    public class LimitOrder : SingleOrder
    {
        /// <summary>
        /// Explicit wiring: every argument is stored as given, with no null or range check on
        /// provider, portfolio, quantity or price.
        /// </summary>
        public LimitOrder(DrameTix.Providers.IExecutionProvider provider, DrameTix.Instruments.Portfolio portfolio, DrameTix.Instruments.Instrument instrument,
            DrameTix.FIX.Side side, double qty, double price, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            Provider = provider;
            Portfolio = portfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Price = price;
            Text = text;
        }

        /// <summary>
        /// Same as the constructor above, but Text is not assigned, so it keeps whatever value
        /// SingleOrder gives it.
        /// </summary>
        public LimitOrder(DrameTix.Providers.IExecutionProvider provider, DrameTix.Instruments.Portfolio portfolio, DrameTix.Instruments.Instrument instrument,
            DrameTix.FIX.Side side, double qty, double price)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            Provider = provider;
            Portfolio = portfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Price = price;
        }

        public LimitOrder(DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty, double price, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            // Provider and portfolio are read from the managers' defaults once, when the order is
            // constructed.
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Price = price;
            Text = text;
        }

        public LimitOrder(DrameTix.Instruments.Instrument instrument, DrameTix.FIX.Side side, double qty, double price)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Instrument = instrument;
            Side = side;
            OrderQty = qty;
            Price = price;
        }

        public LimitOrder(string symbol, DrameTix.FIX.Side side, double qty, double price, string text)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            // The instrument is looked up and checked for null before provider, portfolio, side,
            // quantity or price are set. A failed lookup throws ArgumentException naming the
            // symbol and leaves those fields unassigned.
            Instrument = DrameTix.Instruments.InstrumentManager.Instruments[symbol];
            if (Instrument == null)
                throw new System.ArgumentException("Instrument "+symbol+" is not found. Add instrument to InstrumentManager first.");
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Side = side;
            OrderQty = qty;
            Price = price;
            Text = text;
        }

        public LimitOrder(string symbol, DrameTix.FIX.Side side, double qty, double price)
        {
            OrdType = DrameTix.FIX.OrdType.Limit;
            Instrument = DrameTix.Instruments.InstrumentManager.Instruments[symbol];
            if (Instrument == null)
                throw new System.ArgumentException("Instrument " + symbol + " is not found. Add instrument to InstrumentManager first.");
            Provider = DrameTix.Providers.ProviderManager.DefaultExecutionProvider;
            Portfolio = DrameTix.Instruments.PortfolioManager.DefaultPortfolio;
            Side = side;
            OrderQty = qty;
            Price = price;
        }

        /// <summary>
        /// Private parameterless constructor: code outside this class cannot call it, and it
        /// assigns nothing, not even OrdType.
        /// </summary>
        LimitOrder()
        {
        }
    }
}

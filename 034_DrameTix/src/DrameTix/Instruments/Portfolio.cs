namespace DrameTix.Instruments
{
    /// <summary>
    /// A portfolio that orders are booked to.
    /// </summary>
    public class Portfolio
    {
    }

    public static class PortfolioManager
    {
        private static Portfolio defaultPortfolio;

        /// <summary>
        /// The portfolio that orders built without one are booked to; null until set.
        /// </summary>
        public static Portfolio DefaultPortfolio
        {
            get { return defaultPortfolio; }
            set { defaultPortfolio = value; }
        }
    }
}

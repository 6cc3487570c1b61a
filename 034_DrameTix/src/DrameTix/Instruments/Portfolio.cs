namespace DrameTix.Instruments
{
    /// <summary>
    /// A named portfolio that orders are booked to.
    /// </summary>
    public class Portfolio
    {
        private string name;

        public Portfolio(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return this.name; }
        }

        public override string ToString()
        {
            return this.name;
        }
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

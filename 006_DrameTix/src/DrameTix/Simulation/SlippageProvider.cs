using DrameTix.FIX;

namespace DrameTix.Simulation
{
    /// <summary>
    /// Moves a simulated fill's price against the order by Slippage, a fraction of the price: a
    /// buy pays more and a sell gets less. A new provider adds none.
    /// </summary>
    public class SlippageProvider : ISlippageProvider
    {
        private double slippage;

        public double Slippage
        {
            get { return slippage; }
            set { slippage = value; }
        }

        public double GetExecutionPrice(ExecutionReport report)
        {
            if (report.Side == Side.Buy || report.Side == Side.BuyCover)
                return report.AvgPx * (1 + slippage);
            return report.AvgPx * (1 - slippage);
        }

        public override string ToString()
        {
            return slippage.ToString();
        }
    }
}

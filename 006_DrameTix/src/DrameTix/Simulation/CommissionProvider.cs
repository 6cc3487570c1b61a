using DrameTix.Execution;
using DrameTix.FIX;

namespace DrameTix.Simulation
{
    /// <summary>
    /// The commission of a simulated fill: Commission per share of the fill (PerShare), as a
    /// percentage of its value (Percent), or a fixed amount (Absolute). A new provider charges
    /// nothing.
    /// </summary>
    public class CommissionProvider : ICommissionProvider
    {
        protected CommType fCommType;
        protected double fCommission;

        public CommType CommType
        {
            get { return fCommType; }
            set { fCommType = value; }
        }

        public double Commission
        {
            get { return fCommission; }
            set { fCommission = value; }
        }

        public virtual FIXCommissionData GetCommissionData(ExecutionReport report, SingleOrder order)
        {
            FIXCommissionData data = new FIXCommissionData();
            data.CommType = FIXCommType.ToFIX(fCommType);
            switch (fCommType)
            {
                case CommType.PerShare:
                    data.Commission = fCommission * report.LastQty;
                    break;
                case CommType.Percent:
                    data.Commission = fCommission / 100 * report.LastQty * report.LastPx;
                    break;
                case CommType.Absolute:
                    data.Commission = fCommission;
                    break;
            }
            return data;
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", fCommType, fCommission);
        }
    }
}

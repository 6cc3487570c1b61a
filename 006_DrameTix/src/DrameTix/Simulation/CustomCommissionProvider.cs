/*
 * Commission provider that starts with the default commission type and a commission of 100.
 */
using DrameTix.FIX;

namespace DrameTix.Simulation
{
    public class CustomCommissionProvider : CommissionProvider
    {
        public CustomCommissionProvider()
        {
            fCommType = default(CommType);
            fCommission = 100;
        }
    }
}

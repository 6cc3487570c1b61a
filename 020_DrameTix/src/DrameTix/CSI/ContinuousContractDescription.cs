/*
 * Declares a class with no fields or behavior beyond a parameterless constructor.
 */
using DrameTix;

namespace DrameTix.CSI
{
    public class ContinuousContractDescription
    {
        public ContinuousContractDescription()
        {
        }
    }
}

using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// How a commission is counted: per share or contract, as a percentage of the value, or as a
    /// fixed amount.
    /// </summary>
    public enum CommType
    {
        PerShare,
        Percent,
        Absolute,
    }

    public static class FIXCommType
    {
        public static char ToFIX(CommType commType)
        {
            switch (commType)
            {
                case CommType.PerShare: return '1';
                case CommType.Percent: return '2';
                case CommType.Absolute: return '3';
                default: throw new ArgumentException("Unknown CommType " + commType);
            }
        }

        public static CommType FromFIX(char commType)
        {
            switch (commType)
            {
                case '1': return CommType.PerShare;
                case '2': return CommType.Percent;
                case '3': return CommType.Absolute;
                default: throw new ArgumentException("Unknown FIX CommType '" + commType + "'");
            }
        }
    }

    /// <summary>
    /// The FIX commission data component: Commission (12) and CommType (13), the FIX char.
    /// </summary>
    [Serializable]
    public class FIXCommissionData : FIXGroup
    {
        public double Commission
        {
            get { return GetDoubleValue(FIXFields.Commission); }
            set { SetDoubleValue(FIXFields.Commission, value); }
        }

        public char CommType
        {
            get { return GetCharValue(FIXFields.CommType); }
            set { SetCharValue(FIXFields.CommType, value); }
        }
    }
}

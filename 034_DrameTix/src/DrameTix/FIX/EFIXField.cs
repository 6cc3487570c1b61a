using System.Collections.Generic;
using System.Reflection;

namespace DrameTix.FIX
{
    /// <summary>
    /// The names of the FIX tags in FIXFields.
    /// </summary>
    public static class EFIXField
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        static EFIXField()
        {
            foreach (FieldInfo field in typeof(FIXFields).GetFields(BindingFlags.Public | BindingFlags.Static))
                names[(int)field.GetValue(null)] = field.Name;
        }

        /// <summary>
        /// The tag's name, or its number for a tag FIXFields doesn't hold.
        /// </summary>
        public static string ToString(int tag)
        {
            string name;
            return names.TryGetValue(tag, out name) ? name : tag.ToString();
        }
    }

    /// <summary>
    /// The value type of each FIX tag, as the message classes read and write it.
    /// </summary>
    public static class EFIXFieldTypes
    {
        private static readonly Dictionary<int, FIXType> types = new Dictionary<int, FIXType>();

        static EFIXFieldTypes()
        {
            Add(FIXType.Char, FIXFields.HandlInst, FIXFields.OrdStatus, FIXFields.OrdType, FIXFields.Side, FIXFields.TimeInForce,
                FIXFields.PositionEffect, FIXFields.ExecType, FIXFields.SubscriptionRequestType, FIXFields.MDEntryType,
                FIXFields.CxlRejResponseTo, FIXFields.LegSide);
            Add(FIXType.Int, FIXFields.CxlRejReason, FIXFields.OrdRejReason, FIXFields.NoRelatedSym, FIXFields.PutOrCall,
                FIXFields.MarketDepth, FIXFields.MDUpdateType, FIXFields.NoMDEntryTypes, FIXFields.SecurityRequestType,
                FIXFields.SecurityResponseType, FIXFields.TotNoRelatedSym, FIXFields.NoSecurityAltID, FIXFields.NoLegs,
                FIXFields.NoUnderlyings);
            Add(FIXType.Double, FIXFields.AvgPx, FIXFields.Commission, FIXFields.CumQty, FIXFields.LastPx, FIXFields.LastQty,
                FIXFields.OrderQty, FIXFields.Price, FIXFields.StopPx, FIXFields.MinQty, FIXFields.LeavesQty,
                FIXFields.StrikePrice, FIXFields.MaxShow, FIXFields.LegRatioQty);
            Add(FIXType.DateTime, FIXFields.TransactTime, FIXFields.ExpireTime, FIXFields.MaturityDate);
        }

        private static void Add(FIXType type, params int[] tags)
        {
            foreach (int tag in tags)
                types.Add(tag, type);
        }

        /// <summary>
        /// The tag's type; String for the other tags, as FIX writes every value as text.
        /// </summary>
        public static FIXType GetFIXType(int tag)
        {
            FIXType type;
            return types.TryGetValue(tag, out type) ? type : FIXType.String;
        }
    }
}

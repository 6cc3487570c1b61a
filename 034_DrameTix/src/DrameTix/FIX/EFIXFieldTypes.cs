namespace DrameTix.FIX
{
    /// <summary>
    /// The FIX type of a tag, as the message classes read and write it; tags they don't type are
    /// strings.
    /// </summary>
    public static class EFIXFieldTypes
    {
        public static FIXType GetFIXType(int tag)
        {
            switch (tag)
            {
                case FIXFields.ExpireTime:
                case FIXFields.MaturityDate:
                case FIXFields.TransactTime:
                case FIXFields.UnderlyingMaturityDate:
                    return FIXType.DateTime;
                case FIXFields.AvgPx:
                case FIXFields.Commission:
                case FIXFields.CumQty:
                case FIXFields.LastPx:
                case FIXFields.LastQty:
                case FIXFields.LeavesQty:
                case FIXFields.LegRatioQty:
                case FIXFields.MaxShow:
                case FIXFields.MinQty:
                case FIXFields.OrderQty:
                case FIXFields.Price:
                case FIXFields.StopPx:
                case FIXFields.StrikePrice:
                    return FIXType.Double;
                case FIXFields.CxlRejResponseTo:
                case FIXFields.ExecType:
                case FIXFields.HandlInst:
                case FIXFields.LegSide:
                case FIXFields.MDEntryType:
                case FIXFields.OrdStatus:
                case FIXFields.OrdType:
                case FIXFields.PositionEffect:
                case FIXFields.Side:
                case FIXFields.SubscriptionRequestType:
                case FIXFields.TimeInForce:
                    return FIXType.Char;
                case FIXFields.CxlRejReason:
                case FIXFields.MDUpdateType:
                case FIXFields.MarketDepth:
                case FIXFields.OrdRejReason:
                case FIXFields.PutOrCall:
                case FIXFields.SecurityRequestType:
                case FIXFields.SecurityResponseType:
                case FIXFields.TotNoRelatedSym:
                    return FIXType.Int;
                default:
                    return FIXType.String;
            }
        }
    }
}

using System;

namespace DrameTix.FIX
{
    // The order messages with their char and int FIX fields read and written as the platform
    // enums. Each enum property hides the FIX one of the same name and uses the same tag, so
    // either form reads back what the other set. A tag not set reads as the enum's first value
    // (Side.Buy, OrdType.Market, TimeInForce.Day, ...), or as Undefined / Default where the enum
    // has one.

    [Serializable]
    public class NewOrderSingle : FIXNewOrderSingle
    {
        public new Side Side
        {
            get { return ContainsField(FIXFields.Side) ? FIXSide.FromFIX(base.Side) : default(Side); }
            set { base.Side = FIXSide.ToFIX(value); }
        }

        public new OrdType OrdType
        {
            get { return ContainsField(FIXFields.OrdType) ? FIXOrdType.FromFIX(base.OrdType) : default(OrdType); }
            set { base.OrdType = FIXOrdType.ToFIX(value); }
        }

        public new TimeInForce TimeInForce
        {
            get { return ContainsField(FIXFields.TimeInForce) ? FIXTimeInForce.FromFIX(base.TimeInForce) : default(TimeInForce); }
            set { base.TimeInForce = FIXTimeInForce.ToFIX(value); }
        }

        public new PositionEffect PositionEffect
        {
            get { return FIXPositionEffect.FromFIX(base.PositionEffect); }
            set { base.PositionEffect = FIXPositionEffect.ToFIX(value); }
        }

        /// <summary>
        /// For a provider with several routes (IMultiRouteExecutionProvider), the route's id;
        /// 0 takes the provider's default route.
        /// </summary>
        public int Route { get; set; }

        /// <summary>
        /// The order's id at the broker (37), once the provider has one.
        /// </summary>
        public string OrderID
        {
            get { return GetStringValue(FIXFields.OrderID); }
            set { SetStringValue(FIXFields.OrderID, value); }
        }

        /// <summary>
        /// The day a good-till-date order expires (432).
        /// </summary>
        public DateTime ExpireDate
        {
            get { return GetDateTimeValue(FIXFields.ExpireDate); }
            set { SetDateTimeValue(FIXFields.ExpireDate, value); }
        }
    }

    [Serializable]
    public class OrderCancelRequest : FIXOrderCancelRequest
    {
        public new Side Side
        {
            get { return ContainsField(FIXFields.Side) ? FIXSide.FromFIX(base.Side) : default(Side); }
            set { base.Side = FIXSide.ToFIX(value); }
        }
    }

    [Serializable]
    public class OrderCancelReplaceRequest : FIXOrderCancelReplaceRequest
    {
        public new Side Side
        {
            get { return ContainsField(FIXFields.Side) ? FIXSide.FromFIX(base.Side) : default(Side); }
            set { base.Side = FIXSide.ToFIX(value); }
        }

        public new OrdType OrdType
        {
            get { return ContainsField(FIXFields.OrdType) ? FIXOrdType.FromFIX(base.OrdType) : default(OrdType); }
            set { base.OrdType = FIXOrdType.ToFIX(value); }
        }

        public new TimeInForce TimeInForce
        {
            get { return ContainsField(FIXFields.TimeInForce) ? FIXTimeInForce.FromFIX(base.TimeInForce) : default(TimeInForce); }
            set { base.TimeInForce = FIXTimeInForce.ToFIX(value); }
        }
    }

    /// <summary>
    /// Order status request (H).
    /// </summary>
    [Serializable]
    public class OrderStatusRequest : FIXMessage
    {
    }

    [Serializable]
    public class ExecutionReport : FIXExecutionReport
    {
        public new ExecType ExecType
        {
            get { return FIXExecType.FromFIX(base.ExecType); }
            set { base.ExecType = FIXExecType.ToFIX(value); }
        }

        public new OrdStatus OrdStatus
        {
            get { return FIXOrdStatus.FromFIX(base.OrdStatus); }
            set { base.OrdStatus = FIXOrdStatus.ToFIX(value); }
        }

        public new Side Side
        {
            get { return ContainsField(FIXFields.Side) ? FIXSide.FromFIX(base.Side) : default(Side); }
            set { base.Side = FIXSide.ToFIX(value); }
        }

        public new OrdType OrdType
        {
            get { return ContainsField(FIXFields.OrdType) ? FIXOrdType.FromFIX(base.OrdType) : default(OrdType); }
            set { base.OrdType = FIXOrdType.ToFIX(value); }
        }

        public new TimeInForce TimeInForce
        {
            get { return ContainsField(FIXFields.TimeInForce) ? FIXTimeInForce.FromFIX(base.TimeInForce) : default(TimeInForce); }
            set { base.TimeInForce = FIXTimeInForce.ToFIX(value); }
        }

        public new CommType CommType
        {
            get { return ContainsField(FIXFields.CommType) ? FIXCommType.FromFIX(base.CommType) : default(CommType); }
            set { base.CommType = FIXCommType.ToFIX(value); }
        }
    }

    [Serializable]
    public class OrderCancelReject : FIXOrderCancelReject
    {
        public new OrdStatus OrdStatus
        {
            get { return FIXOrdStatus.FromFIX(base.OrdStatus); }
            set { base.OrdStatus = FIXOrdStatus.ToFIX(value); }
        }

        public new CxlRejResponseTo CxlRejResponseTo
        {
            get { return ContainsField(FIXFields.CxlRejResponseTo) ? FIXCxlRejResponseTo.FromFIX(base.CxlRejResponseTo) : default(CxlRejResponseTo); }
            set { base.CxlRejResponseTo = FIXCxlRejResponseTo.ToFIX(value); }
        }

        public new CxlRejReason CxlRejReason
        {
            get { return ContainsField(FIXFields.CxlRejReason) ? FIXCxlRejReason.FromFIX(base.CxlRejReason) : default(CxlRejReason); }
            set { base.CxlRejReason = FIXCxlRejReason.ToFIX(value); }
        }
    }
}

namespace DrameTix.FIX
{
    // The order enums of the platform. Each spelling a caller uses is an alias of one value; the
    // FIX chars they stand for are in the converters (FIXSide, FIXOrdType, ...). The first member
    // of each is what default(T) gives.

    public enum Side
    {
        Buy,
        Sell,
        BuyCover,
        SellShort,
        BUY = Buy,
        SELL = Sell,
    }

    public enum OrdType
    {
        Market,
        Limit,
        Stop,
        StopLimit,
        TrailingStop,
        TrailingStopLimit,
        LIMIT = Limit,
    }

    public enum TimeInForce
    {
        Day,
        GoodTillCancel,
        ImmediateOrCancel,
        FillOrKill,
        GoodTillDate,
        GoodForSeconds,
        DAY = Day,
        GTC = GoodTillCancel,
        GOOD_TILL_CANCEL = GoodTillCancel,
        IOC = ImmediateOrCancel,
        IMMEDIATE_OR_CANCEL = ImmediateOrCancel,
        FOK = FillOrKill,
        FILL_OR_KILL = FillOrKill,
        GTD = GoodTillDate,
        GOOD_TILL_DATE = GoodTillDate,
    }

    public enum ExecType
    {
        New,
        PartialFill,
        Fill,
        Cancelled,
        Replace,
        PendingCancel,
        Rejected,
        PendingReplace,
        /// <summary>No FIX value: what an unknown or missing ExecType (150) reads as.</summary>
        Undefined,
        NEW = New,
        PartiallyFilled = PartialFill,
        Partial = PartialFill,
        Partial_Fill = PartialFill,
        PARTIAL_FILL = PartialFill,
        Filled = Fill,
        FILL = Fill,
        Canceled = Cancelled,
        CANCELED = Cancelled,
        Replaced = Replace,
        REPLACE = Replace,
        PENDING_CANCEL = PendingCancel,
        ExecRejected = Rejected,
        REJECTED = Rejected,
    }

    public enum OrdStatus
    {
        New,
        PartiallyFilled,
        Filled,
        Cancelled,
        Replaced,
        PendingCancel,
        Rejected,
        PendingNew,
        PendingReplace,
        /// <summary>No FIX value: what an unknown or missing OrdStatus (39) reads as.</summary>
        Undefined,
        NEW = New,
        Partial = PartiallyFilled,
        PARTIALLY_FILLED = PartiallyFilled,
        FILLED = Filled,
        Canceled = Cancelled,
        CANCELED = Cancelled,
        REPLACED = Replaced,
        PENDING_CANCEL = PendingCancel,
        REJECTED = Rejected,
        Pending_New = PendingNew,
    }

    public enum CxlRejReason
    {
        TooLateToCancel,
        UnknownOrder,
        BrokerOption,
        OrderAlreadyInPendingStatus,
        UNKNOWN_ORDER = UnknownOrder,
        BROKER_OPTION = BrokerOption,
        AlreadyPending = OrderAlreadyInPendingStatus,
        ORDER_ALREADY_IN_PENDING_STATUS = OrderAlreadyInPendingStatus,
    }

    public enum CxlRejResponseTo
    {
        OrderCancelRequest,
        OrderCancelReplaceRequest,
        CancelRequest = OrderCancelRequest,
        ORDER_CANCEL_REQUEST = OrderCancelRequest,
        CancelReplaceRequest = OrderCancelReplaceRequest,
        ORDER_CANCEL_REPLACE_REQUEST = OrderCancelReplaceRequest,
    }

    public enum PutOrCall
    {
        Put,
        Call,
    }

    public enum PositionEffect
    {
        /// <summary>No PositionEffect (77) on the order: the broker's default.</summary>
        Default,
        Open,
        Close,
        Rolled,
        FIFO,
    }

    /// <summary>
    /// The value types of FIX fields; both spellings callers use.
    /// </summary>
    public enum FIXType
    {
        Bool,
        Int,
        Char,
        Double,
        String,
        DateTime,
        INT = Int,
        CHAR = Char,
        DOUBLE = Double,
        STRING = String,
    }
}

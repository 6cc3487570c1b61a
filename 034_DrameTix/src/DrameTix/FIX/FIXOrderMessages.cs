using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// New order single (D). Side, OrdType, TimeInForce and PositionEffect are the FIX chars;
    /// NewOrderSingle reads them as enums.
    /// </summary>
    [Serializable]
    public class FIXNewOrderSingle : FIXMessage
    {
        /// <summary>
        /// Names this order; a later cancel or replace names it again as OrigClOrdID.
        /// </summary>
        public string ClOrdID
        {
            get { return GetStringValue(FIXFields.ClOrdID); }
            set { SetStringValue(FIXFields.ClOrdID, value); }
        }

        public string Account
        {
            get { return GetStringValue(FIXFields.Account); }
            set { SetStringValue(FIXFields.Account, value); }
        }

        /// <summary>
        /// HandlInst is the raw char; an unset one reads as '\0'.
        /// </summary>
        public char HandlInst
        {
            get { return GetCharValue(FIXFields.HandlInst); }
            set { SetCharValue(FIXFields.HandlInst, value); }
        }

        /// <summary>
        /// A string rather than a char, so one value can hold several instruction chars side by
        /// side.
        /// </summary>
        public string ExecInst
        {
            get { return GetStringValue(FIXFields.ExecInst); }
            set { SetStringValue(FIXFields.ExecInst, value); }
        }

        /// <summary>
        /// An unset MinQty reads as 0.0, the same as a stored zero; ContainsField tells them apart.
        /// </summary>
        public double MinQty
        {
            get { return GetDoubleValue(FIXFields.MinQty); }
            set { SetDoubleValue(FIXFields.MinQty, value); }
        }

        /// <summary>
        /// Like MinQty, an unset MaxShow reads as 0.0.
        /// </summary>
        public double MaxShow
        {
            get { return GetDoubleValue(FIXFields.MaxShow); }
            set { SetDoubleValue(FIXFields.MaxShow, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public string SecurityType
        {
            get { return GetStringValue(FIXFields.SecurityType); }
            set { SetStringValue(FIXFields.SecurityType, value); }
        }

        public string SecurityExchange
        {
            get { return GetStringValue(FIXFields.SecurityExchange); }
            set { SetStringValue(FIXFields.SecurityExchange, value); }
        }

        public string Currency
        {
            get { return GetStringValue(FIXFields.Currency); }
            set { SetStringValue(FIXFields.Currency, value); }
        }

        public char Side
        {
            get { return GetCharValue(FIXFields.Side); }
            set { SetCharValue(FIXFields.Side, value); }
        }

        /// <summary>
        /// Stored with its DateTimeKind as given, with no conversion to UTC here; an unset time
        /// reads as DateTime.MinValue.
        /// </summary>
        public DateTime TransactTime
        {
            get { return GetDateTimeValue(FIXFields.TransactTime); }
            set { SetDateTimeValue(FIXFields.TransactTime, value); }
        }

        /// <summary>
        /// Quantities are doubles, so a fractional amount such as 0.5 is stored as given.
        /// </summary>
        public double OrderQty
        {
            get { return GetDoubleValue(FIXFields.OrderQty); }
            set { SetDoubleValue(FIXFields.OrderQty, value); }
        }

        /// <summary>
        /// Raw char, as with Side; the OrdType enum's ordinal would not be a FIX char.
        /// </summary>
        public char OrdType
        {
            get { return GetCharValue(FIXFields.OrdType); }
            set { SetCharValue(FIXFields.OrdType, value); }
        }

        /// <summary>
        /// An unset price reads as 0.0, indistinguishable from a price of zero except through
        /// ContainsField(FIXFields.Price).
        /// </summary>
        public double Price
        {
            get { return GetDoubleValue(FIXFields.Price); }
            set { SetDoubleValue(FIXFields.Price, value); }
        }

        public double StopPx
        {
            get { return GetDoubleValue(FIXFields.StopPx); }
            set { SetDoubleValue(FIXFields.StopPx, value); }
        }

        /// <summary>
        /// Raw char, like Side and OrdType; unset reads as '\0'.
        /// </summary>
        public char TimeInForce
        {
            get { return GetCharValue(FIXFields.TimeInForce); }
            set { SetCharValue(FIXFields.TimeInForce, value); }
        }

        /// <summary>
        /// ExpireTime and ExpireSeconds are separate fields, so setting one leaves the other as it
        /// was.
        /// </summary>
        public DateTime ExpireTime
        {
            get { return GetDateTimeValue(FIXFields.ExpireTime); }
            set { SetDateTimeValue(FIXFields.ExpireTime, value); }
        }

        /// <summary>
        /// Shares tag 77 with FIXFields.OpenClose, so SetCharValue(FIXFields.OpenClose, c) changes
        /// this property too.
        /// </summary>
        public char PositionEffect
        {
            get { return GetCharValue(FIXFields.PositionEffect); }
            set { SetCharValue(FIXFields.PositionEffect, value); }
        }

        public string Text
        {
            get { return GetStringValue(FIXFields.Text); }
            set { SetStringValue(FIXFields.Text, value); }
        }

        public string ClearingAccount
        {
            get { return GetStringValue(FIXFields.ClearingAccount); }
            set { SetStringValue(FIXFields.ClearingAccount, value); }
        }

        /// <summary>
        /// An unset value reads as 0, the same as a stored 0 seconds.
        /// </summary>
        public int ExpireSeconds
        {
            get { return GetIntValue(FIXFields.ExpireSeconds); }
            set { SetIntValue(FIXFields.ExpireSeconds, value); }
        }

        /// <summary>
        /// Kept as a double; unset reads as 0.0.
        /// </summary>
        public double TrailingAmt
        {
            get { return GetDoubleValue(FIXFields.TrailingAmt); }
            set { SetDoubleValue(FIXFields.TrailingAmt, value); }
        }

        /// <summary>
        /// The volume that must trade at a limit order's price before the simulated execution
        /// fills it: the queue ahead of the order. Not sent.
        /// </summary>
        public int TradeVolumeDelay { get; set; }

        /// <summary>
        /// A string like ClOrdID, kept in its own tag, so setting it leaves ClOrdID unchanged.
        /// </summary>
        public string SecondaryClOrdID
        {
            get { return GetStringValue(FIXFields.SecondaryClOrdID); }
            set { SetStringValue(FIXFields.SecondaryClOrdID, value); }
        }

        /// <summary>
        /// A char field; '\0' when unset.
        /// </summary>
        public char Rule80A
        {
            get { return GetCharValue(FIXFields.Rule80A); }
            set { SetCharValue(FIXFields.Rule80A, value); }
        }

        /// <summary>
        /// An int, unlike the char fields around it; unset reads as 0.
        /// </summary>
        public int CustomerOrFirm
        {
            get { return GetIntValue(FIXFields.CustomerOrFirm); }
            set { SetIntValue(FIXFields.CustomerOrFirm, value); }
        }

        /// <summary>
        /// Unset reads as DateTime.MinValue, like the instrument's MaturityDate.
        /// </summary>
        public DateTime MaturityDate
        {
            get { return GetDateTimeValue(FIXFields.MaturityDate); }
            set { SetDateTimeValue(FIXFields.MaturityDate, value); }
        }

        public double StrikePrice
        {
            get { return GetDoubleValue(FIXFields.StrikePrice); }
            set { SetDoubleValue(FIXFields.StrikePrice, value); }
        }
    }

    /// <summary>
    /// Order cancel request (F).
    /// </summary>
    [Serializable]
    public class FIXOrderCancelRequest : FIXMessage
    {
        /// <summary>
        /// Names the order to cancel by the ClOrdID it was sent with.
        /// </summary>
        public string OrigClOrdID
        {
            get { return GetStringValue(FIXFields.OrigClOrdID); }
            set { SetStringValue(FIXFields.OrigClOrdID, value); }
        }

        /// <summary>
        /// OrderID and OrigClOrdID are separate fields; either can be set without the other.
        /// </summary>
        public string OrderID
        {
            get { return GetStringValue(FIXFields.OrderID); }
            set { SetStringValue(FIXFields.OrderID, value); }
        }

        /// <summary>
        /// Names this cancel request itself, apart from the order it cancels.
        /// </summary>
        public string ClOrdID
        {
            get { return GetStringValue(FIXFields.ClOrdID); }
            set { SetStringValue(FIXFields.ClOrdID, value); }
        }

        public string Account
        {
            get { return GetStringValue(FIXFields.Account); }
            set { SetStringValue(FIXFields.Account, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public char Side
        {
            get { return GetCharValue(FIXFields.Side); }
            set { SetCharValue(FIXFields.Side, value); }
        }

        public DateTime TransactTime
        {
            get { return GetDateTimeValue(FIXFields.TransactTime); }
            set { SetDateTimeValue(FIXFields.TransactTime, value); }
        }

        /// <summary>
        /// The quantity as the sender states it; nothing here ties it to the order being cancelled.
        /// </summary>
        public double OrderQty
        {
            get { return GetDoubleValue(FIXFields.OrderQty); }
            set { SetDoubleValue(FIXFields.OrderQty, value); }
        }
    }

    /// <summary>
    /// Order cancel/replace request (G).
    /// </summary>
    [Serializable]
    public class FIXOrderCancelReplaceRequest : FIXMessage
    {
        /// <summary>
        /// The replace request is a new message with its own fields, so nothing carries over from
        /// the original order: any field not set here reads as its empty value.
        /// </summary>
        public string OrderID
        {
            get { return GetStringValue(FIXFields.OrderID); }
            set { SetStringValue(FIXFields.OrderID, value); }
        }

        public string ClOrdID
        {
            get { return GetStringValue(FIXFields.ClOrdID); }
            set { SetStringValue(FIXFields.ClOrdID, value); }
        }

        /// <summary>
        /// Names the order being replaced, while ClOrdID above gives the replacement its own id;
        /// neither is checked against the other.
        /// </summary>
        public string OrigClOrdID
        {
            get { return GetStringValue(FIXFields.OrigClOrdID); }
            set { SetStringValue(FIXFields.OrigClOrdID, value); }
        }

        public string Account
        {
            get { return GetStringValue(FIXFields.Account); }
            set { SetStringValue(FIXFields.Account, value); }
        }

        public char HandlInst
        {
            get { return GetCharValue(FIXFields.HandlInst); }
            set { SetCharValue(FIXFields.HandlInst, value); }
        }

        public string ExecInst
        {
            get { return GetStringValue(FIXFields.ExecInst); }
            set { SetStringValue(FIXFields.ExecInst, value); }
        }

        public double MinQty
        {
            get { return GetDoubleValue(FIXFields.MinQty); }
            set { SetDoubleValue(FIXFields.MinQty, value); }
        }

        public double MaxShow
        {
            get { return GetDoubleValue(FIXFields.MaxShow); }
            set { SetDoubleValue(FIXFields.MaxShow, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public char Side
        {
            get { return GetCharValue(FIXFields.Side); }
            set { SetCharValue(FIXFields.Side, value); }
        }

        public DateTime TransactTime
        {
            get { return GetDateTimeValue(FIXFields.TransactTime); }
            set { SetDateTimeValue(FIXFields.TransactTime, value); }
        }

        /// <summary>
        /// The new quantity, read from this message alone.
        /// </summary>
        public double OrderQty
        {
            get { return GetDoubleValue(FIXFields.OrderQty); }
            set { SetDoubleValue(FIXFields.OrderQty, value); }
        }

        public char OrdType
        {
            get { return GetCharValue(FIXFields.OrdType); }
            set { SetCharValue(FIXFields.OrdType, value); }
        }

        public double Price
        {
            get { return GetDoubleValue(FIXFields.Price); }
            set { SetDoubleValue(FIXFields.Price, value); }
        }

        /// <summary>
        /// StopPx reads 0.0 when unset, the same as Price.
        /// </summary>
        public double StopPx
        {
            get { return GetDoubleValue(FIXFields.StopPx); }
            set { SetDoubleValue(FIXFields.StopPx, value); }
        }

        public char TimeInForce
        {
            get { return GetCharValue(FIXFields.TimeInForce); }
            set { SetCharValue(FIXFields.TimeInForce, value); }
        }

        public DateTime ExpireTime
        {
            get { return GetDateTimeValue(FIXFields.ExpireTime); }
            set { SetDateTimeValue(FIXFields.ExpireTime, value); }
        }

        /// <summary>
        /// A double like the new order's TrailingAmt, stored under the same tag.
        /// </summary>
        public double TrailingAmt
        {
            get { return GetDoubleValue(FIXFields.TrailingAmt); }
            set { SetDoubleValue(FIXFields.TrailingAmt, value); }
        }

        public char Rule80A
        {
            get { return GetCharValue(FIXFields.Rule80A); }
            set { SetCharValue(FIXFields.Rule80A, value); }
        }

        public int CustomerOrFirm
        {
            get { return GetIntValue(FIXFields.CustomerOrFirm); }
            set { SetIntValue(FIXFields.CustomerOrFirm, value); }
        }
    }

    /// <summary>
    /// Execution report (8). ExecType, OrdStatus, Side, OrdType and TimeInForce are the FIX chars;
    /// ExecutionReport reads them as enums.
    /// </summary>
    [Serializable]
    public class FIXExecutionReport : FIXMessage
    {
        /// <summary>
        /// OrderID and SecondaryOrderID are independent strings; either may be "" when unset.
        /// </summary>
        public string OrderID
        {
            get { return GetStringValue(FIXFields.OrderID); }
            set { SetStringValue(FIXFields.OrderID, value); }
        }

        public string SecondaryOrderID
        {
            get { return GetStringValue(FIXFields.SecondaryOrderID); }
            set { SetStringValue(FIXFields.SecondaryOrderID, value); }
        }

        public string ClOrdID
        {
            get { return GetStringValue(FIXFields.ClOrdID); }
            set { SetStringValue(FIXFields.ClOrdID, value); }
        }

        public string OrigClOrdID
        {
            get { return GetStringValue(FIXFields.OrigClOrdID); }
            set { SetStringValue(FIXFields.OrigClOrdID, value); }
        }

        /// <summary>
        /// ExecID is a string; an unset one reads as "".
        /// </summary>
        public string ExecID
        {
            get { return GetStringValue(FIXFields.ExecID); }
            set { SetStringValue(FIXFields.ExecID, value); }
        }

        /// <summary>
        /// The raw char from the report; an ExecType absent from it reads as '\0' here, which is no
        /// FIX ExecType value.
        /// </summary>
        public char ExecType
        {
            get { return GetCharValue(FIXFields.ExecType); }
            set { SetCharValue(FIXFields.ExecType, value); }
        }

        /// <summary>
        /// Raw char; '\0' when unset.
        /// </summary>
        public char OrdStatus
        {
            get { return GetCharValue(FIXFields.OrdStatus); }
            set { SetCharValue(FIXFields.OrdStatus, value); }
        }

        /// <summary>
        /// Unset reads as 0, the same as a stored 0; ContainsField tells them apart.
        /// </summary>
        public int OrdRejReason
        {
            get { return GetIntValue(FIXFields.OrdRejReason); }
            set { SetIntValue(FIXFields.OrdRejReason, value); }
        }

        public string Account
        {
            get { return GetStringValue(FIXFields.Account); }
            set { SetStringValue(FIXFields.Account, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public string SecurityID
        {
            get { return GetStringValue(FIXFields.SecurityID); }
            set { SetStringValue(FIXFields.SecurityID, value); }
        }

        public string SecurityType
        {
            get { return GetStringValue(FIXFields.SecurityType); }
            set { SetStringValue(FIXFields.SecurityType, value); }
        }

        public string SecurityExchange
        {
            get { return GetStringValue(FIXFields.SecurityExchange); }
            set { SetStringValue(FIXFields.SecurityExchange, value); }
        }

        public string Currency
        {
            get { return GetStringValue(FIXFields.Currency); }
            set { SetStringValue(FIXFields.Currency, value); }
        }

        /// <summary>
        /// The same raw char as on the new order, so the same Side converter applies.
        /// </summary>
        public char Side
        {
            get { return GetCharValue(FIXFields.Side); }
            set { SetCharValue(FIXFields.Side, value); }
        }

        public double OrderQty
        {
            get { return GetDoubleValue(FIXFields.OrderQty); }
            set { SetDoubleValue(FIXFields.OrderQty, value); }
        }

        public char OrdType
        {
            get { return GetCharValue(FIXFields.OrdType); }
            set { SetCharValue(FIXFields.OrdType, value); }
        }

        public double Price
        {
            get { return GetDoubleValue(FIXFields.Price); }
            set { SetDoubleValue(FIXFields.Price, value); }
        }

        public double StopPx
        {
            get { return GetDoubleValue(FIXFields.StopPx); }
            set { SetDoubleValue(FIXFields.StopPx, value); }
        }

        public char TimeInForce
        {
            get { return GetCharValue(FIXFields.TimeInForce); }
            set { SetCharValue(FIXFields.TimeInForce, value); }
        }

        public DateTime ExpireTime
        {
            get { return GetDateTimeValue(FIXFields.ExpireTime); }
            set { SetDateTimeValue(FIXFields.ExpireTime, value); }
        }

        public char HandlInst
        {
            get { return GetCharValue(FIXFields.HandlInst); }
            set { SetCharValue(FIXFields.HandlInst, value); }
        }

        /// <summary>
        /// LastQty and LastPx describe the fill in this report alone; CumQty and AvgPx below give
        /// the running totals.
        /// </summary>
        public double LastQty
        {
            get { return GetDoubleValue(FIXFields.LastQty); }
            set { SetDoubleValue(FIXFields.LastQty, value); }
        }

        public double LastPx
        {
            get { return GetDoubleValue(FIXFields.LastPx); }
            set { SetDoubleValue(FIXFields.LastPx, value); }
        }

        /// <summary>
        /// Each quantity is stored as set, with no link between them: setting CumQty changes
        /// neither LeavesQty nor AvgPx.
        /// </summary>
        public double LeavesQty
        {
            get { return GetDoubleValue(FIXFields.LeavesQty); }
            set { SetDoubleValue(FIXFields.LeavesQty, value); }
        }

        public double CumQty
        {
            get { return GetDoubleValue(FIXFields.CumQty); }
            set { SetDoubleValue(FIXFields.CumQty, value); }
        }

        /// <summary>
        /// AvgPx reads 0.0 when unset, which is also its value before any fill if the sender sets
        /// it so.
        /// </summary>
        public double AvgPx
        {
            get { return GetDoubleValue(FIXFields.AvgPx); }
            set { SetDoubleValue(FIXFields.AvgPx, value); }
        }

        /// <summary>
        /// A DateTime, so the trade date carries a time of day as well; it is midnight when set
        /// from a date alone.
        /// </summary>
        public DateTime TradeDate
        {
            get { return GetDateTimeValue(FIXFields.TradeDate); }
            set { SetDateTimeValue(FIXFields.TradeDate, value); }
        }

        public DateTime TransactTime
        {
            get { return GetDateTimeValue(FIXFields.TransactTime); }
            set { SetDateTimeValue(FIXFields.TransactTime, value); }
        }

        /// <summary>
        /// Commission is a double, and CommType a char, each in its own tag.
        /// </summary>
        public double Commission
        {
            get { return GetDoubleValue(FIXFields.Commission); }
            set { SetDoubleValue(FIXFields.Commission, value); }
        }

        public string Text
        {
            get { return GetStringValue(FIXFields.Text); }
            set { SetStringValue(FIXFields.Text, value); }
        }

        /// <summary>
        /// A char field; '\0' when unset.
        /// </summary>
        public char ExecTransType
        {
            get { return GetCharValue(FIXFields.ExecTransType); }
            set { SetCharValue(FIXFields.ExecTransType, value); }
        }

        public char CommType
        {
            get { return GetCharValue(FIXFields.CommType); }
            set { SetCharValue(FIXFields.CommType, value); }
        }

        public double TrailingAmt
        {
            get { return GetDoubleValue(FIXFields.TrailingAmt); }
            set { SetDoubleValue(FIXFields.TrailingAmt, value); }
        }

        /// <summary>
        /// An int field; 0 when unset.
        /// </summary>
        public int Product
        {
            get { return GetIntValue(FIXFields.Product); }
            set { SetIntValue(FIXFields.Product, value); }
        }

        /// <summary>
        /// A char; unset reads as '\0'.
        /// </summary>
        public char MultiLegReportingType
        {
            get { return GetCharValue(FIXFields.MultiLegReportingType); }
            set { SetCharValue(FIXFields.MultiLegReportingType, value); }
        }

        public string MaturityMonthYear
        {
            get { return GetStringValue(FIXFields.MaturityMonthYear); }
            set { SetStringValue(FIXFields.MaturityMonthYear, value); }
        }

        public double StrikePrice
        {
            get { return GetDoubleValue(FIXFields.StrikePrice); }
            set { SetDoubleValue(FIXFields.StrikePrice, value); }
        }

        /// <summary>
        /// A char like UnderlyingOptAttribute on the instrument's underlyings group.
        /// </summary>
        public char OptAttribute
        {
            get { return GetCharValue(FIXFields.OptAttribute); }
            set { SetCharValue(FIXFields.OptAttribute, value); }
        }

        public double MinQty
        {
            get { return GetDoubleValue(FIXFields.MinQty); }
            set { SetDoubleValue(FIXFields.MinQty, value); }
        }

        public double MaxShow
        {
            get { return GetDoubleValue(FIXFields.MaxShow); }
            set { SetDoubleValue(FIXFields.MaxShow, value); }
        }

        /// <summary>
        /// An int; an unset reason reads as 0, the same as a stored 0.
        /// </summary>
        public int ExecRestatementReason
        {
            get { return GetIntValue(FIXFields.ExecRestatementReason); }
            set { SetIntValue(FIXFields.ExecRestatementReason, value); }
        }
    }

    /// <summary>
    /// Order cancel reject (9). OrdStatus and CxlRejResponseTo are the FIX chars and CxlRejReason
    /// the FIX int; OrderCancelReject reads them as enums.
    /// </summary>
    [Serializable]
    public class FIXOrderCancelReject : FIXMessage
    {
        public string OrderID
        {
            get { return GetStringValue(FIXFields.OrderID); }
            set { SetStringValue(FIXFields.OrderID, value); }
        }

        public string ClOrdID
        {
            get { return GetStringValue(FIXFields.ClOrdID); }
            set { SetStringValue(FIXFields.ClOrdID, value); }
        }

        public string OrigClOrdID
        {
            get { return GetStringValue(FIXFields.OrigClOrdID); }
            set { SetStringValue(FIXFields.OrigClOrdID, value); }
        }

        /// <summary>
        /// The raw char, as in the execution report.
        /// </summary>
        public char OrdStatus
        {
            get { return GetCharValue(FIXFields.OrdStatus); }
            set { SetCharValue(FIXFields.OrdStatus, value); }
        }

        public string Account
        {
            get { return GetStringValue(FIXFields.Account); }
            set { SetStringValue(FIXFields.Account, value); }
        }

        public DateTime TransactTime
        {
            get { return GetDateTimeValue(FIXFields.TransactTime); }
            set { SetDateTimeValue(FIXFields.TransactTime, value); }
        }

        /// <summary>
        /// A raw char; an unset one reads as '\0'.
        /// </summary>
        public char CxlRejResponseTo
        {
            get { return GetCharValue(FIXFields.CxlRejResponseTo); }
            set { SetCharValue(FIXFields.CxlRejResponseTo, value); }
        }

        /// <summary>
        /// An int. If cast to the CxlRejReason enum, 0 is TooLateToCancel, which is also what an
        /// unset field reads as, so only ContainsField(FIXFields.CxlRejReason) tells them apart.
        /// </summary>
        public int CxlRejReason
        {
            get { return GetIntValue(FIXFields.CxlRejReason); }
            set { SetIntValue(FIXFields.CxlRejReason, value); }
        }

        public string Text
        {
            get { return GetStringValue(FIXFields.Text); }
            set { SetStringValue(FIXFields.Text, value); }
        }

        /// <summary>
        /// SecondaryOrderID is a string like OrderID; "" when unset.
        /// </summary>
        public string SecondaryOrderID
        {
            get { return GetStringValue(FIXFields.SecondaryOrderID); }
            set { SetStringValue(FIXFields.SecondaryOrderID, value); }
        }
    }
}

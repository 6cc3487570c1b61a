/*
 * Declares the .NET side of a COM type library: a dispatch-only event interface through which an
 * order set reports order, fill and rejection notifications; delegate types for some of those
 * notifications and for two risk-manager notifications; and enums whose numbers are exchanged with
 * the COM component. The interface and most enums carry GUIDs so the runtime can match them to
 * their COM counterparts. Calls into an event sink arrive through IDispatch and are routed by the
 * DispId on each method. Nothing here holds state, so every value is a declaration that must stay
 * in step with the COM side.
 */
namespace XTAPI
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// The COM source calls an implementation of this interface through IDispatch, so each method
    /// is found by its DispId, not by its name or its position. Changing a DispId or a parameter
    /// list therefore breaks event delivery without any compile error. Interface arguments arrive
    /// as runtime-callable wrappers and BSTR arguments arrive as .NET strings.
    /// </summary>
    [ComImport, TypeLibType((short)0x1000), Guid("53EF4249-66B4-11D6-A287-00B0D0F3CCA6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ITTOrderSetEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void OnOrderSetUpdate([In, MarshalAs(UnmanagedType.Interface)] TTOrderSet pOrderSet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void OnOrderFillData([In, MarshalAs(UnmanagedType.Interface)] TTFillObj pFillObj);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void OnOrderFillBlockStart();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        void OnOrderFillBlockEnd();
        /// <summary>
        /// Dispatch IDs jump from 4 to 0x65 (101) here and run up to 0x6c (108); they must keep
        /// these exact numbers because the caller picks the target method by number.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x65)]
        void OnOrderRejected([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pRejectedOrderObj);
        /// <summary>
        /// Carries the new and the previous order object together with the order key, action,
        /// quantity, type and traits; [In] on every parameter means nothing is marshaled back to
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x66)]
        void OnOrderSubmitted([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderAction eOrderAction, [In] int wrkQty, [In, MarshalAs(UnmanagedType.BStr)] string sOrderType, [In, MarshalAs(UnmanagedType.BStr)] string sOrderTraits);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x67)]
        void OnOrderHeld([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderAction eOrderAction, [In] int ordQty);
        /// <summary>
        /// Unlike the submit and hold callbacks, update, delete, action-rejected and fill also pass
        /// an enumOrderNotifyState value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x68)]
        void OnOrderUpdated([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderNotifyState eOrderState, [In] enumOrderAction eOrderAction, [In] int updQty, [In, MarshalAs(UnmanagedType.BStr)] string sOrderType, [In, MarshalAs(UnmanagedType.BStr)] string sOrderTraits);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x69)]
        void OnOrderDeleted([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderNotifyState eOrderState, [In] enumOrderAction eOrderAction, [In] int delQty);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6a)]
        void OnOrderActionRejected([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderNotifyState eOrderState, [In] enumOrderAction eOrderAction, [In] int rejectQty, [In, MarshalAs(UnmanagedType.BStr)] string sRejectMessage);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6b)]
        void OnOrderFilled([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pNewOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOldOrderObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In] enumOrderNotifyState eOrderState, [In] int fillQty);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6c)]
        void OnOrderInstrumentChanged([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOrderObj, [In, MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstrObj, [In, MarshalAs(UnmanagedType.BStr)] string sSiteOrderKey, [In, MarshalAs(UnmanagedType.BStr)] string sInstrName);
    }

    /// <summary>
    /// Marked ComVisible(false), so these delegates are not exposed to COM; each parameter list
    /// mirrors the _ITTOrderSetEvents method of the same suffix, so a handler built from one can
    /// take that notification's arguments unchanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderFillBlockEndEventHandler();

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderFillBlockStartEventHandler();

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderFillDataEventHandler([In, MarshalAs(UnmanagedType.Interface)] TTFillObj pFillObj);

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderRejectedEventHandler([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pRejectedOrderObj);

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderSetUpdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] TTOrderSet pOrderSet);

    /// <summary>
    /// These two take no arguments, so a handler learns only that the notification happened.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTRiskManagerEvents_OnDataLoadedEventHandler();

    [ComVisible(false)]
    public delegate void _ITTRiskManagerEvents_OnPublishCompleteEventHandler();

    /// <summary>
    /// The enums below that have no explicit values number their members 0, 1, 2 in declaration
    /// order, so reordering members changes the numbers sent to or read from COM.
    /// </summary>
    [TypeLibType(0x10)]
    public enum __MIDL_IOrderAllocDest_0001
    {
        MATCH_CONTRACT_NAME,
        MATCH_SERIES_NAME,
        MATCH_SERIES_KEY
    }

    [TypeLibType(0x10)]
    public enum __MIDL_IOrderAllocDest_0002
    {
        DEST_DETAILS,
        DEST_VALUE,
        DEST_RATIO,
        DEST_PERC_SHORT,
        DEST_PERC_LONG
    }

    [TypeLibType(0x10)]
    public enum __MIDL_IOrderAlloc_0001
    {
        TRIGGER_ACCOUNT,
        TRIGGER_FFT2,
        TRIGGER_FFT3
    }

    [TypeLibType(0x10)]
    public enum __MIDL_IOrderAlloc_0002
    {
        SENDSEQ_NORMAL,
        SENDSEQ_BUYSELL,
        SENDSEQ_ROUND
    }

    [TypeLibType(0x10)]
    public enum __MIDL_IOrderAlloc_0003
    {
        ALLOC_RATIO,
        ALLOC_PERC_SHORT,
        ALLOC_PERC_LONG
    }

    /// <summary>
    /// Price field IDs are listed alphabetically, not numerically. The values cover every number
    /// from 1 to 41 with no gaps, and ttEndOfEnumPriceID (42) sits one past the last. A loop from 1
    /// up to but not including ttEndOfEnumPriceID therefore visits each ID once. No member is 0, so
    /// an unassigned value of this type matches no named member, while ttUnknown is -1.
    /// </summary>
    public enum __MIDL___MIDL_itf_xtapi_0000_0000_0001
    {
        ttAccumLTQ = 0x21,
        ttAskOrderId = 0x24,
        ttBestAskPrice = 3,
        ttBestAskQty = 4,
        ttBestBidPrice = 1,
        ttBestBidQty = 2,
        ttBidOrderId = 0x23,
        ttClosePrice = 11,
        ttEndOfEnumPriceID = 0x2a,
        ttHighPrice = 8,
        ttHitTake = 0x29,
        ttImpliedAskPrice = 15,
        ttImpliedAskQty = 0x10,
        ttImpliedBidPrice = 13,
        ttImpliedBidQty = 14,
        ttIndicativeAsk = 0x27,
        ttIndicativeAskQty = 40,
        ttIndicativeBid = 0x25,
        ttIndicativeBidQty = 0x26,
        ttLastTradedPrice = 5,
        ttLastTradedQty = 7,
        ttLowPrice = 9,
        ttLowerLimitPrice = 0x13,
        ttOTCTradePrice = 0x1f,
        ttOTCTradeQty = 0x20,
        ttOpenPrice = 10,
        ttSeriesStatus = 0x11,
        ttSettlePrice = 12,
        ttTheoAsk = 0x16,
        ttTheoAskQty = 30,
        ttTheoBid = 0x15,
        ttTheoBidQty = 0x1d,
        ttTheoDelta = 0x18,
        ttTheoGamma = 0x19,
        ttTheoPrice = 20,
        ttTheoRho = 0x1b,
        ttTheoTheta = 0x1c,
        ttTheoVega = 0x1a,
        ttTheoVola = 0x17,
        ttTotalTradedQty = 6,
        ttTradeState = 0x22,
        ttUnknown = -1,
        ttUpperLimitPrice = 0x12
    }

    [Guid("92ADFF65-0D4E-4DED-BF50-5F0F34A3C51B")]
    public enum enumAvgOpenPriceMode
    {
        /// <summary>
        /// NONE is 0, so an unassigned value of this type reads as NONE.
        /// </summary>
        FIFO = 1,
        LIFO = 2,
        NONE = 0
    }

    [Guid("30CBAFD8-4432-48A9-9FE4-7A4F447BAFFC")]
    public enum enumDebugLogLevels
    {
        /// <summary>
        /// LOG_ALL is -1, which sets every bit. LOG_COM_ERR (0x30) equals LOG_COM | LOG_COM_USE,
        /// and LOG_ALL_COM (0x70) adds LOG_COM_EVENTS (0x40) to that. Levels can therefore be
        /// combined with | and tested with &amp;.
        /// </summary>
        LOG_ALL = -1,
        LOG_ALL_COM = 0x70,
        LOG_COM = 0x10,
        LOG_COM_ERR = 0x30,
        LOG_COM_EVENTS = 0x40,
        LOG_COM_USE = 0x20,
        LOG_DEBUG_WIN = 0x1000,
        LOG_DET_API = 4,
        LOG_FILLS = 0x100,
        LOG_MIN_API = 3,
        LOG_MINIMAL = 1,
        LOG_ORDERS = 8
    }

    /// <summary>
    /// Apart from GATE_INIT, each value is a single bit from 0x1 to 0x800. Several statuses can
    /// therefore be OR-ed into one int and tested with &amp;. GATE_INIT is 0, so masking with it
    /// always gives 0.
    /// </summary>
    [Guid("E02B87C7-3127-4566-8D8A-DF13BFF54056")]
    public enum enumGateStatus
    {
        GATE_CLOSE_ALL_WINDOWS = 0x800,
        GATE_CURRENCY_TABLE = 0x80,
        GATE_INIT = 0,
        GATE_LOAD_WORKSPACE = 0x100,
        GATE_SAVE_WORKSPACE = 0x200,
        GATE_TT_TRADER_MODE = 0x400,
        GATE_XT_AVAILABLE = 0x20,
        GATE_XT_CLOSED = 2,
        GATE_XT_CONNECT = 1,
        GATE_XT_CUSTLIST = 8,
        GATE_XT_EXCHANGE = 4,
        GATE_XT_UNAVAILABLE = 0x10,
        GATE_XTAPI_SERVERMODE = 0x40
    }

    [Guid("7DDCC358-0A21-45FB-ABF6-5F635F333666")]
    public enum enumGatewayType
    {
        /// <summary>
        /// GATEWAY_TYPE_UNKNOWN is 0 and is the default for an unassigned value.
        /// </summary>
        GATEWAY_TYPE_LEGACY = 2,
        GATEWAY_TYPE_PFX = 1,
        GATEWAY_TYPE_UNKNOWN = 0
    }

    /// <summary>
    /// LOGIN_XTAPI is 0, so an unassigned value of this type reads as LOGIN_XTAPI.
    /// </summary>
    [Guid("A01D50F7-4D1B-49BE-810C-1D69C1BABBE6")]
    public enum enumLoginSource
    {
        LOGIN_XT = 1,
        LOGIN_XTAPI = 0
    }

    /// <summary>
    /// These are fixed numbers passed as eOrderAction in the event callbacks, not positions.
    /// ORD_ACTION_NONE is 0 and ORD_ACTION_UNKNOWN, at 7, is the highest value.
    /// </summary>
    [Guid("6D722D0B-F6D1-4F5E-ABAC-91D770274239")]
    public enum enumOrderAction
    {
        ORD_ACTION_ADD = 1,
        ORD_ACTION_CHANGE = 2,
        ORD_ACTION_DELETE = 3,
        ORD_ACTION_HOLD = 5,
        ORD_ACTION_NONE = 0,
        ORD_ACTION_REPLACE = 6,
        ORD_ACTION_SUBMIT = 4,
        ORD_ACTION_UNKNOWN = 7
    }

    /// <summary>
    /// Passed as eOrderState to the update, delete, action-rejected and fill callbacks; values run
    /// from 0 to 4, with ORD_STATE_NONE at 0 as the default.
    /// </summary>
    [Guid("B162A773-285B-4BAE-885E-99BE4FEEC22B")]
    public enum enumOrderNotifyState
    {
        ORD_STATE_COMPLETED = 3,
        ORD_STATE_HOLD = 2,
        ORD_STATE_NONE = 0,
        ORD_STATE_UNKNOWN = 4,
        ORD_STATE_WORKING = 1
    }

    /// <summary>
    /// Values run from 0 to 2, and ORD_NOTIFY_NONE at 0 is the default for an unassigned value.
    /// </summary>
    [Guid("EE0889E5-69F5-4B82-A19F-F1FBA68F3CA5")]
    public enum enumOrderStatusNotifyMode
    {
        ORD_NOTIFY_NONE = 0,
        ORD_NOTIFY_NORMAL = 1,
        ORD_NOTIFY_VERBOSE = 2
    }
}

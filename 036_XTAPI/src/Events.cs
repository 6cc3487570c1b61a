/*
 * Declares the callback side of the COM event model in three layers. Two dispatch source
 * interfaces fix the DispIds a sink answers to. Seven event interfaces give add_/remove_ pairs
 * that the runtime sends to the provider type named on each. The delegates give the handler
 * signatures. The flow runs from a caller creating a coclass such as TTGate and calling
 * add_OnStatusUpdate with a delegate, through a call fired by DispId from the COM side to the
 * sink, and on to that delegate.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    /// <summary>
    /// The gateway's and the risk manager's source interfaces, with the callbacks their sinks
    /// implement. Their Guids are the ones the event providers look their connection points up by;
    /// the type library is not in the repository, so the DispIds follow the sinks' order.
    /// </summary>
    [ComImport, Guid("98B8AE23-466F-11D6-A27B-00B0D0F3CCA6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ITTGateEvents
    {
        /// <summary>
        /// Called through IDispatch::Invoke by DispId alone, so the number, the argument count and
        /// the argument types must agree with the source. Reordering or renaming these declarations
        /// changes nothing, but changing a DispId sends calls to another callback. InternalCall
        /// with MethodCodeType.Runtime leaves the body to the runtime's COM dispatch.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnStatusUpdate(int eState, string message);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnExchangeStateUpdate(string ExchName, string State, int BitField, int StateNum);
        /// <summary>
        /// Four strings passed by position, not by name, so a sink that swapped ExchName and Msg
        /// would still compile and would receive them swapped.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnExchangeMessage(string ExchName, string Msg, string BmpFileName, string BmpLink);
        /// <summary>
        /// Six arguments ending in an enumLoginSource; a C# enum keeps any integer, so a value
        /// outside enumLoginSource's members still reaches the handler unchanged.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnLoginFailed(string ExchName, string AppName, string Username, string Password, string AccessToken, enumLoginSource LoginSource);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnSessionRollMessage(string ExchName, string AppName, enumSessionRollState State);
    }

    /// <summary>
    /// DispIds 1 to 5 here are numbered independently of _ITTGateEvents: DispId 4 is OnLoginFailed
    /// on both sinks, but with five strings here against six arguments there, and DispId 5 names
    /// unrelated callbacks.
    /// </summary>
    [ComImport, Guid("AED2BB82-2475-11D9-9669-0800200C9A66"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ITTRiskManagerEvents
    {
        /// <summary>
        /// No arguments, so the sink's method is matched by DispId 1 alone.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnDataLoaded();
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnDataChanged(string sFieldName, string sGUID, string sFieldValue);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnPublishComplete();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnLoginFailed(string bsErrorInfo, string bsAlertType, string bsCommFailedServer, string bsRealServer, string bsPrimaryServer);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnSODDataDownloaded(string sBodID);
    }

    /// <summary>
    /// The events interfaces of the coclasses. A call on a COM object goes to the event provider
    /// named in ComEventInterface, whose add_/remove_ methods advise and unadvise a sink per handler.
    /// </summary>
    [ComEventInterface(typeof(_ITTGateEvents), typeof(_ITTGateEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTGateEvents_Event
    {
        /// <summary>
        /// Each add_ hands its delegate to the provider type named in the attribute; calling it on
        /// a TTGate reference works because TTGate inherits this interface.
        /// </summary>
        void add_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler);
        void remove_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler);
        void add_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler);
        void remove_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler);
        void add_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler);
        void remove_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler);
        void add_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler);
        void remove_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler);
        void add_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler);
        void remove_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler);
    }

    [ComEventInterface(typeof(_ITTRiskManagerEvents), typeof(_ITTRiskManagerEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTRiskManagerEvents_Event
    {
        /// <summary>
        /// TTRiskManager inherits this interface; its five add_/remove_ pairs follow the same order
        /// as the source's DispIds 1 to 5.
        /// </summary>
        void add_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler);
        void remove_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler);
        void add_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler);
        void remove_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler);
        void add_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler);
        void remove_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler);
        void add_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler);
        void remove_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler);
        void add_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler);
        void remove_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler);
    }

    /// <summary>
    /// An instrument notifier has seven events; the handlers declared below take pNotify and pInstr
    /// as their first two arguments, so one handler can tell apart several notifiers.
    /// </summary>
    [ComEventInterface(typeof(_ITTInstrNotifyEvents), typeof(_ITTInstrNotifyEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTInstrNotifyEvents_Event
    {
        void add_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler handler);
        void remove_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler handler);
        void add_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler handler);
        void remove_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler handler);
        void add_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler handler);
        void remove_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler handler);
        void add_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler handler);
        void remove_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler handler);
        void add_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler handler);
        void remove_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler handler);
        void add_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler handler);
        void remove_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler handler);
        void add_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler handler);
        void remove_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler handler);
    }

    /// <summary>
    /// An order set has twelve events, attached on TTOrderSet; most of the handlers declared below
    /// receive both pNewOrderObj and pOldOrderObj together with sSiteOrderKey.
    /// </summary>
    [ComEventInterface(typeof(_ITTOrderSetEvents), typeof(_ITTOrderSetEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTOrderSetEvents_Event
    {
        void add_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler handler);
        void remove_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler handler);
        void add_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler handler);
        void remove_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler handler);
        void add_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler handler);
        void remove_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler handler);
        void add_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler handler);
        void remove_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler handler);
        void add_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler handler);
        void remove_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler handler);
        void add_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler handler);
        void remove_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler handler);
        void add_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler handler);
        void remove_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler handler);
        void add_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler handler);
        void remove_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler handler);
        void add_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler handler);
        void remove_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler handler);
        void add_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler handler);
        void remove_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler handler);
        void add_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler handler);
        void remove_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler handler);
        void add_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler handler);
        void remove_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler handler);
    }

    /// <summary>
    /// Single event; its handler receives one string, sName.
    /// </summary>
    [ComEventInterface(typeof(_ITTHotKeyNotifyEvents), typeof(_ITTHotKeyNotifyEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTHotKeyNotifyEvents_Event
    {
        void add_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler handler);
        void remove_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler handler);
    }

    /// <summary>
    /// Single event, OnNotifyDrop, attached on TTDropHandler.
    /// </summary>
    [ComEventInterface(typeof(_ITTDropHandlerEvents), typeof(_ITTDropHandlerEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITTDropHandlerEvents_Event
    {
        void add_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler handler);
        void remove_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler handler);
    }

    /// <summary>
    /// Single event, attached on OrderAlloc; its handler receives one string, sText.
    /// </summary>
    [ComEventInterface(typeof(_IOrderAllocEvents), typeof(_IOrderAllocEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IOrderAllocEvents_Event
    {
        void add_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler handler);
        void remove_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler handler);
    }

    /// <summary>
    /// The handlers of the events that have no delegate elsewhere in this assembly.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTGateEvents_OnStatusUpdateEventHandler(int eState, string message);

    /// <summary>
    /// Mirrors OnExchangeStateUpdate: two strings, then two ints, in the order the sink receives
    /// them under DispId 2.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTGateEvents_OnExchangeStateUpdateEventHandler(string ExchName, string State, int BitField, int StateNum);

    [ComVisible(false)]
    public delegate void _ITTGateEvents_OnExchangeMessageEventHandler(string ExchName, string Msg, string BmpFileName, string BmpLink);

    /// <summary>
    /// Receives all six arguments of the gate's DispId 4 unchanged, Password and AccessToken among
    /// them as strings, with the enumLoginSource last.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTGateEvents_OnLoginFailedEventHandler(string ExchName, string AppName, string Username, string Password, string AccessToken, enumLoginSource LoginSource);

    [ComVisible(false)]
    public delegate void _ITTGateEvents_OnSessionRollMessageEventHandler(string ExchName, string AppName, enumSessionRollState State);

    /// <summary>
    /// Receives sFieldName, sGUID and sFieldValue in the order the risk manager's DispId 2 passes
    /// them.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTRiskManagerEvents_OnDataChangedEventHandler(string sFieldName, string sGUID, string sFieldValue);

    [ComVisible(false)]
    public delegate void _ITTRiskManagerEvents_OnLoginFailedEventHandler(string bsErrorInfo, string bsAlertType, string bsCommFailedServer, string bsRealServer, string bsPrimaryServer);

    [ComVisible(false)]
    public delegate void _ITTRiskManagerEvents_OnSODDataDownloadedEventHandler(string sBodID);

    /// <summary>
    /// The notifier handlers get pNotify and pInstr typed as coclass interfaces, so a handler can
    /// call ITTInstrNotify and ITTInstrObj members on them, and can attach further handlers on
    /// pNotify.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnNotifyFoundEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr);

    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnNotifyUpdateEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr);

    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr);

    /// <summary>
    /// The only notifier handler here with a third argument, a TTOrderSet, on which the handler can
    /// attach the order set's own events.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr, TTOrderSet pOrderSet);

    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr);

    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler(TTInstrNotify pNotify, TTInstrObj pInstr);

    /// <summary>
    /// The quantity argument's name changes with the event: wrkQty here, ordQty for held orders,
    /// updQty, delQty, rejectQty and fillQty in the handlers below.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderSubmittedEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderAction eOrderAction, int wrkQty, string sOrderType, string sOrderTraits);

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderHeldEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderAction eOrderAction, int ordQty);

    /// <summary>
    /// Carries an enumOrderNotifyState as well as the enumOrderAction, whereas the submitted and
    /// held handlers carry the action but no state.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderUpdatedEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderNotifyState eOrderState, enumOrderAction eOrderAction, int updQty, string sOrderType, string sOrderTraits);

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderDeletedEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderNotifyState eOrderState, enumOrderAction eOrderAction, int delQty);

    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderActionRejectedEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderNotifyState eOrderState, enumOrderAction eOrderAction, int rejectQty, string sRejectMessage);

    /// <summary>
    /// Carries the state but no enumOrderAction, unlike the updated, deleted and action-rejected
    /// handlers.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderFilledEventHandler(TTOrderObj pNewOrderObj, TTOrderObj pOldOrderObj, string sSiteOrderKey, enumOrderNotifyState eOrderState, int fillQty);

    /// <summary>
    /// A different shape from the other order handlers: one order object, then a TTInstrObj and
    /// sInstrName, in place of a new and old order pair.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler(TTOrderObj pOrderObj, TTInstrObj pInstrObj, string sSiteOrderKey, string sInstrName);

    [ComVisible(false)]
    public delegate void _ITTHotKeyNotifyEvents_OnHotKeyEventHandler(string sName);

    [ComVisible(false)]
    public delegate void _IOrderAllocEvents_OnOrderAllocMessageEventHandler(string sText);
}

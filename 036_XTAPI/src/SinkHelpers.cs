/*
 * Receives COM event callbacks for two event interfaces and turns each one into a call on a plain
 * .NET delegate. Each sealed helper implements one event interface. Every interface method passes
 * its arguments unchanged to the matching delegate field, one field per event, and returns without
 * doing anything when that field is null. The fields are public, so the code that creates a helper
 * must assign the delegates it wants. The internal constructors start every field at zero or null.
 */
namespace XTAPI {
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden hides the type in the type library, and ClassInterfaceType.None stops COM interop
    /// from generating a class interface, so COM callers reach the helper only through the event
    /// interface it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ITTRiskManagerEvents_SinkHelper : _ITTRiskManagerEvents {
        public int m_dwCookie;
        /// <summary>
        /// Each event has one delegate. A null field means that event still arrives but is
        /// discarded, because the matching method invokes the delegate only after a null check.
        /// </summary>
        public _ITTRiskManagerEvents_OnDataLoadedEventHandler m_OnDataLoadedDelegate;
        public _ITTRiskManagerEvents_OnDataChangedEventHandler m_OnDataChangedDelegate;
        public _ITTRiskManagerEvents_OnPublishCompleteEventHandler m_OnPublishCompleteDelegate;
        public _ITTRiskManagerEvents_OnLoginFailedEventHandler m_OnLoginFailedDelegate;
        public _ITTRiskManagerEvents_OnSODDataDownloadedEventHandler m_OnSODDataDownloadedDelegate;

        /// <summary>
        /// Invoking a null delegate would throw NullReferenceException inside the COM callback, so
        /// each method tests its field first and otherwise returns having done nothing.
        /// </summary>
        public void OnDataLoaded() {
            if (this.m_OnDataLoadedDelegate != null) {
                this.m_OnDataLoadedDelegate();
            }
        }

        /// <summary>
        /// The three strings are forwarded in the order they arrive, with no checks or conversion,
        /// so null or empty values reach the handler as they are.
        /// </summary>
        public void OnDataChanged(string sFieldName, string sGUID, string sFieldValue) {
            if (this.m_OnDataChangedDelegate != null) {
                this.m_OnDataChangedDelegate(sFieldName, sGUID, sFieldValue);
            }
        }

        public void OnPublishComplete() {
            if (this.m_OnPublishCompleteDelegate != null) {
                this.m_OnPublishCompleteDelegate();
            }
        }

        /// <summary>
        /// All five strings pass straight through. Nothing here inspects them, so the handler must
        /// cope with any of them being null.
        /// </summary>
        public void OnLoginFailed(string bsErrorInfo, string bsAlertType, string bsCommFailedServer, string bsRealServer, string bsPrimaryServer) {
            if (this.m_OnLoginFailedDelegate != null) {
                this.m_OnLoginFailedDelegate(bsErrorInfo, bsAlertType, bsCommFailedServer, bsRealServer, bsPrimaryServer);
            }
        }

        public void OnSODDataDownloaded(string sBodID) {
            if (this.m_OnSODDataDownloadedDelegate != null) {
                this.m_OnSODDataDownloadedDelegate(sBodID);
            }
        }

        /// <summary>
        /// Being internal, the constructor can be called only from this assembly. The explicit
        /// assignments restate the defaults C# already gives fields, leaving every event
        /// unsubscribed until a caller sets a delegate.
        /// </summary>
        internal _ITTRiskManagerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnDataLoadedDelegate = null;
            this.m_OnDataChangedDelegate = null;
            this.m_OnPublishCompleteDelegate = null;
            this.m_OnLoginFailedDelegate = null;
            m_OnSODDataDownloadedDelegate = null;
        }
    }
    /// <summary>
    /// Follows the same pattern for the order set event interface: twelve delegate fields, each fed
    /// by the interface method of the same name.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ITTOrderSetEvents_SinkHelper : _ITTOrderSetEvents {

        public int m_dwCookie;
        public _ITTOrderSetEvents_OnOrderSetUpdateEventHandler m_OnOrderSetUpdateDelegate;
        public _ITTOrderSetEvents_OnOrderFillDataEventHandler m_OnOrderFillDataDelegate;
        public _ITTOrderSetEvents_OnOrderFillBlockStartEventHandler m_OnOrderFillBlockStartDelegate;
        public _ITTOrderSetEvents_OnOrderFillBlockEndEventHandler m_OnOrderFillBlockEndDelegate;
        public _ITTOrderSetEvents_OnOrderRejectedEventHandler m_OnOrderRejectedDelegate;
        public _ITTOrderSetEvents_OnOrderSubmittedEventHandler m_OnOrderSubmittedDelegate;
        public _ITTOrderSetEvents_OnOrderHeldEventHandler m_OnOrderHeldDelegate;
        public _ITTOrderSetEvents_OnOrderUpdatedEventHandler m_OnOrderUpdatedDelegate;
        public _ITTOrderSetEvents_OnOrderDeletedEventHandler m_OnOrderDeletedDelegate;
        public _ITTOrderSetEvents_OnOrderActionRejectedEventHandler m_OnOrderActionRejectedDelegate;
        public _ITTOrderSetEvents_OnOrderFilledEventHandler m_OnOrderFilledDelegate;
        public _ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler m_OnOrderInstrumentChangedDelegate;

        public void OnOrderSetUpdate(TTOrderSet otOrderSet) {
            if (this.m_OnOrderSetUpdateDelegate != null) {
                this.m_OnOrderSetUpdateDelegate(otOrderSet);
            }
        }

        /// <summary>
        /// Fill objects are forwarded one per call. The block start and end callbacks below carry
        /// no data, so any grouping of fills between them is left to the handlers.
        /// </summary>
        public void OnOrderFillData(TTFillObj otFillObj) {
            if (this.m_OnOrderFillDataDelegate != null) {
                this.m_OnOrderFillDataDelegate(otFillObj);
            }
        }

        public void OnOrderFillBlockStart() {
            if (this.m_OnOrderFillBlockStartDelegate != null) {
                this.m_OnOrderFillBlockStartDelegate();
            }
        }

        public void OnOrderFillBlockEnd() {
            if (this.m_OnOrderFillBlockEndDelegate != null) {
                this.m_OnOrderFillBlockEndDelegate();
            }
        }

        public void OnOrderRejected(TTOrderObj otOrderObj) {
            if (this.m_OnOrderRejectedDelegate != null) {
                this.m_OnOrderRejectedDelegate(otOrderObj);
            }
        }

        /// <summary>
        /// The two order objects and the action, cookie and text arguments go to the handler in
        /// their declared order. The two TTOrderObj arguments share a type, so a delegate type with
        /// them swapped would still compile but would silently misroute them.
        /// </summary>
        public void OnOrderSubmitted(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderAction iOrderAction, int iCookie, string bsInfoText, string bsAEID) {
            if (this.m_OnOrderSubmittedDelegate != null) {
                this.m_OnOrderSubmittedDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderAction, iCookie, bsInfoText, bsAEID);
            }
        }

        public void OnOrderHeld(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderAction iOrderAction, int iCookie) {
            if (this.m_OnOrderHeldDelegate != null) {
                this.m_OnOrderHeldDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderAction, iCookie);
            }
        }

        /// <summary>
        /// Unlike Submitted, the updated, deleted and action-rejected events also pass a notify
        /// state ahead of the action, and each delegate's signature must match this argument order
        /// exactly.
        /// </summary>
        public void OnOrderUpdated(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderNotifyState iOrderNotifyState, enumOrderAction iOrderAction, int iCookie, string bsInfoText, string bsAEID) {
            if (this.m_OnOrderUpdatedDelegate != null) {
                this.m_OnOrderUpdatedDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderNotifyState, iOrderAction, iCookie, bsInfoText, bsAEID);
            }
        }

        public void OnOrderDeleted(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderNotifyState iOrderNotifyState, enumOrderAction iOrderAction, int iCookie) {
            if (this.m_OnOrderDeletedDelegate != null) {
                this.m_OnOrderDeletedDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderNotifyState, iOrderAction, iCookie);
            }
        }

        public void OnOrderActionRejected(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderNotifyState iOrderNotifyState, enumOrderAction iOrderAction, int iCookie, string bsReasonText) {
            if (this.m_OnOrderActionRejectedDelegate != null) {
                this.m_OnOrderActionRejectedDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderNotifyState, iOrderAction, iCookie, bsReasonText);
            }
        }

        /// <summary>
        /// Filled passes a notify state but no order action, so its handler signature differs from
        /// the neighbouring events.
        /// </summary>
        public void OnOrderFilled(TTOrderObj otOrderObj, TTOrderObj otOriginalOrderObj, string bsProgram, enumOrderNotifyState iOrderNotifyState, int iCookie) {
            if (this.m_OnOrderFilledDelegate != null) {
                this.m_OnOrderFilledDelegate(otOrderObj, otOriginalOrderObj, bsProgram, iOrderNotifyState, iCookie);
            }
        }

        public void OnOrderInstrumentChanged(TTOrderObj otOrderObj, TTInstrObj otInstrument, string bsOrigISIN, string bsOrigSeries) {
            if (this.m_OnOrderInstrumentChangedDelegate != null) {
                this.m_OnOrderInstrumentChangedDelegate(otOrderObj, otInstrument, bsOrigISIN, bsOrigSeries);
            }
        }

        /// <summary>
        /// All twelve delegates start null, so a newly created helper drops every order event until
        /// its fields are assigned.
        /// </summary>
        internal _ITTOrderSetEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnOrderSetUpdateDelegate = null;
            this.m_OnOrderFillDataDelegate = null;
            this.m_OnOrderFillBlockStartDelegate = null;
            this.m_OnOrderFillBlockEndDelegate = null;
            this.m_OnOrderRejectedDelegate = null;
            this.m_OnOrderSubmittedDelegate = null;
            this.m_OnOrderHeldDelegate = null;
            this.m_OnOrderUpdatedDelegate = null;
            this.m_OnOrderDeletedDelegate = null;
            this.m_OnOrderActionRejectedDelegate = null;
            this.m_OnOrderFilledDelegate = null;
            m_OnOrderInstrumentChangedDelegate = null;
        }
    }
}

/*
 * Relays instrument notifications to separate public delegate fields, one for each kind of event:
 * found, not found, update, depth data, order-set update, price-list update and expiry change.
 * Most callbacks pass the notifier and the instrument object. The order-set callback also passes
 * the order set, and the price-list callback passes only the notifier. Every callback first checks
 * its own delegate for null, so an event with no handler is ignored without error. The constructor
 * leaves all seven delegates null and the cookie zero.
 */
namespace XTAPI
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The COM visibility is the same as the other sink helpers: no class interface is generated,
    /// and the type is hidden from type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ITTInstrNotifyEvents_SinkHelper : _ITTInstrNotifyEvents
    {
        public _ITTInstrNotifyEvents_OnNotifyFoundEventHandler m_OnNotifyFoundDelegate;
        public _ITTInstrNotifyEvents_OnNotifyUpdateEventHandler m_OnNotifyUpdateDelegate;
        public _ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler m_OnNotifyDepthDataDelegate;
        public _ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler m_OnOrderSetUpdateDelegate;
        public _ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler m_OnNotifyNotFoundDelegate;
        public _ITTInstrNotifyEvents_OnPriceListUpdateEventHandler m_OnPriceListUpdateDelegate;
        public _ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler m_OnInstrumentExpiryChangedDelegate;
        /// <summary>
        /// Set to zero at construction and not otherwise touched by this class.
        /// </summary>
        public int m_dwCookie;

        public void OnInstrumentExpiryChanged(TTInstrNotify ttNotify, TTInstrObj ttInstrObj)
        {
            if (this.m_OnInstrumentExpiryChangedDelegate != null)
            {
                this.m_OnInstrumentExpiryChangedDelegate(ttNotify, ttInstrObj);
            }
        }

        public void OnNotifyDepthData(TTInstrNotify ttNotify, TTInstrObj ttInstrObj)
        {
            if (this.m_OnNotifyDepthDataDelegate != null)
            {
                this.m_OnNotifyDepthDataDelegate(ttNotify, ttInstrObj);
            }
        }

        public void OnNotifyFound(TTInstrNotify ttNotify, TTInstrObj ttInstrObj)
        {
            if (this.m_OnNotifyFoundDelegate != null)
            {
                this.m_OnNotifyFoundDelegate(ttNotify, ttInstrObj);
            }
        }

        public void OnNotifyNotFound(TTInstrNotify ttNotify, TTInstrObj ttInstrObj)
        {
            if (this.m_OnNotifyNotFoundDelegate != null)
            {
                this.m_OnNotifyNotFoundDelegate(ttNotify, ttInstrObj);
            }
        }

        public void OnNotifyUpdate(TTInstrNotify ttNotify, TTInstrObj ttInstrObj)
        {
            if (this.m_OnNotifyUpdateDelegate != null)
            {
                this.m_OnNotifyUpdateDelegate(ttNotify, ttInstrObj);
            }
        }

        /// <summary>
        /// The three arguments reach the delegate in the order received, with no null check on any
        /// of them.
        /// </summary>
        public void OnOrderSetUpdate(TTInstrNotify ttNotify, TTInstrObj ttInstrObj, TTOrderSet ttOrderSet)
        {
            if (this.m_OnOrderSetUpdateDelegate != null)
            {
                this.m_OnOrderSetUpdateDelegate(ttNotify, ttInstrObj, ttOrderSet);
            }
        }

        /// <summary>
        /// Unlike the other callbacks, there is no instrument object here; the handler receives
        /// only the notifier.
        /// </summary>
        public void OnPriceListUpdate(TTInstrNotify ttNotify)
        {
            if (this.m_OnPriceListUpdateDelegate != null)
            {
                this.m_OnPriceListUpdateDelegate(ttNotify);
            }
        }

        internal _ITTInstrNotifyEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnNotifyFoundDelegate = null;
            this.m_OnNotifyUpdateDelegate = null;
            this.m_OnNotifyDepthDataDelegate = null;
            this.m_OnOrderSetUpdateDelegate = null;
            this.m_OnNotifyNotFoundDelegate = null;
            this.m_OnPriceListUpdateDelegate = null;
            this.m_OnInstrumentExpiryChangedDelegate = null;
        }
    }
}

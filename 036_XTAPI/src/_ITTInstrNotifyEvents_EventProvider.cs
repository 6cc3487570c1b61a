/*
 * Lets managed code subscribe to a COM object's instrument notifications, seven event kinds in
 * all, over the connection-point protocol. Every kind shares one connection point, found lazily by
 * Init, and one list of sink helpers. Each add advises a separate helper that carries only its own
 * delegate. Each remove looks for the first helper whose field for that kind holds an equal
 * delegate, then unadvises it. When the list held only that helper, remove releases the connection
 * point and nulls both fields, so the next add of any kind calls Init again. All adds and removes
 * lock on the instance, which serializes changes to this shared state.
 */
namespace XTAPI
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    [ComVisible(false), TypeLibType(4160)]
    internal sealed partial class _ITTInstrNotifyEvents_EventProvider : _ITTInstrNotifyEvents_Event, IDisposable
    {
        /// <summary>
        /// Advised sink helpers for all event kinds together, one per add call. Null before the
        /// first add and after the last removal, and always set or cleared together with the
        /// connection point.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Obtained in Init and released once the helper list empties; its null state is what
        /// triggers Init in every add method.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Kept for the provider's lifetime so Init can ask it for the connection point again after
        /// a full teardown.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        public _ITTInstrNotifyEvents_EventProvider(object container)
        {
            // Throws InvalidCastException if the object is not a connection-point container. No
            // COM connection work happens here.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void add_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                // Whichever event kind is added first triggers Init. Later adds of any kind reuse
                // the same connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise returns the cookie stored on the helper; Unadvise later needs that same
                // cookie to disconnect only this sink.
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnInstrumentExpiryChangedDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                // Each add advises a new sink, even for a delegate already added. Adding the same
                // handler twice gives two helpers and two connections, and each remove call takes
                // out one of them.
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnNotifyDepthDataDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // The helper sets only its found-event delegate. The other six delegate fields
                // stay null, which is why remove methods test for null before comparing.
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnNotifyFoundDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise throws, the helper is never added to the list, and the finally block
                // still releases the lock. If this call had just run Init, the list stays empty
                // while the point is held.
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnNotifyNotFoundDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                // An update handler added after handlers of other kinds joins the same list. Three
                // earlier helpers make this the fourth entry at index 3.
                obj2.m_OnNotifyUpdateDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                // The cookie is saved before the helper is added to the list, so every listed
                // helper carries the value Unadvise needs.
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnOrderSetUpdateDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void add_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTInstrNotifyEvents_SinkHelper obj2 = new _ITTInstrNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                // As with the other kinds, one price-list handler means one helper, one connection
                // and one list entry.
                obj2.m_OnPriceListUpdateDelegate = value;
                this.m_aEventSinkHelpers.Add(obj2);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        private void Init()
        {
            IConnectionPoint point;
            Guid guid2;
            // The 16 bytes go to the Guid(byte[]) constructor, which requires exactly that length.
            // The resulting id names the outgoing interface requested from the container.
            byte[] b = new byte[] { 0x67, 210, 0xca, 0x57, 0x76, 80, 214, 0x11, 0xa2, 0x7f, 0, 0xb0, 0xd0, 0xf3, 0xcc, 0xa6 };
            guid2 = new Guid(b);
            // FindConnectionPoint returns the point for that interface. The helper list is created
            // only here, so add methods depend on Init having run first.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid2, out point);
            this.m_ConnectionPoint = (IConnectionPoint) point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                // A null list means no handler is subscribed, so removing then does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is captured before any removal, so count <= 1 below means the
                    // matched helper was the only entry, whatever its event kind.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // Helpers of other kinds have this field null and are skipped.
                            // Equality uses Delegate.Equals, so a separately created delegate with
                            // the same target and method still matches.
                            if ((helper.m_OnInstrumentExpiryChangedDelegate != null) && helper.m_OnInstrumentExpiryChangedDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The helper leaves the list before Unadvise, so a failing
                                // Unadvise still leaves it out of the list.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Release happens only when no helper of any kind remains.
                                    // With one expiry handler and one depth handler, removing the
                                    // expiry handler keeps the point.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // Only the first matching depth helper is removed because of the
                            // break. If the delegate was added twice, one subscription stays.
                            if ((helper.m_OnNotifyDepthDataDelegate != null) && helper.m_OnNotifyDepthDataDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Example: the list holds just one depth helper, so count is
                                    // 1; after RemoveAt(0) and Unadvise, the point is released and
                                    // both fields are nulled.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // A found handler is compared only against the found-event field. An
                            // equal delegate added under another event kind is never matched here.
                            if ((helper.m_OnNotifyFoundDelegate != null) && helper.m_OnNotifyFoundDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Nulling the point and the list together returns the provider
                                    // to its starting state, so a later add runs Init again.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // If nothing matches, the loop runs through all count entries and
                            // exits without touching the connection.
                            if ((helper.m_OnNotifyNotFoundDelegate != null) && helper.m_OnNotifyNotFoundDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // For example, with helpers [found, update, depth], removing the
                            // update handler stops at index 1. The count of 3 keeps the point
                            // connected.
                            if ((helper.m_OnNotifyUpdateDelegate != null) && helper.m_OnNotifyUpdateDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_OnOrderSetUpdateDelegate != null) && helper.m_OnOrderSetUpdateDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // When count is 1 here, the order-set helper was the last
                                    // subscription of any kind, so the connection point is
                                    // released.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTInstrNotifyEvents_SinkHelper helper = (_ITTInstrNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // The loop indexes from 0 up to the captured count and breaks right
                            // after the single RemoveAt, so it never reads past the shrunken list.
                            if ((helper.m_OnPriceListUpdateDelegate != null) && helper.m_OnPriceListUpdateDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // Finalize is protected on object, so it is invoked through reflection, which runs the
            // most derived override. SuppressFinalize then stops the collector from running it a
            // second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}

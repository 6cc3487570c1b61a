/*
 * Connects managed delegates to a COM object's drop notifications using the connection-point
 * protocol. The first add calls Init to find the connection point. Each added handler then gets
 * its own sink helper, advised separately and kept with its cookie in a shared list. Removal
 * unadvises the first helper that holds an equal delegate; once the last one is gone, it releases
 * the connection point so a later add starts over. Add and remove both lock on the instance.
 */
namespace XTAPI
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    [TypeLibType(4160), ComVisible(false)]
    internal sealed partial class _ITTDropHandlerEvents_EventProvider : _ITTDropHandlerEvents_Event, IDisposable
    {
        /// <summary>
        /// Null until the first add and again after the last removal; holds one advised sink helper
        /// per added handler.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;

        public _ITTDropHandlerEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void add_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _ITTDropHandlerEvents_SinkHelper obj2 = new _ITTDropHandlerEvents_SinkHelper();
                int pdwCookie = 0;
                // The cookie from Advise is kept on the helper because Unadvise needs that exact
                // value to disconnect this one sink. If Advise throws, nothing is added and the
                // finally block still releases the lock.
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnNotifyDropDelegate = value;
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
            byte[] b = new byte[] { 0x7d, 0x43, 0xd3, 0x95, 0x2d, 0xd6, 0xd6, 0x11, 0xa2, 0xc1, 0, 0xb0, 0xd0, 0xf3, 0xcc, 0xa6 };
            guid2 = new Guid(b);
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid2, out point);
            this.m_ConnectionPoint = (IConnectionPoint) point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Count is read before removal, so count <= 1 below means the match was the
                    // only helper. With two helpers, removing one keeps the point connected.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITTDropHandlerEvents_SinkHelper helper = (_ITTDropHandlerEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // Delegate.Equals compares target and method, so an equivalent new
                            // delegate still matches. Only the first match is removed, and no
                            // match changes nothing.
                            if ((helper.m_OnNotifyDropDelegate != null) && helper.m_OnNotifyDropDelegate.Equals(value))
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
            // Finalize is protected on object, so it is called through reflection, which runs the
            // most derived override for this instance. SuppressFinalize then stops the collector
            // from running it again.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}

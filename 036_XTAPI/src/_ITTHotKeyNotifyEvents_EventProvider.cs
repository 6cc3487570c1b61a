/*
 * Bridges a COM object's hot-key notifications to managed delegates through one lazily found
 * connection point. Each add creates a sink helper, advises it and records it in a list. Each
 * remove disconnects one matching helper and tears the connection down when none are left. The
 * connection point and the list are created together in Init and cleared together, so either one
 * being null means nothing is subscribed.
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
    internal sealed partial class _ITTHotKeyNotifyEvents_EventProvider : _ITTHotKeyNotifyEvents_Event, IDisposable
    {
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;

        public _ITTHotKeyNotifyEvents_EventProvider(object container)
        {
            // The cast throws InvalidCastException when the object is not a connection-point
            // container. No connection point is requested until a handler is added.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void add_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler value)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // This also reruns after the last handler was removed, because removal nulls
                    // the connection point; the result is a fresh point and an empty list.
                    this.Init();
                }
                _ITTHotKeyNotifyEvents_SinkHelper obj2 = new _ITTHotKeyNotifyEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(obj2, out pdwCookie);
                obj2.m_dwCookie = pdwCookie;
                obj2.m_OnHotKeyDelegate = value;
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
            // Guid(byte[]) needs exactly 16 bytes. The resulting id names the outgoing interface
            // requested from the container.
            byte[] b = new byte[] { 199, 206, 20, 166, 117, 146, 214, 17, 162, 158, 0, 176, 208, 243, 204, 166 };
            guid2 = new Guid(b);
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid2, out point);
            this.m_ConnectionPoint = (IConnectionPoint) point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler value)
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
                            _ITTHotKeyNotifyEvents_SinkHelper helper = (_ITTHotKeyNotifyEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_OnHotKeyDelegate != null) && helper.m_OnHotKeyDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The helper is taken out of the list before Unadvise runs, so if
                                // Unadvise throws, the entry is already gone.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Reached only when the list held this single helper. For
                                    // example, count 1 → RemoveAt(0) → release, with both fields
                                    // nulled.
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
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Routes COM connection-point callbacks to .NET delegates. The sink classes implement the outgoing
 * COM interfaces and pass each callback on to a stored delegate, while the event providers attach
 * and detach those sinks. A provider treats the object given to its constructor as an
 * IConnectionPointContainer, and on its first add_ call it looks up the connection point for one
 * interface ID and creates its sink list. Every add_ call creates a fresh sink holding a single
 * handler, advises it on the connection point and stores the returned cookie in the sink. A
 * remove_ call finds the first sink whose delegate of that kind equals the handler and unadvises
 * it by cookie; when that sink was the last one, it releases the connection point so the next add_
 * starts over. The add_ and remove_ bodies lock on the provider, whose three fields are the state
 * they share.
 */
namespace P2ClientGateMTA
{
    /// <summary>
    /// COM sink for the data-stream events interface that the provider below uses. The connection
    /// point calls these methods, and each one forwards its arguments unchanged to the matching
    /// delegate field. ClassInterfaceType.None means COM reaches the object only through the
    /// implemented event interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IP2DataStreamEvents2_SinkHelper : IP2DataStreamEvents2

    {
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise when the provider registers this sink. The
        /// provider's remove_ methods pass it back to Unadvise so that only this sink is detached.
        /// It stays 0 until Advise has returned.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// The provider's add_ methods set exactly one of these delegate fields on each sink, so
        /// all the other fields stay null and their callbacks do nothing.
        /// </summary>
        public IP2DataStreamEvents2_StreamStateChangedEventHandler m_StreamStateChangedDelegate;
        public IP2DataStreamEvents2_StreamDataInsertedEventHandler m_StreamDataInsertedDelegate;
        public IP2DataStreamEvents2_StreamDataUpdatedEventHandler m_StreamDataUpdatedDelegate;
        public IP2DataStreamEvents2_StreamDataDeletedEventHandler m_StreamDataDeletedDelegate;
        public IP2DataStreamEvents2_StreamDatumDeletedEventHandler m_StreamDatumDeletedDelegate;
        public IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler m_StreamDBWillBeDeletedDelegate;
        public IP2DataStreamEvents2_StreamLifeNumChangedEventHandler m_StreamLifeNumChangedDelegate;
        public IP2DataStreamEvents2_StreamDataBeginEventHandler m_StreamDataBeginDelegate;
        public IP2DataStreamEvents2_StreamDataEndEventHandler m_StreamDataEndDelegate;


        #region IP2DataStreamEvents2 Members

        /// <summary>
        /// Forwards the state change only when this sink was created for StreamStateChanged. A sink
        /// created for any other event gets the same COM call and ignores it because of the null
        /// check.
        /// </summary>
        public void StreamStateChanged(CP2DataStream p1, [System.Runtime.InteropServices.ComAliasName("P2ClientGateMTA.TDataStreamState")] TDataStreamState p2)
        {
            if (m_StreamStateChangedDelegate != null)
            {
                m_StreamStateChangedDelegate(p1, p2);
            }
        }

        /// <summary>
        /// Passes the stream, the string and the record straight through; a sink created for any
        /// other event returns without doing anything.
        /// </summary>
        public void StreamDataInserted(CP2DataStream p1, string p2, CP2Record p3)
        {
            if (m_StreamDataInsertedDelegate != null)
            {
                m_StreamDataInsertedDelegate(p1, p2, p3);
            }
        }

        /// <summary>
        /// Same null-guarded forwarding as above, with the long value passed through unchanged.
        /// </summary>
        public void StreamDataUpdated(CP2DataStream p1, string p2, long p3, CP2Record p4)
        {
            if (m_StreamDataUpdatedDelegate != null)
            {
                m_StreamDataUpdatedDelegate(p1, p2, p3, p4);
            }
        }

        /// <summary>
        /// Same forwarding pattern with four arguments; it does nothing unless this sink holds a
        /// StreamDataDeleted handler.
        /// </summary>
        public void StreamDataDeleted(CP2DataStream p1, string p2, long p3, CP2Record p4)
        {
            if (m_StreamDataDeletedDelegate != null)
            {
                m_StreamDataDeletedDelegate(p1, p2, p3, p4);
            }
        }

        /// <summary>
        /// Forwards the three arguments only when a StreamDatumDeleted handler was stored on this
        /// sink.
        /// </summary>
        public void StreamDatumDeleted(CP2DataStream p1, string p2, long p3)
        {
            if (m_StreamDatumDeletedDelegate != null)
            {
                m_StreamDatumDeletedDelegate(p1, p2, p3);
            }
        }

        /// <summary>
        /// Single-argument callback; it is forwarded only if this sink was registered for
        /// StreamDBWillBeDeleted.
        /// </summary>
        public void StreamDBWillBeDeleted(CP2DataStream p1)
        {
            if (m_StreamDBWillBeDeletedDelegate != null)
            {
                m_StreamDBWillBeDeletedDelegate(p1);
            }
        }

        /// <summary>
        /// Passes the int argument through unchanged when a StreamLifeNumChanged handler is
        /// present.
        /// </summary>
        public void StreamLifeNumChanged(CP2DataStream p1, int p2)
        {
            if (m_StreamLifeNumChangedDelegate != null)
            {
                m_StreamLifeNumChangedDelegate(p1, p2);
            }
        }

        /// <summary>
        /// Forwards the begin notification only if this sink holds a StreamDataBegin handler.
        /// </summary>
        public void StreamDataBegin(CP2DataStream p1)
        {
            if (m_StreamDataBeginDelegate != null)
            {
                m_StreamDataBeginDelegate(p1);
            }
        }

        /// <summary>
        /// Forwards the end notification only if this sink holds a StreamDataEnd handler.
        /// </summary>
        public void StreamDataEnd(CP2DataStream p1)
        {
            if (m_StreamDataEndDelegate != null)
            {
                m_StreamDataEndDelegate(p1);
            }
        }

        #endregion

        /// <summary>
        /// Internal, so only code in this assembly, such as the provider, creates sinks. The
        /// explicit assignments repeat the field defaults: cookie 0 and every delegate null.
        /// </summary>
        internal IP2DataStreamEvents2_SinkHelper()
        {
            m_dwCookie = 0;
            m_StreamStateChangedDelegate = null;
            m_StreamDataInsertedDelegate = null;
            m_StreamDataUpdatedDelegate = null;
            m_StreamDataDeletedDelegate = null;
            m_StreamDatumDeletedDelegate = null;
            m_StreamDBWillBeDeletedDelegate = null;
            m_StreamLifeNumChangedDelegate = null;
            m_StreamDataBeginDelegate = null;
            m_StreamDataEndDelegate = null;
        }
    }

    internal sealed partial class IP2DataStreamEvents2_EventProvider
        : IP2DataStreamEvents2_Event, System.IDisposable
    {
        /// <summary>
        /// Container given to the constructor; it is used only by Init to look up the connection
        /// point for the event interface.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Null means not attached. It is null before the first add_ and again after the last
        /// handler is removed, and each add_ tests it to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Sinks advised on m_ConnectionPoint, in the order they were added. It is created and
        /// cleared together with m_ConnectionPoint, so the remove_ methods can use its null test to
        /// mean "nothing attached".
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Attaches lazily to the event source. It asks the container for the connection point of
        /// one interface ID and starts an empty sink list. Callers run it inside the provider lock
        /// and only when m_ConnectionPoint is null, so it never replaces a live list that still
        /// holds sinks.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing interface whose connection point is requested. The 16
            // bytes go to the Guid constructor as they are and must match the event interface that
            // IP2DataStreamEvents2_SinkHelper implements.
            System.Guid g = new System.Guid(new byte[] {
                0x52, 0x78, 0x02, 0xc0,
                0xdc, 0x2c, 0xfb, 0x41,
                0xa6, 0x8f, 0x97, 0xdd,
                0x0f, 0x9e, 0xe3, 0x68 });

            // Whatever the container returns comes back through pCP; an error the call raises
            // propagates out of the add_ method that called Init.
            m_ConnectionPointContainer.FindConnectionPoint(
                ref g,
                out pCP);

            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            // A fresh, empty list. Any earlier list was set to null when the last sink was
            // removed.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Registers one handler as its own COM sink. The steps are: attach if needed, create a
        /// sink, Advise it, record the cookie, store the handler and remember the sink. Adding the
        /// same handler twice makes two sinks and two connections, so it is invoked twice per
        /// event.
        /// </summary>
        public void add_StreamStateChanged(IP2DataStreamEvents2_StreamStateChangedEventHandler handler)
        {
            // Locks on the provider instance, so add_ and remove_ calls for every event kind on
            // this provider run one at a time against the shared connection point and list.
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                // A new sink per handler, unlike a single sink with a multicast delegate. This
                // lets remove_ detach one handler by Unadvise without touching the others.
                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                // From this call on, the source may call the sink. Until the delegate is stored a
                // few lines below, such calls find a null field and do nothing.
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                // The cookie is kept on the sink itself, so a remove_ call can later detach
                // exactly this registration.
                pSinkHelper.m_dwCookie = dwCookie;

                // Only this field is set, so the sink reacts only to StreamStateChanged callbacks
                // even though the source calls all of its methods.
                pSinkHelper.m_StreamStateChangedDelegate = handler;

                // Appended to the list that the remove_ methods search.
                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Detaches the first sink whose StreamStateChanged delegate equals the handler. For
        /// example, with two sinks registered, removing one sees count 2, unadvises it and keeps
        /// the connection point. Removing the remaining one sees count 1, so the connection point
        /// is released and both fields are set to null.
        /// </summary>
        public void remove_StreamStateChanged(IP2DataStreamEvents2_StreamStateChangedEventHandler handler)
        {
            lock (this)
            {
                // The list is null before any add_ and after the last sink is removed, so removing
                // in those states does nothing. An unknown handler is also ignored, because
                // nothing in the loop matches it.
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    // Count is read before any removal. The loop stops right after removing a
                    // sink, so the shrunken list is never indexed.
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        // Sinks created for other events have null here and are skipped. Delegate
                        // Equals compares target and method, so a separately built delegate for
                        // the same method on the same object also matches.
                        if ((null != pSinkHelper.m_StreamStateChangedDelegate) && (pSinkHelper.m_StreamStateChangedDelegate.Equals(handler)))
                        {
                            // The sink leaves the list first and is then unadvised with its own
                            // cookie, so the source stops calling it.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Count is the size before removal, so count <= 1 means the list has
                            // just become empty. Releasing the connection point and nulling both
                            // fields makes the next add_ run Init again.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed. A handler added twice needs two
                            // remove_ calls.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same registration steps as add_StreamStateChanged, storing the handler in the
        /// StreamDataInserted slot of a new sink.
        /// </summary>
        public void add_StreamDataInserted(IP2DataStreamEvents2_StreamDataInsertedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // The sink responds only to StreamDataInserted; its other callbacks return without
                // doing anything.
                pSinkHelper.m_StreamDataInsertedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Same search-and-detach logic as remove_StreamStateChanged, matching on the
        /// StreamDataInserted delegate. The connection is released when the removed sink was the
        /// only one left.
        /// </summary>
        public void remove_StreamDataInserted(IP2DataStreamEvents2_StreamDataInsertedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        // Sinks registered for any other event hold null here and cannot match,
                        // even if they wrap the same method.
                        if ((null != pSinkHelper.m_StreamDataInsertedDelegate) && (pSinkHelper.m_StreamDataInsertedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDataUpdated handler as its own sink and connection, attaching first if
        /// no connection point is held.
        /// </summary>
        public void add_StreamDataUpdated(IP2DataStreamEvents2_StreamDataUpdatedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Only the StreamDataUpdated slot is filled; the shared connection point calls
                // every sink on each event, and the null checks filter them.
                pSinkHelper.m_StreamDataUpdatedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Removes one StreamDataUpdated registration by handler equality and unadvises it with the
        /// sink's stored cookie.
        /// </summary>
        public void remove_StreamDataUpdated(IP2DataStreamEvents2_StreamDataUpdatedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDataUpdatedDelegate) && (pSinkHelper.m_StreamDataUpdatedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // With count 1 before removal the list is now empty, so the connection
                            // point is released and the fields reset. Any larger count keeps the
                            // attachment for the remaining sinks.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDataDeleted handler; the lock keeps Init, Advise and the list append
        /// together with respect to other add_ and remove_ calls.
        /// </summary>
        public void add_StreamDataDeleted(IP2DataStreamEvents2_StreamDataDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Only this delegate is set on the new sink.
                pSinkHelper.m_StreamDataDeletedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Finds the first sink holding an equal StreamDataDeleted delegate and detaches it;
        /// nothing happens when none matches or nothing is attached.
        /// </summary>
        public void remove_StreamDataDeleted(IP2DataStreamEvents2_StreamDataDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDataDeletedDelegate) && (pSinkHelper.m_StreamDataDeletedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Releases the connection point only when the removed sink was the
                            // last in the list.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDatumDeleted handler through a fresh sink and its own Advise cookie.
        /// </summary>
        public void add_StreamDatumDeleted(IP2DataStreamEvents2_StreamDatumDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Fills only the StreamDatumDeleted slot of the sink.
                pSinkHelper.m_StreamDatumDeletedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Detaches the first StreamDatumDeleted registration that equals the handler; a handler
        /// registered for another event is not found here.
        /// </summary>
        public void remove_StreamDatumDeleted(IP2DataStreamEvents2_StreamDatumDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDatumDeletedDelegate) && (pSinkHelper.m_StreamDatumDeletedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Count was taken before RemoveAt, so 1 here means no sinks remain and
                            // the attachment is dropped.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDBWillBeDeleted handler using the same attach, advise and record
        /// sequence.
        /// </summary>
        public void add_StreamDBWillBeDeleted(IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // The new sink answers only StreamDBWillBeDeleted.
                pSinkHelper.m_StreamDBWillBeDeletedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Removes one StreamDBWillBeDeleted registration; its cookie is needed because every sink
        /// was advised separately.
        /// </summary>
        public void remove_StreamDBWillBeDeleted(IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDBWillBeDeletedDelegate) && (pSinkHelper.m_StreamDBWillBeDeletedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Last-sink case: the connection point is released, so a later add_
                            // must look it up again through Init.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamLifeNumChanged handler as a separate advised sink.
        /// </summary>
        public void add_StreamLifeNumChanged(IP2DataStreamEvents2_StreamLifeNumChangedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Only the StreamLifeNumChanged slot is filled.
                pSinkHelper.m_StreamLifeNumChangedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Finds and detaches the first sink whose StreamLifeNumChanged delegate equals the
        /// handler.
        /// </summary>
        public void remove_StreamLifeNumChanged(IP2DataStreamEvents2_StreamLifeNumChangedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamLifeNumChangedDelegate) && (pSinkHelper.m_StreamLifeNumChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Same release rule: it applies only when this was the sole remaining
                            // sink.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDataBegin handler; calling Init first guarantees that
        /// m_ConnectionPoint and the list are non-null for the steps that follow.
        /// </summary>
        public void add_StreamDataBegin(IP2DataStreamEvents2_StreamDataBeginEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Only the StreamDataBegin slot is set.
                pSinkHelper.m_StreamDataBeginDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Removes one StreamDataBegin registration; further duplicates of the same handler stay
        /// attached.
        /// </summary>
        public void remove_StreamDataBegin(IP2DataStreamEvents2_StreamDataBeginEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDataBeginDelegate) && (pSinkHelper.m_StreamDataBeginDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // The attachment is torn down only when the list held just this sink
                            // before removal.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a StreamDataEnd handler as its own sink and cookie.
        /// </summary>
        public void add_StreamDataEnd(IP2DataStreamEvents2_StreamDataEndEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2DataStreamEvents2_SinkHelper pSinkHelper = new IP2DataStreamEvents2_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // Only StreamDataEnd callbacks reach the handler through this sink.
                pSinkHelper.m_StreamDataEndDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Detaches the first matching StreamDataEnd sink by its cookie.
        /// </summary>
        public void remove_StreamDataEnd(IP2DataStreamEvents2_StreamDataEndEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2DataStreamEvents2_SinkHelper pSinkHelper = (IP2DataStreamEvents2_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_StreamDataEndDelegate) && (pSinkHelper.m_StreamDataEndDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // When this sink was the last one, the connection point is released
                            // and both fields are reset to null.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container and contacts the source only at the first add_. The cast means
        /// an object that does not support IConnectionPointContainer fails here with
        /// InvalidCastException.
        /// </summary>
        public IP2DataStreamEvents2_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        #region IDisposable Members

        /// <summary>
        /// Runs finalization early and then suppresses it, so finalization happens once.
        /// </summary>
        public void Dispose()
        {
            // The protected Object.Finalize is invoked through reflection on this instance.
            // Because reflection calls virtual methods on the runtime type, the call reaches
            // whatever finalizer this class declares.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Keeps the garbage collector from running the finalizer a second time later.
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// COM sink for the connection-status event interface; the provider below creates one per
    /// handler. Its single callback forwards to the stored delegate when one is set.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class IP2ConnectionEvent_SinkHelper : IP2ConnectionEvent

    {
        /// <summary>
        /// Cookie from Advise; remove_ConnectionStatusChanged passes it to Unadvise, and it stays 0
        /// until Advise returns.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Set by add_ConnectionStatusChanged right after Advise; it is null until then, so an
        /// early callback does nothing.
        /// </summary>
        public IP2ConnectionEvent_ConnectionStatusChangedEventHandler m_ConnectionStatusChangedDelegate;


        #region IP2ConnectionEvent Members

        /// <summary>
        /// Forwards the connection and status unchanged; it does nothing while no handler is
        /// stored.
        /// </summary>
        public void ConnectionStatusChanged(CP2Connection p1, [System.Runtime.InteropServices.ComAliasName("P2ClientGateMTA.TConnectionStatus")] TConnectionStatus p2)
        {
            if (m_ConnectionStatusChangedDelegate != null)
            {
                m_ConnectionStatusChangedDelegate(p1, p2);
            }
        }

        #endregion

        /// <summary>
        /// Internal constructor; the assignments repeat the default values.
        /// </summary>
        internal IP2ConnectionEvent_SinkHelper()
        {
            m_dwCookie = 0;
            m_ConnectionStatusChangedDelegate = null;
        }
    }

    internal sealed partial class IP2ConnectionEvent_EventProvider
        : IP2ConnectionEvent_Event, System.IDisposable
    {
        /// <summary>
        /// Container from the constructor, used only by Init. The connection point and list fields
        /// below follow the same null-together rule as in the data-stream provider.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Looks up the connection point for the connection-status event interface and creates an
        /// empty sink list. It is called only under the lock and only while m_ConnectionPoint is
        /// null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Interface ID of the outgoing interface that IP2ConnectionEvent_SinkHelper
            // implements; the bytes are passed to the Guid constructor as they are.
            System.Guid g = new System.Guid(new byte[] {
                0x51, 0x01, 0xf0, 0x4e,
                0x99, 0x34, 0xd3, 0x46,
                0xbc, 0x33, 0x9a, 0x17,
                0x63, 0x82, 0x7d, 0x89 });

            m_ConnectionPointContainer.FindConnectionPoint(
                ref g,
                out pCP);

            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Attaches on first use, then advises one new sink per handler and keeps it with its
        /// cookie. Adding the same handler twice gives two independent registrations.
        /// </summary>
        public void add_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler)
        {
            lock (this)
            {
                if (null == m_ConnectionPoint)
                {
                    Init();
                }

                IP2ConnectionEvent_SinkHelper pSinkHelper = new IP2ConnectionEvent_SinkHelper();

                int dwCookie = 0;
                m_ConnectionPoint.Advise(
                    pSinkHelper,
                    out dwCookie);
                pSinkHelper.m_dwCookie = dwCookie;

                // The delegate is stored after Advise; the sink's null check covers any callback
                // that arrives in between.
                pSinkHelper.m_ConnectionStatusChangedDelegate = handler;

                m_aEventSinkHelpers.Add(pSinkHelper);
            }
        }

        /// <summary>
        /// Detaches the first sink whose delegate equals the handler and unadvises it by its
        /// cookie. For example, with one sink registered, count is 1, so after removal the
        /// connection point is released and both fields are reset.
        /// </summary>
        public void remove_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler)
        {
            lock (this)
            {
                if (null != m_aEventSinkHelpers)
                {
                    int index = 0;
                    int count = m_aEventSinkHelpers.Count;

                    for (index = 0; index < count; index++)
                    {
                        IP2ConnectionEvent_SinkHelper pSinkHelper = (IP2ConnectionEvent_SinkHelper)m_aEventSinkHelpers[index];
                        if ((null != pSinkHelper.m_ConnectionStatusChangedDelegate) && (pSinkHelper.m_ConnectionStatusChangedDelegate.Equals(handler)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(pSinkHelper.m_dwCookie);

                            // Release happens only when the removed sink was the only one, so the
                            // remaining handlers keep receiving callbacks.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the container without contacting the source; a container that is not an
        /// IConnectionPointContainer throws InvalidCastException here.
        /// </summary>
        public IP2ConnectionEvent_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        #region IDisposable Members

        /// <summary>
        /// Invokes this object's finalizer through reflection on Object.Finalize, then suppresses a
        /// second finalization by the garbage collector.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// COM sink for the IP2DataStreamEvents interface, with the same nine callbacks and the same
    /// forwarding rule as the IP2DataStreamEvents2 sink. Whoever creates it sets the delegate
    /// fields it needs and the cookie returned by Advise.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IP2DataStreamEvents_SinkHelper : IP2DataStreamEvents

    {
        /// <summary>
        /// Advise cookie for this sink, used to unadvise it; it is 0 until it is assigned.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Any delegate left null makes its callback do nothing, so a sink can serve one event or
        /// several.
        /// </summary>
        public IP2DataStreamEvents_StreamStateChangedEventHandler m_StreamStateChangedDelegate;
        public IP2DataStreamEvents_StreamDataInsertedEventHandler m_StreamDataInsertedDelegate;
        public IP2DataStreamEvents_StreamDataUpdatedEventHandler m_StreamDataUpdatedDelegate;
        public IP2DataStreamEvents_StreamDataDeletedEventHandler m_StreamDataDeletedDelegate;
        public IP2DataStreamEvents_StreamDatumDeletedEventHandler m_StreamDatumDeletedDelegate;
        public IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler m_StreamDBWillBeDeletedDelegate;
        public IP2DataStreamEvents_StreamLifeNumChangedEventHandler m_StreamLifeNumChangedDelegate;
        public IP2DataStreamEvents_StreamDataBeginEventHandler m_StreamDataBeginDelegate;
        public IP2DataStreamEvents_StreamDataEndEventHandler m_StreamDataEndDelegate;


        #region IP2DataStreamEvents Members

        /// <summary>
        /// Forwards the state change when a handler is stored; otherwise it does nothing.
        /// </summary>
        public void StreamStateChanged(CP2DataStream p1, [System.Runtime.InteropServices.ComAliasName("P2ClientGateMTA.TDataStreamState")] TDataStreamState p2)
        {
            if (m_StreamStateChangedDelegate != null)
            {
                m_StreamStateChangedDelegate(p1, p2);
            }
        }

        /// <summary>
        /// Passes the stream, string and record through unchanged when a StreamDataInserted handler
        /// is set.
        /// </summary>
        public void StreamDataInserted(CP2DataStream p1, string p2, CP2Record p3)
        {
            if (m_StreamDataInsertedDelegate != null)
            {
                m_StreamDataInsertedDelegate(p1, p2, p3);
            }
        }

        /// <summary>
        /// Null-guarded forwarding of all four arguments.
        /// </summary>
        public void StreamDataUpdated(CP2DataStream p1, string p2, long p3, CP2Record p4)
        {
            if (m_StreamDataUpdatedDelegate != null)
            {
                m_StreamDataUpdatedDelegate(p1, p2, p3, p4);
            }
        }

        /// <summary>
        /// Forwards only when a StreamDataDeleted handler is present.
        /// </summary>
        public void StreamDataDeleted(CP2DataStream p1, string p2, long p3, CP2Record p4)
        {
            if (m_StreamDataDeletedDelegate != null)
            {
                m_StreamDataDeletedDelegate(p1, p2, p3, p4);
            }
        }

        /// <summary>
        /// Forwards the three arguments only when a StreamDatumDeleted handler is present.
        /// </summary>
        public void StreamDatumDeleted(CP2DataStream p1, string p2, long p3)
        {
            if (m_StreamDatumDeletedDelegate != null)
            {
                m_StreamDatumDeletedDelegate(p1, p2, p3);
            }
        }

        /// <summary>
        /// Forwards the stream when a StreamDBWillBeDeleted handler is set.
        /// </summary>
        public void StreamDBWillBeDeleted(CP2DataStream p1)
        {
            if (m_StreamDBWillBeDeletedDelegate != null)
            {
                m_StreamDBWillBeDeletedDelegate(p1);
            }
        }

        /// <summary>
        /// Passes the int through unchanged when a StreamLifeNumChanged handler is set.
        /// </summary>
        public void StreamLifeNumChanged(CP2DataStream p1, int p2)
        {
            if (m_StreamLifeNumChangedDelegate != null)
            {
                m_StreamLifeNumChangedDelegate(p1, p2);
            }
        }

        /// <summary>
        /// Forwards the begin notification only if a handler is stored.
        /// </summary>
        public void StreamDataBegin(CP2DataStream p1)
        {
            if (m_StreamDataBeginDelegate != null)
            {
                m_StreamDataBeginDelegate(p1);
            }
        }

        /// <summary>
        /// Forwards the end notification only if a handler is stored.
        /// </summary>
        public void StreamDataEnd(CP2DataStream p1)
        {
            if (m_StreamDataEndDelegate != null)
            {
                m_StreamDataEndDelegate(p1);
            }
        }

        #endregion

        /// <summary>
        /// Internal constructor; it starts with cookie 0 and every delegate null, so no callback
        /// does anything until a field is set.
        /// </summary>
        internal IP2DataStreamEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_StreamStateChangedDelegate = null;
            m_StreamDataInsertedDelegate = null;
            m_StreamDataUpdatedDelegate = null;
            m_StreamDataDeletedDelegate = null;
            m_StreamDatumDeletedDelegate = null;
            m_StreamDBWillBeDeletedDelegate = null;
            m_StreamLifeNumChangedDelegate = null;
            m_StreamDataBeginDelegate = null;
            m_StreamDataEndDelegate = null;
        }
    }
}

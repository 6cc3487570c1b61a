/*
 * Turns .NET event subscriptions into COM connection-point subscriptions, and declares COM class
 * wrappers for the gateway's application, message, message factory and connection objects. The
 * event provider keeps the COM object's connection-point container and looks up one connection
 * point on the first add after construction or after a full release. For each handler added it
 * creates a sink helper, calls Advise on it and keeps the helper and its cookie in a list that all
 * eight event kinds share. A remove finds the first helper holding an equal delegate for that
 * event, calls Unadvise on it, and releases the connection point when that helper was the only
 * entry. Every add and remove holds a lock on the provider instance, and the ComImport classes
 * have no managed bodies, so the runtime sends their calls to the COM object.
 */
#pragma warning disable 1591

namespace P2ClientGateMTA
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The class for advising event(ComTypes.IConnectionPointContainer)
    /// </summary>
    internal sealed partial class IP2DataStreamEvents_EventProvider : IP2DataStreamEvents_Event, System.IDisposable
    {
    	
    	/// <summary>
    	/// Set only by the constructor, from the object the provider wraps. Init asks it for the
    	/// connection point each time m_ConnectionPoint is null, so it has to stay valid for the
    	/// provider's whole life.
    	/// </summary>
    	private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One list for all event kinds: the StreamStateChanged, StreamDataInserted and other
        /// helpers sit side by side, each with one delegate field set. It is null before the first
        /// add, is replaced by Init, and goes back to null when a remove takes out the last entry.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not looked up yet or released by the last remove. Every add method tests this
        /// field to decide whether Init must run before Advise.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The method advising event(ComTypes.IConnectionPointContainer) 
        /// </summary>
        private void Init()
        {
            // Init replaces m_aEventSinkHelpers with a new empty list. That is harmless only
            // because the add methods call it just when m_ConnectionPoint is null, which happens
            // at the start or right after a remove has set both fields to null, so no live helper
            // is lost.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp_IConnectionPoint = null;

            System.Guid tmp_Guid;
            // Builds the interface id of the outgoing event interface from a fixed 16-byte array.
            // The sink helpers passed to Advise must implement that interface. The Guid(byte[])
            // constructor needs exactly 16 bytes.
            tmp_Guid = new System.Guid(new byte[] {
                    52,
                    167,
                    35,
                    127,
                    144,
                    47,
                    198,
                    77,
                    144,
                    7,
                    229,
                    220,
                    39,
                    253,
                    198,
                    19});

            // The id is passed by ref because the interop signature declares it so. If the call
            // fails, the runtime raises the failure HRESULT as an exception before any field is
            // assigned, so m_ConnectionPoint stays null and the next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp_Guid, out tmp_IConnectionPoint);

            // The out value is already typed IConnectionPoint. Storing it here is what lets later
            // adds skip Init.
            this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp_IConnectionPoint;

            // The list is created only after the lookup succeeds, so a failed lookup leaves the
            // list as it was.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Adds the StreamStateChanged event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamStateChanged(IP2DataStreamEvents_StreamStateChangedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
        
            // This flag is set by Monitor.Enter only once the lock is really held. The finally
            // block tests it so that Exit is never called for a lock that was not taken, for
            // example when Enter is interrupted by an exception.
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // The first add after construction, or after the last remove, finds this null and
                // performs the lookup while still holding the lock. Two threads therefore cannot
                // both run Init.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                // A new helper is made for every call, so adding the same delegate twice gives two
                // separate COM subscriptions. Each one then needs its own remove.
                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise hands the helper to the COM object and returns the cookie that identifies
                // this subscription. If Advise throws, the helper is neither given a cookie nor
                // put in the list, so nothing is left half-registered in the list.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                // The cookie is kept on the helper because it is the only value that Unadvise
                // accepts later in the remove methods.
                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only this event's delegate field is filled in. The other fields stay null, so
                // remove methods for other event kinds skip this helper by their null test.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamStateChangedDelegate = handler;

                // The list entry is how remove finds this helper again by its delegate. It is also
                // what makes the count that decides when the connection point is released.
                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamStateChanged event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamStateChanged(IP2DataStreamEvents_StreamStateChangedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            // Same lock-flag scheme as the add methods. Holding the lock keeps the list count and
            // the connection point consistent while an entry is removed.
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // A null list means nothing was ever added, or the last helper was already
                // removed. Removing a handler in that state does nothing.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    // The count is taken once, before any removal. It serves as the loop bound and
                    // also as the test for whether the entry about to be removed is the only one.
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    // An empty list, which Init can leave behind when Advise then fails, skips the
                    // loop entirely.
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            // The list holds only sink helpers put there by the add methods, so
                            // this cast succeeds for every entry.
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // The null test skips helpers registered for other event kinds.
                            // Delegate.Equals matches on target and method, so a new delegate made
                            // from the same method and target still finds the helper. A multicast
                            // delegate matches only one with the same invocation list.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamStateChangedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamStateChangedDelegate.Equals(handler))
                            {
                                // The entry is removed before Unadvise. The index shift this
                                // causes does not matter, because every path inside this branch
                                // leaves the loop.
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                // The stored cookie ends the COM subscription, after which the
                                // object stops calling this helper.
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Example: with three helpers of any kinds, the count was 3, so
                                // two remain after the removal and the connection point is kept
                                // for them. Only one matching helper is removed per call, even
                                // when the same delegate was added several times.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // This is reached when the count was 1, so the list is now empty.
                                // The runtime callable wrapper for the connection point is
                                // released here, before the field is set to null.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                // A null connection point makes the next add call Init and look up
                                // the connection point again.
                                this.m_ConnectionPoint = null;
                                
                                // The empty list is dropped together with the connection point. A
                                // later remove with no adds in between then returns at the null
                                // test.
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Not a match, so the next entry is checked. When no entry matches,
                            // the loop ends after the count and the method returns without
                            // changing anything.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDataInserted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDataInserted(IP2DataStreamEvents_StreamDataInsertedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
       
            // Lock-flag scheme as in add_StreamStateChanged. The lock also covers the lazy Init
            // below.
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // A helper added earlier for another event kind keeps the connection point alive,
                // so this test is false and all kinds share one COM connection point.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Every added helper is advised on the same connection point, whatever its event
                // kind. Each one receives its own cookie.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDataInserted field is set, so remove_StreamDataInserted can find
                // this helper and the other remove methods pass over it.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataInsertedDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDataInserted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDataInserted(IP2DataStreamEvents_StreamDataInsertedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // No list means no subscriptions of any kind exist, so there is nothing to remove.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    // The count covers helpers of every kind, not only StreamDataInserted ones.
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // A helper for StreamStateChanged has this field null and is skipped,
                            // even when the same object supplied both handlers.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataInsertedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataInsertedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Example: one StreamDataInserted helper and one StreamDataUpdated
                                // helper give a count of 2. Removing the first leaves the second
                                // advised, so the connection point stays.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // Reached only when the removed helper was the single entry left
                                // across all event kinds.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                // Setting this to null brings the provider back to its starting
                                // state, so the next add calls Init again.
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // With no match among n entries, the loop runs n times and nothing
                            // changes.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDataUpdated event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDataUpdated(IP2DataStreamEvents_StreamDataUpdatedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
        
            // Same locking and lazy lookup as the other add methods.
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // True only at the start or after the last helper of any kind was removed.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // The cookie comes back through the out argument. The zero set just above is only
                // its starting value.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDataUpdated delegate is stored in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataUpdatedDelegate = handler;

                // Stored for remove_StreamDataUpdated to find later.
                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDataUpdated event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDataUpdated(IP2DataStreamEvents_StreamDataUpdatedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // A null list makes this remove do nothing.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    // The count is taken before any removal and is used for both the loop bound
                    // and the release test.
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // Only helpers whose StreamDataUpdated field holds an equal delegate
                            // match.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataUpdatedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataUpdatedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Example: a count of 5 means four helpers remain after this
                                // removal, so the method stops here.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // The last subscription is gone, so the wrapper for the connection
                                // point is released.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                // Both fields are now null, ready for a fresh Init on the next
                                // add.
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves on to the next entry of the shared list.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDataDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDataDeleted(IP2DataStreamEvents_StreamDataDeletedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
       
            bool tmp_LockTaken = false;
            try
            {
                // Lock-flag scheme as in the other add methods.
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                if (this.m_ConnectionPoint == null)
                {
                    // Lazy lookup of the single connection point, as in the other add methods.
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise on a connection point shared with all other event kinds.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDataDeleted field is set.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataDeletedDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDataDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDataDeleted(IP2DataStreamEvents_StreamDataDeletedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // Nothing has been added, or everything was removed, so there is nothing to do.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // Helpers registered for other events have a null StreamDataDeleted
                            // field and are skipped.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataDeletedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataDeletedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Other subscriptions remain when the count was above 1, so the
                                // connection point is kept.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // Reached when the count was exactly 1, meaning this was the last
                                // subscription of any kind.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves to the next index within the count taken at the start.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDatumDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDatumDeleted(IP2DataStreamEvents_StreamDatumDeletedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
      
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // Init runs under the lock when no connection point is held.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise gives this helper its own cookie.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDatumDeleted field is set in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDatumDeletedDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDatumDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDatumDeleted(IP2DataStreamEvents_StreamDatumDeletedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // A null list makes this remove do nothing.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // The match needs both a non-null StreamDatumDeleted field and an
                            // equal delegate.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDatumDeletedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDatumDeletedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Example: a count of 2 leaves one helper after this removal, so
                                // the method stops here without releasing anything.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // The last helper was removed, so the connection point wrapper is
                                // released.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves to the next entry.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDBWillBeDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDBWillBeDeleted(IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // Lazy lookup under the lock, shared with every other add method.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise hands the helper to the COM object and returns its cookie.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDBWillBeDeleted field is set in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDBWillBeDeletedDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDBWillBeDeleted event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDBWillBeDeleted(IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // Returns without effect when no list exists.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // Matches only a helper whose StreamDBWillBeDeleted delegate equals
                            // the handler.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDBWillBeDeletedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDBWillBeDeletedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Other subscriptions of any kind still need the connection point,
                                // so it is kept.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // Release happens only when the count taken at the start was 1.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves on; if no entry matches, the method leaves everything
                            // unchanged.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamLifeNumChanged event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamLifeNumChanged(IP2DataStreamEvents_StreamLifeNumChangedEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // Same lazy Init as the other add methods.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise returns this subscription's cookie.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamLifeNumChanged field is set in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamLifeNumChangedDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamLifeNumChanged event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamLifeNumChanged(IP2DataStreamEvents_StreamLifeNumChangedEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // A null list makes this remove do nothing.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // Helpers registered for other events are skipped by the null test.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamLifeNumChangedDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamLifeNumChangedDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Example: with three entries, this removal leaves two, so the
                                // method leaves the loop without releasing.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // The single remaining subscription was this one, so the
                                // connection point is released.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves to the next entry of the shared list.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDataBegin event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDataBegin(IP2DataStreamEvents_StreamDataBeginEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // Lazy lookup, as in the other add methods.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise returns the cookie that remove_StreamDataBegin passes to Unadvise later.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDataBegin field is set in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataBeginDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDataBegin event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDataBegin(IP2DataStreamEvents_StreamDataBeginEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // Nothing has been added, or everything was removed.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // The null test plus Equals pick the first StreamDataBegin helper with
                            // an equal delegate.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataBeginDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataBeginDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Other subscriptions remain when the count was above 1.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // The count was 1, so the provider drops its connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves to the next entry.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds the StreamDataEnd event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void add_StreamDataEnd(IP2DataStreamEvents_StreamDataEndEventHandler handler)
        {
            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
            int tmp_Int;
      
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);
                
                // Lazy lookup, as in the other add methods.
                if (this.m_ConnectionPoint == null)
                {
                    Init();
                }

                tmp_IP2DataStreamEvents_SinkHelper = new IP2DataStreamEvents_SinkHelper();

                tmp_Int = 0;

                // Advise returns this subscription's cookie.
                this.m_ConnectionPoint.Advise(tmp_IP2DataStreamEvents_SinkHelper, out tmp_Int);

                tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie = tmp_Int;
                // Only the StreamDataEnd field is set in this helper.
                tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataEndDelegate = handler;

                this.m_aEventSinkHelpers.Add(tmp_IP2DataStreamEvents_SinkHelper);
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the StreamDataEnd event handler.
        /// </summary>
        /// <param name="handler">The event handler</param>
        public void remove_StreamDataEnd(IP2DataStreamEvents_StreamDataEndEventHandler handler)
        {
            int tmp_Int1;
            int tmp_Int2;

            IP2DataStreamEvents_SinkHelper tmp_IP2DataStreamEvents_SinkHelper;
                        
            bool tmp_LockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(this, ref tmp_LockTaken);

                // A null list makes this remove do nothing.
                if (this.m_aEventSinkHelpers != null)
                {                    
                    tmp_Int1 = this.m_aEventSinkHelpers.Count;
                    tmp_Int2 = 0;
                    
                    if (0 < tmp_Int1)
                    {
                        do
                        {
                            tmp_IP2DataStreamEvents_SinkHelper = (IP2DataStreamEvents_SinkHelper)this.m_aEventSinkHelpers[tmp_Int2];
                            
                            // Matches the first StreamDataEnd helper whose delegate equals the
                            // handler.
                            if (tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataEndDelegate != null && tmp_IP2DataStreamEvents_SinkHelper.m_StreamDataEndDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmp_Int2);
                                
                                this.m_ConnectionPoint.Unadvise(tmp_IP2DataStreamEvents_SinkHelper.m_dwCookie);
                                
                                // Connection point kept while other helpers remain.
                                if (1 < tmp_Int1)
                                {
                                    break;
                                }

                                // Last helper removed, so the connection point wrapper is
                                // released.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                
                                this.m_ConnectionPoint = null;
                                
                                this.m_aEventSinkHelpers = null;

                                break;
                            }

                            // Moves on; without a match the method returns with no change.
                            tmp_Int2++;
                        
                        } while (tmp_Int2 < tmp_Int1);
                    }
                }
            }
            finally
            {
                if (tmp_LockTaken)
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Takes the COM object whose events this provider bridges. No connection point is looked
        /// up here; that waits for the first add.
        /// </summary>
        public IP2DataStreamEvents_EventProvider(object RCWObjectRef)
            : base()
        {
            // Casting a COM wrapper to an interface asks the object for that interface. An object
            // that does not support connection points fails here with an InvalidCastException.
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCWObjectRef;
        }

        // CA1033：因為此型別不能被其他型別繼承，所以沒有需要覆寫的繼承子型別
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// ComImport with this CLSID means that constructing the class creates the COM object for that
    /// class id. ClassInterfaceType.None exposes no generated class interface, and
    /// TypeLibTypeAttribute(2) is TypeLibTypeFlags.FCanCreate.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D42CDADE-DA8E-4133-844B-7602659D4F12")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class CP2ApplicationClass : IP2Application, CP2Application
    {
        /// <summary>
        /// An extern InternalCall member with no body: the runtime forwards the call to the COM
        /// object through the implemented interface. The ini file name is marshalled as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void StartUp([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string iniFileName);
        
        /// <summary>
        /// Declared with dispatch id 2 and no arguments or return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void CleanUp();
        
        /// <summary>
        /// The returned interface pointer comes back to managed code wrapped as a CP2Connection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2Connection CreateP2Connection();
        
        /// <summary>
        /// Returns a new message object as a CP2BLMessage interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2BLMessage CreateP2BLMessage();
        
        /// <summary>
        /// Returns a factory object as a CP2BLMessageFactory interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2BLMessageFactory CreateP2BLMessageFactory();
        
        /// <summary>
        /// Returns a data buffer object as a CP2DataBuffer interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2DataBuffer CreateP2DataBuffer();
        
        /// <summary>
        /// Returns a data stream object. Its events can be bridged by the event provider declared
        /// above in this file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2DataStream CreateP2DataStream();
        
        /// <summary>
        /// Returns a table set object as a CP2TableSet interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2TableSet CreateP2TableSet();
    }
    
    /// <summary>
    /// A COM class wrapper for message objects. Creating it makes the COM object registered under
    /// this CLSID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("2281C925-902A-4612-B80D-414ED8F62C0D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class CP2BLMessageClass : IP2BLMessage, CP2BLMessage
    {
        /// <summary>
        /// Sends the message over the given connection and returns a message object as a
        /// CP2BLMessage. The timeout is an unsigned 32-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2BLMessage Send([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CP2Connection conn, [System.Runtime.InteropServices.InAttribute()] uint Timeout);
        
        /// <summary>
        /// Takes only a connection and returns nothing, unlike Send, which also takes a timeout and
        /// returns a message.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void Post([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CP2Connection conn);
        
        /// <summary>
        /// The event argument is marshalled as an IDispatch pointer. The @ prefix lets the C#
        /// keyword serve as a parameter name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void SendAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CP2Connection conn, [System.Runtime.InteropServices.InAttribute()] uint Timeout, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object @event);
        
        /// <summary>
        /// Same as SendAsync plus a 64-bit eventParam, passed as a C# long.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void SendAsync2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CP2Connection conn, [System.Runtime.InteropServices.InAttribute()] uint Timeout, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object @event, [System.Runtime.InteropServices.InAttribute()] long eventParam);
        
        /// <summary>
        /// SpecialName together with the get_ prefix marks this as a property-style getter that
        /// takes a field name as a BSTR. The value comes back as a 64-bit signed integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern long get_FieldAsLONGLONG([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);

        /// <summary>
        /// The members the Plaza2 provider calls, as on the interface.
        /// </summary>
        public virtual extern string DestAddr { get; set; }
        public virtual extern object get_Field(string Name);
        public virtual extern void set_Field(string Name, object pVal);
    }
    
    /// <summary>
    /// A COM class wrapper for the message factory. Creating it makes the COM object registered
    /// under this CLSID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("EAB94E8C-7106-42F7-BB04-C57ACD895DE3")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class CP2BLMessageFactoryClass : IP2BLMessageFactory, CP2BLMessageFactory
    {
        /// <summary>
        /// Both file paths are marshalled as BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Init([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string structFile, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string signFile);
        
        /// <summary>
        /// Creates a message looked up by its name and returns it as a CP2BLMessage interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2BLMessage CreateMessageByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string msgName);
        
        /// <summary>
        /// Creates a message looked up by a numeric id, an unsigned 32-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern CP2BLMessage CreateMessageById([System.Runtime.InteropServices.InAttribute()] uint msgId);
    }
    
    /// <summary>
    /// ComSourceInterfaces names the COM event interface as a string ending in two null characters,
    /// the end of its list. The runtime uses it to serve the IP2ConnectionEvent_Event members on
    /// this class.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("43FB494A-620B-4588-A9DD-DB0BE4B6694A")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("P2ClientGateMTA.IP2ConnectionEvent\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(2)]
    public class CP2ConnectionClass : IP2Connection, CP2Connection, IP2ConnectionEvent_Event
    {
        /// <summary>
        /// Takes no arguments and returns an unsigned 32-bit result from the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern uint Connect();
       
        /// <summary>
        /// Declared with dispatch id 10 and no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern void Disconnect();
        
        /// <summary>
        /// Declared with dispatch id 11 and no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern void Login();
        
        /// <summary>
        /// Declared with dispatch id 12 and no arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void Logout();
        
        /// <summary>
        /// Hands back a cookie through its out parameter and takes a poll timeout as an unsigned
        /// 32-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void ProcessMessage(out uint cookie, [System.Runtime.InteropServices.InAttribute()] uint pollTimeout);
        
        /// <summary>
        /// Passes the receiver as an interface pointer and returns a uint cookie. That cookie is
        /// the value UnRegisterReceiver takes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern uint RegisterReceiver([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IP2MessageReceiver newReceiver);
        
        /// <summary>
        /// Takes a cookie of the kind RegisterReceiver returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern void UnRegisterReceiver([System.Runtime.InteropServices.InAttribute()] uint cookie);
        
        /// <summary>
        /// Both the service name and the result are marshalled as BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string ResolveService([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string service);
        
        /// <summary>
        /// Unlike ProcessMessage, returns a uint directly instead of through an out cookie.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern uint ProcessMessage2([System.Runtime.InteropServices.InAttribute()] uint pollTimeout);
        
        /// <summary>
        /// The connection string is marshalled as a BSTR, and the result is an unsigned 32-bit
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern uint Connect2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string connStr);
        
        /// <summary>
        /// Takes a poll timeout and returns a uint, with the same signature as ProcessMessage2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern uint ProcessMessage3([System.Runtime.InteropServices.InAttribute()] uint pollTimeout);
        
        /// <summary>
        /// Returns an unsigned 64-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern ulong GetObjID();

        /// <summary>
        /// The members the Plaza2 provider calls, as on the interface, and the IP2ConnectionEvent_Event
        /// methods, served by its event provider.
        /// </summary>
        public virtual extern string Host { get; set; }
        public virtual extern uint Port { get; set; }
        public virtual extern string AppName { get; set; }
        public virtual extern void add_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler);
        public virtual extern void remove_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler);
    }
}
#pragma warning restore 1591

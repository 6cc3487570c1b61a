/*
 * Bridges COM connection-point events to .NET add and remove accessors for two event interfaces,
 * with both classes following the same pattern. The constructor keeps the event source as an
 * IConnectionPointContainer. The first subscription looks up one connection point. Each add call
 * then advises a new sink helper that holds one delegate and the cookie Advise returned. A remove
 * call finds the first helper holding an equal delegate and unadvises it by cookie; if that helper
 * was the last one, it releases the connection point so the next add looks it up again. Every
 * accessor locks the provider instance, which guards the shared helper list and connection point.
 */
namespace XTAPI
{
	using System.Security.Permissions;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;

	[System.Runtime.InteropServices.ComVisible(false)]
	internal sealed partial class _ITTGateEvents_EventProvider : _ITTGateEvents_Event,IDisposable
	{
		/// <summary>
		/// Set only by the constructor and read only by Init to look up the connection point.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per successful add call, across all events of this interface. It
		/// is null before the first add and again after the last helper is removed, which is why
		/// the remove methods test it before looping.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means nothing is advised yet: every add method tests it to decide whether Init must
		/// run, and the remove methods reset it after releasing it.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Looks up the connection point whose interface id is the GUID built from the 16-byte
		/// array, then starts an empty helper list. If the lookup fails, the interop call throws
		/// before either field is assigned, so the next add simply tries again.
		/// </summary>
		private void Init()
		{
			IConnectionPoint tmp = null;
			Guid _g = new System.Guid(new byte[] { 0x23, 0xae, 0xb8, 0x98, 0x6f, 0x46, 0xd6, 0x11, 0xa2, 0x7b, 0x00, 0xb0, 0xd0, 0xf3, 0xcc, 0xa6 });
			m_ConnectionPointContainer.FindConnectionPoint(ref _g, out tmp);
			m_ConnectionPoint = (IConnectionPoint)tmp;
			// The list is created together with the connection point, and the remove methods drop
			// both together.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		public void add_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler)
		{
			// Locks on the provider itself, so adds and removes for every event of this class run
			// one at a time against the shared list and connection point.
			System.Threading.Monitor.Enter(this);
			try 
			{
				// Lazy setup: the first subscription to any event of this interface finds the
				// connection point, and later ones reuse it.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// A new helper is made on every call, even for a handler that is already
				// subscribed, so adding the same delegate twice advises two sinks and needs two
				// remove calls.
				_ITTGateEvents_SinkHelper h = new _ITTGateEvents_SinkHelper();
				int cookie = 0;
				// If Advise throws, the helper is never stored and the finally block still
				// releases the lock. The returned cookie is the only way Unadvise can later name
				// this sink.
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				// Only this event's field is set on the helper, and the remove methods tell
				// helpers apart by which field holds a delegate.
				h.m_OnStatusUpdateDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Removes at most one subscription: the first helper, in add order, whose delegate for
		/// this event equals the handler. An unknown handler, or a call made before any add,
		/// changes nothing.
		/// </summary>
		public void remove_OnStatusUpdate(_ITTGateEvents_OnStatusUpdateEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is read before the removal, so a value of 1 in the test below
					// means the list has just become empty.
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTGateEvents_SinkHelper helper = (_ITTGateEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						// Delegate equality compares target and method, so a new delegate made
						// from the same instance and method still matches. The null check skips
						// helpers that were created for other events.
						if (helper.m_OnStatusUpdateDelegate != null && helper.m_OnStatusUpdateDelegate.Equals(handler))
						{
							// The loop breaks right after this removal, so the shifted indices of
							// later entries are never read.
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Worked case: adding handler A twice gives two helpers. The first
							// remove sees a count of 2 and keeps the connection point; the second
							// sees 1, releases it and nulls the list, so a later add runs Init
							// again.
							if (helperCount == 1)
							{
								// Drops this wrapper's reference to the connection point obtained
								// in Init.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				// Any event's add can perform the shared setup, so the order in which callers
				// subscribe to events does not matter.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTGateEvents_SinkHelper h = new _ITTGateEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnExchangeStateUpdateDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnExchangeStateUpdate(_ITTGateEvents_OnExchangeStateUpdateEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTGateEvents_SinkHelper helper = (_ITTGateEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						// A handler added through another event's accessor is never matched here,
						// even if it is the same delegate, because only this event's field is
						// compared.
						if (helper.m_OnExchangeStateUpdateDelegate != null && helper.m_OnExchangeStateUpdateDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// The release depends on the total across all events: with one status
							// handler and one exchange-state handler registered, removing either
							// leaves a count of 2, so the connection point stays held.
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTGateEvents_SinkHelper h = new _ITTGateEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnExchangeMessageDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnExchangeMessage(_ITTGateEvents_OnExchangeMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTGateEvents_SinkHelper helper = (_ITTGateEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnExchangeMessageDelegate != null && helper.m_OnExchangeMessageDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTGateEvents_SinkHelper h = new _ITTGateEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnLoginFailedDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnLoginFailed(_ITTGateEvents_OnLoginFailedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTGateEvents_SinkHelper helper = (_ITTGateEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnLoginFailedDelegate != null && helper.m_OnLoginFailedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// After this point m_ConnectionPoint and the list are both null, which
							// returns the provider to the state it had right after construction.
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTGateEvents_SinkHelper h = new _ITTGateEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				// As with the other events, the delegate is stored after Advise has succeeded, so
				// a failed Advise leaves no entry to remove.
				h.m_OnSessionRollMessageDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnSessionRollMessage(_ITTGateEvents_OnSessionRollMessageEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTGateEvents_SinkHelper helper = (_ITTGateEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnSessionRollMessageDelegate != null && helper.m_OnSessionRollMessageDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Only stores the source; no COM call is made until the first add. The cast throws
		/// InvalidCastException if the object does not support the container interface.
		/// </summary>
		public _ITTGateEvents_EventProvider(object obj0)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)obj0;
		}
		/// <summary>
		/// Invokes Finalize on this instance through reflection, and since the call is virtual, any
		/// finalizer declared for this class runs. SuppressFinalize then keeps the garbage
		/// collector from running it a second time.
		/// </summary>
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	internal sealed partial class _ITTRiskManagerEvents_EventProvider : _ITTRiskManagerEvents_Event,IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Same lazy lookup as in the gate provider, but for the connection point named by this
		/// class's own GUID bytes; the two providers share no state.
		/// </summary>
		private void Init()
		{
			IConnectionPoint tmp = null;
			Guid _g = new System.Guid(new byte[] { 0x82, 0xbb, 0xd2, 0xae, 0x75, 0x24, 0xd9, 0x11, 0x96, 0x69, 0x08, 0x00, 0x20, 0x0c, 0x9a, 0x66 });
			m_ConnectionPointContainer.FindConnectionPoint(ref _g, out tmp);
			m_ConnectionPoint = (IConnectionPoint)tmp;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		/// <summary>
		/// All risk-manager events share one helper list and one connection point, so the first
		/// subscription to any of them triggers Init.
		/// </summary>
		public void add_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTRiskManagerEvents_SinkHelper h = new _ITTRiskManagerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnDataLoadedDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Matches only helpers whose data-loaded delegate equals the handler, removes the first
		/// match in add order, and unadvises it by its stored cookie.
		/// </summary>
		public void remove_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTRiskManagerEvents_SinkHelper helper = (_ITTRiskManagerEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnDataLoadedDelegate != null && helper.m_OnDataLoadedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// A count of 1 here means no helper for any risk-manager event
							// remains, so the connection point can be released and looked up again
							// on the next add.
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTRiskManagerEvents_SinkHelper h = new _ITTRiskManagerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnDataChangedDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTRiskManagerEvents_SinkHelper helper = (_ITTRiskManagerEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						// The null test matters because most helpers in the shared list were added
						// for other events and carry no data-changed delegate.
						if (helper.m_OnDataChangedDelegate != null && helper.m_OnDataChangedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTRiskManagerEvents_SinkHelper h = new _ITTRiskManagerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnPublishCompleteDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTRiskManagerEvents_SinkHelper helper = (_ITTRiskManagerEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnPublishCompleteDelegate != null && helper.m_OnPublishCompleteDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// This accessor takes the risk-manager delegate type, separate from the gate provider's
		/// login-failed accessor; subscribing through one does not touch the other provider's
		/// connection point.
		/// </summary>
		public void add_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTRiskManagerEvents_SinkHelper h = new _ITTRiskManagerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnLoginFailedDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTRiskManagerEvents_SinkHelper helper = (_ITTRiskManagerEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						if (helper.m_OnLoginFailedDelegate != null && helper.m_OnLoginFailedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void add_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try 
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITTRiskManagerEvents_SinkHelper h = new _ITTRiskManagerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(h, out cookie);
				h.m_dwCookie = cookie;
				h.m_OnSODDataDownloadedDelegate = handler;
				m_aEventSinkHelpers.Add(h);
			}
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		public void remove_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int helperIndex = 0; helperIndex < helperCount; helperIndex++)
					{
						_ITTRiskManagerEvents_SinkHelper helper = (_ITTRiskManagerEvents_SinkHelper)m_aEventSinkHelpers[helperIndex];
						// The first equal delegate wins, so if a handler was added several times,
						// each call removes the earliest remaining copy.
						if (helper.m_OnSODDataDownloadedDelegate != null && helper.m_OnSODDataDownloadedDelegate.Equals(handler))
						{
							m_aEventSinkHelpers.RemoveAt(helperIndex);
							m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (helperCount == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			} 
			finally 
			{
				System.Threading.Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Like the gate provider, the constructor only casts and stores the source, deferring all
		/// connection-point work to the first add.
		/// </summary>
		public _ITTRiskManagerEvents_EventProvider(object obj0)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)obj0;
		}
		/// <summary>
		/// Runs the finalizer through reflection on this instance and then tells the garbage
		/// collector to skip it, so finalization runs once.
		/// </summary>
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			System.GC.SuppressFinalize(this);
		}
	}

}

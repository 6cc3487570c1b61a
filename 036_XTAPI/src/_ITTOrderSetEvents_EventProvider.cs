/*
 * Connects .NET handlers for twelve order-set events to one COM connection point on the source
 * object. The constructor stores the source as an IConnectionPointContainer, and the first add
 * call runs Init to look up the connection point by interface id and create the helper list. Each
 * add method advises a fresh sink helper carrying a single delegate and keeps its cookie. Each
 * remove method scans the shared list for a helper whose delegate for that event equals the
 * handler, unadvises it, and releases the connection point once the list empties. All add and
 * remove methods lock on the instance, and an add after a full release starts over through Init.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;

namespace XTAPI
{
  internal sealed partial class _ITTOrderSetEvents_EventProvider : _ITTOrderSetEvents_Event, IDisposable
  {
    /// <summary>
    /// Set once in the constructor; Init queries it each time the connection point has to be
    /// acquired again.
    /// </summary>
    private IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// One list of sink helpers shared by all twelve event kinds. It is null before the first add
    /// and again after the final remove, and the remove methods test for that.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// Shared by every add/remove pair; null here is the signal the add methods use to call Init.
    /// </summary>
    private IConnectionPoint m_ConnectionPoint;
    /// <summary>
    /// Looks up the connection point for the event interface id and starts an empty helper list. It
    /// is called only from the add methods, under the instance lock, when m_ConnectionPoint is
    /// null.
    /// </summary>
    private void Init()
    {
      IConnectionPoint pCP = null;
      Guid tmp = new Guid(0x53ef4249, 0x66b4, 0x11d6, 0xa2, 0x87, 0x00, 0xb0, 0xd0, 0xf3, 0xcc, 0xa6);
      // FindConnectionPoint takes the id by ref, which is why the Guid sits in a local.
      this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
      this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
      this.m_aEventSinkHelpers = new ArrayList();
    }

    /// <summary>
    /// Subscribes one handler. Each call advises a new sink helper even for a handler already
    /// added, so the same handler added twice needs two removes.
    /// </summary>
    public void add_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler value)
    {
      // Enter comes before try, so the finally never calls Exit for a lock that was not taken.
      // Locking on the instance serializes the lazy Init with all add and remove calls.
      System.Threading.Monitor.Enter(this);
      try
      {
        // After a full release this branch runs again and replaces the nulled list with a new
        // empty one.
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        // Advise registers the helper with the COM source and returns the cookie that Unadvise
        // needs later.
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        // Only this event's delegate field is assigned on the helper. The remove methods' null
        // checks skip helpers whose field for their event is unset.
        _ITTOrderSetEvents_SinkHelper.m_OnOrderSetUpdateDelegate = value;
        // The helper is stored only after Advise returns. If Advise throws, the list is unchanged
        // and the finally block still exits the monitor.
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// Scans the shared list for the first helper whose OnOrderSetUpdate delegate equals value,
    /// removes and unadvises it, then stops. An unknown handler, or a call before any add, changes
    /// nothing.
    /// </summary>
    public void remove_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        // The list is null before the first add and after the final removal, so a remove at those
        // times does nothing.
        if (m_aEventSinkHelpers != null)
        {
          // The loop breaks right after RemoveAt, so the count captured here is never used to
          // index the shortened list.
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Delegate Equals compares target and method, so a new delegate built from the same
            // instance method matches a helper added earlier.
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderSetUpdateDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderSetUpdateDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              // The helper is taken out of the list before Unadvise. If Unadvise throws, the
              // helper is already gone and the exception leaves after the lock is released.
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              // count includes helpers of every event kind, so the connection point is released
              // only when this was the last helper of any kind. For example, with one
              // OnOrderFilled and one OnOrderSetUpdate helper, removing the latter reads count 2
              // and keeps the connection point.
              if (count == 1)
              {
                // Nulling both fields right after the release makes the next add run Init and the
                // next remove skip its scan.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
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
    /// Same steps as add_OnOrderSetUpdate but with the fill-data delegate. All event kinds add to
    /// the same list, so the release count covers them all.
    /// </summary>
    public void add_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        // Only the fill-data slot is assigned on this helper.
        _ITTOrderSetEvents_SinkHelper.m_OnOrderFillDataDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// Matches on the fill-data delegate only, so a handler also added for another event keeps that
    /// subscription.
    /// </summary>
    public void remove_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          // Helpers of every kind are counted here, not just fill-data ones.
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderFillDataDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderFillDataDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Each add is independent, so subscribing one handler to both block start and block end
    /// advises two helpers with two cookies.
    /// </summary>
    public void add_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockStartDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// A found helper is removed from the list before Unadvise. The list is nulled only when the
    /// count read at entry was 1.
    /// </summary>
    public void remove_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockStartDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockStartDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    public void add_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        // Like every add, this initializes only when no connection point is held.
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockEndDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// Removing a handler that was never added, or was already removed, scans the whole list and
    /// returns without touching the connection point.
    /// </summary>
    public void remove_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockEndDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderFillBlockEndDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The helper list is the only record of subscriptions kept here; the provider holds no
    /// separate delegate chain for this event.
    /// </summary>
    public void add_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderRejectedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            // A helper added by another add method fails the null check here and is passed over.
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderRejectedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderRejectedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Same flow as the other add methods, with the submitted delegate.
    /// </summary>
    public void add_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        // Each Advise call yields its own cookie, so two helpers for the same handler are
        // unadvised separately.
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderSubmittedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderSubmittedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderSubmittedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              // Example: with helpers [Submitted A, Held B], removing A reads count 2, removes
              // index 0, unadvises it, and keeps the connection point for B.
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    public void add_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler value)
    {
      // The monitor is on this instance, so any outside code locking on the provider contends with
      // these calls.
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderHeldDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            // With duplicates, each call removes only the lowest-index match, because the break
            // ends the scan.
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderHeldDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderHeldDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Same flow as the other add methods, with the updated delegate.
    /// </summary>
    public void add_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderUpdatedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderUpdatedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderUpdatedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              // Example: a lone OnOrderUpdated helper gives count 1, so after RemoveAt and
              // Unadvise the connection point is released and both fields become null.
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    public void add_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        // A new helper is created for every add; helpers are not reused across calls.
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderDeletedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// Same matching and release rules as the other remove methods, keyed on the deleted delegate.
    /// </summary>
    public void remove_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderDeletedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderDeletedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    public void add_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        // Only the action-rejected slot is set, so this helper can be found only by
        // remove_OnOrderActionRejected.
        _ITTOrderSetEvents_SinkHelper.m_OnOrderActionRejectedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    /// <summary>
    /// Matches on the action-rejected delegate; a helper stored for OnOrderRejected is passed over
    /// even if it holds the same handler.
    /// </summary>
    public void remove_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderActionRejectedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderActionRejectedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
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
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Same flow as the other add methods, with the filled delegate.
    /// </summary>
    public void add_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderFilledDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderFilledDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderFilledDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
              {
                // The release follows Unadvise, so the cookie is revoked while the connection
                // point is still usable.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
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
    /// Same flow as the other add methods, with the instrument-changed delegate.
    /// </summary>
    public void add_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_ConnectionPoint == null)
          Init();
        _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = new _ITTOrderSetEvents_SinkHelper();
        int pdwCookie = 0;
        m_ConnectionPoint.Advise(_ITTOrderSetEvents_SinkHelper, out pdwCookie);
        _ITTOrderSetEvents_SinkHelper.m_dwCookie = pdwCookie;
        _ITTOrderSetEvents_SinkHelper.m_OnOrderInstrumentChangedDelegate = value;
        m_aEventSinkHelpers.Add(_ITTOrderSetEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _ITTOrderSetEvents_SinkHelper _ITTOrderSetEvents_SinkHelper = (_ITTOrderSetEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Equality with a null value never matches here, because the stored delegate is
            // non-null and Equals(null) is false.
            if (_ITTOrderSetEvents_SinkHelper.m_OnOrderInstrumentChangedDelegate != null && _ITTOrderSetEvents_SinkHelper.m_OnOrderInstrumentChangedDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_ITTOrderSetEvents_SinkHelper.m_dwCookie);
              if (count == 1)
              {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                // With the list nulled, remove calls do nothing until an add runs Init again.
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
    /// A source that does not implement IConnectionPointContainer throws InvalidCastException here.
    /// A null container passes the cast and fails later, inside Init. No COM call happens until the
    /// first add.
    /// </summary>
    public _ITTOrderSetEvents_EventProvider(object container)
    {
      m_ConnectionPointContainer = (IConnectionPointContainer)container;
    }

    /// <summary>
    /// Invokes the Finalize method that reflection finds on this type, then SuppressFinalize stops
    /// the garbage collector from calling it again later.
    /// </summary>
    public void Dispose()
    {
      typeof(_ITTOrderSetEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
      GC.SuppressFinalize(this);
    }
  }
}

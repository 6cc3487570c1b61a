/*
 * Connects .NET handlers for the OnOrderAllocMessage event to a COM connection point on the source
 * object. The constructor stores the source as an IConnectionPointContainer. The first add call
 * runs Init, which looks up the connection point by interface id and creates the helper list. Each
 * added handler gets its own sink helper, advised separately, and its cookie is kept for Unadvise.
 * Removing the last helper releases the connection point, so a later add starts over. Add and
 * remove both lock on the instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;

namespace XTAPI
{
  internal sealed partial class _IOrderAllocEvents_EventProvider : _IOrderAllocEvents_Event, IDisposable
  {
    private IConnectionPointContainer m_ConnectionPointContainer;
    private ArrayList m_aEventSinkHelpers;
    private IConnectionPoint m_ConnectionPoint;

    private void Init()
    {
      IConnectionPoint pCP = null;
      Guid tmp = new Guid(0x9b72baf3, 0x622f, 0x4d3b, 0x8f, 0xd3, 0x7e, 0xa8, 0xd2, 0xcf, 0xf6, 0x9a);
      this.m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
      this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;
      this.m_aEventSinkHelpers = new ArrayList();
    }

    public void add_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        // Init runs lazily here, and runs again after the last removal has set the connection
        // point back to null.
        if (m_ConnectionPoint == null)
          Init();
        _IOrderAllocEvents_SinkHelper _IOrderAllocEvents_SinkHelper = new _IOrderAllocEvents_SinkHelper();
        int pdwCookie = 0;
        // Each call advises a new helper, so adding the same handler twice gives two helpers with
        // different cookies.
        m_ConnectionPoint.Advise(_IOrderAllocEvents_SinkHelper, out pdwCookie);
        _IOrderAllocEvents_SinkHelper.m_dwCookie = pdwCookie;
        _IOrderAllocEvents_SinkHelper.m_OnOrderAllocMessageDelegate = value;
        m_aEventSinkHelpers.Add(_IOrderAllocEvents_SinkHelper);
      }
      finally
      {
        System.Threading.Monitor.Exit(this);
      }
    }
    public void remove_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler value)
    {
      System.Threading.Monitor.Enter(this);
      try
      {
        if (m_aEventSinkHelpers != null)
        {
          int count = m_aEventSinkHelpers.Count;
          for (int i = 0; i < count; i++)
          {
            _IOrderAllocEvents_SinkHelper _IOrderAllocEvents_SinkHelper = (_IOrderAllocEvents_SinkHelper)m_aEventSinkHelpers[i];
            // Delegate Equals compares target and method, so with duplicates each remove drops
            // only the earliest matching helper.
            if (_IOrderAllocEvents_SinkHelper.m_OnOrderAllocMessageDelegate != null && _IOrderAllocEvents_SinkHelper.m_OnOrderAllocMessageDelegate.Equals(value))
            {
              m_aEventSinkHelpers.RemoveAt(i);
              m_ConnectionPoint.Unadvise(_IOrderAllocEvents_SinkHelper.m_dwCookie);
              // count was read before RemoveAt, so 1 means the list is now empty.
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

    public _IOrderAllocEvents_EventProvider(object container)
    {
      m_ConnectionPointContainer = (IConnectionPointContainer)container;
    }

    public void Dispose()
    {
      typeof(_IOrderAllocEvents_EventProvider).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
      GC.SuppressFinalize(this);
    }
  }
}

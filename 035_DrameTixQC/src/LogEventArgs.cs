/*
 * Event arguments pairing a logged object with the id of the framework that produced it.
 */
using System;

namespace DrameTix.QC
{
  public class LogEventArgs : EventArgs
  {
    public object Data { get; private set; }

    public int FrameworkId { get; private set; }

    public LogEventArgs(object data, int frameworkId)
    {
      Data = data;
      FrameworkId = frameworkId;
    }
  }
}

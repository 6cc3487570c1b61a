/*
 * Holds a logger error's text and wraps it as event arguments; both values are fixed at
 * construction.
 */
using System;

namespace DrameTix.QC
{
  public class LoggerError
  {
    public string Text { get; private set; }

    public LoggerError(string text)
    {
      Text = text;
    }
  }

  public class LoggerErrorEventArgs : EventArgs
  {
    public LoggerError Error { get; private set; }

    public LoggerErrorEventArgs(LoggerError error)
    {
      this.Error = error;
    }
  }
}

/*
 * Event arguments wrapping one response event, fixed at construction.
 */
using System;

namespace DrameTix.QC
{
  public class ResponseEventArgs : EventArgs
  {
    public Data.ResponseEvent Response { get; private set; }

    public ResponseEventArgs(Data.ResponseEvent response)
    {
      this.Response = response;
    }
  }
}

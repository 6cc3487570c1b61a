/*
 * Event arguments carrying the controller client that the event concerns, set once.
 */
using System;

namespace DrameTix.QC
{
  public class QuantControllerEventArgs : EventArgs
  {
    public QuantControllerClient Client { get; private set; }

    public QuantControllerEventArgs(QuantControllerClient client)
    {
      this.Client = client;
    }
  }
}

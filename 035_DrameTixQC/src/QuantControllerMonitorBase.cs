/*
 * Base monitor with trade and quote counters that Start resets to zero; FillData and OnCommand are
 * empty virtual hooks, and Stop does nothing.
 */
using System.Collections.Generic;

namespace DrameTix.QC
{
  public class QuantControllerMonitorBase
  {
    public int Trades { get; private set; }

    public int Quotes { get; private set; }

    protected internal QuantControllerClient Client { get; set; }

    public void Start()
    {
      Trades = 0;
      Quotes = 0;
    }

    public void Stop()
    {
    }

    public virtual void FillData(Dictionary<string, object> table)
    {
    }

    public virtual void OnCommand(string command)
    {
    }
  }
}

/*
 * Tick row with instrument id, price, volume, time and direction.
 */
using RecordModel;
using System;

namespace TickModel
{
  internal class TickRecord : RecordBase
  {
    public int isin_id => this.GetValue<int>("isin_id");

    public decimal price => this.GetValue<decimal>("price");

    public long volume => this.GetValue<long>("volume");

    /// <summary>
    /// Uses the same ulong timestamp parsing as other records, MinValue on failure.
    /// </summary>
    public DateTime moment => this.GetDate("moment");

    public sbyte dir => this.GetValue<sbyte>("dir");
  }
}

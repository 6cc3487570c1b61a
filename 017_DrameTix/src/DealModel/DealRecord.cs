/*
 * Typed view over a deal row, where a missing or differently typed field reads as zero.
 */
using RecordModel;
using System;

namespace DealModel
{
  internal class DealRecord : RecordBase
  {
    public int isin_id => this.GetValue<int>("isin_id");

    public long id_deal => this.GetValue<long>("id_deal");

    public decimal price => this.GetValue<decimal>("price");

    public int amount => this.GetValue<int>("amount");

    /// <summary>
    /// Parsed from a stored ulong stamp, giving DateTime.MinValue when absent or unparsable.
    /// </summary>
    public DateTime moment => this.GetDate("moment");

    public long id_ord_sell => this.GetValue<long>("id_ord_sell");

    public long id_ord_buy => this.GetValue<long>("id_ord_buy");

    /// <summary>
    /// Reads the key no_system, not the property's own name.
    /// </summary>
    public sbyte nosystem => this.GetValue<sbyte>("no_system");
  }
}

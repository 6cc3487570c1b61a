/*
 * Typed view over an order action row, keyed by order id and client code.
 */
using RecordModel;

namespace OrderActionModel
{
  internal class OrderActionRecord : RecordBase
  {
    public long id_ord => this.GetValue<long>("id_ord");

    public string client_code => this.GetValue<string>("client_code");

    /// <summary>
    /// Stored value must be boxed as sbyte; any other numeric type reads as zero.
    /// </summary>
    public sbyte action => this.GetValue<sbyte>("action");

    public string comment => this.GetValue<string>("comment");

    public int ext_id => this.GetValue<int>("ext_id");
  }
}

/*
 * Order row with trimmed board, code and side strings plus price and quantity.
 */
using RecordModel;

namespace OrderModel
{
  internal class OrderRecord : RecordBase
  {
    public string SECBOARD => this.GetTrimmedString("SECBOARD");

    public string SECCODE => this.GetTrimmedString("SECCODE");

    public string BUYSELL => this.GetTrimmedString("BUYSELL");

    public decimal PRICE => this.GetValue<decimal>("PRICE");

    /// <summary>
    /// Read as int, so a quantity stored as long yields zero.
    /// </summary>
    public int QUANTITY => this.GetValue<int>("QUANTITY");
  }
}

/*
 * Trade row with trimmed board and security codes, price and quantity.
 */
using RecordModel;

namespace TradeModel
{
  internal class TradeRecord : RecordBase
  {
    public string SECBOARD => this.GetTrimmedString("SECBOARD");

    public string SECCODE => this.GetTrimmedString("SECCODE");

    public decimal PRICE => this.GetValue<decimal>("PRICE");

    /// <summary>
    /// Read as long, so a quantity stored as int reads as zero.
    /// </summary>
    public long QUANTITY => this.GetValue<long>("QUANTITY");
  }
}

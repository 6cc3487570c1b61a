/*
 * Pairs a client code with its free money, read as decimal.
 */
using RecordModel;

namespace MoneyModel
{
  internal class MoneyRecord : RecordBase
  {
    public string client_code => this.GetValue<string>("client_code");

    public decimal money_free => this.GetValue<decimal>("money_free");
  }
}

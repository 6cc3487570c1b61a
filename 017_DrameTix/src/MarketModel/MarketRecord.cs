/*
 * Exposes a market's identifier and name as trimmed strings, null when missing.
 */
using RecordModel;

namespace MarketModel
{
  internal class MarketRecord : RecordBase
  {
    public string MARKETID => this.GetTrimmedString("MARKETID");

    public string MARKETNAME => this.GetTrimmedString("MARKETNAME");
  }
}

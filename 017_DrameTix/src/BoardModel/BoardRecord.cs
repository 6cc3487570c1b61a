/*
 * Exposes a board row's identifier, name and market identifier as trimmed strings, or null when
 * absent.
 */
using RecordModel;

namespace BoardModel
{
  internal class BoardRecord : RecordBase
  {
    public string BOARDID => this.GetTrimmedString("BOARDID");

    public string BOARDNAME => this.GetTrimmedString("BOARDNAME");

    public string MARKETID => this.GetTrimmedString("MARKETID");
  }
}

/*
 * Typed view over an instrument row, with session and numeric ids, codes, rounding and state, each
 * returning its default when missing or stored under another type.
 */
using RecordModel;

namespace InstrumentModel
{
  internal class InstrumentRecord : RecordBase
  {
    public int sess_id => this.GetValue<int>("sess_id");

    public int isin_id => this.GetValue<int>("isin_id");

    /// <summary>
    /// String fields here are not trimmed and return null when absent.
    /// </summary>
    public string short_isin => this.GetValue<string>("short_isin");

    public string isin => this.GetValue<string>("isin");

    public string name => this.GetValue<string>("name");

    public string code_vcb => this.GetValue<string>("code_vcb");

    public int roundto => this.GetValue<int>("roundto");

    public int state => this.GetValue<int>("state");
  }
}

/*
 * Holds a record's fields in a name-to-object dictionary that subclasses read through typed
 * properties. Values are added once with SetValue, normally by RecordMapper, then read by GetValue
 * and its date and trimmed-string helpers, which fall back to defaults rather than throwing.
 * ToString and ToFieldArray walk the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RecordModel
{
  internal class RecordBase
  {
    private Dictionary<string, object> values;

    protected RecordBase() => this.values = new Dictionary<string, object>();

    /// <summary>
    /// These replication fields are available on every subclass.
    /// </summary>
    public long replID => this.GetValue<long>("replID");

    public long replRev => this.GetValue<long>("replRev");

    public long replAct => this.GetValue<long>("replAct");

    /// <summary>
    /// Returns the value only when it is exactly a T: a boxed int read as long gives 0, as does a
    /// stored null or a missing key.
    /// </summary>
    public T GetValue<T>(string key)
    {
      object value;
      if (this.values.TryGetValue(key, out value))
        return value is T ? (T) value : default (T);
      return default (T);
    }

    public FieldModel.FieldEntry[] ToFieldArray()
    {
      List<FieldModel.FieldEntry> entries = new List<FieldModel.FieldEntry>();
      foreach (KeyValuePair<string, object> pair in this.values)
        entries.Add(new FieldModel.FieldEntry(pair.Key, pair.Value));
      return entries.ToArray();
    }

    /// <summary>
    /// Expects a ulong laid out as yyyyMMddHHmmssff, sixteen digits; a missing value becomes 0,
    /// whose text "0" fails to parse and yields MinValue.
    /// </summary>
    protected DateTime GetDate(string key)
    {
      string str = this.GetValue<ulong>(key).ToString();
      DateTime result;
      if (DateTime.TryParseExact(str, "yyyyMMddHHmmssff", (IFormatProvider) CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        return result;
      return DateTime.MinValue;
    }

    protected string GetTrimmedString(string key)
    {
      string str = this.GetValue<string>(key);
      if (str != null)
        return str.Trim();
      return (string) null;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each field can be set only once.
    /// </summary>
    public void SetValue(string key, object value) => this.values.Add(key, value);

    public override string ToString()
    {
      List<string> parts = new List<string>();
      foreach (KeyValuePair<string, object> pair in this.values)
      {
        // Null values print as the word null instead of failing.
        string text = pair.Value == null ? "null" : pair.Value.ToString();
        parts.Add(string.Format("{0}={1}", (object) pair.Key, (object) text));
      }
      return string.Join(", ", (IEnumerable<string>) parts);
    }
  }
}

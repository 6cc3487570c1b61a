/*
 * Fills a new record of type T from a gateway record, copying each listed field as a variant
 * value.
 */
using System;

namespace RecordMapping
{
  internal static class RecordMapper
  {
    public static T CreateRecord<T>(
      P2ClientGateMTA.CP2Record record,
      string fields)
      where T : RecordModel.RecordBase, new()
    {
      T t = (T) Activator.CreateInstance(typeof (T));
      // Names are not trimmed, so "a, b" stores the key " b"; repeating a name makes SetValue
      // throw.
      foreach (string key in fields.Split(','))
        t.SetValue(key, (object) record.GetValAsVariant(key));
      return t;
    }
  }
}

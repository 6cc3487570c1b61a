/*
 * Builds a report of key/value pairs. Each pair is stored in a dictionary and also added as a
 * "key=value" line to the inherited string list. The typed add methods format numbers and dates
 * with the inherited culture and then pass the text to AddEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace KeyValueReports
{
    internal class KeyValueReport : Formatting.FormattedStringList, IEnumerable<KeyValuePair<string, string>>
    {
        Dictionary<string, string> entries;
       
        public KeyValueReport() {
            this.entries=new Dictionary<string, string>();
        }

        public void AddEntry(string key, string data) {
            // A duplicate key throws here, before the line is added, so the list and the
            // dictionary stay in step.
            this.entries.Add(key, data);
            this.Add(string.Format("{0}={1}", (object) key, (object) data));
        }

        public void AddIntEntry(string key, int data) {
            this.AddEntry(key, ((object) data).ToString());
        }

        public void AddDoubleEntry(string key, double data) {
            // For example, 1.5 becomes "1,5".
            this.AddEntry(key, data.ToString(this.FormatProvider));
        }

        public void AddDateEntry(string key, DateTime data, string format) {
            this.AddEntry(key, data.ToString(format, this.FormatProvider));
        }

        /// <summary>
        /// This hides the list's enumerator, so foreach over a KeyValueReport yields pairs, while a
        /// List&lt;string&gt; reference yields the lines.
        /// </summary>
        public new IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
            return (IEnumerator<KeyValuePair<string, string>>) this.entries.GetEnumerator();
        }
    }
}

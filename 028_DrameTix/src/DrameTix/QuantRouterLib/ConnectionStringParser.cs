/*
 * Parses a semicolon-separated string into an uppercase-keyed dictionary once, at construction,
 * then answers lookups as text or as a parsed int.
 */
namespace DrameTix.QuantRouterLib
{
    using System;
    using System.Collections.Generic;

    public class ConnectionStringParser
    {
        public ConnectionStringParser(string connectionString)
        {
            this.ParamList = new Dictionary<string, string>();
            string[] strArray = connectionString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            char[] separator = new char[] { '=' };
            foreach (string str in strArray)
            {
                string key;
                string str3;
                string[] strArray2 = str.Split(separator);
                // A segment with no '=' or several, such as "Debug" or "a=b=c", stores the whole
                // trimmed segment as both key and value.
                if (strArray2.Length == 2)
                {
                    key = strArray2[0].Trim();
                    str3 = strArray2[1].Trim();
                }
                else
                {
                    str3 = key = str.Trim();
                }
                // Keys are uppercased but lookups are not, so callers must pass uppercase keys; a
                // repeated key makes Add throw.
                this.ParamList.Add(key.ToUpper(), str3);
            }
        }

        private IDictionary<string, string> ParamList { get; set; }

        public bool TryGetValue(string key, out string value)
        {
            return this.ParamList.TryGetValue(key, out value);
        }

        /// <summary>
        /// Yields false and 0 when the key is missing or not an int.
        /// </summary>
        public bool TryGetValue(string key, out int value)
        {
            value = 0;
            string s = null;
            return (this.TryGetValue(key, out s) && int.TryParse(s, out value));
        }
    }
}

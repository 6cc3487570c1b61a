/*
 * Writes a named object to the log as one formatted line. Null, value types and strings are
 * written whole. Any other object is reduced to the name and text of each of its value-type or
 * string properties, and those parts are joined.
 */
namespace Logging {
	using DrameTix;
	using HiddenStrings;
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	internal class PropertyLogger {
		private LogFile logFile;

		public PropertyLogger() {
			logFile = new LogFile(ResourceStrings.GetString(2356));
		}

		public void Log(string name, object data) {
			string line = string.Format(ResourceStrings.GetString(2366), name, FormatObject(data));
			logFile.WriteLine(line, true);
		}

		private string FormatObject(object data) {
			List<string> parts = new List<string>();
			if (data == null) {
				parts.Add(ResourceStrings.GetString(2384));
			} else {
				Type type = data.GetType();
				if (type.IsValueType || type == typeof(string)) {
					parts.Add(string.Format(ResourceStrings.GetString(2396), data));
				} else {
					// Only one level deep: properties whose type is a class other than string are
					// left out, so nested objects add nothing.
					foreach (PropertyInfo property in type.GetProperties()) {
						if ((property.PropertyType.IsValueType || property.PropertyType == typeof(string)) && property.GetIndexParameters().Length == 0) {
							// A getter that throws propagates out of Log, and indexed properties
							// are skipped.
							object value = property.GetValue(data, null);
							// A property holding null is written with the same placeholder as a
							// null object.
							string text = value == null ? ResourceStrings.GetString(2384) : value.ToString();
							parts.Add(string.Format(ResourceStrings.GetString(2418), property.Name, text));
						}
					}
				}
			}
			return string.Join(ResourceStrings.GetString(2436), parts);
		}
	}
}

/*
 * Converts between sets and comma-separated text. A null set gives null, while null text gives an
 * empty set. "a,,b,a" parses to {a, b}, and entries are not trimmed.
 */
using System;
using System.Collections.Generic;


namespace StringSets {
	internal static class StringSetConverter {
		public static string ToDelimited(ISet<string> value) {
			return value != null ? String.Join(",", value) : null;
		}

		public static ISet<string> ParseSet(string value) {
			var result = new HashSet<String>();
			if (value != null) {
				result.UnionWith(value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries));
			}

			return result;
		}
	}
}

/*
 * Keeps an entry for each public static int field of MessageType, keyed by the field's value,
 * holding the field's name and an enabled flag that starts false. The logger asks IsEnabled and
 * GetName for each message, the property-grid classes list ids and toggle flags, and LoggerOptions
 * saves and restores the enabled ids as a comma-separated list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using DrameTix.QuantRouterLib.Messages;
using App.TypeConverters;
using App.Filtering;

namespace DrameTix.QR
{
	[TypeConverter(typeof(MessageFilterConverter))]
	public class MessageFilter
	{
		private Dictionary<int, MessageFilterEntry> entries;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MessageFilter()
		{
			entries = new Dictionary<int, MessageFilterEntry>();
			LoadMessageTypes();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool IsEnabled(int typeId)
		{
			MessageFilterEntry value;
			// Unknown type ids count as disabled, so messages of unlisted types are never logged.
			if (!entries.TryGetValue(typeId, out value))
			{
				return false;
			}
			return value.Enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void SetEnabled(int typeId, bool enabled)
		{
			// Ids with no entry are ignored rather than added.
			if (entries.ContainsKey(typeId))
			{
				entries[typeId].Enabled = enabled;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ICollection<int> GetTypeIds()
		{
			return entries.Keys;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetName(int typeId)
		{
			// Unlike IsEnabled, this throws KeyNotFoundException for an unknown id.
			return entries[typeId].Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string GetEnabledIds()
		{
			List<string> list = new List<string>();
			foreach (KeyValuePair<int, MessageFilterEntry> item in entries)
			{
				if (item.Value.Enabled)
				{
					list.Add(item.Key.ToString());
				}
			}
			return string.Join(",", list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ParseEnabledIds(string ids)
		{
			try
			{
				// Reloading resets every flag to false first, so only listed ids end up enabled;
				// for example, "3,x,7" enables 3 and 7, skips x, and ignores ids that have no
				// entry.
				LoadMessageTypes();
				string text = ids;
				char[] separator = new char[1] { ',' };
				string[] array = text.Split(separator);
				foreach (string s in array)
				{
					int result;
					if (int.TryParse(s, out result))
					{
						SetEnabled(result, true);
					}
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			List<string> list = new List<string>();
			foreach (MessageFilterEntry value in entries.Values)
			{
				if (value.Enabled)
				{
					list.Add(value.Name);
				}
			}
			return string.Join(",", list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadMessageTypes()
		{
			entries.Clear();
			FieldInfo[] fields = typeof(MessageType).GetFields(BindingFlags.Static | BindingFlags.Public);
			FieldInfo[] array = fields;
			foreach (FieldInfo fieldInfo in array)
			{
				if (fieldInfo.FieldType == typeof(int))
				{
					int num = (int)fieldInfo.GetValue(null);
					// The id is the dictionary key, so two fields with the same value would make
					// Add throw.
					entries.Add(num, new MessageFilterEntry(fieldInfo.Name, false));
				}
			}
		}
	}
}

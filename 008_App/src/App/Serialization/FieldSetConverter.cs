/*
 * Lets JavaScriptSerializer write FieldSet objects as JSON objects; deserialization is not
 * supported. Serialize merges two sources into one dictionary: the FieldSet's public properties
 * that are readable, writable and of value type, found by reflection and cached per runtime type,
 * and the FieldSet's own integer-keyed entries, named through EFIXField.ToString.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using DrameTix.FIX;
using DrameTix.QuantRouterLib.Data;

namespace App.Serialization
{
	internal class FieldSetConverter : JavaScriptConverter
	{
		/// <summary>
		/// Filled once for each runtime FieldSet type on its first Serialize, then reused.
		/// </summary>
		private Dictionary<Type, List<PropertyInfo>> propertyCache;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldSetConverter()
		{
			propertyCache = new Dictionary<Type, List<PropertyInfo>>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
		{
			throw new NotSupportedException();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			FieldSet fieldSet = (FieldSet)obj;
			foreach (PropertyInfo item in GetWritableValueProperties(fieldSet))
			{
				// Dictionary.Add throws if a property name matches a field name from the loop
				// below, so such a FieldSet cannot be serialized.
				dictionary.Add(item.Name, item.GetValue(fieldSet, null));
			}
			foreach (KeyValuePair<int, object> item2 in (Dictionary<int, object>)fieldSet)
			{
				dictionary.Add(EFIXField.ToString(item2.Key), item2.Value);
			}
			return dictionary;
		}

		public override IEnumerable<Type> SupportedTypes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				Type[] types = new Type[1];
				Type typeFromHandle = typeof(FieldSet);
				types[0] = typeFromHandle;
				return types;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IList<PropertyInfo> GetWritableValueProperties(FieldSet fieldSet)
		{
			Type type = ((object)fieldSet).GetType();
			List<PropertyInfo> value;
			if (!propertyCache.TryGetValue(type, out value))
			{
				value = new List<PropertyInfo>();
				PropertyInfo[] properties = type.GetProperties();
				foreach (PropertyInfo propertyInfo in properties)
				{
					// Reference-type and read-only properties are skipped, for example a string
					// property or a getter-only int.
					if (propertyInfo.CanRead && propertyInfo.CanWrite && propertyInfo.PropertyType.IsValueType)
					{
						value.Add(propertyInfo);
					}
				}
				propertyCache.Add(type, value);
			}
			return value;
		}
	}
}

/*
 * Defers formatting of an arbitrary object until ToString, then renders its public instance
 * properties as "Name: value" pairs joined by commas, such as "Id: 5, Name: abc". The property
 * list for each runtime type is built once and cached in a static dictionary shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

class LogWrapper
{
    private static Dictionary<Type, List<PropertyInfo>> propertyCache;

    private object target;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static LogWrapper()
    {
        propertyCache = new Dictionary<Type, List<PropertyInfo>>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LogWrapper(object o)
    {
        target = o;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        try
        {
            if (target == null)
            {
                return "null";
            }
            List<PropertyInfo> list;
            // The lock covers both the lookup and the first build, so concurrent calls for a new
            // type cannot add it twice; property values are read afterwards, outside the lock.
            lock (propertyCache)
            {
                Type type = target.GetType();
                if (!propertyCache.TryGetValue(type, out list))
                {
                    list = new List<PropertyInfo>();
                    PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                    foreach (PropertyInfo property in properties)
                    {
                        // Keeps only readable, non-indexed properties of value or string type, so
                        // nested objects and collections are skipped.
                        if (property.CanRead && property.GetIndexParameters().Length == 0 && (property.PropertyType.IsValueType || property.PropertyType == typeof(string)))
                        {
                            list.Add(property);
                        }
                    }
                    propertyCache.Add(type, list);
                }
            }
            List<string> values = new List<string>();
            foreach (PropertyInfo item in list)
            {
                object value = item.GetValue(target, null);
                values.Add($"{item.Name}: {value}");
            }
            return string.Join(", ", values);
        }
        catch (Exception ex)
        {
            // Any failure, such as a getter that throws, is returned as the exception text instead
            // of being propagated.
            return ex.ToString();
        }
    }
}

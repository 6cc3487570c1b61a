/*
 * Maps integer keys to untyped values and adds typed lookups that return a default value instead
 * of throwing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class FieldSet : Dictionary<int, object>
	{
        protected FieldSet()
		{
		}

        /// <summary>
        /// Returns defaultValue when the key is absent or its value is not a T; a stored null also
        /// gives the default, because null is not T.
        /// </summary>
        public T GetValue<T>(int key, T defaultValue)
		{
			object o;
			if (this.TryGetValue(key, out o))
			{
				if (o is T)
				{
					return (T)o;
				}

				return defaultValue;
			}
			return defaultValue;
		}

	    /// <summary>
	    /// Falls back to default(T), so looking up a missing key as int returns 0.
	    /// </summary>
	    public T GetValue<T>(int key)
		{
			return GetValue(key, default(T));
		}

	}
}

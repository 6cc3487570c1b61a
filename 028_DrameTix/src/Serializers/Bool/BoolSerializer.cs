/*
 * Writes a bool as the one byte BitConverter gives and reads it back from byte 0.
 */
using System;

namespace Serializers.Bool
{
	internal class BoolSerializer : ValueSerializer
	{
		public override Type ValueType()
		{
			return typeof(bool);
		}

		public override byte[] Serialize(object o)
		{
			return BitConverter.GetBytes((bool)o);
		}

		public override object Deserialize(byte[] o)
		{
			return BitConverter.ToBoolean(o, 0);
		}
	}
}

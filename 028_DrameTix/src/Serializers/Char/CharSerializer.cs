/*
 * Writes a char as its two UTF-16 bytes in machine byte order and reads the first two back.
 */
using System;

namespace Serializers.Char
{
	internal class CharSerializer : ValueSerializer
	{
		public override Type ValueType()
		{
			return typeof(char);
		}

		public override byte[] Serialize(object o)
		{
			return BitConverter.GetBytes((char)o);
		}

		public override object Deserialize(byte[] o)
		{
			return BitConverter.ToChar(o, 0);
		}
	}
}

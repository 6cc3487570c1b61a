/*
 * Converts strings to and from bytes for ValueSerializer using Encoding.Unicode, which is UTF-16
 * little-endian with two bytes per code unit. No length or terminator is added, so Deserialize
 * decodes the whole array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
namespace Serializers.String
{
	internal class StringSerializer : ValueSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public override Type ValueType()
		{
			return typeof(string);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] Serialize(object o)
		{
			return Encoding.Unicode.GetBytes((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Deserialize(byte[] o)
		{
			return Encoding.Unicode.GetString(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringSerializer()
		{
		}
	}
}

/*
 * Converts doubles to and from bytes for ValueSerializer. Serialize casts the object to double and
 * returns BitConverter's eight bytes in machine byte order, and Deserialize reads a double from
 * the first eight bytes of the array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
namespace Serializers.Double
{
	internal class DoubleSerializer : ValueSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public override Type ValueType()
		{
			return typeof(double);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] Serialize(object o)
		{
			return BitConverter.GetBytes((double)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Deserialize(byte[] o)
		{
			return BitConverter.ToDouble(o, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleSerializer()
		{
		}
	}
}

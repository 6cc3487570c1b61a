/*
 * Converts Int32 values to and from bytes for ValueSerializer. Serialize casts the object to int
 * and returns BitConverter's four bytes in machine byte order, and Deserialize rebuilds the int
 * from the array's first four bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
namespace Serializers.Int32
{
	internal class Int32Serializer : ValueSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public override Type ValueType()
		{
			return typeof(int);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] Serialize(object o)
		{
			return BitConverter.GetBytes((int)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Deserialize(byte[] o)
		{
			return BitConverter.ToInt32(o, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32Serializer()
		{
		}
	}
}

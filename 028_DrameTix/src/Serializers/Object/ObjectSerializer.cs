/*
 * Handles the object type for ValueSerializer without encoding anything. Serialize ignores its
 * argument and returns an empty array, and Deserialize returns the byte array it was given
 * unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
namespace Serializers.Object
{
	internal class ObjectSerializer : ValueSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public override Type ValueType()
		{
			return typeof(object);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override byte[] Serialize(object o)
		{
			return new byte[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Deserialize(byte[] o)
		{
			return o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObjectSerializer()
		{
		}
	}
}

using System;

namespace Serializers
{
	/// <summary>
	/// Turns one kind of field value into bytes and back; FieldCodec picks the serializer by the
	/// value's type.
	/// </summary>
	internal abstract class ValueSerializer
	{
		public abstract Type ValueType();

		public abstract byte[] Serialize(object o);

		public abstract object Deserialize(byte[] o);
	}
}

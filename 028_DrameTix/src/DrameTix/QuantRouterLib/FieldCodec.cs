using System.IO;
using Serializers;

namespace DrameTix.QuantRouterLib
{
	/// <summary>
	/// Writes a field value as the code of its serializer, the length of its bytes and the bytes.
	/// A value of a type with no serializer (or null) is written with the object serializer as no
	/// bytes, and TryRead reports it as not read, so the reader drops that field.
	/// </summary>
	public class FieldCodec
	{
		// The index in this array is the code on the wire.
		private static readonly ValueSerializer[] serializers = new ValueSerializer[]
		{
			new Serializers.Object.ObjectSerializer(),
			new Serializers.Int32.Int32Serializer(),
			new Serializers.Double.DoubleSerializer(),
			new Serializers.String.StringSerializer(),
			new Serializers.Bool.BoolSerializer(),
			new Serializers.Char.CharSerializer(),
			new Serializers.DateTime.DateTimeSerializer(),
		};

		public void Write(BinaryWriter writer, object value)
		{
			byte code = 0;
			for (byte i = 1; i < serializers.Length; i++)
			{
				if (value != null && serializers[i].ValueType() == value.GetType())
				{
					code = i;
				}
			}
			byte[] bytes = serializers[code].Serialize(value);
			writer.Write(code);
			writer.Write(bytes.Length);
			writer.Write(bytes);
		}

		public bool TryRead(BinaryReader reader, out object value)
		{
			byte code = reader.ReadByte();
			byte[] bytes = reader.ReadBytes(reader.ReadInt32());
			if (code == 0 || code >= serializers.Length)
			{
				value = null;
				return false;
			}
			value = serializers[code].Deserialize(bytes);
			return true;
		}
	}
}

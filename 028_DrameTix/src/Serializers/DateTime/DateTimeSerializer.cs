using System;

namespace Serializers.DateTime
{
	/// <summary>
	/// Keeps the ticks and the kind (ToBinary), so a UTC time reads back as UTC.
	/// </summary>
	internal class DateTimeSerializer : ValueSerializer
	{
		public override Type ValueType()
		{
			return typeof(System.DateTime);
		}

		public override byte[] Serialize(object o)
		{
			return BitConverter.GetBytes(((System.DateTime)o).ToBinary());
		}

		public override object Deserialize(byte[] o)
		{
			return System.DateTime.FromBinary(BitConverter.ToInt64(o, 0));
		}
	}
}

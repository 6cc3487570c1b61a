using FixedWidthRecords;

namespace FlagRecords
{
	internal class FlagRecord : FixedWidthRecord
	{
		/// <summary>
		/// The flag is the record's first byte, at offset 0.
		/// </summary>
		public byte GetFlag()
		{
			return ReadByteAt( 0);
		}

		private void SetFlag( byte value)
		{
			WriteByteAt( 0, value);
		}
	}
}

using FixedWidthRecords;

namespace FlagRecords
{
	internal class FlagRecord : FixedWidthRecord
	{
		/// <summary>
		/// A record read from received bytes, which Attach hands it.
		/// </summary>
		protected FlagRecord()
		{
		}

		/// <summary>
		/// A new record of size bytes with its flag set; every other byte is a space, so fields
		/// that are not written go out blank.
		/// </summary>
		protected FlagRecord( byte type, int size) : base( new byte[ size], 0, size)
		{
			for( int i = 1; i < size; i++)
			{
				WriteByteAt( i, (byte)' ');
			}

			SetFlag( type);
		}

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

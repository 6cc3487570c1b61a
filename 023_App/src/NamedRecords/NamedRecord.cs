/*
 * Adds a 16-byte, space-padded name at offset 1, after the flag byte.
 */
using FlagRecords;

namespace NamedRecords
{
	internal class NamedRecord : FlagRecord
	{
		protected NamedRecord( byte type, int size) : base( type, size)
		{
		}

		public string GetName()
		{
			return ReadSpacePaddedAscii( 1, 16);
		}

		public void SetName( string value)
		{
			WriteSpacePaddedAscii( 1, 16, value);
		}

		public void ShortFormat()
		{
			// Drops the last 10 bytes from the length that ToString reports.
			SetLength( GetLength() - 10);
		}
	}
}

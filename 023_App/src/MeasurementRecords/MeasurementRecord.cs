/*
 * Abstract layout that places a 16-byte space-padded title at offset 17, directly after the name,
 * ending before offset 33. The quantity, amount, rank and total accessors are left to subclasses,
 * which choose their offsets and widths.
 */
using NamedRecords;

namespace MeasurementRecords
{
	internal abstract class MeasurementRecord : NamedRecord
	{
		public abstract int GetQuantity();

		public abstract void SetQuantity( int value);

		public abstract double GetAmount();

		public abstract void SetAmount( double value);

		public abstract int GetRank();

		public abstract void SetRank( int value);

		public abstract int GetTotal();

		public abstract void SetTotal( int value);

		protected MeasurementRecord( byte type, int size) : base( type, size)
		{
		}

		public string GetTitle()
		{
			return ReadSpacePaddedAscii( 17, 16);
		}

		public void SetTitle( string value)
		{
			WriteSpacePaddedAscii( 17, 16, value);
		}
	}
}

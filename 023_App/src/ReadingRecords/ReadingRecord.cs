/*
 * Concrete 59-byte layout with flag 82. Quantity takes 6 bytes at offset 33, amount takes 10 bytes
 * in ten-thousandths at 39, and total takes 10 bytes at 49, ending at the last byte. Getters on
 * unset fields throw FormatException, because those fields start as spaces.
 */
using MeasurementRecords;

namespace ReadingRecords
{
	internal class ReadingRecord : MeasurementRecord
	{
		public ReadingRecord() : base( 82, 59)
		{
		}

		public override int GetQuantity()
		{
			return ReadIntLeftPadded( 33, 6);
		}

		public override void SetQuantity( int value)
		{
			WriteIntLeftPadded( 33, 6, value);
		}

		public override double GetAmount()
		{
			return ReadScaledDecimal( 39, 10);
		}

		public override void SetAmount( double value)
		{
			WriteScaledDecimal( 39, 10, value);
		}

		/// <summary>
		/// There is no rank field in this layout: GetRank returns -1 and SetRank discards its
		/// value.
		/// </summary>
		public override int GetRank()
		{
			return -1;
		}

		public override void SetRank( int value)
		{
		}

		public override int GetTotal()
		{
			return ReadIntLeftPadded( 49, 10);
		}

		public override void SetTotal( int value)
		{
			WriteIntLeftPadded( 49, 10, value);
		}
	}
}

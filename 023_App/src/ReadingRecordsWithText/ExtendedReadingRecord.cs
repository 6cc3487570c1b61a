/*
 * Concrete 65-byte layout with flag 85. It shares the quantity and amount fields of the 59-byte
 * reading layout, then adds a 5-byte rank at offset 49 and a one-byte grade at 54. This moves the
 * 10-byte total to offset 55.
 */
using MeasurementRecords;

namespace ReadingRecordsWithText
{
	internal class ExtendedReadingRecord : MeasurementRecord
	{
		public ExtendedReadingRecord() : base( 85, 65)
		{
			// The grade is the only field preset by the constructor; the other fields stay blank
			// until they are written.
			SetGrade( "Y");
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

		public override int GetRank()
		{
			// Holds at most five characters, so values up to 99999, or -9999 including the sign,
			// fit.
			return ReadIntLeftPadded( 49, 5);
		}

		public override void SetRank( int value)
		{
			WriteIntLeftPadded( 49, 5, value);
		}

		public string GetGrade()
		{
			return ReadTrimmedAscii( 54, 1);
		}

		public void SetGrade( string value)
		{
			WriteAsciiPadded( 54, 1, value);
		}

		public override int GetTotal()
		{
			return ReadIntLeftPadded( 55, 10);
		}

		public override void SetTotal( int value)
		{
			WriteIntLeftPadded( 55, 10, value);
		}
	}
}

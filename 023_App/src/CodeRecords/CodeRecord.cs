/*
 * Abstract record layout that keeps the 16-byte name and adds a one-byte code at offset 17, right
 * after it. Concrete subclasses must implement the typed accessors and choose their offsets. The
 * constructor fixes the flag byte at 79 and writes the code immediately, so a code longer than one
 * ASCII byte throws ArgumentException during construction.
 */
using NamedRecords;

namespace CodeRecords
{
	internal abstract class CodeRecord : NamedRecord
	{
		public abstract string GetLabel();

		public abstract void SetLabel( string value);

		public abstract int GetQuantity();

		public abstract void SetQuantity( int value);

		public abstract string GetNote();

		public abstract void SetNote( string value);

		public abstract double GetWeight();

		public abstract void SetWeight( double value);

		public abstract int GetRank();

		public abstract void SetRank( int value);

		public abstract int GetTotal();

		public abstract void SetTotal( int value);

		protected CodeRecord( int size, string code) : base( 79, size)
		{
			SetCode( code);
		}

		public string GetCode()
		{
			return ReadTrimmedAscii( 17, 1);
		}

		private void SetCode( string value)
		{
			WriteAsciiPadded( 17, 1, value);
		}
	}
}

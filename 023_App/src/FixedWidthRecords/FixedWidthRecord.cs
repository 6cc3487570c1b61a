/*
 * Treats a slice of a byte array, given by a start offset and a length, as a record of fixed-width
 * ASCII fields addressed relative to that start. A subclass either passes in a buffer through the
 * protected constructor, or starts unbound and is given its bytes later through Attach. Text
 * fields are left-aligned and padded with spaces. Integers are right-aligned behind leading
 * spaces. Decimals are stored as zero-padded digit strings in ten-thousandths. Field offsets are
 * not checked against the record length, so an offset past the array end throws from the array
 * access.
 */
using System;
using System.Text;
using System.Globalization;

namespace FixedWidthRecords
{
	internal class FixedWidthRecord
	{
		private byte[] _data;
		private int _start;
		private int _size;

		protected FixedWidthRecord( byte[] data, int start, int len)
		{
			Attach( data, start, len);
		}

		/// <summary>
		/// Leaves _data null so that Attach can bind the record to received bytes later.
		/// </summary>
		protected FixedWidthRecord() : this( null, -1, -1)
		{
		}

		public void Attach( byte[] data, int start, int len)
		{
			// Only one binding is allowed. Attaching a null array leaves the record unbound, so a
			// later Attach still succeeds.
			if( _data != null)
			{
				throw new System.InvalidOperationException( "already attached");
			}

			_data = data;
			_start = start;
			_size = len;
		}

		public byte[] GetData()
		{
			return _data;
		}

		public int GetStart()
		{
			return _start;
		}

		public int GetLength()
		{
			return _size;
		}

		/// <summary>
		/// Changes only how many bytes ToString and ReadAsciiToEnd cover; the stored bytes stay as
		/// they are.
		/// </summary>
		protected void SetLength( int len)
		{
			_size = len;
		}

		protected byte ReadByteAt( int index)
		{
			return _data[ _start + index];
		}

		protected void WriteByteAt( int index, byte value)
		{
			_data[ _start + index] = value;
		}

		protected string ReadAsciiToEnd( int index)
		{
			// Reads from index up to the current record length, not up to the end of the array.
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, _size - index);
			return new string( chars);
		}

		protected string ReadTrimmedAscii( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			string data = new string( chars);
			return data.TrimEnd( new char[] {' '});
		}

		protected void WriteAsciiPadded( int index, int len, string value)
		{
			byte[] data = System.Text.Encoding.ASCII.GetBytes( value);
			if( data.Length > len)
			{
				throw new ArgumentException( string.Format( "Source string is greater than max length {0}", len));
			}

			// Fills the whole field. For example, "ab" written into four bytes becomes 'a','b','
			// ',' ', which overwrites any longer earlier value.
			for( int i = 0; i < len; i++)
			{
				int offset = _start + index + i;

				if( i < data.Length)
				{
					_data[ offset] = data[ i];
				}
				else
				{
					_data[ offset] = (byte)' ';
				}
			}
		}

		protected string ReadSpacePaddedAscii( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			string data = new string( chars);
			return data.TrimEnd( new char[] {' '});
		}

		protected void WriteSpacePaddedAscii( int index, int len, string value)
		{
			byte[] data = System.Text.Encoding.ASCII.GetBytes( value);
			if( data.Length > len)
			{
				throw new ArgumentException( string.Format( "Source string is greater than max length {0}", len));
			}

			for( int i = 0; i < len; i++)
			{
				int offset = _start + index + i;

				if( i < data.Length)
				{
					_data[ offset] = data[ i];
				}
				else
				{
					_data[ offset] = (byte)' ';
				}
			}
		}

		protected int ReadIntLeftPadded( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			// An all-blank field trims to an empty string, and Int32.Parse then throws
			// FormatException, so an unwritten integer field cannot be read.
			string data = new string( chars).TrimStart( new char[] { ' '});
			return Int32.Parse( data);
		}

		protected void WriteIntLeftPadded( int index, int len, int value)
		{
			byte[] data = System.Text.Encoding.ASCII.GetBytes( value.ToString());
			if( data.Length > len)
			{
				throw new ArgumentException( string.Format( "Source string is greater than max length {0}", len));
			}

			// The digits are reversed and written from the last byte backward, which right-aligns
			// them. For example, 42 in a width of 6 becomes four spaces followed by "42".
			Array.Reverse( data);

			for( int i = 0; i < len; i++)
			{
				int offset = _start + index + len - i - 1;

				if( i < data.Length)
				{
					_data[ offset] = data[ i];
				}
				else
				{
					_data[ offset] = (byte)' ';
				}
			}
		}

		protected int ReadIntSpacePadded( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			string data = new string( chars).TrimStart( new char[] { ' '});
			return Int32.Parse( data);
		}

		protected double ReadScaledDecimal( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			// Stripping leading zeros can leave an empty string, so an all-zero field is turned
			// into "0" before parsing.
			string data = new string( chars).TrimStart( new char[] { '0'});

			if( data == string.Empty)
			{
				data = "0";
			}

			// A field with no decimal point holds ten-thousandths. For example, "0000012500" trims
			// to "12500", which reads back as 1.25. A field with a point is taken at face value.
			if( !data.Contains( "."))
			{
				return double.Parse( data, CultureInfo.InvariantCulture) / 10000.0;
			}

			return double.Parse( data, CultureInfo.InvariantCulture);
		}

		protected void WriteScaledDecimal( int index, int len, double value)
		{
			// The value is scaled and rounded to a whole number. For example, 1.25 becomes
			// "12500", which is written right-aligned and padded with '0' to "0000012500" in ten
			// bytes. A value whose scaled digits exceed len throws ArgumentException.
			string val = ( value * 10000.0).ToString( "F0", CultureInfo.InvariantCulture);
			byte[] data = System.Text.Encoding.ASCII.GetBytes( val);
			if( data.Length > len)
			{
				throw new ArgumentException( string.Format( "Source string {0} is greater than max length {1}", val, len));
			}

			Array.Reverse( data);

			for( int i = 0; i < len; i++)
			{
				int offset = _start + index + len - i - 1;

				if( i < data.Length)
				{
					_data[ offset] = data[ i];
				}
				else
				{
					_data[ offset] = (byte)'0';
				}
			}
		}

		/// <summary>
		/// Uses the same parsing as ReadScaledDecimal, but a field without a point is read as
		/// hundredths, so "0000012500" gives 125.0.
		/// </summary>
		protected double ReadHundredthsDecimal( int index, int len)
		{
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start + index, len);
			string data = new string( chars).TrimStart( new char[] { '0'});

			if( data == string.Empty)
			{
				data = "0";
			}

			if( !data.Contains( "."))
			{
				return double.Parse( data, CultureInfo.InvariantCulture) / 100.0;
			}

			return double.Parse( data, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The generic decimal accessors use the ten-thousandths format.
		/// </summary>
		protected double ReadDecimalAt( int index, int len)
		{
			return ReadScaledDecimal( index, len);
		}

		protected void WriteDecimalAt( int index, int len, double value)
		{
			WriteScaledDecimal( index, len, value);
		}

		public override string ToString()
		{
			// Covers the record length, which may have been shortened by SetLength.
			char[] chars = System.Text.Encoding.ASCII.GetChars( _data, _start, _size);
			return new string( chars);
		}
	}
}

/*
 * Maps a CodeRecord's fixed ranges to named fields, using the same label, quantity, note, weight,
 * rank and owner positions as the configuration layout. One extra 1-wide Alias at 47 pushes Total
 * to 48. The ranges are contiguous and end at 48 + 10 = 58, the value passed to the base
 * constructor.
 */
namespace StreamProfiles
{
	internal class StreamProfileSettings : CodeRecords.CodeRecord
	{
		public StreamProfileSettings() : base(58, "O")
		{
		}

		public override string GetLabel()
		{
			return ReadTrimmedAscii(18, 1);
		}

		public override void SetLabel(string o)
		{
			WriteAsciiPadded(18, 1, o);
		}

		public override int GetQuantity()
		{
			return ReadIntLeftPadded(19, 6);
		}

		public override void SetQuantity(int o)
		{
			WriteIntLeftPadded(19, 6, o);
		}

		public override string GetNote()
		{
			return ReadTrimmedAscii(25, 6);
		}

		public override void SetNote(string o)
		{
			WriteAsciiPadded(25, 6, o);
		}

		/// <summary>
		/// Weight uses ReadDecimalAt and WriteDecimalAt instead of the scaled helpers, so values
		/// here follow that helper pair rather than ReadScaledDecimal.
		/// </summary>
		public override double GetWeight()
		{
			return ReadDecimalAt(31, 10);
		}

		public override void SetWeight(double o)
		{
			WriteDecimalAt(31, 10, o);
		}

		public override int GetRank()
		{
			return ReadIntLeftPadded(41, 5);
		}

		public override void SetRank(int o)
		{
			WriteIntLeftPadded(41, 5, o);
		}

		public string Owner()
		{
			return ReadTrimmedAscii(46, 1);
		}

		public void Owner(string o)
		{
			WriteAsciiPadded(46, 1, o);
		}

		public string Alias()
		{
			return ReadTrimmedAscii(47, 1);
		}

		public void Alias(string o)
		{
			WriteAsciiPadded(47, 1, o);
		}

		public override int GetTotal()
		{
			return ReadIntLeftPadded(48, 10);
		}

		public override void SetTotal(int o)
		{
			WriteIntLeftPadded(48, 10, o);
		}
	}
}

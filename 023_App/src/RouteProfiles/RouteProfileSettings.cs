/*
 * Gives named access to fixed ranges of a CodeRecord, with each getter and its setter handing one
 * start offset and width to a base helper. The ranges are contiguous from 18 to 73, and 73 is
 * passed to the base constructor, so widening any field means shifting every later offset and that
 * value as well.
 */
namespace RouteProfiles
{
	internal class RouteProfileSettings : CodeRecords.CodeRecord
	{
		public RouteProfileSettings() : base(73, "Z")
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

		public int Score()
		{
			return ReadIntLeftPadded(25, 6);
		}

		public void Score(int o)
		{
			WriteIntLeftPadded(25, 6, o);
		}

		public override string GetNote()
		{
			return ReadTrimmedAscii(31, 6);
		}

		public override void SetNote(string o)
		{
			WriteAsciiPadded(31, 6, o);
		}

		/// <summary>
		/// Weight goes through ReadDecimalAt and WriteDecimalAt rather than the scaled helpers used
		/// for Ratio, so its stored form follows those helpers.
		/// </summary>
		public override double GetWeight()
		{
			return ReadDecimalAt(37, 10);
		}

		public override void SetWeight(double o)
		{
			WriteDecimalAt(37, 10, o);
		}

		public double Ratio()
		{
			return ReadScaledDecimal(47, 5);
		}

		public void Ratio(double o)
		{
			WriteScaledDecimal(47, 5, o);
		}

		public override int GetRank()
		{
			return ReadIntLeftPadded(52, 5);
		}

		public override void SetRank(int o)
		{
			WriteIntLeftPadded(52, 5, o);
		}

		/// <summary>
		/// Label() is a separate 4-wide field at offsets 57 to 60, not the 1-wide range at 18 that
		/// GetLabel reads.
		/// </summary>
		public string Label()
		{
			return ReadTrimmedAscii(57, 4);
		}

		public void Label(string o)
		{
			WriteAsciiPadded(57, 4, o);
		}

		public string Alias()
		{
			return ReadTrimmedAscii(61, 1);
		}

		public void Alias(string o)
		{
			WriteAsciiPadded(61, 1, o);
		}

		public string Reference()
		{
			return ReadTrimmedAscii(62, 1);
		}

		public void Reference(string o)
		{
			WriteAsciiPadded(62, 1, o);
		}

		public override int GetTotal()
		{
			return ReadIntLeftPadded(63, 10);
		}

		public override void SetTotal(int o)
		{
			WriteIntLeftPadded(63, 10, o);
		}
	}
}

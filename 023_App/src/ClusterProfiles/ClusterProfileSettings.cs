/*
 * Maps named fields of a CodeRecord onto fixed ranges: each getter and its setter pass the same
 * start offset and width to a base read or write helper, so the class itself holds no state. The
 * fields run back to back from offset 18, each starting where the previous one ends, and the last
 * one ends at 59 + 10 = 69, the number passed to the base constructor. Widening any field means
 * shifting every later offset and that number too.
 */
namespace ClusterProfiles
{
	internal class ClusterProfileSettings : CodeRecords.CodeRecord
	{
		public ClusterProfileSettings() : base(69, "H")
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

		/// <summary>
		/// Score is not an override but a name overloaded as getter and setter, covering offsets 25
		/// to 30.
		/// </summary>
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

		public override double GetWeight()
		{
			return ReadScaledDecimal(37, 10);
		}

		public override void SetWeight(double o)
		{
			WriteScaledDecimal(37, 10, o);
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

		public string Owner()
		{
			return ReadTrimmedAscii(57, 1);
		}

		public void Owner(string o)
		{
			WriteAsciiPadded(57, 1, o);
		}

		public string Alias()
		{
			return ReadTrimmedAscii(58, 1);
		}

		public void Alias(string o)
		{
			WriteAsciiPadded(58, 1, o);
		}

		public override int GetTotal()
		{
			return ReadIntLeftPadded(59, 10);
		}

		public override void SetTotal(int o)
		{
			WriteIntLeftPadded(59, 10, o);
		}
	}
}

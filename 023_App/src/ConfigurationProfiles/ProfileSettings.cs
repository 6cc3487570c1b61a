/*
 * Lays out a shorter CodeRecord with no Score or Ratio field, so Note starts at 25 and every later
 * field sits six or more places earlier than in the cluster layout. Each getter and its setter
 * share one offset and width, and the ranges are contiguous from 18, ending at 47 + 10 = 57, the
 * value passed to the base constructor.
 */
namespace ConfigurationProfiles
{
	internal class ProfileSettings : CodeRecords.CodeRecord
	{
		public ProfileSettings() : base(57, "F")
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

		public override double GetWeight()
		{
			return ReadScaledDecimal(31, 10);
		}

		public override void SetWeight(double o)
		{
			WriteScaledDecimal(31, 10, o);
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

		public override int GetTotal()
		{
			return ReadIntLeftPadded(47, 10);
		}

		public override void SetTotal(int o)
		{
			WriteIntLeftPadded(47, 10, o);
		}
	}
}

/*
 * Exposes the widest of these CodeRecord layouts, with fields running back to back from offset 18
 * and ending at 65 + 10 = 75, the number passed to the base constructor. Each getter and its
 * setter share one offset and width. The class keeps no state beyond what the base helpers read
 * and write, so a change to any width must be carried through every later offset.
 */
namespace SensorProfiles
{
	internal class DeviceProfileSettings : CodeRecords.CodeRecord
	{
		public DeviceProfileSettings() : base(75, "I")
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

		/// <summary>
		/// Tolerance takes offsets 58 to 62 between Owner and Alias, which pushes Alias to 63,
		/// where the cluster layout has it at 58.
		/// </summary>
		public double Tolerance()
		{
			return ReadScaledDecimal(58, 5);
		}

		public void Tolerance(double o)
		{
			WriteScaledDecimal(58, 5, o);
		}

		public string Alias()
		{
			return ReadTrimmedAscii(63, 1);
		}

		public void Alias(string o)
		{
			WriteAsciiPadded(63, 1, o);
		}

		public string Tag()
		{
			return ReadTrimmedAscii(64, 1);
		}

		public void Tag(string o)
		{
			WriteAsciiPadded(64, 1, o);
		}

		/// <summary>
		/// Total spans offsets 65 to 74, the final range of the record.
		/// </summary>
		public override int GetTotal()
		{
			return ReadIntLeftPadded(65, 10);
		}

		public override void SetTotal(int o)
		{
			WriteIntLeftPadded(65, 10, o);
		}
	}
}

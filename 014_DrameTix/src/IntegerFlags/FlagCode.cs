/*
 * Two fixed flag instances, Off as 0 and On as 1; the private constructor permits no others.
 */
using IntegerCodes;

namespace IntegerFlags
{
	internal class FlagCode : NumericCode
	{
		private FlagCode(int value) : base(value)
		{
		}

		static FlagCode()
		{
			FlagCode.Off = new FlagCode(0);
			FlagCode.On = new FlagCode(1);
		}

		public static readonly FlagCode Off;

		public static readonly FlagCode On;
	}
}

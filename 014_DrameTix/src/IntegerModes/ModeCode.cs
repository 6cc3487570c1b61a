/*
 * Two fixed mode instances, Active as 1 and Inactive as 0; the private constructor permits no
 * others.
 */
using IntegerCodes;

namespace IntegerModes
{
	internal class ModeCode : NumericCode
	{
		private ModeCode(int value) : base(value)
		{
		}

		static ModeCode()
		{
			ModeCode.Active = new ModeCode(1);
			ModeCode.Inactive = new ModeCode(0);
		}

		public static readonly ModeCode Active;

		public static readonly ModeCode Inactive;
	}
}

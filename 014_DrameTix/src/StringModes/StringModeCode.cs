/*
 * Two fixed string modes read from the resource table on first use; Secondary uses the same entry
 * as the Beta trade code kind.
 */
using CodeModel;

namespace StringModes
{
	internal class StringModeCode : StringCode
	{
		private StringModeCode(string code) : base(code)
		{
		}

		static StringModeCode()
		{
			StringModeCode.Primary = new StringModeCode(ResourceStrings.StringTable.GetResource(904));
			StringModeCode.Secondary = new StringModeCode(ResourceStrings.StringTable.GetResource(880));
		}

		public static readonly StringModeCode Primary;

		public static readonly StringModeCode Secondary;
	}
}

/*
 * Holds one fixed label, Default, whose string is read from the resource table on first use.
 */
using CodeModel;

namespace StringLabels
{
	internal class LabelCode : StringCode
	{
		private LabelCode(string code) : base(code)
		{
		}

		static LabelCode()
		{
			LabelCode.Default = new LabelCode(ResourceStrings.StringTable.GetResource(910));
		}

		public static readonly LabelCode Default;
	}
}

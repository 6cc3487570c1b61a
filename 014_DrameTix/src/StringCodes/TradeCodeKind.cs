/*
 * Five fixed trade code kinds whose strings come from the resource string table when the class is
 * first used; the private constructor permits no other instances.
 */
using CodeModel;

namespace StringCodes
{
	internal class TradeCodeKind : StringCode
	{
		private TradeCodeKind(string code) : base(code)
		{
		}

		static TradeCodeKind()
		{
			TradeCodeKind.Alpha = new TradeCodeKind(ResourceStrings.StringTable.GetResource(874));
			// Beta reads the same resource entry as the secondary string mode, so the two hold
			// equal strings.
			TradeCodeKind.Beta = new TradeCodeKind(ResourceStrings.StringTable.GetResource(880));
			TradeCodeKind.Gamma = new TradeCodeKind(ResourceStrings.StringTable.GetResource(886));
			TradeCodeKind.Delta = new TradeCodeKind(ResourceStrings.StringTable.GetResource(892));
			TradeCodeKind.Epsilon = new TradeCodeKind(ResourceStrings.StringTable.GetResource(898));
		}

		public static readonly TradeCodeKind Alpha;

		public static readonly TradeCodeKind Beta;

		public static readonly TradeCodeKind Gamma;

		public static readonly TradeCodeKind Delta;

		public static readonly TradeCodeKind Epsilon;
	}
}

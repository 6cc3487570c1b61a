/*
 * Maps raw ticker type codes onto OPT, CS, IDX or FUT by exact, case-sensitive match. Any other
 * code, including null, returns null.
 */
namespace DrameTix.TorroDor
{
	internal static class TickerType
	{
		public static string ToSecurityType(string value)
		{
			switch (value)
			{
			case "OPT":
			case "OPTM":
				return "OPT";
			case "ST":
			case "EQBR":
			case "EQBS":
			case "EQNE":
			case "1":
			case "2":
			case "EQNL":
			case "EQLV":
				return "CS";
			case "IDX":
			case "IDXIQ":
				return "IDX";
			case "FUT":
				return "FUT";
			default:
				return null;
			}
		}
	}
}

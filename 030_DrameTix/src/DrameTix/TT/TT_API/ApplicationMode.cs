/*
 * Names the two modes the application can run in: XTrader or UniversalLogin.
 */
namespace DrameTix.TT.TT_API
{
	public enum ApplicationMode
	{
		XTrader = 0,
		UniversalLogin = 1
	}
}

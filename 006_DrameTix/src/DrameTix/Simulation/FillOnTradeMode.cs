/*
 * Enumerates two trade-based fill modes: the last trade or the next one.
 */
namespace DrameTix.Simulation
{
	public enum FillOnTradeMode
	{
		
		LastTrade,
		
		NextTrade
	}
}

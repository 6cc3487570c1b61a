/*
 * Enumerates two quote-based fill modes: the last quote or the next one.
 */
namespace DrameTix.Simulation
{
	public enum FillOnQuoteMode
	{
		
		LastQuote,
		
		NextQuote
	}
}

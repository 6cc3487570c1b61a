/*
 * Enumerates three bar-based fill modes: last bar close, next open, next close.
 */
namespace DrameTix.Simulation
{
	public enum FillOnBarMode
	{
		
		LastBarClose,
		
		NextBarOpen,
		
		NextBarClose
	}
}

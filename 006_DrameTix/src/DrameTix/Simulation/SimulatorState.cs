/*
 * Enumerates the three simulator states: stopped, running and paused.
 */
namespace DrameTix.Simulation
{
	public enum SimulatorState
	{
		
		Stopped,
		
		Running,
		
		Paused
	}
}

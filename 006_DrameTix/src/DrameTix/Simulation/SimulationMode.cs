/*
 * Enumerates two simulation speed choices: a user-defined speed or maximum speed.
 */
namespace DrameTix.Simulation
{
	public enum SimulationMode
	{
		
		UserDefinedSpeed,
		
		MaxSpeed
	}
}

/*
 * Declares the handler signature for events that carry exception arguments as their payload.
 */
namespace DrameTix.Simulation
{
	public delegate void ExceptionEventHandler(ExceptionEventArgs args);
}

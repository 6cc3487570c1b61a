/*
 * Declares the handler signature for events that carry interval arguments as their payload.
 */
namespace DrameTix.Simulation
{
	public delegate void IntervalEventHandler(IntervalEventArgs args);
}

/*
 * Declares the handler signature for events that carry series-object arguments as their payload.
 */
namespace DrameTix.Simulation
{
	public delegate void SeriesObjectEventHandler(SeriesObjectEventArgs args);
}

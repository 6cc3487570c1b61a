/*
 * Declares the handler signature for order tracker error events.
 */
namespace DrameTix.TorroDor
{
	internal delegate void OrderTrackerErrorEventHandler(object sender, OrderTrackerErrorEventArgs args);
}

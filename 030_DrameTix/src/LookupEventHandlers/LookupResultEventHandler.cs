/*
 * Delegate type for handlers that receive a lookup result along with its sender.
 */
namespace LookupEventHandlers
{
	internal delegate void LookupResultEventHandler (object sender, LookupEvents.LookupResultEventArgs args);
}

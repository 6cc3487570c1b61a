/*
 * Empty type with no state, carried by HeartbeatEventArgs.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class Heartbeat
	{
		public Heartbeat()
		{
		}
	}
}

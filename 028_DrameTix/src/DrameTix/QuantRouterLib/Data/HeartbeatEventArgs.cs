/*
 * Event argument that holds one Heartbeat, assigned in the constructor and read-only for other
 * code.
 */
using System;
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class HeartbeatEventArgs : EventArgs
	{
		public Heartbeat Heartbeat
		{
			get;
			private set;
		}

		public HeartbeatEventArgs(Heartbeat heartbeat)
		{
			this.Heartbeat = heartbeat;
		}
	}
}

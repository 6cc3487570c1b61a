/*
 * Event argument that wraps one OrderCancelReject, set in the constructor and not changeable by
 * other code afterward.
 */
using System;
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class OrderCancelRejectEventArgs : EventArgs
	{
		public OrderCancelReject Reject
		{
			get;
			private set;
		}

		public OrderCancelRejectEventArgs(OrderCancelReject reject)
		{
			this.Reject = reject;
		}
	}
}

using System;

namespace DrameTix.QuantRouterLib.Data
{
	/// <summary>
	/// The router's answer to a subscription: Status 1 subscribed, 2 failed (Text says why).
	/// </summary>
	public class SubscriptionStatus
	{
		public SubscriptionStatus()
		{
			this.Text = string.Empty;
		}

		public int RequestId { get; set; }

		public byte Status { get; set; }

		public string Text { get; set; }
	}

	public class SubscriptionStatusEventArgs : EventArgs
	{
		public SubscriptionStatusEventArgs(SubscriptionStatus status)
		{
			this.Status = status;
		}

		public SubscriptionStatus Status { get; private set; }
	}
}

namespace DrameTix.QuantRouterLib.Messages
{
	/// <summary>
	/// The type codes of the router's messages; MessageFilter lists these constants by name.
	/// </summary>
	public static class MessageType
	{
		public const int Logon = 1;
		public const int LogonStatus = 2;
		public const int Heartbeat = 3;
		public const int Logout = 4;
		public const int Error = 5;
		public const int Tick = 1000;
		public const int Level2 = 1001;
		public const int Subscribe = 1002;
		public const int Unsubscribe = 1003;
		public const int SubscriptionStatus = 1004;
		public const int Command = 1100;
		public const int Report = 1101;
		public const int OrderCancelReject = 1102;
		public const int BrokerInfo = 2001;
	}
}

namespace DrameTix.QuantRouterLib.Data
{
	public class Logon
	{
		public Logon()
		{
			this.ProtocolVersion = string.Empty;
			this.Username = string.Empty;
			this.Password = string.Empty;
		}

		public string ProtocolVersion { get; set; }

		public string Username { get; set; }

		public string Password { get; set; }
	}

	/// <summary>
	/// The router's answer to a logon; Text says why it was refused.
	/// </summary>
	public class LogonStatus
	{
		public LogonStatus()
		{
			this.Text = string.Empty;
		}

		public bool IsLoggedIn { get; set; }

		public string Text { get; set; }
	}
}

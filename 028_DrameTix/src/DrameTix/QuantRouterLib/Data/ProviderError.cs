using System;

namespace DrameTix.QuantRouterLib.Data
{
	/// <summary>
	/// An error the router reports: Id is the request or command it concerns, Code its kind.
	/// </summary>
	public class ProviderError
	{
		public ProviderError()
		{
			this.Description = string.Empty;
		}

		public int Id { get; set; }

		public int Code { get; set; }

		public string Description { get; set; }
	}

	public class ProviderErrorEventArgs : EventArgs
	{
		public ProviderErrorEventArgs(ProviderError error)
		{
			this.Error = error;
		}

		public ProviderError Error { get; private set; }
	}
}

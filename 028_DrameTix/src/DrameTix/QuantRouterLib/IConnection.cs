using System;
using DrameTix.QuantRouterLib.Messages;

namespace DrameTix.QuantRouterLib
{
	/// <summary>
	/// A link to the router that carries whole messages. MessageReceived and the events after it
	/// are raised on the connection's own thread; Error comes before Closed when the link fails.
	/// </summary>
	public interface IConnection
	{
		event EventHandler<MessageEventArgs> MessageReceived;

		event EventHandler<ExceptionEventArgs> Error;

		event EventHandler<ConnectionEventArgs> Closed;

		void Open();

		void Close();

		void Send(Message message);
	}
}

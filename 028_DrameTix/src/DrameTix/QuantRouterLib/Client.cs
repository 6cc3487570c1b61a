/*
 * Logon moves the client's handlers onto the given connection, opens it and sends the logon. Every
 * outgoing message then passes through Send, which reports a failed send by Error and raises
 * MessageOut only when the send returned. Incoming messages are first raised as MessageIn and then
 * matched by type to a specific event. A refused logon, a logout from the router and the closing
 * of the current connection all lead to EndSession, where the active flag keeps LoggedOut to one
 * raise per opened session.
 */
using System;
using System.Threading;
using DrameTix.QuantRouterLib.Data;
using DrameTix.QuantRouterLib.Messages;

namespace DrameTix.QuantRouterLib
{
	/// <summary>
	/// A session with the router over one connection: logon, subscriptions, order commands and
	/// heartbeats go out; what comes back is raised as events on the connection's thread.
	/// A session that ends (logout, refused logon, lost link) raises LoggedOut once.
	/// </summary>
	public class Client
	{
		/// <summary>
		/// Sent in every logon as the protocol version.
		/// </summary>
		private const string ProtocolVersion = "1.0";

		private IConnection connection;
		/// <summary>
		/// The last id handed out by GetNextRequestId; it starts at 0, so the first id is 1.
		/// </summary>
		private int requestId;
		/// <summary>
		/// Set only after a successful open in Logon and cleared by EndSession.
		/// </summary>
		private bool active;

		public event EventHandler<MessageEventArgs> MessageIn;

		public event EventHandler<MessageEventArgs> MessageOut;

		public event EventHandler<ExceptionEventArgs> Error;

		public event EventHandler<ProviderErrorEventArgs> ProviderError;

		public event EventHandler<SubscriptionStatusEventArgs> SubscriptionStatus;

		public event EventHandler<LogonEventArgs> LoggedIn;

		public event EventHandler<LogoutEventArgs> LoggedOut;

		public event EventHandler<TickEventArgs> Tick;

		public event EventHandler<ExecutionReportEventArgs> Report;

		public event EventHandler<OrderCancelRejectEventArgs> OrderCancelReject;

		public event EventHandler<BrokerInfoEventArgs> BrokerInfo;

		/// <summary>
		/// Opens the connection and sends the logon; the answer comes as LoggedIn or LoggedOut.
		/// A connection that can't be opened is reported by Error.
		/// </summary>
		public void Logon(IConnection connection, string username, string password)
		{
			// Detaching from the previous connection stops its later messages and errors from
			// reaching this client.
			if (this.connection != null)
			{
				this.connection.MessageReceived -= this.connection_MessageReceived;
				this.connection.Error -= this.connection_Error;
				this.connection.Closed -= this.connection_Closed;
			}
			this.connection = connection;
			connection.MessageReceived += this.connection_MessageReceived;
			connection.Error += this.connection_Error;
			connection.Closed += this.connection_Closed;
			try
			{
				connection.Open();
			}
			catch (Exception ex)
			{
				// A failed open leaves active false and sends no logon, but the handlers stay
				// attached to the new connection.
				this.OnError(ex);
				return;
			}
			this.active = true;
			MsgLogon logon = new MsgLogon();
			logon.Data.ProtocolVersion = ProtocolVersion;
			// Null credentials go out as empty strings.
			logon.Data.Username = username ?? string.Empty;
			logon.Data.Password = password ?? string.Empty;
			this.Send(logon);
		}

		public void Logout()
		{
			this.Send(new MsgLogout(string.Empty));
		}

		public int GetNextRequestId()
		{
			// Atomic, so ids stay distinct across threads; past int.MaxValue the counter wraps to
			// int.MinValue.
			return Interlocked.Increment(ref this.requestId);
		}

		public void Subscribe(int requestId, string symbol, string providerSymbol)
		{
			this.Send(new MsgSubscribe(requestId, symbol, providerSymbol));
		}

		public void Unsubscribe(int requestId)
		{
			this.Send(new MsgUnsubscribe(requestId));
		}

		public void SendCommand(Command command)
		{
			this.Send(new MsgCommand(command));
		}

		public void SendHearbeat(Heartbeat heartbeat)
		{
			this.Send(new MsgHeartbeat(heartbeat));
		}

		private void Send(Message message)
		{
			try
			{
				// Before any Logon the connection is null, so this throws and is reported by Error
				// like any other send failure.
				this.connection.Send(message);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
				return;
			}
			Raise(this.MessageOut, new MessageEventArgs(message));
		}

		/// <summary>
		/// An exception of a handler is reported by Error; the session goes on.
		/// </summary>
		private void connection_MessageReceived(object sender, MessageEventArgs e)
		{
			try
			{
				Raise(this.MessageIn, e);
				// Cases are tried in order: a logged-in status matches first, and any other status
				// ends the session. Types not listed here are seen only through MessageIn.
				switch (e.Message)
				{
					case MsgLogonStatus status when status.Data.IsLoggedIn:
						Raise(this.LoggedIn, new LogonEventArgs(status.Data.Text));
						break;
					case MsgLogonStatus status:
						this.EndSession(status.Data.Text);
						break;
					case MsgLogout logout:
						this.EndSession(logout.Text);
						break;
					case MsgError error:
						Raise(this.ProviderError, new ProviderErrorEventArgs(error.Data));
						break;
					case MsgSubscriptionStatus status:
						Raise(this.SubscriptionStatus, new SubscriptionStatusEventArgs(status.Data));
						break;
					case MsgTick tick:
						Raise(this.Tick, new TickEventArgs(tick.Data));
						break;
					// Level 2 data is raised through the same Tick event as plain ticks.
					case MsgLevel2 level2:
						Raise(this.Tick, new TickEventArgs(level2.Data));
						break;
					case MsgReport report:
						Raise(this.Report, new ExecutionReportEventArgs(report.Data));
						break;
					case MsgOrderCancelReject reject:
						Raise(this.OrderCancelReject, new OrderCancelRejectEventArgs(reject.Data));
						break;
					case MsgBrokerInfo brokerInfo:
						Raise(this.BrokerInfo, new BrokerInfoEventArgs(brokerInfo.Data));
						break;
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void connection_Error(object sender, ExceptionEventArgs e)
		{
			this.OnError(e.Exception);
		}

		private void connection_Closed(object sender, ConnectionEventArgs e)
		{
			// A Closed event from an earlier connection is ignored.
			if (e.Connection == this.connection)
			{
				this.EndSession(null);
			}
		}

		private void EndSession(string text)
		{
			if (this.active)
			{
				// Clearing the flag before Close means a Closed event raised during Close finds
				// the session already ended, so LoggedOut is not raised twice.
				this.active = false;
				this.connection.Close();
				Raise(this.LoggedOut, new LogoutEventArgs(text));
			}
		}

		private void OnError(Exception exception)
		{
			Raise(this.Error, new ExceptionEventArgs(exception));
		}

		private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
		{
			// With no subscriber, the event is dropped.
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}
}

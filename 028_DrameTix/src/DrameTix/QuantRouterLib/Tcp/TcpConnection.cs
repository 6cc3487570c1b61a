/*
 * Carries router messages over one TCP stream. Open connects and starts a reader thread. Send
 * writes each message under a lock. The reader turns each frame into a message and raises
 * MessageReceived for it. Any exception ends the reader: Error is raised first unless Close caused
 * it, then the socket is closed and Closed is raised. Open must come before Send or Close, since
 * both use the client and writer it makes.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using DrameTix.QuantRouterLib.Data;
using DrameTix.QuantRouterLib.Messages;

namespace DrameTix.QuantRouterLib.Tcp
{
	/// <summary>
	/// A TCP connection to the router at the HOST and PORT of a connection string
	/// (default HOST=localhost;PORT=8883). Each message goes as its type, the length of its data
	/// and the data; messages of an unknown type are skipped.
	/// </summary>
	public class TcpConnection : IConnection
	{
		private string host;
		private int port;
		private TcpClient client;
		private BinaryWriter writer;
		/// <summary>
		/// Close sets this before closing the socket, so the reader's exception from that close is
		/// not reported as Error.
		/// </summary>
		private volatile bool closing;

		public TcpConnection(string connectionString)
		{
			ConnectionStringParser parser = new ConnectionStringParser(connectionString);
			if (!parser.TryGetValue("HOST", out this.host))
			{
				this.host = "localhost";
			}
			if (!parser.TryGetValue("PORT", out this.port))
			{
				this.port = 8883;
			}
		}

		public event EventHandler<MessageEventArgs> MessageReceived;

		public event EventHandler<ExceptionEventArgs> Error;

		public event EventHandler<ConnectionEventArgs> Closed;

		public void Open()
		{
			this.client = new TcpClient(this.host, this.port);
			this.writer = new BinaryWriter(this.client.GetStream());
			Thread thread = new Thread(this.Receive);
			// A background thread, so a reader blocked on the socket does not keep the process
			// alive.
			thread.IsBackground = true;
			thread.Start();
		}

		public void Close()
		{
			this.closing = true;
			this.client.Close();
		}

		public void Send(Message message)
		{
			// Several threads may send. The lock keeps one message's type, length and data
			// together on the stream.
			lock (this.writer)
			{
				Write(this.writer, message);
			}
		}

		public static void Write(BinaryWriter writer, Message message)
		{
			// The data is buffered first because its length goes on the wire before it. For
			// example, 12 bytes of data gives the type, then 12, then the 12 bytes. GetBuffer can
			// be longer than the data, so only Length bytes are written.
			MemoryStream data = new MemoryStream();
			message.WriteData(new BinaryWriter(data));
			writer.Write(message.Type);
			writer.Write((int)data.Length);
			writer.Write(data.GetBuffer(), 0, (int)data.Length);
			writer.Flush();
		}

		/// <summary>
		/// Reads the next message; null for a message of an unknown type.
		/// </summary>
		public static Message Read(BinaryReader reader)
		{
			int type = reader.ReadInt32();
			// The data is read even for an unknown type, so the next read starts at the next
			// message.
			byte[] data = reader.ReadBytes(reader.ReadInt32());
			Message message = Create(type);
			if (message != null)
			{
				// Each message parses from its own buffer, so reading fewer bytes than were sent
				// cannot shift the stream.
				message.ReadData(new BinaryReader(new MemoryStream(data)));
			}
			return message;
		}

		private static Message Create(int type)
		{
			switch (type)
			{
				case MessageType.Logon: return new MsgLogon();
				case MessageType.LogonStatus: return new MsgLogonStatus();
				case MessageType.Heartbeat: return new MsgHeartbeat(new Heartbeat());
				case MessageType.Logout: return new MsgLogout(string.Empty);
				case MessageType.Error: return new MsgError(new ProviderError());
				case MessageType.Tick: return new MsgTick(new Tick());
				case MessageType.Level2: return new MsgLevel2(new Level2());
				case MessageType.Subscribe: return new MsgSubscribe(0, string.Empty, string.Empty);
				case MessageType.Unsubscribe: return new MsgUnsubscribe(0);
				case MessageType.SubscriptionStatus: return new MsgSubscriptionStatus(new SubscriptionStatus());
				case MessageType.Command: return new MsgCommand(new Command());
				case MessageType.Report: return new MsgReport(new ExecutionReport());
				case MessageType.OrderCancelReject: return new MsgOrderCancelReject(new OrderCancelReject());
				case MessageType.BrokerInfo: return new MsgBrokerInfo();
				default: return null;
			}
		}

		private void Receive()
		{
			BinaryReader reader = new BinaryReader(this.client.GetStream());
			try
			{
				while (true)
				{
					Message message = Read(reader);
					if (message != null && this.MessageReceived != null)
					{
						this.MessageReceived(this, new MessageEventArgs(message));
					}
				}
			}
			catch (Exception ex)
			{
				// A link closed here, or a process that ends, stops reading with an exception that
				// is no error.
				if (!this.closing && !Environment.HasShutdownStarted && this.Error != null)
				{
					this.Error(this, new ExceptionEventArgs(ex));
				}
			}
			// The socket is also closed here when the server ends the link, and Closed follows
			// however the loop ended.
			this.client.Close();
			if (this.Closed != null)
			{
				this.Closed(this, new ConnectionEventArgs(this));
			}
		}
	}
}

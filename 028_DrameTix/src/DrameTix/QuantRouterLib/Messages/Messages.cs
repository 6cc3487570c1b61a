/*
 * Defines router messages as Message subclasses. Each passes its MessageType code to the base and
 * writes its payload with a BinaryWriter in a fixed order; the matching read must take the fields
 * in exactly that order and with the same widths, or every later field comes out wrong. The
 * messages that carry data read into the object given to their constructor, so that object must
 * not be null.
 */
using System;
using System.IO;
using DrameTix.QuantRouterLib.Data;

namespace DrameTix.QuantRouterLib.Messages
{
	public class MsgLogout : Message
	{
		public MsgLogout(string text) : base(MessageType.Logout)
		{
			this.Text = text;
		}

		/// <summary>
		/// Why the router ends the session; empty when the client asked for it.
		/// </summary>
		public string Text { get; set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			// BinaryWriter.Write(string) puts a length before the UTF-8 bytes, which ReadString
			// uses to read the text back whole; a null Text throws here.
			writer.Write(this.Text);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.Text = reader.ReadString();
		}
	}

	public class MsgError : Message
	{
		public MsgError(ProviderError error) : base(MessageType.Error)
		{
			this.Data = error;
		}

		public ProviderError Data { get; private set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			writer.Write(this.Data.Id);
			writer.Write(this.Data.Code);
			writer.Write(this.Data.Description);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			// Fills the ProviderError given to the constructor rather than making a new one.
			this.Data.Id = reader.ReadInt32();
			this.Data.Code = reader.ReadInt32();
			this.Data.Description = reader.ReadString();
		}
	}

	public class MsgTick : Message
	{
		public MsgTick(Tick tick) : base(MessageType.Tick)
		{
			this.Data = tick;
		}

		public Tick Data { get; private set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			writer.Write(this.Data.RequestId);
			writer.Write(this.Data.SourceId);
			// TickType is a byte enum, so one byte holds it. The payload is 4+4+1+8+8+4 = 29
			// bytes.
			writer.Write((byte)this.Data.TickType);
			// Only the ticks are sent, so the time's Kind is lost: a UTC time reads back as
			// Unspecified.
			writer.Write(this.Data.DateTime.Ticks);
			writer.Write(this.Data.Price);
			writer.Write(this.Data.Size);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.RequestId = reader.ReadInt32();
			this.Data.SourceId = reader.ReadInt32();
			// The cast takes any byte, including values with no TickType name.
			this.Data.TickType = (TickType)reader.ReadByte();
			this.Data.DateTime = new DateTime(reader.ReadInt64());
			this.Data.Price = reader.ReadDouble();
			this.Data.Size = reader.ReadInt32();
		}
	}

	/// <summary>
	/// Asks for the ticks of a symbol; they come back carrying RequestId. ProviderSymbol is the
	/// instrument's symbol at the router, Symbol the platform's own.
	/// </summary>
	public class MsgSubscribe : Message
	{
		public MsgSubscribe(int requestId, string symbol, string providerSymbol) : base(MessageType.Subscribe)
		{
			this.RequestId = requestId;
			this.Symbol = symbol;
			this.ProviderSymbol = providerSymbol;
		}

		public int RequestId { get; set; }

		public string Symbol { get; set; }

		public string ProviderSymbol { get; set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			// The two strings follow the id in the same order that OnReadData takes them.
			writer.Write(this.RequestId);
			writer.Write(this.Symbol);
			writer.Write(this.ProviderSymbol);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.RequestId = reader.ReadInt32();
			this.Symbol = reader.ReadString();
			this.ProviderSymbol = reader.ReadString();
		}
	}

	public class MsgUnsubscribe : Message
	{
		public MsgUnsubscribe(int requestId) : base(MessageType.Unsubscribe)
		{
			this.RequestId = requestId;
		}

		public int RequestId { get; set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			writer.Write(this.RequestId);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.RequestId = reader.ReadInt32();
		}
	}

	public class MsgSubscriptionStatus : Message
	{
		public MsgSubscriptionStatus(SubscriptionStatus status) : base(MessageType.SubscriptionStatus)
		{
			this.Data = status;
		}

		public SubscriptionStatus Data { get; private set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			writer.Write(this.Data.RequestId);
			// Status goes as a single byte, matching ReadByte on the other side.
			writer.Write(this.Data.Status);
			writer.Write(this.Data.Text);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.RequestId = reader.ReadInt32();
			this.Data.Status = reader.ReadByte();
			this.Data.Text = reader.ReadString();
		}
	}

	public class MsgReport : MsgFieldSet
	{
		public MsgReport(ExecutionReport report) : base(MessageType.Report, report)
		{
			this.Data = report;
		}

		public ExecutionReport Data { get; private set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			// CommandId comes before the field set that MsgFieldSet writes, and the read takes it
			// first in the same way.
			writer.Write(this.Data.CommandId);
			base.OnWriteData(writer);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.CommandId = reader.ReadInt32();
			base.OnReadData(reader);
		}
	}

	public class MsgOrderCancelReject : MsgFieldSet
	{
		public MsgOrderCancelReject(OrderCancelReject reject) : base(MessageType.OrderCancelReject, reject)
		{
			this.Data = reject;
		}

		public OrderCancelReject Data { get; private set; }

		protected override void OnWriteData(BinaryWriter writer)
		{
			// As in MsgReport, CommandId comes first and the base field set follows.
			writer.Write(this.Data.CommandId);
			base.OnWriteData(writer);
		}

		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.CommandId = reader.ReadInt32();
			base.OnReadData(reader);
		}
	}
}

/*
 * Defines event-argument types and a family of messages that write themselves to a BinaryWriter
 * and read themselves back from a BinaryReader. Each message keeps an integer Type fixed by its
 * constructor, and the public WriteData and ReadData pass straight to the virtual OnWriteData and
 * OnReadData that subclasses override. Every override writes its fields in a fixed order and reads
 * them back in that same order, so a change on one side must be matched on the other. Otherwise
 * every later value is read from the wrong bytes. Collections are written as an Int32 count
 * followed by that many items, and this nests in MsgBrokerInfo (accounts, then orders, positions
 * and fields).
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
namespace DrameTix.QuantRouterLib
{
	/// <summary>
	/// Carries an exception to event handlers; the private setter means it can only be set through
	/// the constructor.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		private Exception exception;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.exception;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.exception = value;
			}
		}
	}
	public class TextEventArgs : EventArgs
	{
		private string text;

		/// <summary>
		/// The constructor is protected, so text arguments are only created through subclasses such
		/// as LogonEventArgs and LogoutEventArgs, and Text is read-only outside.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected TextEventArgs(string text)
		{
			Text = text;
		}

		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.text = value;
			}
		}
	}
	public class LogonEventArgs : TextEventArgs
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogonEventArgs(string text) : base(text)
		{
		}

		/// <summary>
		/// The parameterless form chains to the text constructor with null, so Text is null for
		/// these events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogonEventArgs() : this(null)
		{
		}
	}
	public class LogoutEventArgs : TextEventArgs
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogoutEventArgs(string text) : base(text)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LogoutEventArgs() : this(null)
		{
		}
	}
}
namespace DrameTix.QuantRouterLib.Messages
{
	public class Message
	{
		private int type;

		/// <summary>
		/// The private setter means Type is assigned once here and cannot change afterwards; each
		/// subclass passes its own constant.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Message(int type)
		{
			Type = type;
		}

		public int Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.type = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteData(BinaryWriter writer)
		{
			OnWriteData(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReadData(BinaryReader reader)
		{
			OnReadData(reader);
		}

		/// <summary>
		/// The base writes no bytes and reads none, so a subclass that does not override these,
		/// such as MsgHeartbeat, has an empty payload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnWriteData(BinaryWriter writer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnReadData(BinaryReader reader)
		{
		}
	}
	public class MessageEventArgs : EventArgs
	{
		private DrameTix.QuantRouterLib.Messages.Message message;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageEventArgs(DrameTix.QuantRouterLib.Messages.Message message)
		{
			this.Message = message;
		}

		public DrameTix.QuantRouterLib.Messages.Message Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.message;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.message = value;
			}
		}
	}
	public class MsgBrokerInfo : DrameTix.QuantRouterLib.Messages.Message
	{
		private DrameTix.QuantRouterLib.Data.BrokerInfo data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgBrokerInfo(DrameTix.QuantRouterLib.Data.BrokerInfo brokerInfo) : base(2001)
		{
			this.Data = brokerInfo;
		}

		/// <summary>
		/// Starts from an empty BrokerInfo so that OnReadData has an object whose Accounts list it
		/// can fill.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgBrokerInfo() : base(2001)
		{
			this.Data = new DrameTix.QuantRouterLib.Data.BrokerInfo();
		}

		public DrameTix.QuantRouterLib.Data.BrokerInfo Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				data = value;
			}
		}

		/// <summary>
		/// The payload is ProviderId, then the account count, then each account as laid out by
		/// WriteAccount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			// OnReadData reads this value with ReadByte, so the width written here must stay one
			// byte or the rest of the stream shifts.
			writer.Write(this.Data.ProviderId);
			writer.Write(this.Data.Accounts.Count);
			foreach (DrameTix.QuantRouterLib.Data.BrokerAccount account in this.Data.Accounts)
			{
				WriteAccount(writer, account);
			}
		}

		/// <summary>
		/// The account layout is name, buying power, order count and orders, position count and
		/// positions, then field count and (name, value, currency) triples. The extra braces only
		/// scope the local arrays.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteAccount(BinaryWriter writer, DrameTix.QuantRouterLib.Data.BrokerAccount account)
		{
			writer.Write(account.Name);
			writer.Write(account.BuyingPower);
			DrameTix.QuantRouterLib.Data.BrokerOrder[] orders = account.GetOrders();
			writer.Write(orders.Length);
			foreach (DrameTix.QuantRouterLib.Data.BrokerOrder order in orders)
			{
				WriteOrder(writer, order);
			}
			{
				DrameTix.QuantRouterLib.Data.BrokerPosition[] positions = account.GetPositions();
				writer.Write(positions.Length);
				foreach (DrameTix.QuantRouterLib.Data.BrokerPosition position in positions)
				{
					WritePosition(writer, position);
				}
				{
					DrameTix.QuantRouterLib.Data.BrokerAccountField[] fields = account.GetFields();
					writer.Write(fields.Length);
					foreach (DrameTix.QuantRouterLib.Data.BrokerAccountField field in fields)
					{
						writer.Write(field.Name);
						writer.Write(field.Value);
						writer.Write(field.Currency);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WritePosition(BinaryWriter writer, DrameTix.QuantRouterLib.Data.BrokerPosition position)
		{
			writer.Write(position.Currency);
			writer.Write(position.LongQty);
			// The date goes out as its Int64 tick count; ReadPosition rebuilds it with new
			// DateTime(ticks), which gives DateTimeKind.Unspecified whatever the original Kind
			// was.
			writer.Write(position.MaturityDate.Ticks);
			// ReadPosition reads this back with ReadInt32, so PutOrCall must be written as a
			// four-byte integer.
			writer.Write(position.PutOrCall);
			writer.Write(position.Qty);
			writer.Write(position.SecurityExchange);
			writer.Write(position.SecurityType);
			writer.Write(position.ShortQty);
			writer.Write(position.Strike);
			writer.Write(position.Symbol);
			DrameTix.QuantRouterLib.Data.BrokerPositionField[] fields = position.GetCustomFields();
			writer.Write(fields.Length);
			foreach (DrameTix.QuantRouterLib.Data.BrokerPositionField field in fields)
			{
				writer.Write(field.Name);
				writer.Write(field.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteOrder(BinaryWriter writer, DrameTix.QuantRouterLib.Data.BrokerOrder order)
		{
			writer.Write(order.Currency);
			writer.Write(order.OrderID);
			writer.Write(order.OrderQty);
			// OrdStatus, OrdType and Side are read back with ReadChar, so each must be written as
			// a char in this position.
			writer.Write(order.OrdStatus);
			writer.Write(order.OrdType);
			writer.Write(order.Price);
			writer.Write(order.SecurityExchange);
			writer.Write(order.SecurityType);
			writer.Write(order.Side);
			writer.Write(order.StopPx);
			writer.Write(order.Symbol);
			DrameTix.QuantRouterLib.Data.BrokerOrderField[] fields = order.GetCustomFields();
			writer.Write(fields.Length);
			foreach (DrameTix.QuantRouterLib.Data.BrokerOrderField field in fields)
			{
				writer.Write(field.Name);
				writer.Write(field.Value);
			}
		}

		/// <summary>
		/// Accounts read here are appended to Data.Accounts. Reading into a BrokerInfo that already
		/// holds accounts adds to them and does not replace them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.ProviderId = reader.ReadByte();
			// The count is read once in the initializer. A count of zero or less skips the loop
			// and adds no accounts.
			for (int count = reader.ReadInt32(), i = 0; i < count; i++)
			{
				this.Data.Accounts.Add(ReadAccount(reader));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DrameTix.QuantRouterLib.Data.BrokerAccount ReadAccount(BinaryReader reader)
		{
			string name = reader.ReadString();
			double buyingPower = reader.ReadDouble();
			// The account is built from its name, and the buying power is assigned afterwards
			// because it comes second on the wire.
			DrameTix.QuantRouterLib.Data.BrokerAccount account = new DrameTix.QuantRouterLib.Data.BrokerAccount(name);
			account.BuyingPower = buyingPower;
			for (int orderCount = reader.ReadInt32(), i = 0; i < orderCount; i++)
			{
				account.AddOrder(ReadOrder(reader));
			}
			for (int positionCount = reader.ReadInt32(), i = 0; i < positionCount; i++)
			{
				account.AddPosition(ReadPosition(reader));
			}
			for (int fieldCount = reader.ReadInt32(), i = 0; i < fieldCount; i++)
			{
				string fieldName = reader.ReadString();
				string fieldValue = reader.ReadString();
				string fieldCurrency = reader.ReadString();
				// The wire order is name, value, currency, but AddField takes name, currency,
				// value, so the last two arguments are swapped deliberately here.
				account.AddField(fieldName, fieldCurrency, fieldValue);
			}
			return account;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DrameTix.QuantRouterLib.Data.BrokerPosition ReadPosition(BinaryReader reader)
		{
			DrameTix.QuantRouterLib.Data.BrokerPosition position = new DrameTix.QuantRouterLib.Data.BrokerPosition();
			position.Currency = reader.ReadString();
			position.LongQty = reader.ReadDouble();
			// A tick count outside DateTime's range makes this constructor throw
			// ArgumentOutOfRangeException, which ends the whole read.
			position.MaturityDate = new DateTime(reader.ReadInt64());
			position.PutOrCall = reader.ReadInt32();
			position.Qty = reader.ReadDouble();
			position.SecurityExchange = reader.ReadString();
			position.SecurityType = reader.ReadString();
			position.ShortQty = reader.ReadDouble();
			position.Strike = reader.ReadDouble();
			position.Symbol = reader.ReadString();
			for (int count = reader.ReadInt32(), i = 0; i < count; i++)
			{
				string fieldName = reader.ReadString();
				string fieldValue = reader.ReadString();
				position.AddCustomField(fieldName, fieldValue);
			}
			return position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DrameTix.QuantRouterLib.Data.BrokerOrder ReadOrder(BinaryReader reader)
		{
			DrameTix.QuantRouterLib.Data.BrokerOrder order = new DrameTix.QuantRouterLib.Data.BrokerOrder();
			order.Currency = reader.ReadString();
			order.OrderID = reader.ReadString();
			order.OrderQty = reader.ReadDouble();
			order.OrdStatus = reader.ReadChar();
			order.OrdType = reader.ReadChar();
			order.Price = reader.ReadDouble();
			order.SecurityExchange = reader.ReadString();
			order.SecurityType = reader.ReadString();
			order.Side = reader.ReadChar();
			order.StopPx = reader.ReadDouble();
			order.Symbol = reader.ReadString();
			for (int count = reader.ReadInt32(), i = 0; i < count; i++)
			{
				string fieldName = reader.ReadString();
				string fieldValue = reader.ReadString();
				order.AddCustomField(fieldName, fieldValue);
			}
			return order;
		}
	}
	public class MsgFieldSet : DrameTix.QuantRouterLib.Messages.Message
	{
		/// <summary>
		/// This set is shared with subclasses; MsgCommand passes its Command object here, so the
		/// same object supplies both the header and the fields.
		/// </summary>
		protected DrameTix.QuantRouterLib.Data.FieldSet fields;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected MsgFieldSet(int type, DrameTix.QuantRouterLib.Data.FieldSet fields) : base(type)
		{
			this.fields = fields;
		}

		/// <summary>
		/// Writes the entry count, then for each entry its Int32 key followed by the value as
		/// encoded by FieldCodec.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			FieldCodec codec = new FieldCodec();
			writer.Write(fields.Count);
			foreach (System.Collections.Generic.KeyValuePair<int, object> field in fields)
			{
				writer.Write(field.Key);
				codec.Write(writer, field.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			FieldCodec codec = new FieldCodec();
			int count = reader.ReadInt32();
			// The post-decrement runs the body exactly count times: for example, a count of 2
			// gives two passes. A count of zero or less runs none.
			while (count-- > 0)
			{
				int key = reader.ReadInt32();
				object value;
				// An entry whose value TryRead rejects is not added, so fields can end up with
				// fewer entries than the count that was read.
				if (codec.TryRead(reader, out value))
				{
					fields.Add(key, value);
				}
			}
		}
	}
	public class MsgCommand : DrameTix.QuantRouterLib.Messages.MsgFieldSet
	{
		private DrameTix.QuantRouterLib.Data.Command data;

		/// <summary>
		/// The same Command is passed both as the base field set and as Data. OnWriteData writes
		/// its header fields and then its field entries from that one object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgCommand(DrameTix.QuantRouterLib.Data.Command command) : base(1100, command)
		{
			this.Data = command;
		}

		public DrameTix.QuantRouterLib.Data.Command Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				data = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			// The header is CommandId, CommandType and ProviderId, and it must come before the
			// field set. OnReadData reads them as Int32, byte and byte in the same order before
			// calling the base.
			writer.Write(this.Data.CommandId);
			writer.Write(this.Data.CommandType);
			writer.Write(this.Data.ProviderId);
			base.OnWriteData(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.CommandId = reader.ReadInt32();
			this.Data.CommandType = reader.ReadByte();
			this.Data.ProviderId = reader.ReadByte();
			base.OnReadData(reader);
		}
	}
	public class MsgHeartbeat : DrameTix.QuantRouterLib.Messages.Message
	{
		private DrameTix.QuantRouterLib.Data.Heartbeat data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgHeartbeat(DrameTix.QuantRouterLib.Data.Heartbeat hearbeat) : base(3)
		{
			this.Data = hearbeat;
		}

		public DrameTix.QuantRouterLib.Data.Heartbeat Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				data = value;
			}
		}
	}
	public class MsgLevel2 : DrameTix.QuantRouterLib.Messages.Message
	{
		private DrameTix.QuantRouterLib.Data.Level2 data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgLevel2(DrameTix.QuantRouterLib.Data.Level2 level2) : base(1001)
		{
			this.Data = level2;
		}

		public DrameTix.QuantRouterLib.Data.Level2 Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				data = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			writer.Write(this.Data.RequestId);
			writer.Write(this.Data.SourceId);
			// TickType travels as a single byte and OnReadData casts it back to the enum, so only
			// values 0 to 255 survive the round trip.
			writer.Write((byte)this.Data.TickType);
			// The timestamp is its Int64 tick count, and it is rebuilt on read with Kind
			// Unspecified.
			writer.Write(this.Data.DateTime.Ticks);
			writer.Write(this.Data.Price);
			writer.Write(this.Data.Size);
			writer.Write(this.Data.Action);
			writer.Write(this.Data.Side);
			writer.Write(this.Data.Position);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.RequestId = reader.ReadInt32();
			this.Data.SourceId = reader.ReadInt32();
			this.Data.TickType = (DrameTix.QuantRouterLib.Data.TickType)reader.ReadByte();
			this.Data.DateTime = new DateTime(reader.ReadInt64());
			this.Data.Price = reader.ReadDouble();
			// Size, Action, Side and Position are read as Int32, byte, byte and Int32, so the
			// written values must have those widths.
			this.Data.Size = reader.ReadInt32();
			this.Data.Action = reader.ReadByte();
			this.Data.Side = reader.ReadByte();
			this.Data.Position = reader.ReadInt32();
		}
	}
	public class MsgLogon : DrameTix.QuantRouterLib.Messages.Message
	{
		private DrameTix.QuantRouterLib.Data.Logon data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgLogon() : base(1)
		{
			// Data starts as an empty Logon so that OnReadData can fill its three strings in
			// place.
			this.Data = new DrameTix.QuantRouterLib.Data.Logon();
		}

		public DrameTix.QuantRouterLib.Data.Logon Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				data = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			// The three strings are length-prefixed by BinaryWriter and are read back in this
			// order: protocol version, user name, password.
			writer.Write(this.Data.ProtocolVersion);
			writer.Write(this.Data.Username);
			writer.Write(this.Data.Password);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.ProtocolVersion = reader.ReadString();
			this.Data.Username = reader.ReadString();
			this.Data.Password = reader.ReadString();
		}
	}
	public class MsgLogonStatus : DrameTix.QuantRouterLib.Messages.Message
	{
		private DrameTix.QuantRouterLib.Data.LogonStatus data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MsgLogonStatus() : base(2)
		{
			this.Data = new DrameTix.QuantRouterLib.Data.LogonStatus();
		}

		public DrameTix.QuantRouterLib.Data.LogonStatus Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return data;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				data = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnWriteData(BinaryWriter writer)
		{
			// The payload is the logged-in flag as one boolean byte followed by the
			// length-prefixed status text.
			writer.Write(this.Data.IsLoggedIn);
			writer.Write(this.Data.Text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnReadData(BinaryReader reader)
		{
			this.Data.IsLoggedIn = reader.ReadBoolean();
			this.Data.Text = reader.ReadString();
		}
	}
}

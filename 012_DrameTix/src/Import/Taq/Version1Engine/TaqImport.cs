/*
 * Imports TAQ quote and trade data stored in one of two binary layouts, chosen by the
 * ImportSettings data format version. Importer is a static front end. SetSettings picks the
 * matching engine, hands it the settings and relays the engine's Progress and Stopped events to
 * its own static events. It also prepares a worker thread on the engine's Run method, which Start
 * launches and Stop ends by asking the engine to stop. Each engine builds quote and trade records
 * from its inherited dataReader for a given record number and decodes integer dates its own way,
 * while the two tree node classes pair display text with an instrument or a security type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using DrameTix.Instruments;

[assembly: AssemblyVersion("1.0.5406.19105")]

namespace Import.Taq.Version1Engine
{
	/// <summary>
	/// Reads the first layout, with 27-byte quote records and dates whose year is counted from
	/// 1900.
	/// </summary>
	internal class Version1ImportEngine : DrameTix.Shared.Data.Import.TAQ.ImportEngine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DrameTix.Shared.Data.Import.TAQ.IQuoteRecord ReadQuoteDataRecord(int i)
		{
			// The record constructor moves the shared reader's position to the record's offset, so
			// calls on one reader must not overlap.
			return new Import.Taq.Version1Records.QuoteRecordV1(this.dataReader, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DrameTix.Shared.Data.Import.TAQ.ITradeRecord ReadTradeDataRecord(int i)
		{
			return new TaqTradeRecords.TradeRecordV1(this.dataReader, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DateTime GetDate(int d)
		{
			// Splits d as year-from-1900, month and day: d = 1050315 gives num 105, month (1050315
			// - 1050000) / 100 = 3 and day 15, so 15 March 2005. A month or day out of range makes
			// the DateTime constructor throw ArgumentOutOfRangeException.
			int num = d / 10000;
			int month = (d - num * 10000) / 100;
			int day = d % 100;
			return new DateTime(1900 + num, month, day);
		}
	}
}

namespace Import.Taq.Version2Engine
{
	internal class Version2ImportEngine : DrameTix.Shared.Data.Import.TAQ.ImportEngine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DrameTix.Shared.Data.Import.TAQ.IQuoteRecord ReadQuoteDataRecord(int i)
		{
			return new Import.Taq.Version2Records.QuoteRecordV2(this.dataReader, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DrameTix.Shared.Data.Import.TAQ.ITradeRecord ReadTradeDataRecord(int i)
		{
			return new TaqTradeRecords.TradeRecordV2(this.dataReader, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override DateTime GetDate(int d)
		{
			// Here d holds the full year: 20050315 gives year 2005, month (20050315 - 20050000) /
			// 100 = 3 and day 15.
			int year = d / 10000;
			int month = (d - year * 10000) / 100;
			int day = d % 100;
			return new DateTime(year, month, day);
		}
	}
}

namespace DrameTix.Shared.Data.Import.TAQ
{
	/// <summary>
	/// TAQ Importer
	/// </summary>
	public class Importer
	{
		public static event EventHandler Progress;

		public static event EventHandler Stopped;

		public static int PercentDone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Importer.engine.PercentDone;
			}
		}

		/// <summary>
		/// Must run before Start, Stop or PercentDone, since those use the engine and thread
		/// created here. Each call builds a new engine and a new, unstarted thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetSettings(ImportSettings settings)
		{
			DataFormatVersion dataFormatVersion = settings.DataFormatVersion;
			if (dataFormatVersion != DataFormatVersion.Version1)
			{
				if (dataFormatVersion == DataFormatVersion.Version2)
				{
					Importer.engine = new global::Import.Taq.Version2Engine.Version2ImportEngine();
				}
			}
			else
			{
				Importer.engine = new global::Import.Taq.Version1Engine.Version1ImportEngine();
			}
			Importer.engine.SetSettings(settings);
			Importer.engine.Progress += Importer.Importer_Progress;
			Importer.engine.Stopped += Importer.Importer_Stopped;
			// A Thread can be started only once, so this fresh thread is what makes a later Start
			// possible.
			Importer.thread = new Thread(new ThreadStart(Importer.engine.Run));
			Importer.thread.Name = "IB_TAQE_Import";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Dispose()
		{
			Importer.engine = null;
			Importer.thread = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Start()
		{
			// Throws ThreadStateException if called a second time without a SetSettings call in
			// between.
			Importer.thread.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Stop()
		{
			Importer.engine.Stop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Importer_Progress(object sender, EventArgs e)
		{
			// Raising is skipped when nothing is subscribed, and the sender passed on is the
			// engine rather than Importer.
			if (Importer.Progress != null)
			{
				Importer.Progress(sender, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Importer_Stopped(object sender, EventArgs e)
		{
			if (Importer.Stopped != null)
			{
				Importer.Stopped(sender, e);
			}
		}

		private static ImportEngine engine;

		private static Thread thread;
	}
}

namespace DrameTix.Shared.Data.Import.TAQ
{
	/// <summary>
	/// TAQ instrument tree node
	/// </summary>
	public class InstrumentNode : TreeNode
	{
		/// <summary>
		/// The node text is the instrument's symbol, so a null instrument throws
		/// NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public InstrumentNode(Instrument instrument) : base(instrument.Symbol)
		{
			this.instrument = instrument;
		}

		/// <summary>
		/// Gets the instrument that is assoicated with this tree node.
		/// </summary>
		/// <value>
		/// The instrument.
		/// </value>
		public Instrument Instrument
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.instrument;
			}
		}

		private Instrument instrument;
	}
}

namespace Import.Taq.Version1Records
{
	internal class QuoteRecordV1 : DrameTix.Shared.Data.Import.TAQ.IQuoteRecord
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal QuoteRecordV1(BinaryReader reader, int recordNumber)
		{
			// Record numbers start at 1, and 27 is the sum of the field widths read below
			// (4+4+4+4+2+2+2+1+4), so record 3 starts at byte 54. BinaryReader reads each field as
			// a little-endian value in this fixed order.
			reader.BaseStream.Position = (long)((recordNumber - 1) * 27);
			this.timeInSeconds = reader.ReadInt32();
			this.bestBid = reader.ReadInt32();
			this.bestOfr = reader.ReadInt32();
			this.cleanDate = reader.ReadInt32();
			this.iBidSize = reader.ReadInt16();
			this.iOfrSize = reader.ReadInt16();
			this.cqs = reader.ReadInt16();
			this.quoteCond = reader.ReadByte();
			this.exchange = reader.ReadInt32();
		}

		public int Time
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.timeInSeconds;
			}
		}

		public double Bid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Prices are integers scaled by 100000, so a raw 1234500 gives 12.345. The raw
				// value is converted to float before the division.
				return (float)this.bestBid / 100000.0;
			}
		}

		public double Ask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (float)this.bestOfr / 100000.0;
			}
		}

		public int BidSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The stored size is 16-bit, so the widened result stays within -32768 to 32767.
				return (int)this.iBidSize;
			}
		}

		public int AskSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (int)this.iOfrSize;
			}
		}

		private int timeInSeconds;

		private int bestBid;

		private int bestOfr;

		private int cleanDate;

		private short iBidSize;

		private short iOfrSize;

		private short cqs;

		private byte quoteCond;

		private int exchange;
	}
}

namespace Import.Taq.Version2Records
{
	internal class QuoteRecordV2 : DrameTix.Shared.Data.Import.TAQ.IQuoteRecord
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal QuoteRecordV2(BinaryReader reader, int recordNumber)
		{
			// Uses the same scheme with 39-byte records (4+8+8+4+4+4+2+1+4), so record 2 starts at
			// byte 39. The final four bytes are kept as a raw array.
			reader.BaseStream.Position = (long)((recordNumber - 1) * 39);
			this.timeInSeconds = reader.ReadInt32();
			this.bidPrice = reader.ReadInt64();
			this.askPrice = reader.ReadInt64();
			this.cleanDate = reader.ReadInt32();
			this.bidSize = reader.ReadInt32();
			this.askSize = reader.ReadInt32();
			this.cqs = reader.ReadInt16();
			this.quoteCond = reader.ReadByte();
			this.dataRecordType = reader.ReadBytes(4);
		}

		public int Time
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.timeInSeconds;
			}
		}

		public double Bid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Here the scale is 100000000, so a raw 1234500000 gives 12.345.
				return (double)this.bidPrice / 100000000.0;
			}
		}

		public double Ask
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (double)this.askPrice / 100000000.0;
			}
		}

		public int BidSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bidSize;
			}
		}

		public int AskSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.askSize;
			}
		}

		private int timeInSeconds;

		private long bidPrice;

		private long askPrice;

		private int cleanDate;

		private int bidSize;

		private int askSize;

		private short cqs;

		private byte quoteCond;

		private byte[] dataRecordType;
	}
}

namespace DrameTix.Shared.Data.Import.TAQ
{
	/// <summary>
	/// Security type tree node
	/// </summary>
	public class SecurityTypeNode : TreeNode
	{
		/// <summary>
		/// Shows the security type as the node text and uses image index 0 for both the normal and
		/// the selected image.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SecurityTypeNode(string securityType) : base(securityType, 0, 0)
		{
			this.securityType = securityType;
		}

		/// <summary>
		/// Gets the type of the security.
		/// </summary>
		/// <value>
		/// The type of the security.
		/// </value>
		public string SecurityType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.securityType;
			}
		}

		private string securityType;
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;

namespace DrameTix.Shared.Data.Import.TAQ
{
	/// <summary>
	/// A trade record of a TAQ data file: the time after midnight (in seconds, in milliseconds
	/// in version 2), price and size.
	/// </summary>
	public interface ITradeRecord
	{
		int Time { get; }

		double Price { get; }

		int Size { get; }
	}

	/// <summary>
	/// A quote record of a TAQ data file: the time in seconds after midnight, bid and ask.
	/// </summary>
	public interface IQuoteRecord
	{
		int Time { get; }

		double Bid { get; }

		double Ask { get; }

		int BidSize { get; }

		int AskSize { get; }
	}

	/// <summary>
	/// Imports a TAQ data file through its index into the quote or trade series of the symbols'
	/// instruments. An index record is 22 bytes: the symbol (10 ASCII characters, padded with
	/// blanks), the date, and the numbers (from 1) of the symbol's first and last data records
	/// that day, each a little-endian int. A version's engine reads the date and the data records
	/// of its format.
	/// </summary>
	public abstract class ImportEngine
	{
		protected BinaryReader dataReader;

		private ImportSettings settings;
		private volatile bool stopping;
		private int percentDone;

		public event EventHandler Progress;

		public event EventHandler Stopped;

		public int PercentDone
		{
			get { return this.percentDone; }
		}

		public void SetSettings(ImportSettings settings)
		{
			this.settings = settings;
		}

		public void Stop()
		{
			this.stopping = true;
		}

		protected abstract IQuoteRecord ReadQuoteDataRecord(int i);

		protected abstract ITradeRecord ReadTradeDataRecord(int i);

		protected abstract DateTime GetDate(int d);

		/// <summary>
		/// Reads the chosen symbols' records day by day and adds them to the series; Stopped is
		/// raised when all are read, the import is stopped, or it fails.
		/// </summary>
		public void Run()
		{
			try
			{
				List<Day> days = new List<Day>();
				int total = 0;
				using (BinaryReader indexReader = new BinaryReader(this.settings.TAQIndexFile.OpenRead()))
				{
					while (indexReader.BaseStream.Position < indexReader.BaseStream.Length)
					{
						string symbol = Encoding.ASCII.GetString(indexReader.ReadBytes(10)).Trim();
						int date = indexReader.ReadInt32();
						int begin = indexReader.ReadInt32();
						int end = indexReader.ReadInt32();
						Instrument instrument = this.GetInstrument(symbol);
						if (instrument == null)
							continue;
						days.Add(new Day(instrument, this.GetDate(date), begin, end));
						total += end - begin + 1;
					}
				}
				string name = this.settings.DataType == DataType.Quotes ? "Quote" : "Trade";
				int done = 0;
				using (this.dataReader = new BinaryReader(this.settings.TAQDataFile.OpenRead()))
				{
					foreach (Day day in days)
					{
						if (this.stopping)
							break;
						IDataSeries series = DataManager.GetDataSeries(day.Instrument, name) ?? DataManager.AddDataSeries(day.Instrument, name);
						for (int i = day.Begin; i <= day.End && !this.stopping; i++)
						{
							if (this.settings.DataType == DataType.Quotes)
							{
								IQuoteRecord record = this.ReadQuoteDataRecord(i);
								DateTime dateTime = day.Date.AddSeconds(record.Time);
								series.Add(dateTime, new Quote(dateTime, record.Bid, record.BidSize, record.Ask, record.AskSize));
							}
							else
							{
								ITradeRecord record = this.ReadTradeDataRecord(i);
								DateTime dateTime = record is TaqTradeRecords.TradeRecordV2 ? day.Date.AddMilliseconds(record.Time) : day.Date.AddSeconds(record.Time);
								series.Add(dateTime, new Trade(dateTime, record.Price, record.Size));
							}
							done++;
							if (done * 100 / total != this.percentDone)
							{
								this.percentDone = done * 100 / total;
								if (this.Progress != null)
									this.Progress(this, EventArgs.Empty);
							}
						}
						series.Flush();
					}
				}
			}
			catch (Exception e)
			{
				if (Trace.IsLevelEnabled(TraceLevel.Error))
					Trace.WriteLine(e.ToString());
			}
			finally
			{
				this.dataReader = null;
				if (this.Stopped != null)
					this.Stopped(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The symbol's instrument where the settings choose the symbol, else null. With all
		/// symbols chosen, an instrument not defined is created as a common stock.
		/// </summary>
		private Instrument GetInstrument(string symbol)
		{
			Instrument instrument = InstrumentManager.Instruments[symbol];
			switch (this.settings.SymbolOption)
			{
				case SymbolOption.All:
					return instrument ?? new Instrument(symbol, FIXSecurityType.CommonStock);
				case SymbolOption.Custom:
					return Array.IndexOf(this.settings.Symbols, symbol) >= 0 ? instrument : null;
				default:
					return instrument;
			}
		}

		/// <summary>
		/// An index record of a chosen symbol: its instrument, the date, and the numbers of its
		/// first and last data records.
		/// </summary>
		private class Day
		{
			public Instrument Instrument;
			public DateTime Date;
			public int Begin;
			public int End;

			public Day(Instrument instrument, DateTime date, int begin, int end)
			{
				this.Instrument = instrument;
				this.Date = date;
				this.Begin = begin;
				this.End = end;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.Instruments;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// Imports CSV files with a template on a thread of its own: each line after the header
	/// becomes one object of the template's data type, added to the series of its symbol in the
	/// framework's data store. A test run reads and checks the same lines and writes nothing. A
	/// line that can't be read is reported through Error, whose handler may stop the run or skip
	/// the file; otherwise the run goes on with the next line.
	/// </summary>
	public abstract class Engine
	{
		private EngineState state = EngineState.Stopped;
		private ManualResetEvent resumed = new ManualResetEvent(true);
		private volatile bool stopping;
		private volatile bool skipping;
		private Dictionary<string, FileSeries> series;

		public event EventHandler StateChanged;

		public event ErrorEventHandler Error;

		public event ProgressEventHandler TotalProgress;

		public event ProgressEventHandler CurrentFileProgress;

		public event FileEventHandler FileStatusChanged;

		public EngineState State
		{
			get { return this.state; }
		}

		public static Engine GetEngine(DataType dataType)
		{
			switch (dataType)
			{
				case DataType.Daily:
					return new DailyEngine();
				case DataType.Bar:
					return new BarEngine();
				case DataType.Trade:
					return new TradeEngine();
				case DataType.Quote:
					return new QuoteEngine();
			}
			throw new ArgumentException("Invalid DataType: " + dataType);
		}

		public void Start(FileInfo[] files, Template template, bool test)
		{
			this.stopping = false;
			this.resumed.Set();
			this.SetState(EngineState.Running);
			Thread thread = new Thread(delegate () { this.Run(files, template, test); });
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// The run waits before its next line until Continue or Stop.
		/// </summary>
		public void Pause()
		{
			this.resumed.Reset();
			this.SetState(EngineState.Paused);
		}

		public void Continue()
		{
			this.resumed.Set();
			this.SetState(EngineState.Running);
		}

		/// <summary>
		/// The run ends before its next line; the file it reads is aborted and the files after it
		/// are not read.
		/// </summary>
		public void Stop()
		{
			this.stopping = true;
			this.resumed.Set();
		}

		public void SkipCurrentFile()
		{
			this.skipping = true;
		}

		/// <summary>
		/// The page that drives the engine is left: a run still going stops, and the engine is not
		/// started again.
		/// </summary>
		public void Finish()
		{
			this.Stop();
			this.state = EngineState.Finished;
		}

		/// <summary>
		/// The suffix that follows the symbol in the name of a series of this data type.
		/// </summary>
		protected abstract string GetSeriesSuffix(DataOptions options);

		protected abstract IDataObject CreateObject(Line line, DateTime dateTime, DataOptions options);

		private void Run(FileInfo[] files, Template template, bool test)
		{
			this.series = new Dictionary<string, FileSeries>();
			for (int i = 0; i < files.Length && !this.stopping; i++)
			{
				this.ReadFile(files[i], template, test);
				if (this.TotalProgress != null)
					this.TotalProgress(this, new ProgressEventArgs(i + 1));
			}
			this.SetState(EngineState.Stopped);
		}

		private void ReadFile(FileInfo file, Template template, bool test)
		{
			this.skipping = false;
			this.OnFileStatusChanged(file, test ? FileStatus.Testing : FileStatus.Importing, 0);
			this.OnCurrentFileProgress(0);
			string[] lines = System.IO.File.ReadAllLines(file.FullName);
			int count = 0;
			int percent = 0;
			bool errors = false;
			List<FileSeries> written = new List<FileSeries>();
			for (int i = template.CSVOptions.HeaderLineCount; i < lines.Length; i++)
			{
				this.resumed.WaitOne();
				if (this.stopping || this.skipping)
					break;
				if (lines[i].Trim() == "")
					continue;
				try
				{
					Line line = new Line(template, lines[i]);
					string symbol = this.GetSymbol(file, template, line);
					IDataObject obj = this.CreateObject(line, this.GetDateTime(template, line), template.DataOptions);
					FileSeries target = this.GetSeries(symbol, template, test);
					if (target != null)
					{
						target.Add(obj.DateTime, obj);
						if (!written.Contains(target))
							written.Add(target);
					}
					count++;
				}
				catch (Exception e)
				{
					errors = true;
					if (this.Error != null)
						this.Error(this, new ErrorEventArgs(file, i + 1, lines[i], e.Message));
				}
				if ((i + 1) * 100 / lines.Length != percent)
				{
					percent = (i + 1) * 100 / lines.Length;
					this.OnCurrentFileProgress(percent);
				}
			}
			foreach (FileSeries target in written)
				target.Flush();
			FileStatus status = this.stopping || this.skipping ? FileStatus.Aborted : errors ? FileStatus.DoneError : FileStatus.DoneOk;
			this.OnFileStatusChanged(file, status, count);
		}

		private string GetSymbol(FileInfo file, Template template, Line line)
		{
			switch (template.SymbolOptions.Option)
			{
				case SymbolOption.Column:
					return line.GetText(ColumnType.Symbol);
				case SymbolOption.FileName:
					return template.SymbolOptions.CutFileExt ? Path.GetFileNameWithoutExtension(file.Name) : file.Name;
				default:
					return template.SymbolOptions.Name;
			}
		}

		/// <summary>
		/// The DateTime column; else the Date column, or the date picked for intraday data, plus
		/// the Time column when there is one.
		/// </summary>
		private DateTime GetDateTime(Template template, Line line)
		{
			DateTime date;
			if (template.DataOptions.DataType != DataType.Daily && template.DateOptions.DateType == DateType.Manually)
				date = template.DateOptions.Date;
			else if (line.Has(ColumnType.DateTime))
				return line.GetDateTime(ColumnType.DateTime);
			else
				date = line.GetDateTime(ColumnType.Date).Date;
			if (line.Has(ColumnType.Time))
				date += line.GetTime();
			return date;
		}

		/// <summary>
		/// The series the symbol's objects go to, made when missing and cleared at its first use
		/// in a run when the template says so; null in a test run. An instrument not defined is
		/// created when the template says so, else the line can't be imported.
		/// </summary>
		private FileSeries GetSeries(string symbol, Template template, bool test)
		{
			if (InstrumentManager.Instruments[symbol] == null)
			{
				if (!template.OtherOptions.CreateInstrument)
					throw new ArgumentException("Instrument " + symbol + " is not defined");
				if (!test)
					new Instrument(symbol, template.OtherOptions.SecurityType);
			}
			if (test)
				return null;
			string name = symbol + (template.SeriesOptions.Option == SeriesNameOption.Custom ? template.SeriesOptions.SeriesSuffix : this.GetSeriesSuffix(template.DataOptions));
			FileSeries target;
			if (!this.series.TryGetValue(name, out target))
			{
				DataFile store = DataManager.Server.File;
				target = store.Series[name] ?? store.Series.Add(name);
				if (template.OtherOptions.ClearSeries)
					target.Clear();
				this.series.Add(name, target);
			}
			return target;
		}

		private void SetState(EngineState state)
		{
			this.state = state;
			if (this.StateChanged != null)
				this.StateChanged(this, EventArgs.Empty);
		}

		private void OnFileStatusChanged(FileInfo file, FileStatus status, int count)
		{
			if (this.FileStatusChanged != null)
				this.FileStatusChanged(this, new FileEventArgs(file, status, count));
		}

		private void OnCurrentFileProgress(int percent)
		{
			if (this.CurrentFileProgress != null)
				this.CurrentFileProgress(this, new ProgressEventArgs(percent));
		}

		/// <summary>
		/// The fields of one line, found by what their template columns hold, and read with the
		/// template's culture and each column's format.
		/// </summary>
		protected class Line
		{
			private Template template;
			private string[] fields;

			public Line(Template template, string text)
			{
				this.template = template;
				this.fields = text.Split((char[])template.CSVOptions.Separator);
			}

			public bool Has(ColumnType columnType)
			{
				return this.IndexOf(columnType) >= 0;
			}

			public string GetText(ColumnType columnType)
			{
				int index = this.IndexOf(columnType);
				if (index >= this.fields.Length)
					throw new FormatException("The line has no field for the " + Column.ToString(columnType) + " column");
				return this.fields[index].Trim();
			}

			/// <summary>
			/// A number, or 0 where no column holds it.
			/// </summary>
			public double GetDouble(ColumnType columnType)
			{
				if (!this.Has(columnType))
					return 0;
				string text = this.GetText(columnType);
				double value;
				if (!double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, this.template.CSVOptions.CultureInfo, out value))
					throw new FormatException(Column.ToString(columnType) + " \"" + text + "\" is not a number");
				return value;
			}

			/// <summary>
			/// A date, in the column's format or, with none, as the template's culture writes it.
			/// </summary>
			public DateTime GetDateTime(ColumnType columnType)
			{
				string text = this.GetText(columnType);
				string format = this.template.Columns[this.IndexOf(columnType)].ColumnFormat;
				DateTime value;
				if (format == "" ? !DateTime.TryParse(text, this.template.CSVOptions.CultureInfo, DateTimeStyles.None, out value) : !DateTime.TryParseExact(text, format, this.template.CSVOptions.CultureInfo, DateTimeStyles.None, out value))
					throw new FormatException(Column.ToString(columnType) + " \"" + text + "\" is not a date" + (format == "" ? "" : " of the format " + format));
				return value;
			}

			/// <summary>
			/// The time of day of the Time column, read as a date's time when the column has a
			/// format.
			/// </summary>
			public TimeSpan GetTime()
			{
				if (this.template.Columns[this.IndexOf(ColumnType.Time)].ColumnFormat != "")
					return this.GetDateTime(ColumnType.Time).TimeOfDay;
				string text = this.GetText(ColumnType.Time);
				TimeSpan value;
				if (!TimeSpan.TryParse(text, this.template.CSVOptions.CultureInfo, out value))
					throw new FormatException("Time \"" + text + "\" is not a time");
				return value;
			}

			private int IndexOf(ColumnType columnType)
			{
				for (int i = 0; i < this.template.Columns.Count; i++)
				{
					if (this.template.Columns[i].ColumnType == columnType)
						return i;
				}
				return -1;
			}
		}
	}

	internal class DailyEngine : Engine
	{
		protected override string GetSeriesSuffix(DataOptions options)
		{
			return ".Daily";
		}

		protected override IDataObject CreateObject(Line line, DateTime dateTime, DataOptions options)
		{
			return new Daily(dateTime, line.GetDouble(ColumnType.Open), line.GetDouble(ColumnType.High), line.GetDouble(ColumnType.Low), line.GetDouble(ColumnType.Close), (long)line.GetDouble(ColumnType.Volume), (long)line.GetDouble(ColumnType.OpenInt));
		}
	}

	internal class BarEngine : Engine
	{
		protected override string GetSeriesSuffix(DataOptions options)
		{
			return ".Bar." + BarType.Time + "." + options.BarSize;
		}

		protected override IDataObject CreateObject(Line line, DateTime dateTime, DataOptions options)
		{
			Bar bar = new Bar(dateTime, line.GetDouble(ColumnType.Open), line.GetDouble(ColumnType.High), line.GetDouble(ColumnType.Low), line.GetDouble(ColumnType.Close), (long)line.GetDouble(ColumnType.Volume), options.BarSize);
			bar.OpenInt = (long)line.GetDouble(ColumnType.OpenInt);
			return bar;
		}
	}

	internal class TradeEngine : Engine
	{
		protected override string GetSeriesSuffix(DataOptions options)
		{
			return ".Trade";
		}

		protected override IDataObject CreateObject(Line line, DateTime dateTime, DataOptions options)
		{
			return new Trade(dateTime, line.GetDouble(ColumnType.Price), (int)line.GetDouble(ColumnType.Size));
		}
	}

	internal class QuoteEngine : Engine
	{
		protected override string GetSeriesSuffix(DataOptions options)
		{
			return ".Quote";
		}

		protected override IDataObject CreateObject(Line line, DateTime dateTime, DataOptions options)
		{
			return new Quote(dateTime, line.GetDouble(ColumnType.Bid), (int)line.GetDouble(ColumnType.BidSize), line.GetDouble(ColumnType.Ask), (int)line.GetDouble(ColumnType.AskSize));
		}
	}
}

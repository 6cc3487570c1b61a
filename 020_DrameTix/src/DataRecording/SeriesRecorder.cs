using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DrameTix.CSI;
using DrameTix.Data;
using DrameTix.Instruments;

namespace DataRecording
{
	/// <summary>
	/// Records daily bars and quotes for one instrument into two named data series. A filter of 0
	/// skips dates already held; any other filter overwrites them. The dirty flag is raised on
	/// every write that is not skipped.
	/// </summary>
	internal class SeriesRecorder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SeriesRecorder(Instrument instrument, UAFilter filter)
		{
			this.SetDirty(false);
			this.filter = filter;
			this.barSeries = DataManager.GetDataSeries(instrument, SeriesRecorder.barSeriesName);
			this.barDates = new HashSet<DateTime>();
			// Existing bar dates are loaded once here. Later duplicate checks use this set rather
			// than querying the series.
			if (this.barSeries == null)
			{
				this.barSeries = DataManager.AddDataSeries(instrument, SeriesRecorder.barSeriesName);
			}
			else
			{
				foreach (IDataObject dataObject in (IEnumerable)this.barSeries)
				{
					this.barDates.Add(dataObject.DateTime);
				}
			}
			this.quoteSeries = DataManager.GetDataSeries(instrument, SeriesRecorder.quoteSeriesName);
			if (this.quoteSeries == null)
			{
				this.quoteSeries = DataManager.AddDataSeries(instrument, SeriesRecorder.quoteSeriesName);
			}
			if (this.quoteSeries.Count != this.barSeries.Count)
			{
				Console.WriteLine();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetDirty()
		{
			return this.isDirty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDirty(bool isDirty)
		{
			this.isDirty = isDirty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RecordQuote(Quote quote)
		{
			// The duplicate check for quotes uses the bar dates, not the dates already in the
			// quote series.
			bool flag = this.barDates.Contains(quote.DateTime);
			if (this.filter == 0)
			{
				if (flag)
				{
					return;
				}
				this.quoteSeries.Add(quote.DateTime, quote);
			}
			else if (flag)
			{
				// A date that is already held is replaced through Update instead of being added a
				// second time.
				this.quoteSeries.Update(quote.DateTime, quote);
			}
			else
			{
				this.quoteSeries.Add(quote.DateTime, quote);
			}
			this.SetDirty(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RecordBar(Bar bar)
		{
			bool flag = this.barDates.Contains(bar.DateTime);
			if (this.filter == 0)
			{
				if (flag)
				{
					return;
				}
				this.barSeries.Add(bar.DateTime, bar);
			}
			else if (flag)
			{
				this.barSeries.Update(bar.DateTime, bar);
			}
			else
			{
				this.barSeries.Add(bar.DateTime, bar);
			}
			this.SetDirty(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Flush()
		{
			// Both series are flushed, even if only one of them received writes.
			this.barSeries.Flush();
			this.quoteSeries.Flush();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// After this the recorder holds no series, so any further Record or Flush call will
			// fail.
			this.barSeries = (this.quoteSeries = null);
			this.barDates.Clear();
		}

		static SeriesRecorder()
		{
			SeriesRecorder.barSeriesName = string.Concat(new object[]
			{
				"BAR_SERIES_PART_1",
				'.',
				"BAR_SERIES_PART_2",
				'.',
				"BAR_SERIES_PART_3"
			});
			SeriesRecorder.quoteSeriesName = string.Concat("QUOTE_SERIES_PART_1", '.', "QUOTE_SERIES_PART_2");
		}

		private UAFilter filter;

		private IDataSeries barSeries;

		private IDataSeries quoteSeries;

		private HashSet<DateTime> barDates;

		private bool isDirty;

		private static readonly string barSeriesName;

		private static readonly string quoteSeriesName;
	}
}

using System.Collections.Generic;

namespace DrameTix.TorroDor
{
	/// <summary>
	/// Tickers in arrival order, duplicates allowed.
	/// </summary>
	internal class TickerList
	{
		List<Ticker> tickers = new List<Ticker>();

		public int Total { get; set; }

		public TickerList()
		{
			Reset();
		}

		public Ticker[] ToArray()
		{
			lock (tickers)
				return tickers.ToArray();
		}

		public void Add(Ticker ticker)
		{
			lock (tickers)
				tickers.Add(ticker);
		}

		public void AddRange(IEnumerable<Ticker> collection)
		{
			lock (tickers)
				tickers.AddRange(collection);
		}

		public void Reset()
		{
			// This locks the instance while the other members lock the inner list, so Reset does
			// not exclude them.
			lock (this)
			{
				tickers.Clear();
				Total = 0;
			}
		}
	}
}

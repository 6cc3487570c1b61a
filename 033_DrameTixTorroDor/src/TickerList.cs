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
			// This locks the inner list, as the other members do, so Reset excludes them.
			lock (tickers)
			{
				tickers.Clear();
				Total = 0;
			}
		}
	}
}

/*
 * Keeps portfolios keyed by name and locks the inner list for each read, add and Reset, so these
 * can be called from different threads. Total is a counter that callers set; Reset zeroes it
 * together with the list.
 */
using StClientLib;
using System.Collections.Generic;

namespace DrameTix.TorroDor
{
	internal class PortfolioList
	{
		SortedList<string, Portfolio> portfolios = new SortedList<string, Portfolio>();

		public Portfolio[] ToArray()
		{
			lock (portfolios)
				return new List<Portfolio>(portfolios.Values).ToArray();
		}

		public Portfolio this[string name]
		{
			get
			{
				lock (portfolios)
				{
                    Portfolio value;
					// An unknown name returns null instead of throwing.
					return portfolios.TryGetValue(name, out value) ? value : null;
				}
			}
		}

		public int Total { get; set; }

		public PortfolioList()
		{
			Reset();
		}

		public bool Add(Portfolio portfolio)
		{
			lock (portfolios)
			{
				// The first portfolio stored under a name wins; a duplicate returns false and is
				// not stored.
				if (portfolios.ContainsKey(portfolio.Name))
					return false;
				portfolios.Add(portfolio.Name, portfolio);
				return true;
			}
		}

		public void Reset()
		{
			lock (portfolios)
			{
				portfolios.Clear();
				Total = 0;
			}
		}
	}
}

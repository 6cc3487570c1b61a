/*
 * Add collects one snapshot's price levels; GetEvents then emits a Reset per side, an Insert per
 * level numbered from the best price, and a Quote if the top of book changed, and empties the
 * pending levels for the next snapshot.
 */
using System.Collections.Generic;
using DrameTix.Data;

namespace DrameTix.TorroDor
{
	internal class MDTracker
	{
		/// <summary>
		/// Bids sort highest first and asks lowest first, so index 0 is each side's best price.
		/// </summary>
		private SortedList<double, int> oldBids = new SortedList<double, int>(new PriceComparer(PriceSortDirection.Descending));
		private SortedList<double, int> oldAsks = new SortedList<double, int>(new PriceComparer(PriceSortDirection.Ascending));
		private SortedList<double, int> newBids = new SortedList<double, int>(new PriceComparer(PriceSortDirection.Descending));
		private SortedList<double, int> newAsks = new SortedList<double, int>(new PriceComparer(PriceSortDirection.Ascending));
		public Quote quote = null;

		public void Add(double bid, double bidsize, double ask, double asksize)
		{
			// A zero or negative price skips that side, and sizes are truncated, so 10.7 becomes
			// 10. Adding the same price twice on one side makes SortedList.Add throw.
			if (bid > 0.0)
				newBids.Add(bid, (int)bidsize);
			if (ask > 0.0)
				newAsks.Add(ask, (int)asksize);
		}

		public IDataObject[] GetEvents()
		{
			List<IDataObject> list = new List<IDataObject>();

			list.Add(new MarketDepth(Clock.Now, string.Empty, -1, MDOperation.Reset, MDSide.Bid, -1.0, -1));
			list.Add(new MarketDepth(Clock.Now, string.Empty, -1, MDOperation.Reset, MDSide.Ask, -1.0, -1));

			for (int i = 0; i < newBids.Count; i++)
			{
				double key = newBids.Keys[i];
				int value = newBids.Values[i];
				list.Add(new MarketDepth(Clock.Now, string.Empty, i, MDOperation.Insert, MDSide.Bid, key, value));
			}

			for (int i = 0; i < newAsks.Count; i++)
			{
				double key = newAsks.Keys[i];
				int value = newAsks.Values[i];
				list.Add(new MarketDepth(Clock.Now, string.Empty, i, MDOperation.Insert, MDSide.Ask, key, value));
			}

			// A quote needs both sides. If the best bid, best ask and both sizes are unchanged, no
			// Quote is emitted.
			if (newBids.Count > 0 && newAsks.Count > 0)
			{
				double bid = newBids.Keys[0];
				double ask = newAsks.Keys[0];
				int bidsize = newBids.Values[0];
				int asksize = newAsks.Values[0];
				// if new quote created
				if (quote == null || quote.Bid != bid || quote.BidSize != bidsize || quote.Ask != ask || quote.AskSize != asksize)
				{
					quote = new Quote(Clock.Now, bid, bidsize, ask, asksize);
					list.Add(new Quote(quote));
				}
			}

			oldBids = newBids; oldAsks = newAsks;
			newBids.Clear();
			newAsks.Clear();

			return list.ToArray();
		}
	}
}

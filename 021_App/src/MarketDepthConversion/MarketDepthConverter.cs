/*
 * Keeps a bid book and an ask book, each a sorted list keyed by price with size as value, and
 * turns the inherited entries of type '0' (bid) or '1' (ask) into depth events. Per side, a map
 * from entry id to price lets later entries find their level: action '0' updates a known id or
 * inserts a new one, and action '2' deletes a known id, while other actions produce nothing. When
 * the touched level sits at index 0 and both books are non-empty, a best quote built from the top
 * of each book follows the depth event. Problems become error objects in the same output array.
 */
using DrameTix.Data;
using System;
using System.Collections.Generic;
using App.MarketData;
using App.MarketData.Snapshots;
using ErrorMessages;
using SortOrdering;
using SortDirections;

namespace MarketDepthConversion
{
	internal class MarketDepthConverter : MarketDataBookBase
	{
		/// <summary>
		/// Bid levels, sorted highest price first by the descending comparer, so index 0 is the
		/// best bid.
		/// </summary>
		private SortedList<double, int> bids;

		/// <summary>
		/// Ask levels, sorted lowest price first, so index 0 is the best ask.
		/// </summary>
		private SortedList<double, int> asks;

		/// <summary>
		/// Entry id to price for bids; it must stay in step with the bid list, since updates and
		/// removals find their level through this price.
		/// </summary>
		private Dictionary<string, double> bidPrices;

		private Dictionary<string, double> askPrices;

		public MarketDepthConverter()
		{
			this.bids = new SortedList<double, int>(new SortDirectionComparer(SortDirection.Descending));
			this.asks = new SortedList<double, int>(new SortDirectionComparer(SortDirection.Ascending));
			this.bidPrices = new Dictionary<string, double>();
			this.askPrices = new Dictionary<string, double>();
		}

		public override IDataObject[] GetDataObjects()
		{
			List<IDataObject> list = new List<IDataObject>();
			foreach (MarketDataEntry entry in this.entries)
			{
				MDSide? mdside = null;
				SortedList<double, int> sortedList = null;
				Dictionary<string, double> dictionary = null;
				char entryType = entry.GetEntryType();
				// Entry types other than '0' and '1' leave the side, list and map null, and are
				// skipped.
				if (entryType != '0')
				{
					if (entryType == '1')
					{
						mdside = new MDSide?(MDSide.Ask);
						sortedList = this.asks;
						dictionary = this.askPrices;
					}
				}
				else
				{
					mdside = new MDSide?(MDSide.Bid);
					sortedList = this.bids;
					dictionary = this.bidPrices;
				}
				if (dictionary == null)
				{
					continue;
				}
				switch (entry.GetUpdateAction())
				{
				case '0':
					if (dictionary.ContainsKey(entry.GetEntryId()))
					{
						double oldPrice = dictionary[entry.GetEntryId()];
						if (oldPrice != entry.GetPrice())
						{
							list.Add(new ErrorDataObject(string.Format("Existing MdEntryId {0} tries to update with new Price {1}. Incorrect price is: {2}", entry.GetEntryId(), entry.GetPrice(), oldPrice)));
						}
						// The index is read before the size write; the price key itself is not
						// changed, so the level keeps this position.
						int position = sortedList.IndexOfKey(oldPrice);
						sortedList[oldPrice] = entry.GetSize();
						list.Add(new MarketDepth(DateTime.MinValue, string.Empty, position, MDOperation.Update, mdside.Value, entry.GetPrice(), entry.GetSize()));
						// Only a change at index 0 can alter the top of the book; e.g. with bids
						// 10 and 9 and ask 11, an update at bid 10 (index 0) also emits a quote of
						// 10 against 11.
						if (position == 0 && this.bids.Count > 0 && this.asks.Count > 0)
						{
							list.Add(this.CreateBestQuote());
						}
					}
					else if (sortedList.ContainsKey(entry.GetPrice()))
					{
						// Prices are the list keys, so a new id at a price already in the list
						// is reported and skipped.
						list.Add(new ErrorDataObject(string.Format("New MdEntryId {0} at Price {1} already held by another entry, skipping insert", entry.GetEntryId(), entry.GetPrice())));
					}
					else
					{
						dictionary.Add(entry.GetEntryId(), entry.GetPrice());
						sortedList.Add(entry.GetPrice(), entry.GetSize());
						int newPosition = sortedList.IndexOfKey(entry.GetPrice());
						list.Add(new MarketDepth(DateTime.MinValue, string.Empty, newPosition, MDOperation.Insert, mdside.Value, entry.GetPrice(), entry.GetSize()));
						if (newPosition == 0 && this.bids.Count > 0 && this.asks.Count > 0)
						{
							list.Add(this.CreateBestQuote());
						}
					}
					break;
				case '2':
					if (dictionary.ContainsKey(entry.GetEntryId()))
					{
						double oldPrice = dictionary[entry.GetEntryId()];
						int position = sortedList.IndexOfKey(oldPrice);
						// The index has to be read before removal, since afterwards the key is
						// gone.
						sortedList.Remove(oldPrice);
						dictionary.Remove(entry.GetEntryId());
						list.Add(new MarketDepth(DateTime.MinValue, string.Empty, position, MDOperation.Delete, mdside.Value, entry.GetPrice(), entry.GetSize()));
						if (position == 0 && this.bids.Count > 0 && this.asks.Count > 0)
						{
							list.Add(this.CreateBestQuote());
						}
					}
					else
					{
						list.Add(new ErrorDataObject(string.Format("Update for unknown MdEntryId {0}, skipping update", entry.GetEntryId())));
					}
					break;
				}
			}
			return list.ToArray();
		}

		private Quote CreateBestQuote()
		{
			// Callers check that both lists are non-empty first, otherwise Keys[0] throws.
			return new Quote(DateTime.MinValue, this.bids.Keys[0], this.bids.Values[0], this.asks.Keys[0], this.asks.Values[0]);
		}
	}
}

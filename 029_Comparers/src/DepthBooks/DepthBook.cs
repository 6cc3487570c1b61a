/*
 * Keeps a two-sided depth book for quotes named by string keys and records every change as an
 * event. UpdateQuote sends the bid values and then the ask values through UpdateSide. UpdateSide
 * keeps a key-to-price map and a price-to-size sorted list in step, and appends Delete, Insert or
 * Update events that carry the row index. When a side's top row changes, AddBestQuote appends a
 * top-of-book quote. Events build up until ClearUpdates, so callers read them with GetUpdates and
 * then clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DepthBooks
{
    class DepthBook
    {
        /// <summary>
        /// Each side pairs a map from key to that key's current price with a sorted list from price
        /// to size; UpdateSide changes both together.
        /// </summary>
        private Dictionary<string, double> bidPrices;


        private Dictionary<string, double> askPrices;

        private SortedList<double, int> bids;

        private SortedList<double, int> asks;

        private List<DrameTix.Data.IDataObject> updates;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DepthBook()
        {
            bidPrices = new Dictionary<string, double>();

            askPrices = new Dictionary<string, double>();

            // The descending comparer puts the highest bid at index 0, and the ascending one below
            // puts the lowest ask there.
            bids = new SortedList<double, int>(new Comparers.DepthComparer(SortDirections.SortDirection.Descending));

            asks = new SortedList<double, int>(new Comparers.DepthComparer(SortDirections.SortDirection.Ascending));

            updates = new List<DrameTix.Data.IDataObject>();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearUpdates()
        {
            updates.Clear();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateQuote(string key, double? bidPrice, int? bidSize, double? askPrice, int? askSize)
        {
            // The bid side runs first, so its events come before the ask side's events in the
            // list.
            UpdateSide(DrameTix.Data.MDSide.Bid, bidPrices, bids, key, bidPrice, bidSize);
            UpdateSide(DrameTix.Data.MDSide.Ask, askPrices, asks, key, askPrice, askSize);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrameTix.Data.IDataObject[] GetUpdates()
        {
            // ToArray returns a new array, so events added later do not show up in it.
            return updates.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSide(DrameTix.Data.MDSide side, Dictionary<string, double> prices, SortedList<double, int> sizes, string key, double? price, int? size)
        {
            if (prices.ContainsKey(key))
            {
                double oldPrice = prices[key];
                // Two keys quoting the same price would share one entry, so a key moved or added at
                // a price another key holds is skipped.
                int oldSize = sizes[oldPrice];
                // A new price means a move: the old row is deleted, then a new row is inserted.
                if (price != null)
                {
                    int position = sizes.IndexOfKey(oldPrice);
                    prices.Remove(key);
                    sizes.Remove(oldPrice);
                    // Position is the index the row held before it was removed.
                    updates.Add(new DrameTix.Data.MarketDepth(DateTime.MinValue, string.Empty, position, DrameTix.Data.MDOperation.Delete, side, oldPrice, oldSize));
                    if (position == 0)
                    {
                        // If the side is now empty, no quote is added.
                        AddBestQuote();
                    }
                    if (size == null)
                    {
                        // A missing size keeps the old one. For example, if bids are {101:5,
                        // 100:3} and key A moves from 100 to 102, this gives Delete at 1, then
                        // Insert 102:3 at 0, then a Quote with bid 102.
                        size = oldSize;
                    }
                    if (sizes.ContainsKey(price.Value))
                        return;
                    prices.Add(key, price.Value);
                    sizes.Add(price.Value, size.Value);
                    // The index is read after insertion, so it is the row's new place in the
                    // sorted order.
                    position = sizes.IndexOfKey(price.Value);
                    updates.Add(new DrameTix.Data.MarketDepth(DateTime.MinValue, string.Empty, position, DrameTix.Data.MDOperation.Insert, side, price.Value, size.Value));
                    if (position == 0)
                    {
                        AddBestQuote();
                        return;
                    }
                }
                else if (size != null)
                {
                    int position = sizes.IndexOfKey(oldPrice);
                    // A size of -1 with no price removes the key's row.
                    if (size.Value == -1)
                    {
                        prices.Remove(key);
                        sizes.Remove(oldPrice);
                        updates.Add(new DrameTix.Data.MarketDepth(DateTime.MinValue, string.Empty, position, DrameTix.Data.MDOperation.Delete, side, oldPrice, oldSize));

                    }
                    else
                    {
                        // A size-only change keeps the price, so the row stays at the same index.
                        sizes[oldPrice] = size.Value;
                        updates.Add(new DrameTix.Data.MarketDepth(DateTime.MinValue, string.Empty, position, DrameTix.Data.MDOperation.Update, side, oldPrice, size.Value));
                    }
                    if (position == 0)
                    {
                        AddBestQuote();
                        return;
                    }
                }
            }
            else if (price != null && size != null && !sizes.ContainsKey(price.Value))
            {
                prices.Add(key, price.Value);
                sizes.Add(price.Value, size.Value);
                int newPosition = sizes.IndexOfKey(price.Value);
                updates.Add(new DrameTix.Data.MarketDepth(DateTime.MinValue, string.Empty, newPosition, DrameTix.Data.MDOperation.Insert, side, price.Value, size.Value));
                if (newPosition == 0)
                {
                    AddBestQuote();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddBestQuote()
        {
            // A quote is emitted only when both sides hold at least one row; it pairs the top bid
            // with the top ask.
            if (bids.Count > 0 && asks.Count > 0)
            {
                updates.Add(new DrameTix.Data.Quote(DateTime.MinValue, bids.Keys[0], bids.Values[0], asks.Keys[0], asks.Values[0]));
            }
        }
    }
}

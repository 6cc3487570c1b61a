/*
 * Keeps a two-sided price ladder and turns batches of level changes into market data objects.
 * AddEntry buffers each entry by action with its price scaled. GetDataObjects then applies the
 * buffers to the bid and ask lists in the fixed order updates, deletes, inserts, emitting a
 * MarketDepth per change, a Trade for trade inserts and a Quote whenever the top level changes
 * while both sides hold levels. Reset empties only the buffers, so the ladder persists across
 * batches, and calling GetDataObjects twice without Reset replays the same entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DrameTix.Data;

using Errors;
using Pricing;
using SnapshotModels;
using Sorting;

namespace OrderBooks
{
    class OrderBook
    {
        /// <summary>
        /// Price level to size; the comparers make index 0 the best price on each side, highest bid
        /// and lowest ask.
        /// </summary>
        private SortedList<Price2, int> bids;
        private SortedList<Price2, int> asks;

        /// <summary>
        /// Pending entries collected by AddEntry since the last Reset, one list per action.
        /// </summary>
        private List<OrderSnapshot> inserts;
        private List<OrderSnapshot> updates;
        private List<OrderSnapshot> deletes;

        /// <summary>
        /// Factor applied to every incoming price before it is buffered.
        /// </summary>
        private decimal priceMultiplier;

        public OrderBook(decimal priceMultiplier)
        {
            bids = new SortedList<Price2, int>(new DirectionComparer(SortDirections.SortDirection.Descending)); //Higher first
            asks = new SortedList<Price2, int>(new DirectionComparer(SortDirections.SortDirection.Ascending)); //Lower first

            inserts = new List<OrderSnapshot>();
            updates = new List<OrderSnapshot>();
            deletes = new List<OrderSnapshot>();

            this.priceMultiplier = priceMultiplier;
        }

        /// <summary>
        /// Action '0' inserts, '1' updates and '2' deletes; any other action is dropped. Scaling
        /// happens here, so every later comparison against ladder keys uses scaled prices.
        /// </summary>
        public void AddEntry(char updateAction, char bookSide, int level, Price2 price, int size)
        {
            switch (updateAction)
            {
                case '0':
                    inserts.Add(new OrderSnapshot(bookSide, level, price * priceMultiplier, size));
                    break;
                case '1':
                    updates.Add(new OrderSnapshot(bookSide, level, price * priceMultiplier, size));
                    break;
                case '2':
                    deletes.Add(new OrderSnapshot(bookSide, level, price * priceMultiplier, size));
                    break;
            }
        }

        /// <summary>
        /// Clears the pending buffers but keeps the bid and ask ladders.
        /// </summary>
        public void Reset()
        {
            inserts.Clear();
            updates.Clear();
            deletes.Clear();
        }

        public IDataObject[] GetDataObjects()
        {
            var transitions = new List<IDataObject>();

            // Updates run first, against the ladder as it stood before this batch's deletes and
            // inserts; side '0' is bid, '1' ask, and any other side is skipped.
            foreach (OrderSnapshot deletion in updates)
            {
                MDSide? side = null;
                SortedList<Price2, int> sorted_dict = null;

                switch (deletion.Side())
                {
                    case '0':
                        side = MDSide.Bid;
                        sorted_dict = bids;
                        break;
                    case '1':
                        side = MDSide.Ask;
                        sorted_dict = asks;
                        break;
                }

                if (sorted_dict != null)
                {
                    // The level must already exist; an update at or beyond the current count
                    // throws with action '1'.
                    if (deletion.Depth() >= sorted_dict.Count)
                        throw new UnexpectedCharException('1', deletion);

                    Price2 price = sorted_dict.Keys[deletion.Depth()];

                    // A positive price must match the key at that level, while a zero or negative
                    // price skips the check so the level alone picks the entry.
                    if ((double)deletion.Kind() > 0 && (double)deletion.Kind() != (double)price)
                        throw new UnexpectedCharException('1', deletion);

                    // Only the size changes; the key, and so the ordering, stays the same.
                    sorted_dict[price] = deletion.Priority();
                    transitions.Add(new MarketDepth(DateTime.MinValue, 
                                                    string.Empty, 
                                                    deletion.Depth(), 
                                                    MDOperation.Update, 
                                                    (MDSide)side, 
                                                    (double)deletion.Kind(), 
                                                    deletion.Priority()));

                    // A change at level 0 alters the best price's size, so a fresh Quote follows,
                    // but only when both sides are non-empty because CreateQuote reads index 0 of
                    // each.
                    if (deletion.Depth() == 0 && bids.Count > 0 && asks.Count > 0)
                        transitions.Add(CreateQuote());
                }
            }

            // Deleting from deepest to shallowest keeps the remaining indexes valid: with bids
            // 101, 100, 99 and deletes at levels 0 and 2, removing level 2 then level 0 leaves
            // 100. Removing level 0 first would shift 99 to level 1, and the level-2 delete would
            // then throw.
            deletes.Sort((left, right) => right.Depth().CompareTo(left.Depth()));

            foreach (OrderSnapshot deletion in deletes)
            {
                MDSide? side = null;
                SortedList<Price2, int> sorted_dict = null;

                switch (deletion.Side())
                {
                    case '0':
                        side = MDSide.Bid;
                        sorted_dict = bids;
                        break;
                    case '1':
                        side = MDSide.Ask;
                        sorted_dict = asks;
                        break;
                }

                if (sorted_dict != null)
                {
                    // Same existence and price checks as for updates, reported with action '2'.
                    if (deletion.Depth() >= sorted_dict.Count)
                        throw new UnexpectedCharException('2', deletion);

                    Price2 price = sorted_dict.Keys[deletion.Depth()];

                    if ((double)deletion.Kind() > 0 && (double)deletion.Kind() != (double)price)
                        throw new UnexpectedCharException('2', deletion);

                    // RemoveAt shifts every deeper level up one index.
                    sorted_dict.RemoveAt(deletion.Depth());
                    transitions.Add(new MarketDepth(DateTime.MinValue, 
                                                    string.Empty, 
                                                    deletion.Depth(), 
                                                    MDOperation.Delete,
                                                    (MDSide)side, 
                                                    (double)deletion.Kind(), 
                                                    deletion.Priority()));
                    
                    // After level 0 is removed the next level becomes best, so the quote reflects
                    // the new top.
                    if (deletion.Depth() == 0 && bids.Count > 0 && asks.Count > 0)
                        transitions.Add(CreateQuote());
                }
            }

            // Inserts run last, so each is placed among the prices left after this batch's updates
            // and deletes.
            foreach (OrderSnapshot insertion in inserts)
            {
                MDSide? side = null;
                SortedList<Price2, int> sortedList = null;

                switch (insertion.Side())
                {
                    case '0':
                        side = MDSide.Bid;
                        sortedList = bids;
                        break;
                    case '1':
                        side = MDSide.Ask;
                        sortedList = asks;
                        break;
                    // Side '2' records a trade and leaves sortedList null, so the ladder is
                    // untouched.
                    case '2':
                        transitions.Add(new Trade(DateTime.MinValue, (double)insertion.Kind(), insertion.Priority()));
                        break;
                }

                if (sortedList != null)
                {
                    // Placement is by price through the comparer, not by the reported level; a
                    // price already on that side throws with action '0'.
                    if (sortedList.ContainsKey(insertion.Kind()))
                        throw new UnexpectedCharException('0', insertion);

                    sortedList.Add(insertion.Kind(), insertion.Priority());
                    transitions.Add(new MarketDepth(DateTime.MinValue, string.Empty, insertion.Depth(), MDOperation.Insert, (MDSide)side, (double)insertion.Kind(), insertion.Priority()));

                    // A quote follows only if the new price landed at the top of its side.
                    if (sortedList.IndexOfKey(insertion.Kind()) == 0 && bids.Count > 0 && asks.Count > 0)
                        transitions.Add(CreateQuote());
                }
            }

            return transitions.ToArray();
        }

        /// <summary>
        /// Best bid and best ask with their sizes; every caller checks first that both lists are
        /// non-empty.
        /// </summary>
        private Quote CreateQuote()
        {
            return new Quote(DateTime.MinValue, (double)bids.Keys[0], bids.Values[0], (double)asks.Keys[0], asks.Values[0]);
        }

        public string Describe()
        {
            return string.Format("Bids:\r\n{0}\r\nAsks:\r\n{1}", 
                                 FormatLevels(bids), 
                                 FormatLevels(asks));
        }

        /// <summary>
        /// One line per level in ladder order, starting from index 0.
        /// </summary>
        private string FormatLevels(SortedList<Price2, int> list)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                Price2 price = list.Keys[i];
                int size = list[price];
                builder.Append(string.Format("Level: {0} Price: {1} Size: {2}\r\n", i, price, size));
            }
            return builder.ToString();
        }
    }

}

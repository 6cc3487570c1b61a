/*
 * Collects the bid, offer and trade levels of one market data snapshot and turns them into Trade,
 * MarketDepth and Quote objects. AddLevel only appends, and BuildDataObjects does not clear, so
 * ClearLevels has to run between snapshots or old levels are emitted again. lastTrade and
 * lastQuote survive ClearLevels and hold back trades and quotes that repeat the last ones emitted.
 */
using MarketLevels;
using DrameTix.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MarketDataBooks
{
    class MarketDataBook
    {
        private List<PriceLevel> bids;

        private List<PriceLevel> asks;

        private List<PriceLevel> trades;

        /// <summary>
        /// Last trade and quote emitted by BuildDataObjects; they persist across snapshots so
        /// repeats can be detected.
        /// </summary>
        private Trade lastTrade;

        private Quote lastQuote;

        public MarketDataBook()
        {
            this.bids = new List<PriceLevel>();
            this.asks = new List<PriceLevel>();
            this.trades = new List<PriceLevel>();
            this.lastTrade = null;
            this.lastQuote = null;
        }

        /// <summary>
        /// The entry type follows FIX MDEntryType: '0' bid, '1' offer, '2' trade. Any other
        /// character is ignored silently.
        /// </summary>
        public void AddLevel(char entryType, double price, int size)
        {
            List<PriceLevel> levels = null;
            char side = entryType;
            switch (side)
            {
                case '0':
                    levels = this.bids;
                    break;
                case '1':
                    levels = this.asks;
                    break;
                case '2':
                    levels = this.trades;
                    break;
            }
            if (levels != null)
            {
                levels.Add(new PriceLevel(price, size));
            }
        }

        /// <summary>
        /// lastTrade and lastQuote are left as they are, so duplicate suppression carries into the
        /// next snapshot.
        /// </summary>
        public void ClearLevels()
        {
            this.bids.Clear();
            this.asks.Clear();
            this.trades.Clear();
        }

        public IDataObject[] BuildDataObjects()
        {
            List<IDataObject> dataObjects = new List<IDataObject>();
            foreach (PriceLevel tradeLevel in this.trades)
            {
                // A trade is emitted only when its price or size differs from the last trade
                // emitted, using exact comparison. Example: levels (10.0,5), (10.0,5), (10.1,5)
                // yield two Trades.
                if (this.lastTrade == null || this.lastTrade.Price != tradeLevel.GetPrice() || this.lastTrade.Size != tradeLevel.GetSize())
                {
                    this.lastTrade = new Trade(DateTime.MinValue, tradeLevel.GetPrice(), tradeLevel.GetSize());
                    dataObjects.Add(new Trade(this.lastTrade));
                }
            }
            // Descending order puts the highest bid at index 0; the quote step below relies on
            // this.
            this.bids.Sort(MarketDataBook.CompareByPriceDescending);
            if (this.bids.Count > 0)
            {
                // A DeleteThru entry with -1 placeholders comes before the New bid levels. With no
                // bids, neither the entry nor any bid level is emitted.
                dataObjects.Add(new MarketDepth(DateTime.MinValue, string.Empty, -1, MDOperation.DeleteThru, MDSide.Bid, -1.0, -1));
            }
            foreach (PriceLevel bidLevel in this.bids)
            {
                dataObjects.Add(new MarketDepth(DateTime.MinValue, string.Empty, -1, MDOperation.New, MDSide.Bid, bidLevel.GetPrice(), bidLevel.GetSize()));
            }
            // Ascending order puts the lowest ask at index 0, the best ask used for the quote.
            this.asks.Sort(MarketDataBook.CompareByPriceAscending);
            if (this.asks.Count > 0)
            {
                dataObjects.Add(new MarketDepth(DateTime.MinValue, string.Empty, -1, MDOperation.DeleteThru, MDSide.Ask, -1.0, -1));
            }
            foreach (PriceLevel askLevel in this.asks)
            {
                dataObjects.Add(new MarketDepth(DateTime.MinValue, string.Empty, -1, MDOperation.New, MDSide.Ask, askLevel.GetPrice(), askLevel.GetSize()));
            }
            // A quote needs both sides. If either side is empty, no quote is produced and
            // lastQuote keeps its previous value.
            if (this.bids.Count > 0 && this.asks.Count > 0)
            {
                PriceLevel bestBid = this.bids[0];
                PriceLevel bestAsk = this.asks[0];
                // A change in any one of the four fields is enough to emit a new quote.
                if (this.lastQuote == null || this.lastQuote.Bid != bestBid.GetPrice() || this.lastQuote.BidSize != bestBid.GetSize() || this.lastQuote.Ask != bestAsk.GetPrice() || this.lastQuote.AskSize != bestAsk.GetSize())
                {
                    this.lastQuote = new Quote(DateTime.MinValue, bestBid.GetPrice(), bestBid.GetSize(), bestAsk.GetPrice(), bestAsk.GetSize());
                    dataObjects.Add(new Quote(this.lastQuote));
                }
            }
            // The output order is trades, then bid depth, then ask depth, then the quote. All
            // objects carry DateTime.MinValue as their time.
            return dataObjects.ToArray();
        }

        private static int CompareByPriceDescending(PriceLevel first, PriceLevel second)
        {
            // The arguments are swapped relative to CompareByPriceAscending, which reverses the
            // order.
            return second.GetPrice().CompareTo(first.GetPrice());
        }

        private static int CompareByPriceAscending(PriceLevel first, PriceLevel second)
        {
            return first.GetPrice().CompareTo(second.GetPrice());
        }
    }
}

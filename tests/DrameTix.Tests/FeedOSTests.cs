/*
 * Tests the feed's Parse helpers and its OrderBook. The Parse tests use referential and mapping
 * files written to temp files, and tab-separated event lines split into fields. Each parser
 * returns true or false; on failure it leaves the caller's ref or out value as it was, or null.
 * OrderBook takes full refreshes from a start level, deltas at one level, and a maximum visible
 * depth, and it ignores levels out of range. Limits builds a side from prices with size 100, with
 * index 0 as level 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using FeedOSAPI;
using FeedOSAPI.Types;
using Xunit;

namespace DrameTix.Tests
{
    using File = System.IO.File;

    public class FeedOSTests
    {
        /// <summary>
        /// The column row a referential file opens with, which Referential skips. The data rows in
        /// the test have fewer fields than this header and still parse.
        /// </summary>
        private const string Header = "INTERNAL\tFOSMarketId\tLocalCodeStr\tSecurityType\tCFICode\tISIN\tSymbol\tDescription\tCountryOfIssue\tPriceCurrency\tNbLegs\tUnderlyingFOSInstrumentCode\tUnderlyingLocalCodeStr\tMaturityYear\tMaturityMonth\tStrikePrice\tOptAttributeVersion\tInternalSourceId\t";
        private static readonly DateTime Now = new DateTime(2024, 1, 2, 9, 0, 0);

        private static string TempFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Each price becomes one level of size 100, kept in the order given, so the first price is
        /// level 0.
        /// </summary>
        private static List<OrderBookEntryExt> Limits(params double[] prices)
        {
            List<OrderBookEntryExt> limits = new List<OrderBookEntryExt>();
            foreach (double price in prices)
                limits.Add(new OrderBookEntryExt(price, 100, -1));
            return limits;
        }

        [Fact]
        public void ReferentialSkipsTheHeaderAndRefusesAShortLine()
        {
            SortedDictionary<uint, InstrumentCharacteristics> dict = null;
            Assert.True(Parse.Referential(TempFile(Header, "4194309\t2\tFR0000120271\tCS\tESVUFR\tFR0000120271\tFP\tTOTAL\tFR\tEUR\t0", "4194310\t2\tFR0000131104\tCS\tESVUFR\tFR0000131104\tBNP\tBNP\tFR\tEUR\t0"), ref dict));
            // Rows are keyed by their first field as a uint, and the SortedDictionary keeps the
            // keys in ascending order.
            Assert.Equal(new[] { 4194309u, 4194310u }, dict.Keys);
            InstrumentCharacteristics instrument = dict[4194309u];
            Assert.Empty(instrument.ReferentialAttributes);
            Assert.Null(instrument.Symbol);

            // A malformed line fails the whole file and leaves the caller's dictionary as it was.
            SortedDictionary<uint, InstrumentCharacteristics> kept = dict;
            // A row of three fields fails the file, and a file holding only the header fails too.
            Assert.False(Parse.Referential(TempFile(Header, "4194309\t2\tFP"), ref dict));
            Assert.False(Parse.Referential(TempFile(Header), ref dict));
            Assert.Same(kept, dict);
        }

        [Fact]
        public void MappingKeepsTheFirstOfEachKeyAndSkipsBadLines()
        {
            // Each line is key, market and numeric code. "bad line" has too few fields and "code"
            // is not a number, so both are skipped. "FP.PA XPAR 7" repeats a key and is dropped,
            // so FP.PA keeps 4194309, and SortedList puts BNP.PA first.
            SortedList<string, uint> mapping = Parse.Mapping(TempFile("FP.PA XPAR 4194309", "bad line", "GLE.PA XPAR code", "FP.PA XPAR 7", "BNP.PA XPAR 4194310"));
            Assert.Equal(new[] { "BNP.PA", "FP.PA" }, mapping.Keys);
            Assert.Equal(new[] { 4194310u, 4194309u }, mapping.Values);
            // A file that does not exist gives an empty mapping rather than an exception.
            Assert.Empty(Parse.Mapping(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))));
        }

        [Fact]
        public void EventLinesParseIntoRefreshDeltaAndDepth()
        {
            OrderBookRefresh refresh = null;
            // Fields from index 5 are the bid and ask sides. In "Bid[0,2]" the closing ']' marks
            // the side's end, while "Ask[1,1[" leaves it open with start level 1. Each limit is
            // price x size, so "10.7x50" is size 50.
            Assert.True(Parse.OrderBookRefreshEvent(Now, Now, "OR\t2024-01-02 09:00:00\t2024-01-02 09:00:00\t4194309\t*\tBid[0,2](10.5x100,10.4x200)\tAsk[1,1[(10.7x50)".Split('\t'), ref refresh));
            Assert.True(refresh.IsBidEndReached);
            Assert.Equal(new[] { 10.5, 10.4 }, refresh.BidLimits.ConvertAll(l => l.Price));
            Assert.False(refresh.IsAskEndReached);
            Assert.Equal(1, refresh.AskStartLevel);
            Assert.Equal(50, refresh.AskLimits[0].Size);

            // An empty ask side stays null; "]n]" is an empty side that ends at level n.
            Assert.True(Parse.OrderBookRefreshEvent(Now, Now, "OR\t\t\t\t\tBid]3]\t".Split('\t'), ref refresh));
            Assert.Equal(3, refresh.BidStartLevel);
            Assert.Empty(refresh.BidLimits);
            Assert.Null(refresh.AskLimits);

            // A side set from its own string takes the same forms.
            Assert.True(Parse.OrderBookRefreshSetFromString(refresh, "Ask]2]"));
            Assert.True(refresh.IsAskEndReached);
            Assert.Equal(2, refresh.AskStartLevel);
            Assert.Empty(refresh.AskLimits);

            OrderBookDeltaRefresh delta = null;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Feed numbers always use '.', whatever the machine's culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                // The fields after the header are the action name, the level, the price and the
                // quantity.
                Assert.True(Parse.OrderBookDeltaRefreshEvent("OD\t\t\t4194309\t*\tBidInsertAtLevel\t2\t10.25\t300".Split('\t'), ref delta));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(OrderBookDeltaAction.OrderBookDeltaAction_BidInsertAtLevel, delta.Action);
            Assert.Equal(2, delta.Level);
            Assert.Equal(10.25, delta.Price);
            Assert.Equal(300, delta.Qty);

            int depth = 0;
            Assert.True(Parse.OrderBookMaxVisibleDepthEvent(Now, Now, 4194309, "OV\t\t\t4194309\t*\t5".Split('\t'), ref depth));
            Assert.Equal(5, depth);
        }

        [Fact]
        public void MalformedEventLinesAreRefused()
        {
            OrderBookRefresh refresh = null;
            // A limit without "x size" fails the line. So does an "Ask" side in the field where
            // the bid side belongs. The refresh stays null after both failures.
            Assert.False(Parse.OrderBookRefreshEvent(Now, Now, "OR\t\t\t\t\tBid[0,2](10.5x100,10.4)\t".Split('\t'), ref refresh));
            Assert.False(Parse.OrderBookRefreshEvent(Now, Now, "OR\t\t\t\t\tAsk[0,1](10.5x100)\t".Split('\t'), ref refresh));
            Assert.Null(refresh);

            OrderBookDeltaRefresh delta = null;
            // An unknown action name fails, and so does level 256 where level 2 parses.
            Assert.False(Parse.OrderBookDeltaRefreshEvent("OD\t\t\t\t\tBidMoveLevel\t2\t10.25\t300".Split('\t'), ref delta));
            Assert.False(Parse.OrderBookDeltaRefreshEvent("OD\t\t\t\t\tBidInsertAtLevel\t256\t10.25\t300".Split('\t'), ref delta));
            Assert.Null(delta);

            int depth = 7;
            // The depth must be a number; a signal with a value after its name fails, and so does
            // a values update whose last tag has an empty value.
            Assert.False(Parse.OrderBookMaxVisibleDepthEvent(Now, Now, 0, "OV\t\t\t\t\tfive".Split('\t'), ref depth));
            Assert.False(Parse.SignalEvent(Now, Now, 0, "SG\t\t\t\t*\tHALT\t10.5".Split('\t'), true));
            Assert.False(Parse.ValuesUpdateEvent(Now, Now, 0, "VU\t\t\t\t\t9106=10.5\t9107=".Split('\t'), false));
        }

        [Fact]
        public void TradeEventLineKeepsAbsentValuesNull()
        {
            QuotationTradeEventExt trade;
            // "!" and "*" in the bid fields leave BestBid null, while the ask 10.6 x 50 is read.
            Assert.True(Parse.TradeEvent(Now, Now, out trade, "TE\t\t\t4194309\t*\t10.5\t200\t!\t*\t10.6\t50".Split('\t'), true));
            Assert.Equal(10.5, (double)trade.Price);
            Assert.Equal(200.0, (double)trade.LastTradeQty);
            Assert.Null(trade.BestBid);
            Assert.Equal(10.6, trade.BestAsk.Price);

            // Without a last price the quantity is not read, even when it would not parse.
            Assert.True(Parse.TradeEvent(Now, Now, out trade, "TE\t\t\t4194309\t*\tlots\t10.4\t300\t*\t*".Split('\t'), false));
            Assert.Null(trade.Price);
            Assert.Equal(10.4, trade.BestBid.Price);

            // An unparsable quantity in a later field fails the whole line, and the out trade is
            // null.
            Assert.False(Parse.TradeEvent(Now, Now, out trade, "TE\t\t\t4194309\t10.5\t200\t10.4\tlots\t*\t*".Split('\t'), false));
            Assert.Null(trade);
        }

        [Fact]
        public void RefreshOverwritesFromItsStartLevelAndTrimsAtTheEnd()
        {
            OrderBook book = new OrderBook(null, Limits(10, 9, 8, 7), Limits(11, 12));
            // The bid side ends, so from level 1 it is overwritten with 9.5 and the book is cut
            // there, leaving 10, 9.5. The ask side does not end, so 11 stays and levels 1 to 3 are
            // overwritten or added.
            book.Update(Now, new OrderBookRefresh(Now, Now, true, 1, Limits(9.5), false, 1, Limits(11.5, 12.5, 13.5)));
            Assert.Equal(new[] { 10, 9.5 }, book.BidLimits.ConvertAll(l => l.Price));
            Assert.Equal(new[] { 11, 11.5, 12.5, 13.5 }, book.AskLimits.ConvertAll(l => l.Price));

            // A refresh past the end would leave a gap: that side is left alone.
            book.Update(Now, new OrderBookRefresh(Now, Now, false, 3, Limits(8), false, 0, null));
            Assert.Equal(2, book.BidLimits.Count);
            Assert.Equal(4, book.AskLimits.Count);
        }

        [Fact]
        public void DeltaActionsChangeTheBookAtTheirLevel()
        {
            OrderBook book = new OrderBook(null, Limits(10, 9, 8), Limits(11, 12, 13));
            // Inserting at level 3 of a 3-level bid book appends 7 at the end, the size at level 0
            // becomes 400, and removing ask level 0 drops 11.
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_BidInsertAtLevel, 3, 7, 50));
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_BidChangeQtyAtLevel, 0, 0, 400));
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_AskRemoveLevel, 0, 0, 0));
            Assert.Equal(new[] { 10.0, 9, 8, 7 }, book.BidLimits.ConvertAll(l => l.Price));
            Assert.Equal(400, book.BidLimits[0].Size);
            Assert.Equal(new[] { 12.0, 13 }, book.AskLimits.ConvertAll(l => l.Price));

            // Levels out of range are ignored.
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_AskInsertAtLevel, 5, 15, 10));
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_BidRemoveLevel, 4, 0, 0));
            Assert.Equal(4, book.BidLimits.Count);
            Assert.Equal(2, book.AskLimits.Count);

            // Clearing from level 1 keeps only level 0 on both sides.
            book.Update(Now, new OrderBookDeltaRefresh(OrderBookDeltaAction.OrderBookDeltaAction_ALLClearFromLevel, 1, 0, 0));
            Assert.Single(book.BidLimits);
            Assert.Single(book.AskLimits);
        }

        [Fact]
        public void MaxVisibleDepthCutsBothSides()
        {
            OrderBook book = new OrderBook(null, Limits(10, 9, 8), Limits(11));
            // A depth of 2 cuts the bids from 3 levels to 2 and leaves the single ask alone.
            book.Update(Now, 2);
            Assert.Equal(2, book.BidLimits.Count);
            Assert.Single(book.AskLimits);
        }
    }
}

/*
 * Checks the DataFile store on its own, with each test using a fresh folder from NewFolder so that
 * no files are shared. It covers four things: keeping objects in time order whatever order they
 * are added in, IndexOf's exact and left-closest searches across blocks, persistence of each
 * object type and change through Close and reopening, and adding, renaming and removing series by
 * name. FileWithTrades uses blocks of 4, so its ten trades span three blocks.
 */
using System;
using System.IO;
using DrameTix.Data;
using DrameTix.File;
using Xunit;

namespace DrameTix.Tests
{
    using SearchOption = DrameTix.Data.SearchOption;

    public class StoreTests
    {
        /// <summary>
        /// Base time; every trade's time is an offset from it in seconds.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 3, 4, 9, 30, 0);

        internal static string NewFolder()
        {
            // A new folder under the config home for each call, named by a GUID without dashes.
            return Path.Combine(TestEnvironment.ConfigHome, "store-" + Guid.NewGuid().ToString("N"));
        }

        private static Trade TradeAt(int seconds, double price)
        {
            return new Trade(T0.AddSeconds(seconds), price, 1);
        }

        /// <summary>
        /// A file of blocks of 4 with one series of trades at 0, 10, 20, ... seconds, priced by
        /// their index.
        /// </summary>
        private static DataFile FileWithTrades(string folder, int count)
        {
            DataFile file = new DataFile(folder);
            file.DefaultBlockSize = 4;
            FileSeries series = file.Series.Add("MSFT.Trade");
            for (int i = 0; i < count; i++)
                series.Add(T0.AddSeconds(i * 10), TradeAt(i * 10, i));
            return file;
        }

        private static double Price(FileSeries series, int index)
        {
            return ((Trade)series[index]).Price;
        }

        [Fact]
        public void ObjectsStayInTimeOrderWhateverOrderTheyComeIn()
        {
            DataFile file = FileWithTrades(NewFolder(), 10);
            FileSeries series = file.Series["MSFT.Trade"];
            series.Add(T0.AddSeconds(15), TradeAt(15, 100));
            // Earlier than every other trade, so it becomes index 0.
            series.Add(T0.AddSeconds(-5), TradeAt(-5, 101));
            // Same time as trade 2, at 20 seconds.
            series.Add(T0.AddSeconds(20), TradeAt(20, 102));
            Assert.Equal(13, series.Count);
            Assert.Equal(101, Price(series, 0));
            // The order is now 101 (-5 s), 0, 1, 100 (15 s), 2 and 102 (both 20 s), 3, and so on,
            // so price 100 sits at index 3.
            Assert.Equal(100, Price(series, 3));
            // An object of an existing time goes after those already there.
            Assert.Equal(2, Price(series, 4));
            Assert.Equal(102, Price(series, 5));
            Assert.Equal(T0.AddSeconds(-5), series.FirstDateTime);
            // The last object is trade 9, at 90 seconds.
            Assert.Equal(T0.AddSeconds(90), series.LastDateTime);

            // An update whose time breaks the order moves the object to its place.
            series.Update(0, TradeAt(1000, 103));
            // Moving index 0 from -5 s to 1000 s puts it last, at index 12, and makes T0 the first
            // time.
            Assert.Equal(103, Price(series, 12));
            Assert.Equal(T0, series.FirstDateTime);
            // By time, the object at 30 seconds (index 5) is replaced rather than added, so Count
            // stays at 13.
            series.Update(T0.AddSeconds(30), TradeAt(30, 104));
            Assert.Equal(104, Price(series, 5));
            Assert.Equal(13, series.Count);
        }

        [Fact]
        public void IndexOfFindsTheExactOrClosestObjectAcrossBlocks()
        {
            FileSeries series = FileWithTrades(NewFolder(), 10).Series["MSFT.Trade"];
            Assert.Equal(5, series.IndexOf(T0.AddSeconds(50), SearchOption.EXACT));
            // 55 seconds has no exact match; with CLOSEST_LEFT it gives the last object at or
            // before that time: 5.
            Assert.Equal(-1, series.IndexOf(T0.AddSeconds(55), SearchOption.EXACT));
            Assert.Equal(5, series.IndexOf(T0.AddSeconds(55), SearchOption.CLOSEST_LEFT));
            Assert.Equal(4, series.IndexOf(T0.AddSeconds(40), SearchOption.CLOSEST_LEFT));
            // Before the first object, CLOSEST_LEFT gives -1; past the last, it gives the last
            // index, 9.
            Assert.Equal(-1, series.IndexOf(T0.AddSeconds(-1), SearchOption.CLOSEST_LEFT));
            Assert.Equal(9, series.IndexOf(T0.AddSeconds(99), SearchOption.CLOSEST_LEFT));
        }

        [Fact]
        public void EveryKindOfObjectAndEveryChangeSurvivesReopening()
        {
            string folder = NewFolder();
            DataFile file = FileWithTrades(folder, 10);
            // The zip level is stored with the file and read back after reopening.
            file.DefaultZipLevel = 6;
            FileSeries trades = file.Series["MSFT.Trade"];
            // Removes the trade at 40 seconds, leaving 9, so index 4 then holds price 5.
            trades.RemoveAt(4);
            // Same time, new price 50, so the trade stays at index 0.
            trades.Update(0, TradeAt(0, 50));
            FileSeries other = file.Series.Add("MSFT.Other");
            other.Add(T0, new Quote(T0, 1.5, 10, 1.6, 20));
            other.Add(T0.AddMinutes(1), new Bar(BarType.Tick, 100, T0.AddMinutes(1), T0.AddMinutes(2), 1, 4, 0.5, 2, 700, 3));
            other.Add(T0.AddDays(1), new Daily(T0.AddDays(1), 10, 12, 9, 11, 5000, 7));
            other.Add(T0.AddDays(2), new MarketDepth(T0.AddDays(2), "MM", 2, MDOperation.Update, MDSide.Ask, 3.5, 40));
            file.Close();
            // Unflushed changes of a file not closed are not written.
            new DataFile(folder).Series["MSFT.Trade"].Clear();

            file = new DataFile(folder);
            Assert.Equal(6, file.DefaultZipLevel);
            trades = file.Series["MSFT.Trade"];
            Assert.Equal(9, trades.Count);
            Assert.Equal(50, Price(trades, 0));
            Assert.Equal(5, Price(trades, 4));
            other = file.Series["MSFT.Other"];
            Quote quote = (Quote)other[0];
            Assert.Equal(new object[] { 1.5, 10, 1.6, 20 }, new object[] { quote.Bid, quote.BidSize, quote.Ask, quote.AskSize });
            Bar bar = (Bar)other[1];
            // Size, Volume and OpenInt compare as long values, the prices as double.
            Assert.Equal(new object[] { BarType.Tick, 100L, T0.AddMinutes(2), 1.0, 4.0, 0.5, 2.0, 700L, 3L }, new object[] { bar.BarType, bar.Size, bar.EndTime, bar.Open, bar.High, bar.Low, bar.Close, bar.Volume, bar.OpenInt });
            // IsType checks the exact type, so the Daily was not read back as another type.
            Daily daily = Assert.IsType<Daily>(other[2]);
            Assert.Equal(7, daily.OpenInt);
            Assert.True(daily.IsComplete);
            MarketDepth depth = (MarketDepth)other[3];
            Assert.Equal(new object[] { "MM", 2, MDOperation.Update, MDSide.Ask, 3.5, 40 }, new object[] { depth.MarketMaker, depth.Position, depth.Operation, depth.Side, depth.Price, depth.Size });
        }

        [Fact]
        public void SeriesAreAddedRenamedAndRemovedByNameAtOnce()
        {
            string folder = NewFolder();
            DataFile file = FileWithTrades(folder, 3);
            file.Close();
            // Reopened so that the changes below act on a loaded file.
            file = new DataFile(folder);
            file.Series.Add("IBM.Trade");
            file.Series.Rename("MSFT.Trade", "AAPL.Trade");
            // Adding an existing name, or renaming onto one, throws ArgumentException.
            Assert.Throws<ArgumentException>(() => file.Series.Add("IBM.Trade"));
            Assert.Throws<ArgumentException>(() => file.Series.Rename("IBM.Trade", "AAPL.Trade"));

            // A new DataFile on the folder, opened without Close, already sees the add and the
            // rename, so these are written at once.
            file = new DataFile(folder);
            Assert.Null(file.Series["MSFT.Trade"]);
            Assert.Equal(3, file.Series["AAPL.Trade"].Count);
            file.Series.Remove("AAPL.Trade");
            // Only IBM.Trade remains after the remove.
            Assert.Equal(1, new DataFile(folder).Series.Count);
        }
    }
}

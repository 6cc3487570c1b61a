/*
 * Writes small binary data and index files into a fresh folder, imports them and checks the series
 * that reach the framework's store. The first test drives the host's import form through a dialog
 * callback. The others set up ImportSettings and call the static Importer through Run, which waits
 * for its Stopped event. Every test builds its index with WriteIndex and writes its data file
 * record by record with BinaryWriter's little-endian ints and longs. Trade records carry no date,
 * so a trade's day comes from its index entry.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.File;
using DrameTix.Instruments;
using DrameTix.Shared.Data.Import.TAQ;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The TAQ import (012) of data and index files written here in the records' layouts: the
    /// host's import form, and the importer's choice of symbols and version 2 records.
    /// </summary>
    public class TaqImportTests
    {
        [Fact]
        public void TaqImportFormImportsTheVersion1TradesOfEverySymbolInTheIndex()
        {
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            string data = Path.Combine(folder, "t.dat");
            // Seconds after midnight, the price with five decimals, the size, and 10 bytes unread.
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(data)))
                foreach (int[] record in new[] { new[] { 34200, 15050000, 100 }, new[] { 34201, 15060000, 200 }, new[] { 34205, 1700000, 50 } })
                {
                    // Each record takes 22 bytes: three ints, then the padding. The first record
                    // is 34200 seconds, so 9:30:00, with 15050000 / 100000 giving a price of
                    // 150.5.
                    writer.Write(record[0]);
                    writer.Write(record[1]);
                    writer.Write(record[2]);
                    writer.Write(new byte[10]);
                }
            // Version 1 counts the year from 1900.
            string index = WriteIndex(folder, "TQA", 1240304, 1, 2, "TQB", 1240304, 3, 3);

            // In the index above, 1240304 is year 124 after 1900, so March 4, 2024. TQA takes
            // records 1 and 2, and TQB takes record 3. The callback is registered before the host
            // runs the dialog command below.
            SharedDialogsTests.OnDialog<TAQImportForm>(form =>
            {
                SharedDialogsTests.Find<TextBox>(form, "tbTAQDataFile").Text = data;
                SharedDialogsTests.Find<TextBox>(form, "tbTAQIndexFile").Text = index;
                SharedDialogsTests.Find<RadioButton>(form, "rbTrades").Checked = true;
                SharedDialogsTests.Find<RadioButton>(form, "rbAll").Checked = true;
                SharedDialogsTests.Find<Button>(form, "buttonImport").PerformClick();
                Button cancel = SharedDialogsTests.Find<Button>(form, "buttonCancel");
                // The close waits until the cancel button is enabled on this same form.
                SharedDialogsTests.OnForm(done => done == form && cancel.Enabled, done => done.Close());
            });
            string output = TestHost.Run("dialog TaqImport");
            // Each index entry gives its own series, and the count follows the entry's record
            // range.
            Assert.Contains("TQA.Trade: 2 objects", output);
            Assert.Contains("TQB.Trade: 1 objects", output);
            // Index 1 is the second TQA record: 34201 seconds is 9:30:01, 15060000 / 100000 is
            // 150.6, and the size is 200.
            Trade trade = (Trade)DataManager.Server.File.Series["TQA.Trade"][1];
            Assert.Equal(new object[] { new DateTime(2024, 3, 4, 9, 30, 1), 150.6, 200 }, new object[] { trade.DateTime, trade.Price, trade.Size });
        }

        [Fact]
        public void ImporterReadsTheVersion2QuotesOfTheChosenOrOfTheDefinedSymbols()
        {
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            string data = Path.Combine(folder, "q.dat");
            // Seconds, bid and ask with eight decimals, the date, the sizes, and 7 bytes unread.
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(data)))
                for (int i = 0; i < 3; i++)
                {
                    // Each record takes 39 bytes: an int, two longs, three ints and the padding.
                    // Record i is at 10:00:00 plus i seconds with ask size 400 + i, which tells
                    // the records apart.
                    writer.Write(36000 + i);
                    // 15040000000 / 10^8 gives the bid 150.4, and the ask comes out as 150.6.
                    writer.Write(15040000000L + i);
                    writer.Write(15060000000L);
                    // In version 2 the date is written in full as yyyymmdd.
                    writer.Write(20240305);
                    writer.Write(300);
                    writer.Write(400 + i);
                    writer.Write(new byte[7]);
                }
            ImportSettings settings = new ImportSettings();
            settings.TAQDataFile = new FileInfo(data);
            // One record goes to each of TQC, TQD and TQE, in that order.
            settings.TAQIndexFile = new FileInfo(WriteIndex(folder, "TQC", 20240305, 1, 1, "TQD", 20240305, 2, 2, "TQE", 20240305, 3, 3));
            settings.DataFormatVersion = DataFormatVersion.Version2;
            settings.DataType = DataType.Quotes;
            // Only TQC and TQD become defined instruments; TQE stays undefined so the Existents
            // run below has a symbol to skip.
            new Instrument("TQC", "CS");
            new Instrument("TQD", "CS");

            // Custom imports only the listed symbols, so TQD gets no series even though it is
            // defined.
            settings.SymbolOption = SymbolOption.Custom;
            settings.Symbols = new[] { "TQC" };
            Run(settings);
            FileSeriesList store = DataManager.Server.File.Series;
            Assert.Null(store["TQD.Quote"]);
            Quote quote = (Quote)store["TQC.Quote"][0];
            Assert.Equal(new object[] { new DateTime(2024, 3, 5, 10, 0, 0), 150.4, 300, 150.6, 400 }, new object[] { quote.DateTime, quote.Bid, quote.BidSize, quote.Ask, quote.AskSize });

            // The same settings, with Symbols still listing TQC, now take every symbol that has a
            // defined instrument. TQD gets its record, with ask size 401 from i = 1. TQE gets
            // neither a series nor an instrument.
            settings.SymbolOption = SymbolOption.Existents;
            Run(settings);
            Assert.Equal(401, ((Quote)store["TQD.Quote"][0]).AskSize);
            Assert.Null(store["TQE.Quote"]);
            Assert.Null(InstrumentManager.Instruments["TQE"]);
        }

        [Fact]
        public void ImporterReadsVersion2TradeTimesInMilliseconds()
        {
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            string data = Path.Combine(folder, "t2.dat");
            // Milliseconds, the price with eight decimals, the size, and 17 bytes unread.
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(data)))
            {
                // 34200250 ms is 34200 s plus 250 ms, so 9:30:00.250. The record is 33 bytes
                // including its 17 padding bytes.
                writer.Write(34200250);
                writer.Write(15050000000L);
                writer.Write(100);
                writer.Write(new byte[17]);
            }
            ImportSettings settings = new ImportSettings();
            settings.TAQDataFile = new FileInfo(data);
            // The day, 2024-03-05, comes from this index entry, since the trade record has no
            // date.
            settings.TAQIndexFile = new FileInfo(WriteIndex(folder, "TQF", 20240305, 1, 1));
            settings.DataFormatVersion = DataFormatVersion.Version2;
            settings.DataType = DataType.Trades;
            settings.SymbolOption = SymbolOption.All;
            Run(settings);
            Trade trade = (Trade)DataManager.Server.File.Series["TQF.Trade"][0];
            Assert.Equal(new DateTime(2024, 3, 5, 9, 30, 0, 250), trade.DateTime);
        }

        /// <summary>
        /// An index of (symbol, date, first record, last record) fours.
        /// </summary>
        private static string WriteIndex(string folder, params object[] days)
        {
            // Each entry is 22 bytes: the symbol as 10 ASCII bytes padded with spaces, then the
            // date and the first and last record numbers as ints. The tests show the range is
            // 1-based and inclusive, so 1 to 2 covers the first two records. Every call in a
            // folder writes to the same file name.
            string path = Path.Combine(folder, "t.IDX");
            using (BinaryWriter writer = new BinaryWriter(System.IO.File.Create(path)))
                for (int i = 0; i < days.Length; i += 4)
                {
                    writer.Write(System.Text.Encoding.ASCII.GetBytes(((string)days[i]).PadRight(10)));
                    writer.Write((int)days[i + 1]);
                    writer.Write((int)days[i + 2]);
                    writer.Write((int)days[i + 3]);
                }
            return path;
        }

        private static void Run(ImportSettings settings)
        {
            // The handler is attached before Start so that a stop arriving at once is not missed.
            // Because Importer is static, the handler is detached afterwards so later runs don't
            // set this event.
            ManualResetEvent stopped = new ManualResetEvent(false);
            EventHandler handler = delegate { stopped.Set(); };
            Importer.Stopped += handler;
            Importer.SetSettings(settings);
            Importer.Start();
            Assert.True(stopped.WaitOne(5000));
            Importer.Stopped -= handler;
        }
    }
}

/*
 * Tests tape replay in two ways: through the host's TapeReplay dialog, which stores the trades and
 * quotes of the host's instruments, and directly through TapeFile.Play with a Receiver that
 * records each message as a line. WriteTape puts the Tape text into a new folder for each use.
 * Replay registers a handler for the message box that ends the dialog before the command runs,
 * then reports the box's caption. The Play tests compare recorded lines with expected strings, and
 * check how Stop, a receiver's exception and unreadable tapes end play.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.NxCoreLib;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// NxCore tapes (025) on the native stand-in: the replay into the store from the host, and
    /// what TapeFile hands to its receiver.
    /// </summary>
    public class NxCoreTests
    {
        // NXC is no instrument of the host's; the replay's window is 09:30 to 16:00.
        private const string Tape = @"2024-03-04 09:29:00 status
2024-03-04 09:29:59.999 trade 1890_NXA 10 100
2024-03-04 09:30:00 trade 1890_NXA 10.25 200
2024-03-04 09:30:00.500 quote 1890_NXA 10.2 300 10.3 400
2024-03-04 09:31:00 trade 1890_NXC 5 10
2024-03-04 10:00:00 quote 1890_NXB 20.5 10 20.75 20
2024-03-04 16:00:00 status
2024-03-04 16:00:00.001 trade 1890_NXB 21 5
";

        private static string WriteTape(string text)
        {
            // NewFolder's path is also used uncreated to name tapes that do not exist, so the
            // folder is created here before the file is written.
            string folder = StoreTests.NewFolder();
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "day.tape");
            System.IO.File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Replays the tape from the host and returns what it printed, answering the message box
        /// that ends the replay; caption gets the box's caption.
        /// </summary>
        private static string Replay(string argument, out string caption)
        {
            string shown = null;
            // The handler is registered before Run because the box appears while the command is
            // running. It picks the box by its type name, keeps its caption and closes it with OK.
            SharedDialogsTests.OnForm(form => form.GetType().Name == "MessageBoxForm", form =>
            {
                shown = form.Text;
                form.DialogResult = DialogResult.OK;
            });
            string output = TestHost.Run("dialog TapeReplay " + argument);
            caption = shown;
            return output;
        }

        [Fact]
        public void TapeReplayAddsTheInstrumentsTradesAndQuotesOfTheWindowToTheStore()
        {
            TestHost.Run("instrument NXA CS", "instrument NXB CS");
            string caption;
            // The argument is file, begin and end joined by commas. With a window of 09:30 to
            // 16:00, NXA's trade at 09:29:59.999 and NXB's trade at 16:00:00.001 fall outside it.
            // That leaves one NXA trade, one NXA quote and one NXB quote, and nothing for NXC,
            // which the host has no instrument for.
            string output = Replay(WriteTape(Tape) + ",09:30,16:00", out caption);
            // A successful replay ends with a box whose caption is empty; a tape file that does
            // not exist ends with the caption Error.
            Assert.Equal("", caption);
            Assert.Contains("NXA.Trade: 1 objects", output);
            Assert.Contains("NXA.Quote: 1 objects", output);
            Assert.Contains("NXB.Quote: 1 objects", output);
            Assert.DoesNotContain("NXB.Trade", output);
            Assert.DoesNotContain("NXC", output);
            // Index 0 is NXA's only stored quote, so its time keeps the 500 milliseconds and its
            // sizes compare as ints.
            Quote quote = (Quote)DataManager.Server.File.Series["NXA.Quote"][0];
            Assert.Equal(new object[] { new DateTime(2024, 3, 4, 9, 30, 0, 500), 10.2, 300, 10.3, 400 }, new object[] { quote.DateTime, quote.Bid, quote.BidSize, quote.Ask, quote.AskSize });

            Replay(Path.Combine(StoreTests.NewFolder(), "none.tape"), out caption);
            Assert.Equal("Error", caption);
        }

        /// <summary>
        /// Writes down what the tape hands on; Act runs at each message.
        /// </summary>
        private class Receiver : IMessageReceiver
        {
            public readonly List<string> Messages = new List<string>();

            /// <summary>
            /// An empty delegate by default lets Add call Act without a null check.
            /// </summary>
            public Action<string> Act = delegate { };

            public void OnStatus(DateTime datetime)
            {
                Add("status " + datetime.ToString("HH:mm:ss.fff"));
            }

            public void OnTrade(string symbol, DateTime datetime, double price, uint size)
            {
                // The invariant culture prints decimals with a dot, so the lines match the
                // expected strings whatever the machine's locale.
                Add(string.Format(CultureInfo.InvariantCulture, "trade {0} {1:HH:mm:ss.fff} {2} {3}", symbol, datetime, price, size));
            }

            public void OnQuote(string symbol, DateTime datetime, double bidPrice, int bidSize, double askPrice, int askSize)
            {
                Add(string.Format(CultureInfo.InvariantCulture, "quote {0} {1:HH:mm:ss.fff} {2} {3} {4} {5}", symbol, datetime, bidPrice, bidSize, askPrice, askSize));
            }

            private void Add(string message)
            {
                // Each message is recorded before Act runs, so a message whose Act stops play or
                // throws is still counted.
                this.Messages.Add(message);
                this.Act(message);
            }
        }

        /// <summary>
        /// Status lines pass in every case, even at 09:29 outside the window. With 09:30 to 16:00,
        /// the trade at exactly 09:30:00 and the status at 16:00:00 are kept, but the trade at
        /// 16:00:00.001 is not. A symbol list drops NXC's trade. Quotes only with an end of 09:45
        /// keeps the 09:30:00.500 quote and drops NXB's quote at 10:00.
        /// </summary>
        [Theory]
        [InlineData(null, true, true, null, null, "status 09:29:00.000|trade 1890_NXA 09:29:59.999 10 100|trade 1890_NXA 09:30:00.000 10.25 200|quote 1890_NXA 09:30:00.500 10.2 300 10.3 400|trade 1890_NXC 09:31:00.000 5 10|quote 1890_NXB 10:00:00.000 20.5 10 20.75 20|status 16:00:00.000|trade 1890_NXB 16:00:00.001 21 5")]
        [InlineData("1890_NXA,1890_NXB", true, true, "09:30", "16:00", "status 09:29:00.000|trade 1890_NXA 09:30:00.000 10.25 200|quote 1890_NXA 09:30:00.500 10.2 300 10.3 400|quote 1890_NXB 10:00:00.000 20.5 10 20.75 20|status 16:00:00.000")]
        [InlineData("1890_NXA,1890_NXB", true, false, null, null, "status 09:29:00.000|trade 1890_NXA 09:29:59.999 10 100|trade 1890_NXA 09:30:00.000 10.25 200|status 16:00:00.000|trade 1890_NXB 16:00:00.001 21 5")]
        [InlineData(null, false, true, null, "09:45", "status 09:29:00.000|quote 1890_NXA 09:30:00.500 10.2 300 10.3 400|status 16:00:00.000")]
        public void PlayHandsOnTheStatusAndTheChosenTradesAndQuotes(string symbols, bool trades, bool quotes, string begin, string end, string expected)
        {
            Receiver receiver = new Receiver();
            new TapeFile(WriteTape(Tape)).Play(receiver, new PlaybackOptions
            {
                Symbols = symbols?.Split(','),
                Trades = trades,
                Quotes = quotes,
                BeginTime = begin == null ? (TimeSpan?)null : TimeSpan.Parse(begin, CultureInfo.InvariantCulture),
                EndTime = end == null ? (TimeSpan?)null : TimeSpan.Parse(end, CultureInfo.InvariantCulture)
            });
            // Splitting on '|' gives one expected line per message, compared in order.
            Assert.Equal(expected.Split('|'), receiver.Messages);
        }

        [Fact]
        public void PlayEndsAtStopAtTheReceiversExceptionAndOnTapesItCannotRead()
        {
            PlaybackOptions all = new PlaybackOptions { Trades = true, Quotes = true };
            TapeFile tape = new TapeFile(WriteTape(Tape));
            Receiver receiver = new Receiver();
            // Calling Stop while the first message is handled ends play after the 09:29 status
            // line, so only that line is recorded.
            receiver.Act = message => tape.Stop();
            tape.Play(receiver, all);
            Assert.Equal(new[] { "status 09:29:00.000" }, receiver.Messages);

            // As ReplayForm's lookup of a symbol it wasn't given throws.
            receiver = new Receiver();
            receiver.Act = message =>
            {
                if (message.StartsWith("quote"))
                    throw new KeyNotFoundException();
            };
            Assert.Throws<KeyNotFoundException>(() => tape.Play(receiver, all));
            // The fourth message, after the status and two trades, is the first quote. Its Act
            // throws, but Add has already recorded it, so the count is 4 and the exception leaves
            // Play unchanged. The same TapeFile plays again after the earlier Stop.
            Assert.Equal(4, receiver.Messages.Count);

            Assert.Throws<FileNotFoundException>(() => new TapeFile(Path.Combine(StoreTests.NewFolder(), "none.tape")).Play(new Receiver(), all));
            // Writing 10.25 as 10,25 makes a price unreadable, and Play reports it as an
            // IOException.
            Assert.Throws<IOException>(() => new TapeFile(WriteTape(Tape.Replace("10.25", "10,25"))).Play(new Receiver(), all));
        }
    }
}

/*
 * Drives the example host's text commands through TestHost.Run against a local venue and checks
 * the printed output for quotes, depth, trades, execution reports and rejects. One VenueFixture
 * per class starts the venue, points each provider's price and order sessions at its port, defines
 * the instruments and connects all four providers before any test runs. When the class is done, it
 * disconnects them and stops the venue. Send pulls the ClOrdID from a command's output, and
 * TestHost.WaitFor blocks until the expected lines appear. The last four tests drive the
 * providers' book classes directly and compare their data objects as the short text Describe
 * gives.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DrameTix.Data;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The FIX providers OSLFIX (EVBEDEX) and Currenex (Id 28, named by a hidden string) on FIX 4.2,
    /// Integral on FIX 4.3 and Renmebex on FIX 4.4 driven by the example host against the stand-in
    /// venue, and what they rest on: the providers' books.
    /// </summary>
    public class FIXApplicationTests : IClassFixture<FIXApplicationTests.VenueFixture>
    {
        /// <summary>
        /// xUnit builds this fixture once for the class and hands it to every test, so all tests
        /// share the venue, the sessions and the instruments. A test that disconnects a provider
        /// must connect it again for the tests after it.
        /// </summary>
        public class VenueFixture : IDisposable
        {
            /// <summary>
            /// The venue knows only EURUSD and USDJPY, so each provider's XAUUSD instrument is what
            /// draws the "Unknown symbol XAUUSD" rejects the tests expect.
            /// </summary>
            public readonly FixVenue.Venue Venue = new FixVenue.Venue(0, new string[] { "EURUSD", "USDJPY" });

            public VenueFixture()
            {
                // The venue is started before any settings are made, because its Port is read into
                // every session's connect port below.
                Venue.Start();
                // Each provider has a Price and an Order session, and both get host and port, e.g.
                // "set 28 OrderSocketConnectPort" followed by the venue's port.
                foreach (string provider in new string[] { "EVBEDEX", "28", "Integral", "RenmebexSB" })
                    foreach (string session in new string[] { "Price", "Order" })
                        TestHost.Run("set " + provider + " " + session + "SocketConnectHost 127.0.0.1", "set " + provider + " " + session + "SocketConnectPort " + Venue.Port);
                // Session ids are unique in a process.
                TestHost.Run("set 28 PriceSenderCompID CX", "set 28 OrderSenderCompID CX");
                // Instrument names are a provider prefix (OSL, CX, ID, SB) plus EUR, JPY or XAU;
                // the tests build names the same way from their prefix argument.
                TestHost.Run("instrument OSLEUR FX EVBEDEX EURUSD:8:EURUSD", "instrument OSLJPY FX EVBEDEX USDJPY:8:USDJPY", "instrument OSLXAU FX EVBEDEX XAUUSD:8:XAUUSD",
                    "instrument CXEUR FX 28 EURUSD", "instrument CXJPY FX 28 USDJPY", "instrument CXXAU FX 28 XAUUSD");
                // Integral and Renmebex send the instrument's currency with each order.
                foreach (string prefix in new string[] { "ID", "SB" })
                    TestHost.Run("instrument " + prefix + "EUR FX " + (prefix == "ID" ? "Integral" : "RenmebexSB") + " EURUSD", "set " + prefix + "EUR Currency USD",
                        "instrument " + prefix + "JPY FX " + (prefix == "ID" ? "Integral" : "RenmebexSB") + " USDJPY", "set " + prefix + "JPY Currency JPY",
                        "instrument " + prefix + "XAU FX " + (prefix == "ID" ? "Integral" : "RenmebexSB") + " XAUUSD", "set " + prefix + "XAU Currency USD");
                TestHost.Run("set RenmebexSB PriceUsername trader", "set RenmebexSB PricePassword secret", "set RenmebexSB OrderUsername trader", "set RenmebexSB OrderPassword secret");
                // Each Connect returns only once that provider reports connected, so all four are
                // up before the first test.
                Connect("EVBEDEX");
                Connect("28");
                Connect("Integral");
                Connect("RenmebexSB");
            }

            public void Connect(string provider)
            {
                TestHost.Run("connect " + provider);
                // A provider can be named by Name or by its Id as text ("28"), so the lookup
                // matches either; Single throws when no provider or more than one matches.
                TestHost.Until(() => ProviderManager.Providers.Cast<IProvider>().Single(p => p.Name == provider || p.Id.ToString() == provider).IsConnected);
            }

            public void Dispose()
            {
                TestHost.Run("disconnect EVBEDEX", "disconnect 28", "disconnect Integral", "disconnect RenmebexSB");
                Venue.Stop();
            }
        }

        private readonly VenueFixture venue;

        public FIXApplicationTests(VenueFixture venue)
        {
            this.venue = venue;
        }

        /// <summary>
        /// The ClOrdID of the order, cancel or replace the command sends.
        /// </summary>
        private static string Send(string command)
        {
            // Takes the first "Order H<digits>", "Cancel H<digits>" or "Replace H<digits>" in the
            // command's output, e.g. "H12" from "Order H12". When nothing matches, Groups[1].Value
            // is the empty string, not null.
            return Regex.Match(TestHost.Run(command), @"(?:Order|Cancel|Replace) (H\d+)").Groups[1].Value;
        }

        [Fact]
        public void OslfixQuotesDepthAndTradesForTwoInstruments()
        {
            // Depth 1 gives quotes, depth 0 the book, entry type 2 first the trades.
            TestHost.Run("marketdata EVBEDEX OSLEUR", "marketdata EVBEDEX OSLJPY 012 0", "marketdata EVBEDEX OSLEUR 2", "marketdata EVBEDEX OSLXAU");
            // One WaitFor covers all four subscriptions; the OSLJPY request asks for entry types
            // 0, 1 and 2 at depth 0, so it yields a book.
            TestHost.WaitFor("EVBEDEX: quote OSLEUR", "EVBEDEX: depth OSLJPY", "EVBEDEX: trade OSLEUR", "Unknown symbol XAUUSD");
        }

        [Fact]
        public void CurrenexBookAndTopOfBook()
        {
            // CXEUR is subscribed before MarketDepth is changed and gets both depth and quotes;
            // CXJPY, subscribed under TopOfBook, gets quotes only, which the DoesNotContain check
            // below confirms; CXXAU goes under FullBook and is rejected.
            TestHost.Run("marketdata 28 CXEUR", "set 28 MarketDepth TopOfBook", "marketdata 28 CXJPY", "set 28 MarketDepth FullBook", "marketdata 28 CXXAU");
            string output = TestHost.WaitFor("S36: quote CXJPY", "S36: depth CXEUR", "S36: quote CXEUR", "rejected: Unknown symbol XAUUSD");
            Assert.DoesNotContain("S36: depth CXJPY", output);
            // The unsubscribe goes under the subscription's MDReqID, which the venue knows.
            TestHost.Run("unsubscribe 28 CXEUR", "wait 0.3");
            // The window checked here starts only after the short wait, so messages already on
            // their way before the unsubscribe are not counted.
            Assert.DoesNotMatch("S36: (quote|depth) CXEUR", TestHost.Run("wait 1"));
        }

        [Theory]
        [InlineData("EVBEDEX", "OSL")]
        [InlineData("28", "CX")]
        [InlineData("Integral", "ID")]
        public void OrdersFillWorkCancelReplaceAndReject(string provider, string prefix)
        {
            // The same flow runs for the three providers in InlineData. A market buy fills its
            // whole 100000 in one Fill report.
            string market = Send("order " + provider + " " + prefix + "EUR buy market 100000");
            Assert.Contains("report " + market + " Fill FILLED filled 100000 of 100000", TestHost.WaitFor("report " + market + " Fill"));
            // A buy limit at 0.5 rests as New with nothing filled, which gives a working order to
            // cancel.
            string working = Send("order " + provider + " " + prefix + "EUR buy limit 100000 0.5");
            Assert.Contains("report " + working + " New NEW filled 0", TestHost.WaitFor("report " + working + " New"));
            // Send returns the cancel's own ClOrdID, and the Canceled report is awaited under that
            // id, not under the order's.
            Assert.Contains("Canceled CANCELED", TestHost.WaitFor(Send("cancel " + working) + " Canceled"));
            // A JPY sell limit at 9.5 rests. Replacing it with 200000 at 0.6 yields a Replace
            // report with nothing filled, then a Fill of the full new 200000, both under the
            // replace's ClOrdID.
            string replaced = Send("order " + provider + " " + prefix + "JPY sell limit 100000 9.5");
            TestHost.WaitFor("report " + replaced + " New");
            string replace = Send("replace " + replaced + " 200000 0.6");
            string output = TestHost.WaitFor("report " + replace + " Replace", "report " + replace + " Fill");
            Assert.Contains("report " + replace + " Replace REPLACED filled 0 of 200000", output);
            Assert.Contains("report " + replace + " Fill FILLED filled 200000 of 200000", output);
            // The market order is already filled, so cancelling it draws a TooLateToCancel cancel
            // reject under the cancel's id.
            string cancel = Send("cancel " + market);
            Assert.Contains("cancel reject " + cancel + " (TooLateToCancel) Too late to cancel", TestHost.WaitFor("cancel reject " + cancel));
            // The venue does not know XAUUSD, so the order is rejected with nothing filled and a
            // price of 0.
            string unknown = Send("order " + provider + " " + prefix + "XAU buy market 100000");
            Assert.Contains("report " + unknown + " REJECTED Rejected filled 0 of 100000 at 0 Unknown symbol XAUUSD", TestHost.WaitFor("report " + unknown + " REJECTED"));
        }

        /// <summary>
        /// Integral's best bid and offer from incremental refreshes, Renmebex's from mass quotes.
        /// </summary>
        [Theory]
        [InlineData("Integral", "ID", "Integral: market data request H")]
        [InlineData("RenmebexSB", "SB", "RenmebexSB: error Market data request for SBXAU")]
        public void QuotesForTwoInstruments(string provider, string prefix, string reject)
        {
            TestHost.Run("marketdata " + provider + " " + prefix + "EUR", "marketdata " + provider + " " + prefix + "JPY", "marketdata " + provider + " " + prefix + "XAU");
            // The provider's own reject: another's may come in meanwhile.
            string output = TestHost.WaitFor(provider + ": quote " + prefix + "EUR", provider + ": quote " + prefix + "JPY", reject);
            // The reject text differs per provider, and \S* lets the rest of it follow. For the
            // first case a line such as "Integral: market data request H5 rejected: Unknown symbol
            // XAUUSD" matches with \S* taking "5"; for the second \S* takes nothing.
            Assert.Matches(Regex.Escape(reject) + @"\S* rejected: Unknown symbol XAUUSD", output);
        }

        [Fact]
        public void RenmebexOrdersFillAndRejectWhileCancelsAndReplacesAreRejectedHere()
        {
            string market = Send("order RenmebexSB SBEUR buy market 100000");
            Assert.Contains("report " + market + " Fill FILLED filled 100000 of 100000", TestHost.WaitFor("report " + market + " Fill"));
            string working = Send("order RenmebexSB SBJPY sell limit 100000 9.5");
            Assert.Contains("report " + working + " New NEW filled 0", TestHost.WaitFor("report " + working + " New"));
            // Both are refused before they are sent.
            string output = TestHost.Run("replace " + working + " 200000 2.5", "cancel " + working);
            // For each request, the pattern needs its "Replace/Cancel H.. for order" line followed
            // by a BrokerOption cancel reject; \2 requires that reject to carry the request's own
            // id, and exactly two such pairs must be found.
            Assert.Equal(2, Regex.Matches(output, @"(Replace|Cancel) (H\d+) for order " + working + @"\s+\S+ cancel reject \2 \(BrokerOption\) Order Cancel Request are not accepted yet").Count);
            string unknown = Send("order RenmebexSB SBXAU buy market 100000");
            Assert.Contains("report " + unknown + " REJECTED Rejected filled 0 of 100000 at 0 Unknown symbol XAUUSD", TestHost.WaitFor("report " + unknown + " REJECTED"));
        }

        [Fact]
        public void TtfixSessionsHaveAHiddenBeginString()
        {
            // Provider 10 is pointed at the venue, but connecting prints an error listing FIX.4.2,
            // FIX.4.3 and FIX.4.4 as the allowed BeginStrings, and the provider is left
            // disconnected.
            Assert.Contains("S624: error BeginString must be one of FIX.4.2, FIX.4.3, FIX.4.4: S780", TestHost.Run("set 10 PriceSocketConnectPort " + venue.Venue.Port, "set 10 OrderSocketConnectPort " + venue.Venue.Port, "connect 10"));
            Assert.False(ProviderManager.Providers["S624"].IsConnected);
        }

        [Fact]
        public void OslfixSecurityDefinitions()
        {
            TestHost.Run("secdef EVBEDEX");
            // The venue has two symbols, so each security definition line reads "of 2" with its
            // symbol.
            TestHost.WaitFor("of 2: USDJPY", "of 2: EURUSD");
        }

        [Fact]
        public void LogoutAndLogonAgain()
        {
            Assert.Contains("EVBEDEX: status Disconnected", TestHost.Run("disconnect EVBEDEX"));
            // The fixture's Connect is reused so the provider is connected again for the tests
            // that share the fixture.
            venue.Connect("EVBEDEX");
            Assert.True(ProviderManager.Providers["EVBEDEX"].IsConnected);
        }

        [Fact]
        public void FullRefreshBookSortsSidesAndDropsRepeats()
        {
            MarketDataBooks.MarketDataBook book = new MarketDataBooks.MarketDataBook();
            foreach (int repeat in new int[] { 0, 1 })
            {
                book.ClearLevels();
                // Entry type '0' is a bid, '1' an ask and '2' a trade. Bids are added as 1.1 and
                // then 1.2 but come out 1.2 first, so each side is emitted best first after its
                // DeleteThru. The Quote carries the best bid 1.2 and the best ask 1.3.
                book.AddLevel('0', 1.1, 100);
                book.AddLevel('0', 1.2, 200);
                book.AddLevel('1', 1.3, 300);
                book.AddLevel('2', 1.25, 50);
                IDataObject[] objects = book.BuildDataObjects();
                string[] expected = { "Trade", "Bid DeleteThru", "Bid New 1.2", "Bid New 1.1", "Ask DeleteThru", "Ask New 1.3", "Quote 1.2 1.3" };
                // The same trade and best prices again give no trade and no quote.
                Assert.Equal(repeat == 0 ? expected : expected.Skip(1).Take(5).ToArray(), objects.Select(Describe).ToArray());
            }
        }

        [Fact]
        public void IncrementalBookKeepsLevelsByEntryId()
        {
            MarketDepthConversion.MarketDepthConverter book = new MarketDepthConversion.MarketDepthConverter();
            // AddEntry takes id, action, entry type, price and size. Action '0' adds a level, and
            // the best bid sits at position 0. With 1.15 above 1.1 after b2 is added, b1 is at
            // position 1.
            book.AddEntry("b1", '0', '0', 1.1, 100);
            book.AddEntry("a1", '0', '1', 1.2, 100);
            book.AddEntry("b2", '0', '0', 1.15, 50);
            Assert.Equal(new string[] { "Bid New 1.1 at 0", "Ask New 1.2 at 0", "Quote 1.1 1.2", "Bid New 1.15 at 0", "Quote 1.15 1.2" }, book.GetDataObjects().Select(Describe).ToArray());
            // Clear empties only the pending output; the levels stay. That is why b1 comes back as
            // an Update at position 1, b2's delete is at position 0, and an unknown id "x" gives
            // an Error.
            book.Clear();
            book.AddEntry("b1", '0', '0', 1.1, 70);
            book.AddEntry("b2", '2', '0', 1.15, 50);
            book.AddEntry("x", '2', '1', 1.3, 10);
            Assert.Equal(new string[] { "Bid Update 1.1 at 1", "Bid Delete 1.15 at 0", "Quote 1.1 1.2", "Error" }, book.GetDataObjects().Select(Describe).ToArray());
            // A new id at a price another id holds is an error; an entry of another type is skipped.
            book.Clear();
            book.AddEntry("b3", '0', '0', 1.1, 30);
            book.AddEntry("t", '0', '2', 1.1, 5);
            Assert.Equal(new string[] { "Error" }, book.GetDataObjects().Select(Describe).ToArray());
        }

        [Fact]
        public void IntegralQuoteNeedsBothSidesAndOnlyNewEntries()
        {
            QuoteBuilding.QuoteBuilder builder = new QuoteBuilding.QuoteBuilder();
            // A bid alone gives no quote. ClearEntries keeps that bid, so the later ask completes
            // the quote at 1.1 and 1.2. Action '2' for "b" yields an Error and leaves the bid at
            // 1.1.
            builder.AddEntry('0', '0', "b", 1.1, 100);
            Assert.Empty(builder.ToDataObjects());
            builder.ClearEntries();
            builder.AddEntry('0', '1', "a", 1.2, 200);
            builder.AddEntry('2', '0', "b", null, null);
            Assert.Equal(new string[] { "Quote 1.1 1.2", "Error" }, builder.ToDataObjects().Select(Describe).ToArray());
        }

        [Fact]
        public void RenmebexBookMovesAQuoteEntryAsDeleteAndInsert()
        {
            DepthBooks.DepthBook book = new DepthBooks.DepthBook();
            // UpdateQuote takes key, bid price, bid size, ask price and ask size; null leaves that
            // value as it was.
            book.UpdateQuote("1", 1.1, 100, 1.2, 100);
            book.ClearUpdates();
            // A new price without a size keeps the entry's size; a size alone updates the level.
            book.UpdateQuote("1", 1.15, null, null, 50);
            IDataObject[] updates = book.GetUpdates();
            Assert.Equal(new string[] { "Bid Delete 1.1 at 0", "Bid New 1.15 at 0", "Quote 1.15 1.2", "Ask Update 1.2 at 0", "Quote 1.15 1.2" }, updates.Select(Describe).ToArray());
            // The moved bid keeps the 100 it had at 1.1, because the update gave it no size.
            Assert.Equal(100, ((MarketDepth)updates[1]).Size);
            // A second key at a price the first holds is skipped.
            book.ClearUpdates();
            book.UpdateQuote("2", 1.15, 10, null, null);
            Assert.Empty(book.GetUpdates());
        }

        private static string Describe(IDataObject data)
        {
            MarketDepth depth = data as MarketDepth;
            if (depth != null)
                return depth.Side + " " + depth.Operation + (depth.Price < 0 ? "" : FormattableString.Invariant($" {depth.Price}")) + (depth.Position < 0 ? "" : " at " + depth.Position);
            Quote quote = data as Quote;
            if (quote != null)
                return FormattableString.Invariant($"Quote {quote.Bid} {quote.Ask}");
            // Anything that is not depth, a quote or a trade prints as "Error", so the tests check
            // only the kind of object, not its message.
            return data is Trade ? "Trade" : "Error";
        }
    }
}

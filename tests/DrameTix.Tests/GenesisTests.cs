using System;
using System.Text.RegularExpressions;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the Genesis plug-in (Id 12; its name is the placeholder S42) over
    /// GTAPINet and the GTAPI32 stand-in beside it, with its servers pointed at this machine.
    /// Each test logs in as it needs and logs out at its end, so no stream outlives it.
    /// </summary>
    public class GenesisTests : IClassFixture<GenesisTests.Servers>, IDisposable
    {
        public class Servers
        {
            public Servers()
            {
                // The addresses reach the session when the first connect creates it.
                TestHost.Run("set 12 ExecutorHost 127.0.0.1", "set 12 LevelIHost 127.0.0.1", "set 12 LevelIIHost localhost",
                    "set 12 Username trader", "instrument GSA CS", "instrument GSB CS 12 GSB.X");
            }
        }

        private readonly IProvider genesis = ProviderManager.Providers["S42"];

        public void Dispose()
        {
            TestHost.Run("disconnect 12");
        }

        private static string Connect()
        {
            return TestHost.Run("set 12 Password secret", "connect 12");
        }

        [Fact]
        public void RefusedLoginIsAnErrorThenLoginConnects()
        {
            string output = TestHost.Run("set 12 Password", "connect 12");
            Assert.Contains("S42: error Login refused: user ID and password are required", output);
            Assert.False(genesis.IsConnected);
            Assert.Contains("S42: status LoggedIn", Connect());
            Assert.True(genesis.IsConnected);
        }

        [Fact]
        public void QuotesAndTradesForTwoSymbols()
        {
            Connect();
            // The first entry type decides: bid and offer first give quotes only, a trade first
            // gives prints only; GSB reaches the stand-in as GSB.X.
            TestHost.Run("marketdata 12 GSA", "marketdata 12 GSB 2");
            TestHost.WaitFor("trade GSB");
            string output = TestHost.WaitFor("quote GSA");
            Assert.Matches(@"S42: quote GSA \S+ \S+ Bid=[\d.]+ BidSize=\d+ Ask=[\d.]+ AskSize=\d+", output);
            Assert.Matches(@"S42: trade GSB \S+ \S+ Price=[\d.]+ Size=\d+", output);
            Assert.DoesNotContain("trade GSA", output);
            Assert.DoesNotContain("quote GSB", output);
        }

        [Fact]
        public void MarketOrderFillsInPartsUpToTheQuotesSize()
        {
            Connect();
            // No quote offers 2000 shares: the order fills over several ticks.
            TestHost.Run("order 12 GSA buy market 2000");
            string output = TestHost.WaitFor("Fill FILLED filled 2000 of 2000");
            Assert.Contains("New NEW filled 0 of 2000 at 0", output);
            Assert.Matches(@"Partial PARTIALLY_FILLED filled \d+ of 2000 at [\d.]+", output);
            // The account's buying power is what the fills left of the stand-in's 1000000.
            double buyingPower = double.Parse(Regex.Match(TestHost.Run("broker 12"), @"Account TRADER: buying power ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(buyingPower, 1, 1000000 - 2000);
        }

        [Fact]
        public void LimitOrderAwayFromTheMarketRestsUntilCancelled()
        {
            Connect();
            string output = TestHost.Run("order 12 GSB sell limit 300 100000");
            string id = TestHost.OrderId(output);
            Assert.Contains(id + " New NEW filled 0 of 300", output);
            output = TestHost.Run("wait 0.3", "cancel " + id);
            Assert.DoesNotContain("Fill", output);
            Assert.Contains(id + " Canceled CANCELED filled 0 of 300", output);
        }

        [Fact]
        public void LimitOrderWithoutPriceIsRejectedAndCannotBeCancelled()
        {
            Connect();
            string output = TestHost.Run("order 12 GSA buy limit 100");
            string id = TestHost.OrderId(output);
            Assert.Contains(id + " REJECTED Rejected filled 0 of 100 at 0 Invalid price", output);
            // No pending event gave it a ticket.
            Assert.Contains("S42: error S198", TestHost.Run("cancel " + id));
        }

        [Fact]
        public void OrderWhileLoggedOutGetsTheLibrarysError()
        {
            Connect();
            string output = TestHost.Run("disconnect 12", "order 12 GSA buy market 100");
            Assert.Contains("S42: status Disconnected", output);
            Assert.Contains("REJECTED Rejected filled 0 of 100 at 0 Not logged in", output);
        }
    }
}

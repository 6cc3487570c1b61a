/*
 * Runs host commands against the TT provider and checks its text output. Because the provider
 * answers asynchronously, most checks use RunUntil, which waits for an expected line. One
 * HostFixture is shared by all tests in the class. It sets the provider's path to the test folder
 * and its login, connects, and defines a CL and an ES future on the same contract with an
 * exchange. Its Dispose shuts the provider down after the last test. Tests that change provider
 * settings set them back, because the connection is shared.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the TT API provider (030) on the stand-in of TT's API. Its
    /// instruments are found by their own symbol ("product|contract") and exchange.
    /// </summary>
    public class TTAPITests : IClassFixture<TTAPITests.HostFixture>
    {
        public class HostFixture : IDisposable
        {
            // A contract of a few months ahead, named as TT names it ("Mar27").
            public readonly string Contract = DateTime.Today.AddMonths(3).ToString("MMMyy", CultureInfo.InvariantCulture);

            public HostFixture()
            {
                // The path is the test's own base directory.
                TestHost.Run("set TT TTAPIPath " + AppDomain.CurrentDomain.BaseDirectory, "set TT Username trader", "set TT Password secret", "connect TT");
                foreach (string product in new string[] { "CL", "ES" })
                    TestHost.Run("instrument " + product + "|" + Contract + " FUT", "set " + product + "|" + Contract + " SecurityExchange CME");
                TestHost.Until(() => ProviderManager.Providers["TT"].IsConnected);
            }

            public void Dispose()
            {
                ProviderManager.Providers["TT"].Shutdown();
            }
        }

        private readonly string cl, es;

        public TTAPITests(HostFixture host)
        {
            cl = "CL|" + host.Contract;
            es = "ES|" + host.Contract;
        }

        [Fact]
        public void LoginNeedsAUserName()
        {
            // Clearing the user name makes connect fail. The name is then set back so the shared
            // fixture can keep working.
            string output = TestHost.Run("set TT Username", "connect TT", "set TT Username trader");
            Assert.Contains("TT: error Username is not specified", output);
        }

        [Fact]
        public void SecurityDefinitionsListTheProductsContracts()
        {
            // Waits for the "of 2" listing line. The second request has no exchange and is
            // rejected.
            TestHost.RunUntil("of 2: CL FUT CME USD", "secdef TT CL FUT CME");
            Assert.Contains("error Definition request rejected [SecurityExchange field is not defined]", TestHost.Run("secdef TT CL FUT"));
        }

        [Fact]
        public void QuotesOfOneInstrumentAndTradesOfAnother()
        {
            // The first entry type decides: 0 (bid) gives quotes, 2 (trade) gives trades.
            string output = TestHost.RunUntil("TT: trade " + es, "marketdata TT " + cl + " 012", "marketdata TT " + es + " 2");
            // Quote sizes are expected from 1 to 7, and the bid must be below the ask.
            Match quote = Regex.Match(output, "TT: quote " + Regex.Escape(cl) + " .* Bid=([0-9.]+) BidSize=[1-7] Ask=([0-9.]+) AskSize=[1-7]");
            Assert.True(quote.Success, output);
            Assert.True(double.Parse(quote.Groups[1].Value, CultureInfo.InvariantCulture) < double.Parse(quote.Groups[2].Value, CultureInfo.InvariantCulture), quote.Value);
            // Each instrument gets only the data its first entry type asks for.
            Assert.DoesNotContain("TT: quote " + es, output);
            Assert.DoesNotContain("TT: trade " + cl, output);
        }

        [Fact]
        public void MarketOrderFillsAtTwoLevels()
        {
            // The best level holds at most 7 lots, so 10 fill in two parts, the second a tick worse.
            string output = TestHost.RunUntil("Fill FILLED filled 10 of 10", "order TT " + cl + " buy market 10");
            Assert.Contains("New NEW filled 0 of 10", output);
            Assert.Matches("Partial PARTIALLY_FILLED filled [1-7] of 10", output);
        }

        [Fact]
        public void WorkingOrderIsReplaced()
        {
            // Order sends the order, waits for the New report and returns the order's id.
            string id = TestHost.Order("order TT " + cl + " buy limit 2 1.5", "New NEW filled 0 of 2");
            // Both quantity and price are changed, from 2 at 1.5 to 4 at 1.25.
            TestHost.RunUntil("Replace REPLACED filled 0 of 4 at 0 Order changed", "replace " + id + " 4 1.25");
        }

        [Fact]
        public void WorkingOrderIsCancelled()
        {
            string id = TestHost.Order("order TT " + es + " sell limit 1 5000", "New NEW filled 0 of 1");
            TestHost.RunUntil("execution report " + id + " Canceled CANCELED filled 0 of 1 at 0 Order deleted", "cancel " + id);
        }

        [Fact]
        public void RejectedOrders()
        {
            // A quantity of zero is rejected with nothing filled.
            TestHost.RunUntil("Rejected filled 0 of 0 at 0 Order quantity must be above zero", "order TT " + cl + " buy market 0");
            // An expired contract is not found, and the order is rejected.
            TestHost.RunUntil("Rejected filled 0 of 1 at 0 Instrument CME FUTURE CL Jan20 not found", "instrument CL|Jan20 FUT", "set CL|Jan20 SecurityExchange CME", "order TT CL|Jan20 sell market 1");
        }
    }
}

/*
 * Drives provider 6 through the test host's commands. The fixture logs in once for the class and
 * logs out at its end. The constructor resets the default account before each test, because one
 * test switches it to the second account. Tests issue commands and wait on printed lines with
 * RunUntil and WaitFor, and use what Order returns as the order's id in later replace and cancel
 * commands. Provider is looked up by its byte id on each read, so checks see the current
 * connection state.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the MB Trading provider (024, Id 6, named MBTrading) on the
    /// stand-in of the MBT SDK. MBTA is AAPL at MB Trading (24.36 to 24.41, 800 shares at the best
    /// price), MBTB is INTC on the ARCA route.
    /// </summary>
    public class MBTradingTests : IClassFixture<MBTradingTests.HostFixture>
    {
        /// <summary>
        /// The account text as the form lists it; the constructor makes it the default before each
        /// test.
        /// </summary>
        private const string Margin = "MBT;1;trader;TRADER1";

        public class HostFixture : IDisposable
        {
            public HostFixture()
            {
                TestHost.Run("set 6 Login trader", "set 6 Password secret", "connect 6", "instrument MBTA CS 6 AAPL", "instrument MBTB CS 6 INTC ARCA");
                // Until polls IsConnected, and the assertion fails the fixture if the provider
                // never reports a connection.
                Assert.True(TestHost.Until(() => Provider.IsConnected));
            }

            public void Dispose()
            {
                TestHost.Run("disconnect 6");
            }
        }

        public MBTradingTests()
        {
            TestHost.Run("set 6 DefaultAccount " + Margin);
        }

        private static IProvider Provider
        {
            get { return ProviderManager.Providers[(byte)6]; }
        }

        [Fact]
        public void LoginWithoutPasswordFails()
        {
            TestHost.Run("disconnect 6");
            Assert.True(TestHost.Until(() => !Provider.IsConnected));
            // Clearing the password must produce this login error. The test then restores the
            // password and waits for the connection, so later tests find the provider connected.
            TestHost.RunUntil("MBTrading: error MBTrading - login failed, check Login and Password", "set 6 Password", "connect 6");
            TestHost.Run("set 6 Password secret", "connect 6");
            Assert.True(TestHost.Until(() => Provider.IsConnected));
        }

        /// <summary>
        /// The form opens from the SessionData editor of the host's property grid; the account
        /// and route picked in it carry an order, whose position the broker then lists under the
        /// account.
        /// </summary>
        [Fact]
        public void FormListsAccountsAndRoutesAndItsPicksCarryAnOrder()
        {
            using (Form form = EditorService.Open(Provider, "SessionData"))
            {
                TabControl tabs = (TabControl)form.Controls[0];
                ListView accounts = (ListView)tabs.TabPages[0].Controls[0], routes = (ListView)tabs.TabPages[1].Controls[0];
                // Only the first two account rows are compared; the constructor's default account
                // is expected first.
                Assert.Equal(new string[] { Margin, "MBT;1;trader;TRADER2" }, Array.ConvertAll(new ListViewItem[2] { accounts.Items[0], accounts.Items[1] }, item => item.Text));
                Assert.Equal("25,000.00", accounts.Items[1].SubItems[2].Text);
                Assert.Equal("MBT Smart MBTX", routes.Items[0].Text + " " + routes.Items[0].SubItems[1].Text);
                // Reads status-strip items 1 and 3 together, expecting 2 and 3.
                Assert.Equal("2 3", ((StatusStrip)form.Controls[1]).Items[1].Text + " " + ((StatusStrip)form.Controls[1]).Items[3].Text);
                // Both picks are taken from the form's rows while it is open: the second account
                // becomes the default, and the third route's code becomes MBTC's route. The using
                // block disposes the form before the order is sent.
                TestHost.Run("set 6 DefaultAccount " + accounts.Items[1].Text, "instrument MBTC CS 6 GE " + routes.Items[2].SubItems[1].Text);
            }
            TestHost.RunUntil("Fill FILLED filled 10 of 10", "order 6 MBTC buy market 10");
            // Any number of two-space-indented lines may follow the TRADER2 heading before the GE
            // position, so the position need not be the first entry listed.
            Assert.Matches("Account TRADER2: [^\n]*\n(  [^\n]*\n)*  position GE 10", TestHost.Run("broker 6"));
        }

        [Fact]
        public void QuotesTradesAndDepthOfTwoSymbols()
        {
            TestHost.RunUntil("depth MBTB", "marketdata 6 MBTA", "marketdata 6 MBTB 2", "marketdata 6 MBTB 01 0");
            TestHost.WaitFor("trade MBTB");
            Match quote = Regex.Match(TestHost.WaitFor("quote MBTA"), "quote MBTA .* Bid=([0-9.]+) BidSize=800 Ask=([0-9.]+) AskSize=800");
            // The ask minus the bid must be 0.02, compared to six decimal places so that the
            // rounding of the parsed doubles does not fail the check.
            Assert.Equal(0.02, double.Parse(quote.Groups[2].Value, CultureInfo.InvariantCulture) - double.Parse(quote.Groups[1].Value, CultureInfo.InvariantCulture), 6);
            // The trailing wait gives the unsubscribes time to take effect before the next output
            // is checked.
            TestHost.Run("unsubscribe 6 MBTA", "unsubscribe 6 MBTB 2", "unsubscribe 6 MBTB 01 0", "wait 0.3");
            // The last time bars may still close at their end.
            Assert.DoesNotMatch("MBTrading: (quote|trade|depth)", TestHost.Run("wait 0.5"));
        }

        [Fact]
        public void OrdersFillInPartsAreReplacedAndCancelled()
        {
            // The first partial fill is 800, the size at the best price, and the rest of the 2000
            // fills later.
            TestHost.RunUntil("Partial PARTIALLY_FILLED filled 800 of 2000", "order 6 MBTA buy market 2000");
            TestHost.WaitFor("Fill FILLED filled 2000 of 2000");
            // A buy limit at 1, far under the 24.36 to 24.41 quotes, rests as New. That leaves it
            // open to be replaced with 200 at 2 and then cancelled.
            string limit = TestHost.Order("order 6 MBTA buy limit 100 1", "New NEW filled 0 of 100");
            TestHost.RunUntil("Replace NEW filled 0 of 200", "replace " + limit + " 200 2");
            TestHost.RunUntil("Canceled CANCELED filled 0 of 200", "cancel " + limit);
        }

        [Fact]
        public void RejectsAndRefusedRequests()
        {
            TestHost.RunUntil("REJECTED Rejected filled 0 of 10 at 0 Unknown route XYZ", "instrument MBTX CS 6 AAPL XYZ", "order 6 MBTX buy market 10");
            // 1000000 shares at about 24 each exceeds the account's buying power.
            TestHost.RunUntil("is above the buying power", "order 6 MBTA buy market 1000000");
            string filled = TestHost.Order("order 6 MBTA buy market 10", "Fill FILLED filled 10 of 10");
            // Once an order is filled, a cancel fails with an error naming its ClOrdID, and a
            // replace is answered with UnknownOrder.
            TestHost.RunUntil("MBTrading: error MBTrading - unable to send cancel order request, ClOrdID = " + filled, "cancel " + filled);
            TestHost.RunUntil("(UnknownOrder) Order", "replace " + filled + " 20");
        }
    }
}

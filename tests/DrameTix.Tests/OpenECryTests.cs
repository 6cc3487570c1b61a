/*
 * Drives the OpenECry provider with Id 22 through the example host's text commands and checks what
 * the host prints, the provider's connection state or a form's controls. Because events arrive
 * asynchronously, it waits with TestHost.Until or RunUntil. One shared fixture connects the
 * provider and finds the front ES and CL contracts among those received after login. It then
 * defines both as instruments before any test runs. All tests share that one connection and
 * account, so a test that disconnects or changes the Username or Account setting restores it
 * before it ends.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AccountBalances;
using ContractTreeNodes;
using DrameTix.OEC;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the OpenECry provider (026, Id 22, named PROVIDER_NAME) on the
    /// stand-in of OEC's API. Instruments map to OEC's contract symbols (ESZ6); the fixture adds
    /// the front E-mini and crude oil contracts.
    /// </summary>
    public class OpenECryTests : IClassFixture<OpenECryTests.HostFixture>
    {
        /// <summary>
        /// Created once for the class and passed to the constructor; its constructor returns only
        /// after the connection and both front contracts exist, so ES and CL are ready for every
        /// test.
        /// </summary>
        public class HostFixture : IDisposable
        {
            public readonly OpenECry Provider;
            /// <summary>
            /// Contract symbols returned by Front, used as instrument symbols and in marketdata and
            /// order commands.
            /// </summary>
            public readonly string ES, CL;

            public HostFixture()
            {
                // Username and Account are set before connect because the login uses them; the
                // connect completes asynchronously, hence the wait below.
                TestHost.Run("set 22 Username trader", "set 22 Account trader", "connect 22");
                Provider = (OpenECry)ProviderManager.Providers[(byte)22];
                // Until's result is asserted so that a connection that never comes up fails the
                // fixture itself.
                Assert.True(TestHost.Until(() => Provider.IsConnected));
                ES = Front("ES");
                CL = Front("CL");
                TestHost.Run("instrument " + ES + " FUT", "instrument " + CL + " FUT");
            }

            /// <summary>
            /// The symbol of the base contract's front contract, once the contracts that the
            /// provider requests after login have arrived.
            /// </summary>
            private string Front(string baseSymbol)
            {
                global::OEC.API.Contract front = null;
                // Polls the client's Contracts until one with the base symbol appears, keeping the
                // first match through the assignment inside the lambda; if Until gives up, front
                // stays null and the next line throws.
                TestHost.Until(() => (front = Provider.GetOecClient().Contracts.Values.Find(delegate (global::OEC.API.Contract c) { return c.BaseSymbol == baseSymbol; })) != null);
                return front.Symbol;
            }

            public void Dispose()
            {
                Provider.Shutdown();
            }
        }

        private readonly HostFixture host;

        public OpenECryTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public void LoginWithoutUserFails()
        {
            // The connection is dropped, and its end awaited, so that the next connect performs a
            // new login with the cleared name.
            TestHost.Run("disconnect 22");
            Assert.True(TestHost.Until(() => !host.Provider.IsConnected));
            // A set with no value clears the username; RunUntil sends both commands and waits for
            // the login error.
            TestHost.RunUntil("PROVIDER_NAME: error Login failed. Reason: InvalidUserOrPassword", "set 22 Username", "connect 22");
            // Restores the username and the connection that the other tests depend on.
            TestHost.Run("set 22 Username trader", "connect 22");
            Assert.True(TestHost.Until(() => host.Provider.IsConnected));
        }

        [Fact]
        public void ContractBrowserShowsTheTreeAndAContractBecomesAnInstrument()
        {
            // Opens the provider's editor for SessionData; disposing the form closes it when the
            // test ends.
            using (Form form = EditorService.Open(host.Provider, "SessionData"))
            {
                TreeNode root = SharedDialogsTests.Find<TreeView>(form).Nodes[0];
                string[] children = new string[root.Nodes.Count];
                for (int i = 0; i < children.Length; i++)
                    children[i] = root.Nodes[i].Text;
                // Contract groups first, then exchanges, each alphabetical.
                Assert.Equal(new string[] { "Currencies", "Energy", "Indices", "CME", "FOREX", "NYMEX" }, children);
                // CME's groups: Currencies, Indices.
                ContractTreeNode indices = (ContractTreeNode)root.Nodes[3].Nodes[1];
                // Contracts lists the node's contracts in order, and ConvertAll maps them to base
                // symbols for the comparison.
                Assert.Equal(new string[] { "ES", "ES", "NQ", "NQ", "OES", "OES" }, indices.Contracts.ConvertAll(delegate (global::OEC.API.Contract c) { return c.BaseSymbol; }).ToArray());
                // The second tab's list shows the accounts, with trader in the first row.
                Assert.Equal("trader", SharedDialogsTests.Find<ListView>(SharedDialogsTests.Find<TabControl>(form).TabPages[1]).Items[0].Text);
                // Index 3 is the second NQ contract in the order asserted above.
                string symbol = indices.Contracts[3].Symbol;
                // Defining the browsed contract as an instrument and subscribing to it must yield
                // a quote.
                TestHost.RunUntil("quote " + symbol, "instrument " + symbol + " FUT", "marketdata 22 " + symbol);
            }
        }

        [Fact]
        public void QuotesAndTradesOfTwoContracts()
        {
            // Waits for a CL trade after subscribing to both, so both streams are running before
            // the ES quote is read.
            TestHost.RunUntil("trade " + host.CL, "marketdata 22 " + host.ES, "marketdata 22 " + host.CL);
            // RunUntil with no commands waits for the next ES quote; the groups capture bid and
            // ask.
            Match quote = Regex.Match(TestHost.RunUntil("quote " + host.ES), "quote " + host.ES + " .* Bid=([0-9.]+) BidSize=[0-9]+ Ask=([0-9.]+) AskSize=[0-9]+");
            Assert.True(quote.Success);
            // The bid is a tick (0.25) under the ask.
            Assert.Equal(0.25, double.Parse(quote.Groups[2].Value, CultureInfo.InvariantCulture) - double.Parse(quote.Groups[1].Value, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void OrdersFillWorkAreReplacedAndCancelled()
        {
            TestHost.RunUntil("Fill FILLED filled 2 of 2", "order 22 " + host.ES + " buy market 2");
            // A buy limit at 1 is far under the market, so it stays working; Order returns the id
            // used by replace and cancel.
            string buy = TestHost.Order("order 22 " + host.ES + " buy limit 1 1", "New NEW filled 0 of 1");
            // The replace gives quantity 3 at price 2, still under the market, so the order keeps
            // working.
            TestHost.RunUntil("Replace REPLACED filled 0 of 3", "replace " + buy + " 3 2");
            // A sell limit at 100000 is far above the market and works until the cancel below.
            string sell = TestHost.Order("order 22 " + host.ES + " sell limit 1 100000", "New NEW filled 0 of 1");
            TestHost.RunUntil("Canceled CANCELED filled 0 of 1", "cancel " + sell);
            // A sell limit under the market crosses it and fills at the bid.
            TestHost.RunUntil("Fill FILLED filled 1 of 1", "order 22 " + host.ES + " sell limit 1 1");
        }

        [Fact]
        public void RejectedOrdersAndCancels()
        {
            // A zero quantity is rejected, and the report shows 0 of 0.
            TestHost.RunUntil("Rejected filled 0 of 0 at 0 The order's quantity must be positive", "order 22 " + host.ES + " buy market 0");
            string filled = TestHost.Order("order 22 " + host.ES + " buy market 1", "Fill FILLED filled 1 of 1");
            // Cancelling an order that has already filled is refused, with a message ending in "
            // is Completed".
            TestHost.RunUntil(" is Completed", "cancel " + filled);
            // An account the client does not know rejects the order; the next line restores the
            // account for later tests.
            TestHost.RunUntil("Rejected filled 0 of 1 at 0 Unable to determine account", "set 22 Account nobody", "order 22 " + host.ES + " buy market 1");
            TestHost.Run("set 22 Account trader");
        }

        [Fact]
        public void BalanceFormShowsTheMarginOfFills()
        {
            using (AccountBalanceForm form = new AccountBalanceForm())
            {
                global::OEC.API.Account account = host.Provider.GetOecClient().Accounts["trader"];
                form.LoadAccount(account);
                ListView balances = SharedDialogsTests.Find<ListView>(form);
                // Margin before the trade, read from column 4 of the first row;
                // NumberStyles.Number accepts thousands separators such as 12,000.
                double margin = double.Parse(balances.Items[0].SubItems[4].Text, NumberStyles.Number);
                // Sells 2 CL, then checks through the broker command that the position is -2.
                Assert.Contains("position CL -2", TestHost.RunUntil("Fill FILLED filled 2 of 2", "order 22 " + host.CL + " sell market 2") + TestHost.Run("broker 22"));
                // The form is loaded again so that it shows the account after the fill.
                form.LoadAccount(account);
                // A row for US dollars, a blank row, and the total; crude oil takes 6,000 a lot.
                Assert.Equal(3, balances.Items.Count);
                Assert.Equal("USD", balances.Items[2].Text);
                // Two lots at 6,000 each raise the first row's margin by 12,000.
                Assert.Equal(margin + 12000, double.Parse(balances.Items[0].SubItems[4].Text, NumberStyles.Number));
            }
        }

        [Fact]
        public void SecurityDefinitionsMatchSymbolAndExchangeByPrefix()
        {
            // "oe" and "c" are prefixes of the symbol OES and the exchange CME; the wait is for
            // the second of the two matches.
            string output = TestHost.RunUntil("of 2: OES OPT CME USD", "secdef 22 oe OPT c");
            Assert.DoesNotContain("FUT", output);
        }

        [Fact]
        public void HistoryOfDailyBarsAndTooShortBars()
        {
            // Monday to Saturday: the five weekdays.
            string output = TestHost.RunUntil("completed", "history 22 " + host.ES + " daily 2025-01-06 2025-01-11");
            // The five weekday bars, January 6 to 10.
            Assert.Equal(5, Regex.Matches(output, " bar 01/(0[6-9]|10)/2025").Count);
            // A 30-second bar size is refused with an error.
            TestHost.RunUntil("error: Bars are at least one minute long", "history 22 " + host.ES + " bar 2025-01-06 2025-01-07 30");
        }
    }
}

/*
 * Drives the execution provider under key 38 through TestHost text commands against a
 * QuantRouterServer.Server started once for the class, and checks what the host prints. The class
 * fixture starts the server and points the provider's connection string, user name and the QR
 * instruments at it. Each test's constructor then sets the good password, connects and waits for
 * IsConnected. Tests read output through RunUntil, which polls TestHost.Printed until a pattern
 * matches. Some tests change the shared settings (password, connection string, ReconnectInterval,
 * logger options) and set them back, because the fixture and the provider are shared by all tests
 * of the class.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the QuantRouter plug-in (id 38) against the stand-in router,
    /// which its ConnectionString points at.
    /// </summary>
    public class QuantRouterTests : IClassFixture<QuantRouterTests.RouterFixture>
    {
        public class RouterFixture : IDisposable
        {
            /// <summary>
            /// Takes port 0, the password the tests log on with, and the symbols the server knows.
            /// XYZ is not among them, so subscribing QRXYZ draws the router's Unknown symbol error.
            /// </summary>
            public readonly QuantRouterServer.Server Server = new QuantRouterServer.Server(0, "secret", new string[] { "MSFT", "IBM" });

            public RouterFixture()
            {
                // Started before the settings below, whose connection string carries Server.Port.
                Server.Start();
                // Sets the connection and user once for the class and defines four instruments on
                // provider 38. QRLOG maps to MSFT too, and no other test uses it, so the logger
                // test has market data and orders of its own.
                TestHost.Run("set 38 ConnectionString HOST=127.0.0.1;PORT=" + Server.Port, "set 38 Username tester",
                    "instrument QRMSFT CS 38 MSFT", "instrument QRIBM CS 38 IBM", "instrument QRXYZ CS 38 XYZ", "instrument QRLOG CS 38 MSFT");
            }

            public void Dispose()
            {
                // Runs once, after the class's last test.
                Server.Stop();
            }
        }

        private static Providers.IExecutionProvider Router
        {
            // Looked up again on each read by the byte key 38, so checks such as IsConnected see
            // the provider's current state.
            get { return Providers.ProviderManager.ExecutionProviders[(byte)38]; }
        }

        public QuantRouterTests()
        {
            // xUnit makes a new instance for each test, so each test starts connected with the
            // good password, even after a test that set a wrong one or disconnected.
            TestHost.Run("set 38 Password secret", "connect 38");
            // Polls IsConnected, since the logon may end after connect returns.
            TestHost.Until(() => Router.IsConnected);
        }

        /// <summary>
        /// Runs the commands and returns the output once it matches the pattern (or after 10 s).
        /// </summary>
        private static string RunUntil(string pattern, params string[] commands)
        {
            TestHost.Run(commands);
            // Assigned inside the predicate, so the last text read is returned whether the pattern
            // matched or the wait ran out.
            string output = null;
            TestHost.Until(() => Regex.IsMatch(output = TestHost.Printed(), pattern));
            return output;
        }

        [Fact]
        public void WrongPasswordGivesTheRoutersErrorAndOrdersAreRejectedOffline()
        {
            // The constructor left the provider connected, so it is taken off first to try a new
            // logon.
            TestHost.Run("disconnect 38");
            TestHost.Until(() => !Router.IsConnected);
            // Waits for the error text, because the refused logon is reported after the commands
            // return.
            string output = RunUntil("error Invalid", "set 38 Password wrong", "connect 38");
            Assert.Contains("S340: error Invalid user name or password", output);
            Assert.False(Router.IsConnected);
            // With the provider off, the order is rejected at once with nothing filled, so Run's
            // own output already holds the reject.
            string rejected = TestHost.Run("order 38 QRMSFT buy market 5");
            Assert.Matches("(?i)rejected filled 0 of 5 at 0 Not connected to Quant Router", rejected);
            // Cancelling the rejected order gets a cancel reject. The \1 backreference requires
            // the reject to carry the same H id that the Cancel line printed.
            Assert.Matches(@"Cancel (H\d+) for order [\s\S]*cancel reject \1 \(BrokerOption\) Not connected", TestHost.Run("cancel " + TestHost.OrderId(rejected)));
            // Restores the good password and reconnects, then checks that list shows the provider
            // LoggedIn again.
            TestHost.Run("set 38 Password secret", "connect 38");
            Assert.True(TestHost.Until(() => Router.IsConnected));
            Assert.Contains("38 S340             LoggedIn", TestHost.Run("list"));
        }

        /// <summary>
        /// A logon that fails asks for a reconnect; the user's disconnect then cancels it, so the
        /// provider stays off even once the router can be reached again.
        /// </summary>
        [Fact]
        public void DisconnectAfterAConnectionErrorCancelsTheReconnect()
        {
            // The fixture's connection string, kept to be put back. It is read through
            // TypeDescriptor, as a property grid reads it.
            string router = (string)TypeDescriptor.GetProperties(Router)["ConnectionString"].GetValue(Router);
            // Binding port 0 and stopping at once yields a local port with no listener right
            // after, so the logon fails with a connection error.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            TestHost.Run("disconnect 38");
            TestHost.Until(() => !Router.IsConnected);
            // ReconnectInterval 1 makes the failed connect ask for a retry, and the disconnect
            // right after must cancel it. The good connection string is restored, so a retry that
            // still ran would succeed and show up as connected.
            TestHost.Run("set 38 ConnectionString HOST=127.0.0.1;PORT=" + port, "set 38 ReconnectInterval 1", "connect 38", "disconnect 38",
                "set 38 ConnectionString " + router);
            // Gives any retry at the set interval time to fire.
            Thread.Sleep(2500);
            bool reconnected = Router.IsConnected;
            // The shared interval is reset before the assert, so a failure does not leave it set
            // for later tests.
            TestHost.Run("set 38 ReconnectInterval 0");
            Assert.False(reconnected);
        }

        [Fact]
        public void QuotesTradesAndDepthOfTwoInstruments()
        {
            // Subscribes three instruments and waits for QRIBM's second ask depth entry. QRXYZ's
            // symbol is unknown to the server, which brings the subscription error checked last.
            string output = RunUntil("depth QRIBM .*Ask New 2", "marketdata 38 QRMSFT", "marketdata 38 QRIBM", "marketdata 38 QRXYZ");
            Assert.Contains("quote QRMSFT", output);
            Assert.Matches(@"trade QRMSFT .* Price=161 Size=100", output);
            Assert.Matches(@"quote QRIBM .* Bid=214.99 BidSize=100 Ask=215.01 AskSize=200", output);
            Assert.Matches(@"depth QRMSFT .* Bid New 1 Price=160.98 Size=200", output);
            Assert.Contains("error Quant Router subscription error: Unknown symbol XYZ", output);
        }

        [Fact]
        public void MarketAndLimitOrdersAreFilledReplacedAndCancelled()
        {
            // Waits for the fill line, then checks that all 100 filled at 161.01.
            string market = RunUntil("(?i)fill filled", "order 38 QRMSFT buy market 100");
            Assert.Matches("(?i)" + TestHost.OrderId(market) + " fill filled filled 100 of 100 at 161.01", market);
            // A sell limit at 300, above QRIBM's 214.99 bid, stays working so it can be replaced
            // and cancelled.
            string limit = TestHost.Run("order 38 QRIBM sell limit 50 300");
            string id = TestHost.OrderId(limit);
            // The replace sets quantity 60 and price 310, still above the bid, so the order stays
            // at 0 of 60.
            Assert.Matches("(?i)" + id + " replace new filled 0 of 60", RunUntil("(?i)replace new", "replace " + id + " 60 310"));
            // cancel\w* matches the cancel statuses the report prints.
            Assert.Matches("(?i)" + id + " cancel\\w* cancel\\w* filled 0 of 60", RunUntil("(?i)cancel\\w* filled", "cancel " + id));
        }

        [Fact]
        public void RouterRejectsOrdersAndCancels()
        {
            // Quantity 0 is refused by the router with its own text.
            Assert.Contains("Order quantity must be positive", RunUntil("positive", "order 38 QRMSFT buy market 0"));
            // A one-lot market sell fills at once, which leaves an order that is no longer
            // working.
            string id = TestHost.OrderId(RunUntil("(?i)fill filled", "order 38 QRMSFT sell market 1"));
            // The reason TooLateToCancel comes from the router, unlike the BrokerOption reject the
            // provider gives while offline.
            Assert.Matches("cancel reject " + id + @" \(TooLateToCancel\) Order is no longer working", RunUntil("cancel reject", "cancel " + id));
        }

        [Fact]
        public void BrokerInfoShowsAccountOrdersAndPositions()
        {
            // A buy limit at 100, under QRIBM's 215.01 ask, stays working, so the broker info
            // lists it.
            RunUntil("(?i)new new", "order 38 QRIBM buy limit 7 100");
            string output = null;
            // broker 38 is run again until the order shows, since the order list may lag the new
            // report.
            TestHost.Until(() => (output = TestHost.Run("broker 38")).Contains("Buy Limit 7 at 100"));
            Assert.Matches(@"Account tester: buying power \d+", output);
            Assert.Contains("Cash = ", output);
            Assert.Contains("order O", output);
        }

        /// <summary>
        /// Turns logging on for reports only, through the properties as the property grid edits
        /// them, and finds reports and no ticks in the message log.
        /// </summary>
        [Fact]
        public void LoggerOptionsAndMessageFilterTakeEffect()
        {
            // Goes through TypeDescriptor and the filter's TypeConverter, the path a property grid
            // takes, rather than setting members directly.
            object options = TypeDescriptor.GetProperties(Router)["LoggerOptions"].GetValue(Router);
            object filter = TypeDescriptor.GetProperties(options)["MessageFilter"].GetValue(options);
            // EditorService with options is the context passed to the converter's GetProperties.
            // Only Report is set on, and Tick is left as it is.
            TypeDescriptor.GetConverter(filter).GetProperties(new EditorService(options), filter)["Report"].SetValue(filter, true);
            TypeDescriptor.GetProperties(options)["Enabled"].SetValue(options, true);
            string log = Path.Combine(Framework.Installation.LogDir.FullName, "messages.log");
            string text = null;
            // QRLOG's market data brings ticks while its order brings a fill report, so the log
            // has a chance to hold both kinds.
            RunUntil("(?i)fill filled", "marketdata 38 QRLOG", "order 38 QRLOG buy market 3");
            // The fill's report is logged as it came in.
            bool logged = TestHost.Until(() => (text = ReadShared(log)).Contains(";IN;Report;") && text.Contains("\"ExecType\":\"2\""));
            // Logging is turned off before the asserts, so a failure does not leave it on for
            // other tests.
            TypeDescriptor.GetProperties(options)["Enabled"].SetValue(options, false);
            Assert.True(logged);
            // Ticks were flowing for QRLOG while logging was on, so the absence of a Tick entry
            // shows that the filter kept them out.
            Assert.DoesNotContain(";Tick;", text);
        }

        private static string ReadShared(string path)
        {
            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}

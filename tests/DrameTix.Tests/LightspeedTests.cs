/*
 * Runs the host's commands against Lightspeed provider 39 and a LightspeedServer order server,
 * then checks the lines the host prints. The class fixture starts the server once and defines the
 * instruments. Each test's constructor points Port at that server, sets the password and waits
 * until connected, so every test starts logged on even after an earlier test disconnected or moved
 * Port. Orders go through TestHost.Order, which waits for a report line. The server keeps its book
 * between tests, so each test trades its own symbols. The last test swaps in a raw TcpListener to
 * check how records are split on newlines.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the Lightspeed plug-in (Id 39) against the stand-in order server,
    /// which its Host and Port settings point at. Each test trades symbols of its own, since the
    /// server's market outlives the tests.
    /// </summary>
    public class LightspeedTests : IClassFixture<LightspeedTests.ServerFixture>
    {
        public class ServerFixture : IDisposable
        {
            /// <summary>
            /// Created with port 0; each test's constructor reads Server.Port to learn where to
            /// connect. Its password is the "secret" that the constructor sets.
            /// </summary>
            public readonly LightspeedServer.Server Server = new LightspeedServer.Server(0, "secret");

            public ServerFixture()
            {
                Server.Start();
                // Each instrument line gives symbol, type, provider 39, the provider's symbol and
                // an exchange. Host is set once here and Port is set per test. LSD's exchange LSE
                // is the one RejectsOfTheServerAndOfTheProvider expects the provider to refuse.
                TestHost.Run("set 39 Host 127.0.0.1", "set 39 Username tester", "instrument LSA CS 39 LSA NSDQ",
                    "instrument LSB CS 39 LSB NYSE", "instrument LSC CS 39 LSC BATSX", "instrument LSD CS 39 LSD LSE");
            }

            public void Dispose()
            {
                Server.Stop();
            }
        }

        /// <summary>
        /// OrdersOfEveryExchangeReachTheServer uses the index i of each entry for both the symbol
        /// LSX{i} and the price 10+i.
        /// </summary>
        private static readonly string[] Exchanges = { "AMEX", "AQUAFIN", "ARCA", "BATSX", "BEX", "BOSX", "BYX", "CHX", "CIN", "CSE", "EDGEA", "EDGX", "EGFIN", "NSDQ", "NYSE" };

        private static IProvider Lightspeed
        {
            get { return ProviderManager.Providers["Lightspeed"]; }
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so this logon runs before every test. Until
        /// returns whether the condition became true, and the assert fails the test if the provider
        /// never connects.
        /// </summary>
        public LightspeedTests(ServerFixture fixture)
        {
            TestHost.Run("set 39 Port " + fixture.Server.Port, "set 39 Password secret", "connect 39");
            Assert.True(TestHost.Until(() => Lightspeed.IsConnected));
        }

        [Fact]
        public void WrongLogonGivesItsErrorAndALaterLogonConnects()
        {
            TestHost.Run("disconnect 39");
            Assert.Equal(ProviderStatus.Disconnected, Lightspeed.Status);
            // A wrong password prints the server's "access denied" rejection and leaves the
            // provider disconnected.
            TestHost.RunUntil("Lightspeed: error server rejected: access denied", "set 39 Password wrong", "connect 39");
            Assert.False(Lightspeed.IsConnected);
            // Disconnecting first ends the refused session, so the next connect starts a fresh
            // logon.
            TestHost.Run("disconnect 39", "set 39 Password secret");
            // The logon with the right password is awaited through this printed line, and the
            // provider still ends up connected after it.
            TestHost.RunUntil("Lightspeed: error required system but got a S", "connect 39");
            Assert.True(TestHost.Until(() => Lightspeed.IsConnected));
        }

        [Fact]
        public void MarketOrderFillsAgainstALimitOrderAndItsRestIsCancelled()
        {
            string limit = TestHost.Order("order 39 LSA sell limit 100 50.25", "New NEW filled 0 of 100");
            // The buy of 150 takes the resting 100 at 50.25, and its remaining 50 is cancelled.
            // Its last report therefore reads filled 100 of 150.
            string market = TestHost.Order("order 39 LSA buy market 150", "Canceled CANCELED filled 100 of 150 at 50.25 L");
            string output = TestHost.Printed();
            Assert.Contains(limit + " Fill FILLED filled 100 of 100 at 50.25", output);
            Assert.Contains(market + " Partial PARTIALLY_FILLED filled 100 of 150 at 50.25", output);
            // The same account bought 100 and sold 100 of LSA, so its net position is 0.
            Assert.Contains("position LSA 0", TestHost.Run("broker 39"));
        }

        [Fact]
        public void LimitOrdersAreReplacedAndCancelled()
        {
            string first = TestHost.Order("order 39 LSB buy limit 20 100", "New NEW filled 0 of 20");
            string second = TestHost.Order("order 39 LSB buy limit 10 99", "New NEW filled 0 of 10");
            // Replacing the first order to 30 at 101 reports "at 0" because nothing has filled
            // yet.
            TestHost.RunUntil("Replace REPLACED filled 0 of 30 at 0", "replace " + first + " 30 101");
            TestHost.RunUntil("Canceled CANCELED filled 0 of 10 at 0 U", "cancel " + second);
            // After the cancel, the server no longer knows the order, so a second cancel of the
            // same ID gets this error.
            Assert.Contains("cannot find order to be cancelled (" + second + ")", TestHost.Run("cancel " + second));
        }

        [Fact]
        public void SellWithNullTextIsSent()
        {
            TestHost.Run("instrument LSN CS 39 LSN NSDQ");
            // The last argument is the order's text, left null to check that such an order is
            // still sent. The order skips the host's order command, so ClOrdID and TimeInForce are
            // set here and the report is matched by LSN1.
            LimitOrder order = new LimitOrder((IExecutionProvider)Lightspeed, PortfolioManager.DefaultPortfolio, InstrumentManager.Instruments["LSN"], Side.Sell, 5, 30, null);
            order.ClOrdID = "LSN1";
            order.TimeInForce = TimeInForce.Day;
            ((IExecutionProvider)Lightspeed).SendNewOrderSingle(order);
            TestHost.WaitFor("report LSN1 New NEW filled 0 of 5");
        }

        /// <summary>
        /// The server rejects an order of no shares and a replace below what has filled; the
        /// provider itself rejects an exchange it has no record for.
        /// </summary>
        [Fact]
        public void RejectsOfTheServerAndOfTheProvider()
        {
            // An order for 0 shares comes back from the server rejected.
            TestHost.Order("order 39 LSC buy market 0", "REJECTED Rejected filled 0 of 0 at 0 Q");
            string limit = TestHost.Order("order 39 LSC sell limit 10 20", "New NEW filled 0 of 10");
            // The buy of 6 fills against the resting sell of 10 at 20, leaving 6 of that order
            // filled.
            TestHost.Order("order 39 LSC buy market 6", "Fill FILLED filled 6 of 6 at 20");
            // Replacing the limit order down to 5 shares, below the 6 already filled, is refused.
            // The replace's own H ID is read from the printed request.
            string replace = Regex.Match(TestHost.Run("replace " + limit + " 5 20"), @"Replace (H\d+) for").Groups[1].Value;
            TestHost.WaitFor("cancel reject " + replace + " (BrokerOption) Q");
            // LSE has no exchange record in the provider, so the reject is printed within this
            // same Run and never reaches the server.
            Assert.Contains("Rejected filled 0 of 1 at 0 exchange is not recognized (LSE)", TestHost.Run("order 39 LSD buy market 1"));
        }

        /// <summary>
        /// Each exchange has its own order record; a limit order on each is filled by a market
        /// order at its price, so the server read symbol, side, quantity and price of every one.
        /// </summary>
        [Fact]
        public void OrdersOfEveryExchangeReachTheServer()
        {
            // Each pass makes a fresh symbol on one exchange and fills a sell of 2 with a buy of
            // 2. For example, i = 3 gives LSX3 on BATSX, and the fill is reported at 13.
            for (int i = 0; i < Exchanges.Length; i++)
            {
                string symbol = "LSX" + i;
                TestHost.Run("instrument " + symbol + " CS 39 " + symbol + " " + Exchanges[i]);
                TestHost.Order("order 39 " + symbol + " sell limit 2 " + (10 + i), "New NEW filled 0 of 2");
                TestHost.Order("order 39 " + symbol + " buy market 2", "Fill FILLED filled 2 of 2 at " + (10 + i));
            }
        }

        /// <summary>
        /// A server of the test's own writes packets split across reads, two in one read, a
        /// record too short to read and a tag the provider does not know.
        /// </summary>
        [Fact]
        public void PacketsAreFramedByLines()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TestHost.Run("disconnect 39", "set 39 Port " + ((IPEndPoint)listener.LocalEndpoint).Port, "connect 39");
            // The provider's connect is seen as a pending connection on the listener before the
            // test accepts it.
            Assert.True(TestHost.Until(() => listener.Pending()));
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // NoDelay sends each Write in its own segment, so the split records arrive as
                // separate reads. The timeout makes a missing line fail ReadLine instead of
                // hanging the test.
                client.NoDelay = true;
                client.ReceiveTimeout = 5000;
                StreamReader reader = new StreamReader(client.GetStream(), System.Text.Encoding.ASCII);
                // The logon record is "L", the username, the password padded right to 10 and "1"
                // padded left to 10.
                Assert.Equal("Ltester" + "secret".PadRight(10) + "1".PadLeft(10), reader.ReadLine());
                // The logon answer is written without its newline, and the provider stays
                // disconnected until the rest arrives.
                Write(client, "A         1");
                Thread.Sleep(200);
                Assert.False(Lightspeed.IsConnected);
                Write(client, "         1\n");
                Assert.True(TestHost.Until(() => Lightspeed.IsConnected));
                // Two records and an H arrive in one write; the provider answers the H with an R
                // line.
                Write(client, "+one\n+two\nH\n");
                Assert.Equal("R", reader.ReadLine());
                // "S1234" is too short to read and prints an IndexOutOfRangeException, and "Zend"
                // has an unknown tag. The "+three" record after them must still be handled, so
                // neither error ends the stream.
                Write(client, "S1234\nZend\n+three\n");
                string output = TestHost.WaitFor("server message: three");
                Assert.Contains("server message: one", output);
                Assert.Contains("server message: two", output);
                Assert.Contains("Lightspeed: error System.IndexOutOfRangeException", output);
                Assert.Contains("Lightspeed: error unknown message type: Zend", output);
                TestHost.Run("disconnect 39");
                // A disconnect sends an O line to the server.
                Assert.Equal("O", reader.ReadLine());
            }
            listener.Stop();
        }

        /// <summary>
        /// Sends the text as ASCII exactly as given, adding no newline, so each test decides where
        /// its records end.
        /// </summary>
        private static void Write(TcpClient client, string text)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using OpenQuant.Midania;
using OpenQuant.Midania.Design;
using OpenQuant.Midania.Messages;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The example host drives the Scorpion plug-in (031, Id 118) through the stand-in of the
    /// other host's API, against the stand-in gateway, which its Port setting points at (its Host
    /// stays the default, localhost).
    /// </summary>
    public class ScorpionTests : IClassFixture<ScorpionTests.ServerFixture>
    {
        public class ServerFixture : IDisposable
        {
            public readonly ScorpionServer.Server Server = new ScorpionServer.Server(0, "secret");

            public ServerFixture()
            {
                Server.Start();
                // The log folder, as picked in the editor of LogPath.
                FileBrowserEditor.logFilesDir = TestEnvironment.ConfigHome + "/";
                TestHost.Run("set 118 Port " + Server.Port, "set 118 Username trader", "set 118 Password secret", "set 118 Account " + ScorpionServer.Server.AccountNumber,
                    "instrument SCA CS 118 TEVA@TASE@IL0006290147 TASE", "instrument SCB CS 118 ICL@TASE@IL0002810146 TASE", "set SCA Currency ILS", "set SCB Currency ILS", "connect 118");
                TestHost.WaitFor("Midania Scorpion: status ONLINE");
                // The account list comes after the login's answer; an order sent before it is
                // rejected for its unknown account.
                Assert.True(TestHost.Until(() => AccountSelectorEditor.accounts.ContainsKey(ScorpionServer.Server.AccountNumber)));
            }

            public void Dispose()
            {
                TestHost.Run("disconnect 118");
                Server.Stop();
            }
        }

        private readonly ServerFixture fixture;

        public ScorpionTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A gateway's message: its header, then the body.
        /// </summary>
        private static byte[] Gateway(int type, string body)
        {
            HeaderMessage header = new HeaderMessage { MessageType = type, MessageID = 1, SessionID = "SCORP1" };
            return header.GetBytes().Concat(System.Text.Encoding.ASCII.GetBytes(body)).ToArray();
        }

        [Fact]
        public void StreamsQuotesAndTradesOfTwoSymbolsAndStopsOne()
        {
            TestHost.Run("marketdata 118 SCA", "marketdata 118 SCB");
            TestHost.WaitFor("trade SCA");
            TestHost.WaitFor("trade SCB");
            // Each side's update is a quote of its own, with the other side's last values.
            Assert.Matches("quote SCB .* Bid=\\d+\\.?\\d* BidSize=\\d+ Ask=[1-9]", TestHost.WaitFor("quote SCB"));
            TestHost.Run("unsubscribe 118 SCA");
            TestHost.WaitFor("trade SCB");
            TestHost.Run();
            string output = TestHost.WaitFor("trade SCB");
            TestHost.Run("unsubscribe 118 SCB");
            // SCA's last time bar may still close at its end.
            Assert.DoesNotMatch("(quote|trade) SCA", output);
        }

        /// <summary>
        /// A market order is filled at the ask; a limit order below the market works, is replaced
        /// by one above it and then filled at its new quantity; another is cancelled, and a cancel
        /// of a filled order is refused.
        /// </summary>
        [Fact]
        public void OrdersAreFilledWorkedReplacedAndCancelled()
        {
            string market = TestHost.Order("order 118 SCA buy market 100", "Fill FILLED filled 100 of 100 at 114.");
            string limit = TestHost.Order("order 118 SCA buy limit 10 1", "New NEW filled 0 of 10 at 0");
            string replace = Regex.Match(TestHost.Run("replace " + limit + " 15 500"), "Replace (H\\d+)").Groups[1].Value;
            Assert.Contains("report " + replace + " Replace REPLACED filled 0 of 15", TestHost.WaitFor(replace + " Fill FILLED filled 15 of 15 at 114."));
            string working = TestHost.Order("order 118 SCB sell limit 20 500", "New NEW filled 0 of 20");
            TestHost.Run("cancel " + working);
            Assert.Contains("PendingCancel PendingCancel filled 0 of 20", TestHost.WaitFor("Canceled CANCELED filled 0 of 20"));
            TestHost.Run("cancel " + market);
            TestHost.WaitFor("(BrokerOption) Order is not working");
        }

        /// <summary>
        /// The gateway rejects an order of no quantity; the provider itself an order type it has
        /// no name for and an account the gateway did not list.
        /// </summary>
        [Fact]
        public void RejectsOfTheGatewayAndOfTheProvider()
        {
            TestHost.Order("order 118 SCA buy limit 0 1", "REJECTED Rejected filled 0 of 0 at 0 Quantity must be positive");
            Assert.Contains("Support only Market and Limit orders", TestHost.Run("order 118 SCA buy stop 10 5"));
            Assert.Contains("Rejected filled 0 of 10 at 0 Unknown Account", TestHost.Run("set 118 Account 1", "order 118 SCA buy market 10", "set 118 Account " + ScorpionServer.Server.AccountNumber));
        }

        /// <summary>
        /// The gateway closing the connection disconnects the provider; a connect to the closed
        /// gateway fails, and the next connect, once the gateway is there, succeeds.
        /// </summary>
        [Fact]
        public void TheGatewayClosingTheConnectionDisconnects()
        {
            ScorpionServer.Server closing = new ScorpionServer.Server(0, "secret");
            closing.Start();
            TestHost.RunUntil("Midania Scorpion: status ONLINE", "disconnect 118", "set 118 Port " + closing.Port, "connect 118");
            TestHost.Run();
            closing.Stop();
            TestHost.WaitFor("Midania Scorpion: status Disconnected");
            Assert.Contains("Midania Scorpion: error", TestHost.Run("connect 118"));
            TestHost.RunUntil("Midania Scorpion: status ONLINE", "set 118 Port " + fixture.Server.Port, "connect 118");
        }

        /// <summary>
        /// The login carries the two TASE settings at its end; a reply of two orders, 77 bytes
        /// each, gives both; and the gateway's ten-digit order and execution numbers past the int
        /// range are read.
        /// </summary>
        [Fact]
        public void MessagesAreReadAndWrittenAtTheirWidths()
        {
            byte[] login = new InitMessage { User = "trader", Password = "secret", APIVersion = "1.47" }.GetBytes();
            Assert.Equal("01", System.Text.Encoding.ASCII.GetString(login, InitMessage.taseMarketDataSendingMethodPos, 2));

            string warning = "Price far from the market".PadRight(50);
            NINewOrdersReply reply = new NINewOrdersReply(Gateway(5501, "0000001" + "2" + "0000100001" + "0000005001" + "1" + "01" + "    " + warning
                + "0000100002" + "3000000000" + "1" + "01" + "    " + warning));
            Assert.Equal(new long[] { 5001, 3000000000 }, reply.ordersDetails.Select(order => order.ScorpionOrderNumber));
            Assert.Equal(100002, reply.ordersDetails[1].ClientOrderNumber);

            NIExecutionToClient execution = new NIExecutionToClient(Gateway(5505, "0000001" + "0000100002" + "3000000000" + "3000000001" + "ICL".PadRight(30)
                + "0010" + "012" + "0345" + "000123456" + "B" + "000000000" + "000000010" + "000000026.20000" + "F" + "1" + "000001"));
            Assert.Equal(new object[] { 100002, 3000000000L, 3000000001L, 10, 26.2 }, new object[] { execution.ClientOrderNumber, execution.ScorpionOrderNumber, execution.ScorpionExecutionNumber, execution.ExecutionQuantity, execution.ExecutionPrice });
            Assert.Equal(3000000000L, new NIUpdateOrdersReply(Gateway(5502, "0000001" + "1" + "0000100002" + "3000000000" + "0000")).ordersDetails[0].ScorpionOrderNumber);
        }

        /// <summary>
        /// A message that fails to be handled (a reply to an order the provider doesn't know)
        /// leaves the dispatch thread handling the next one, here the gateway's terminate.
        /// </summary>
        [Fact]
        public void AMessageThatFailsDoesNotStopTheOnesAfterIt()
        {
            Scorpion scorpion = new Scorpion();
            foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "isConnected", true }, { "newMessageReceiveFlag", true }, { "swLog", System.IO.StreamWriter.Null } })
                typeof(Scorpion).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scorpion, field.Value);
            Queue<byte[]> reads = Internals.Field<Queue<byte[]>>(scorpion, "newMessageQueue");
            reads.Enqueue(Message.AddSeparator(Gateway(5501, "0000001" + "1" + "0000100001" + "0000005001" + "1" + "01" + "    " + "".PadRight(50))));
            reads.Enqueue(Message.AddSeparator(Gateway(2, "")));
            scorpion.NewMessage();
            Assert.False(Internals.Field<bool>(scorpion, "isConnected"));
        }

        /// <summary>
        /// A message split across reads, and two in one read, come out whole and without their
        /// SOH and ETX.
        /// </summary>
        [Fact]
        public void MessagesAreFramedAcrossReads()
        {
            // The last message's read ends right after its start byte.
            Queue<byte[]> reads = new Queue<byte[]>(new string[] { "\u0001ab", "c", "d\u0003\u0001ef\u0003\u0001g", "h\u0003\u0001", "ij", "k\u0003" }.Select(System.Text.Encoding.ASCII.GetBytes));
            byte[] buffer = null;
            Queue<byte[]> messages = new Queue<byte[]>();
            new Scorpion().GetMessagesFromReceiveData(reads, ref buffer, messages);
            Assert.Equal(new string[] { "abcd", "ef", "gh", "ijk" }, messages.Select(System.Text.Encoding.ASCII.GetString));
        }
    }
}

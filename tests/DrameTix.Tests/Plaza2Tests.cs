/*
 * Tests the Plaza2 provider, registered as "RTS", without the gateway's COM library. They call its
 * private handlers by reflection with CP2Record, CP2DataStream and CP2BLMessage objects built by
 * ComObject.Of, whose lambdas answer each member called on them by name. The constructor
 * subscribes to ExecutionReport, so reports collect in arrival order and LastReport gives the
 * newest. Order tests put in a message factory whose messages record their fields in `sent`. Reply
 * then feeds a gateway answer back through SendAsync2Reply, keyed by the eventParam of the last
 * message sent. Each reply must therefore come after the message it answers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DrameTix.FIX;
using DrameTix.Providers;
using DrameTix.RTS;
using ItemCaching;
using P2ClientGateMTA;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The Plaza2 provider (017, Id 37, RTS) runs on the exchange gateway's COM library, which
    /// can't be created here: its connect ends at the COM creation. Its own logic is driven
    /// through the events its replication streams and the gateway's replies would raise, with
    /// objects that answer the calls it makes on the gateway's interfaces. Hidden field and table
    /// names go by their placeholders (S4916).
    /// </summary>
    public class Plaza2Tests : IDisposable
    {
        private readonly Plaza2 plaza;
        /// <summary>
        /// Every execution report the provider raises during the test, in order; assertions read
        /// the newest through LastReport.
        /// </summary>
        private readonly List<ExecutionReport> reports = new List<ExecutionReport>();
        /// <summary>
        /// One dictionary per message the provider sends, in send order, so sent[0] is the first
        /// message of the test and sent[3] the fourth.
        /// </summary>
        private readonly List<Dictionary<string, object>> sent = new List<Dictionary<string, object>>();

        public Plaza2Tests()
        {
            TestHost.Run();
            // The provider object is shared across the tests. Handlers and the factory set here
            // are undone in Dispose so they don't reach other tests.
            plaza = (Plaza2)ProviderManager.Providers["RTS"];
            plaza.ExecutionReport += OnReport;
        }

        public void Dispose()
        {
            plaza.ExecutionReport -= OnReport;
            // The test's factory keeps this instance's `sent` list, so it is cleared to keep a
            // later test from sending through it.
            SetMessageFactory(null);
        }

        private void OnReport(object sender, ExecutionReportEventArgs args)
        {
            reports.Add(args.ExecutionReport);
        }

        /// <summary>
        /// A stream whose tables have the given fields.
        /// </summary>
        private static CP2DataStream Stream(string fields)
        {
            // The table set returns the same field list whatever it is asked. The stream answers
            // get_TableSet with that table set and returns "TEST_REPL" for any other member.
            CP2TableSet tables = ComObject.Of<CP2TableSet>((name, args) => fields);
            return ComObject.Of<CP2DataStream>((name, args) => name == "get_TableSet" ? (object)tables : "TEST_REPL");
        }

        /// <summary>
        /// Hands a table's record, given as field names and values, to a stream handler; a deleted
        /// record's id comes before it.
        /// </summary>
        private void Record(string handler, string table, params object[] fields)
        {
            // An odd number of arguments means the first one is a deleted record's id. For
            // example, ("ol_filt", 1L, "isin_id", 7) gives id 1 and the single field isin_id = 7.
            long? id = fields.Length % 2 == 1 ? (long?)fields[0] : null;
            Dictionary<string, object> values = new Dictionary<string, object>();
            for (int i = id.HasValue ? 1 : 0; i < fields.Length; i += 2)
                values.Add((string)fields[i], fields[i + 1]);
            // The record answers a field read by the name in its first argument. A field the test
            // didn't give throws KeyNotFoundException.
            CP2Record record = ComObject.Of<CP2Record>((name, args) => values[(string)args[0]]);
            CP2DataStream stream = Stream(string.Join(",", values.Keys));
            // A handler for deleted records takes the id between the table name and the record;
            // the others take only stream, table and record.
            Internals.Call(plaza, handler, id.HasValue ? new object[] { stream, table, id.Value, record } : new object[] { stream, table, record });
        }

        /// <summary>
        /// The gateway's message factory: each message keeps the fields the provider sets, and is
        /// listed with the eventParam it is sent with.
        /// </summary>
        private void SetMessageFactory(CP2BLMessageFactory factory)
        {
            // Writes the provider's private messageFactory directly. Null removes the test's
            // factory.
            typeof(Plaza2).GetField("messageFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plaza, factory);
        }

        private CP2BLMessage Message(string type)
        {
            // Each message starts with its type name. set_Field adds or overwrites a field, and
            // SendAsync2 records its fourth argument as eventParam before listing the message in
            // `sent`. Every other member returns null.
            Dictionary<string, object> fields = new Dictionary<string, object> { { "type", type } };
            return ComObject.Of<CP2BLMessage>((name, args) =>
            {
                if (name == "set_Field")
                    fields[(string)args[0]] = args[1];
                if (name == "SendAsync2")
                {
                    fields["eventParam"] = args[3];
                    sent.Add(fields);
                }
                return null;
            });
        }

        /// <summary>
        /// The gateway's reply of a type (S2496) with its code (S2534) and other fields, to the
        /// last message sent.
        /// </summary>
        private void Reply(uint type, int code, string field, object value)
        {
            // S2496 carries the reply type, S2534 the code and S2546 a fixed text, plus the one
            // field the test passes, such as S2514 with a new exchange ID.
            Dictionary<string, object> fields = new Dictionary<string, object> { { "S2496", type }, { "S2534", code }, { "S2546", "refused" }, { field, value } };
            // Answers the last message in `sent`. Calling Reply before any message was sent throws
            // ArgumentOutOfRangeException.
            plaza.SendAsync2Reply(ComObject.Of<CP2BLMessage>((name, args) => fields[(string)args[0]]), 0, (long)sent[sent.Count - 1]["eventParam"]);
        }

        private ExecutionReport LastReport
        {
            get { return reports[reports.Count - 1]; }
        }

        [Fact]
        public void ConnectReportsThatTheGatewaysComServerIsMissing()
        {
            Assert.Contains("  37 RTS", TestHost.Run("list"));
            // Without the ini file, connect stops at this check.
            Assert.Contains("RTS: error Iota IniFile 'P2ClientGate.ini' does not exist", TestHost.Run("connect RTS"));
            string file = Assembly.GetExecutingAssembly().Location;
            // The test assembly's own file exists, so both ini checks pass and connect goes on to
            // the COM creation. It then fails on the missing ole32.dll, printed later, so WaitFor
            // is needed.
            TestHost.Run("set RTS IniFileName " + file, "set RTS MessagesIniFileName " + file, "connect RTS");
            TestHost.WaitFor("RTS: error System.DllNotFoundException: ole32.dll");
            Assert.False(plaza.IsConnected);
        }

        [Fact]
        public void RequestsWaitForTheSnapshotsThenQuotesDepthAndTradesComeFromTheRecords()
        {
            ItemCache requests = Internals.Field<ItemCache>(plaza, "marketDataRequests");
            // While suspended, the cache holds the three market data requests, and they print no
            // error.
            requests.Suspend();
            string output = TestHost.Run("instrument RIH5 FOR", "marketdata RTS RIH5 0 1", "marketdata RTS RIH5 0 5", "marketdata RTS RIH5 2");
            Assert.DoesNotContain("RTS: error", output);
            // The session record links isin_id 7 to RIH5. After the stream reports
            // DS_STATE_CLOSE_COMPLETE, Reset lets the held requests go on.
            Record("OnFuturesSessionRecord", "S4916", "replID", 11L, "isin_id", 7, "isin", "RIH5");
            Internals.Call(plaza, "OnStreamStateChanged", Stream(""), TDataStreamState.DS_STATE_CLOSE_COMPLETE);
            requests.Reset();

            // dir 1 with price 100 and volume 5 becomes the bid, and dir 2 with 101 and 3 becomes
            // the ask. Nothing is published until the commit.
            Record("OnFuturesBookInsert", "ol_filt", "replID", 1L, "replAct", 0L, "isin_id", 7, "dir", (sbyte)1, "price", 100m, "volume", 5L);
            Record("OnFuturesBookInsert", "ol_filt", "replID", 2L, "replAct", 0L, "isin_id", 7, "dir", (sbyte)2, "price", 101m, "volume", 3L);
            Internals.Call(plaza, "OnFuturesBookCommit", Stream(""));
            output = TestHost.WaitFor("RTS: quote RIH5");
            Assert.Contains("Bid=100 BidSize=5 Ask=101 AskSize=3", output);
            // The book in full: a reset of each side, then each side's levels.
            Assert.Equal(4, Regex.Matches(output, "RTS: depth RIH5").Count);
            Assert.Contains(" 0 Price=101 Size=3", output);

            TestHost.Run();
            // The leading 1L is the deleted record's id, which removes the bid level of replID 1,
            // so the quote's bid falls to 0.
            Record("OnFuturesBookDelete", "ol_filt", 1L, "isin_id", 7);
            Internals.Call(plaza, "OnFuturesBookCommit", Stream(""));
            Assert.Contains("Bid=0 BidSize=0 Ask=101 AskSize=3", TestHost.WaitFor("RTS: quote RIH5"));

            TestHost.Run("set RTS FilterNoSystemTrades True");
            // With the filter on, the trade marked no_system 1 is dropped and only the one marked
            // 0 is printed. The setting is turned back off afterwards because the provider is
            // shared.
            Record("OnFuturesTrade", "orders_aggr", "isin_id", 7, "price", 99m, "amount", 4, "no_system", (sbyte)1);
            Record("OnFuturesTrade", "orders_aggr", "isin_id", 7, "price", 98m, "amount", 2, "no_system", (sbyte)0);
            output = TestHost.WaitFor("RTS: trade RIH5");
            Assert.Contains("Price=98 Size=2", output);
            Assert.DoesNotContain("Price=99", output);
            TestHost.Run("set RTS FilterNoSystemTrades False");
        }

        [Fact]
        public void StockBooksTakeTheSideOfEachOrderAndSecurityDefinitionsListTheStocks()
        {
            // The security record gives the definition its board TQBR, code GAZP and currency SUR,
            // which secdef then lists.
            Record("OnSecurityRecord", "S5076", "replID", 31L, "S1436", "TQBR", "S1400", "GAZP", "S1418", "Gazprom", "S5864", "SUR");
            string output = TestHost.Run("instrument GAZP STOCK_SHARES", "set GAZP SecurityExchange TQBR", "marketdata RTS GAZP", "secdef RTS GAZP");
            Assert.Contains("RTS: security definition", output);
            Assert.Contains("of 1: GAZP STOCK_SHARES TQBR SUR", output);

            // BUYSELL "S" places the order on the ask and "B" on the bid, giving 150 x 10 against
            // 149 x 20.
            Record("OnStockBookInsert", "orders", "replID", 41L, "SECBOARD", "TQBR", "SECCODE", "GAZP", "BUYSELL", "S", "PRICE", 150m, "QUANTITY", 10);
            Record("OnStockBookInsert", "orders", "replID", 42L, "SECBOARD", "TQBR", "SECCODE", "GAZP", "BUYSELL", "B", "PRICE", 149m, "QUANTITY", 20);
            Internals.Call(plaza, "OnStockBookCommit", Stream(""));
            Assert.Contains("Bid=149 BidSize=20 Ask=150 AskSize=10", TestHost.WaitFor("RTS: quote GAZP"));
            // A second order at a price makes one level of both quantities.
            TestHost.Run();
            // The new buy of 5 at 149 adds to the 20 already there, so the bid size becomes 25.
            Record("OnStockBookInsert", "orders", "replID", 44L, "SECBOARD", "TQBR", "SECCODE", "GAZP", "BUYSELL", "B", "PRICE", 149m, "QUANTITY", 5);
            Internals.Call(plaza, "OnStockBookCommit", Stream(""));
            Assert.Contains("Bid=149 BidSize=25 Ask=150 AskSize=10", TestHost.WaitFor("RTS: quote GAZP"));
            // Any other BUYSELL value is printed as an ArgumentException as soon as the record
            // arrives, without a commit.
            Record("OnStockBookInsert", "orders", "replID", 43L, "SECBOARD", "TQBR", "SECCODE", "GAZP", "BUYSELL", "X", "PRICE", 150m, "QUANTITY", 1);
            TestHost.WaitFor("RTS: error System.ArgumentException: Not supported hotspot side 'X'");
        }

        [Fact]
        public void OrdersAreFilledByTheDealsOfTheirExchangeId()
        {
            // The factory builds a recording message for the type name it is asked for.
            SetMessageFactory(ComObject.Of<CP2BLMessageFactory>((name, args) => Message((string)args[0])));
            TestHost.Run("instrument RIM5 FOR", "set RTS DefaultAccount 7F00ABC", "order RTS RIM5 buy limit 2 100");
            // A field of the sent message equals ABC, not the full DefaultAccount value 7F00ABC.
            Assert.Contains("ABC", sent[0].Values);
            // Reply type 101 with code 0 gives the order exchange ID 1001, and the later records
            // are matched to the order by that ID.
            Reply(101, 0, "S2514", 1001L);
            // The order log's entry confirms the order, pending new until then.
            Record("OnExecutionRecord", "orders_log", "id_ord", 1001L, "action", (sbyte)1);
            Assert.Equal(ExecType.New, LastReport.ExecType);
            // A deal matches the order through id_ord_buy 1001. The first deal of 1 out of 2 makes
            // a partial fill.
            Record("OnExecutionRecord", "deal", "id_deal", 9L, "price", 100m, "amount", 1, "id_ord_buy", 1001L, "id_ord_sell", 0L);
            Assert.Equal(ExecType.PartialFill, LastReport.ExecType);
            Record("OnExecutionRecord", "deal", "id_deal", 10L, "price", 102m, "amount", 1, "id_ord_buy", 1001L, "id_ord_sell", 0L);
            Assert.Equal(OrdStatus.Filled, LastReport.OrdStatus);
            // Both deals are for 1, at 100 and 102, so the average price is (100 + 102) / 2 = 101.
            // ExecID is the id_deal of the last deal.
            Assert.Equal(101, LastReport.AvgPx);
            Assert.Equal("10", LastReport.ExecID);
            // The filled order is no longer known, and the cancel is rejected under its own
            // ClOrdID; an order the gateway refuses is rejected.
            string output = TestHost.Run("cancel " + LastReport.ClOrdID);
            Assert.Contains("cancel reject " + Regex.Match(output, @"Cancel (H\d+)").Groups[1].Value + " (UnknownOrder)", output);
            TestHost.Run("order RTS RIM5 sell limit 1 100");
            // Code 31 in the reply rejects the order, with the text S7148.
            Reply(101, 31, "S2514", 0L);
            Assert.Equal(OrdStatus.Rejected, LastReport.OrdStatus);
            Assert.Equal("S7148", LastReport.Text);
        }

        [Fact]
        public void CancelsAndReplacesGoByTheExchangeIdAndTheOrderLog()
        {
            SetMessageFactory(ComObject.Of<CP2BLMessageFactory>((name, args) => Message((string)args[0])));
            string order = TestHost.OrderId(TestHost.Run("instrument RIU5 FOR", "set RTS DefaultAccount ABC", "order RTS RIU5 sell limit 5 120"));
            // The order gets exchange ID 2001.
            Reply(101, 0, "S2514", 2001L);
            TestHost.Run("replace " + order + " 3 121");
            // The replace is sent with the order's exchange ID 2001 as its eventParam.
            Assert.Equal(2001L, sent[1]["eventParam"]);
            // Reply type 105 gives the replaced order exchange ID 2002 and reports the replace,
            // leaving 3.
            Reply(105, 0, "S2596", 2002L);
            Assert.Equal(ExecType.Replace, LastReport.ExecType);
            Assert.Equal(3, LastReport.LeavesQty);
            // The provider finds an order by the ClOrdID it was sent with; a cancel the gateway
            // refuses leaves the order free to be cancelled again.
            TestHost.Run("cancel " + order);
            // A cancel refused with code 31 leaves the order open, so the second cancel is sent as
            // well.
            Reply(102, 31, "S2564", 0);
            TestHost.Run("cancel " + order);
            // The second cancel goes out under 2002, the ID from the replace.
            Assert.Equal(2002L, sent[3]["eventParam"]);
            // A cancel accepted with code 0 only reports PendingCancel. The order log's record
            // with action 0 for 2002 then reports Cancelled.
            Reply(102, 0, "S2564", 3);
            Assert.Equal(ExecType.PendingCancel, LastReport.ExecType);
            Record("OnExecutionRecord", "orders_log", "id_ord", 2002L, "action", (sbyte)0);
            Assert.Equal(ExecType.Cancelled, LastReport.ExecType);
        }

        [Fact]
        public void OrdersThePlatformCanNotSendAreRejected()
        {
            SetMessageFactory(ComObject.Of<CP2BLMessageFactory>((name, args) => Message((string)args[0])));
            TestHost.Run("instrument RIZ5 FOR", "set RTS DefaultAccount ABC", "order RTS RIZ5 buy market 1", "set RTS DefaultAccount AB", "order RTS RIZ5 buy limit 1 100");
            // The two orders give exactly two reports, with texts S3570 and S3344 in that order.
            Assert.Equal(new string[] { "S3570", "S3344" }, reports.ConvertAll(report => report.Text).ToArray());
        }

        [Fact]
        public void BrokerInfoListsEachClientsMoneyAndPositions()
        {
            // The money record gives client C01 a free balance of 5000, which broker shows as
            // buying power.
            Record("OnMoneyRecord", "S5030", "replID", 51L, "client_code", "C01", "money_free", 5000m);
            Record("OnPositionRecord", "S5010", "replID", 52L, "S1914", 8, "S5654", "C01", "S5774", 3, "S5794", 1, "S5816", 2);
            string output = TestHost.Run("broker RTS");
            Assert.Contains("Account C01: buying power 5000", output);
            // The position line is built from the values of the position record for C01.
            Assert.Contains("  position 8 2", output);
        }

        [Fact]
        public void SessionViewerShowsTheSessionsMarketsAndBoards()
        {
            Record("OnFuturesSessionRecord", "S4954", "replID", 61L, "S5486", 5, "S5912", 6, "S5542", 2, "S5888", 2025010610000000UL, "S5902", 2025010618450000UL);
            Record("OnSecurityRecord", "S5042", "replID", 62L, "MARKETID", "SHR", "MARKETNAME", "Shares");
            Record("OnSecurityRecord", "S5060", "replID", 63L, "BOARDID", "TQBR", "BOARDNAME", "Main", "MARKETID", "SHR");
            string session = null, board = null;
            using (Form viewer = EditorService.Open(plaza, "SessionData"))
            {
                // The trees are read once the dialog is shown. Closing it there ends ShowDialog,
                // and the asserts run after the form is disposed.
                viewer.Shown += delegate
                {
                    session = SharedDialogsTests.Find<TreeView>(viewer, "orderTreeView").Nodes[0].Nodes[0].Text;
                    TreeNode markets = SharedDialogsTests.Find<TreeView>(SharedDialogsTests.Find<Control>(viewer, "Sessions_list"), "treeView").Nodes[0];
                    board = markets.Nodes[0].Text + "/" + markets.Nodes[0].Nodes[0].Text;
                    viewer.Close();
                };
                viewer.ShowDialog();
            }
            // The session node's text starts with the session number 5 and "(Trading)".
            Assert.StartsWith("5 (Trading) ", session);
            // The market's name comes first, then the board's name below it.
            Assert.Equal("Shares/Main", board);
        }
    }
}

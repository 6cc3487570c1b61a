/*
 * Tests the XTAPI provider of the shared test host without its COM server. Connect and request
 * failures are checked through what the host prints. Fills, order updates and quotes are checked
 * by invoking the provider's callbacks by name through Call, passing ComObject objects whose
 * handler answers each interface call by its name. Each test instance subscribes to execution
 * reports in its constructor and unsubscribes in Dispose, and WaitReports reads the collected
 * list. Track seeds the provider's orderTrackers, so it must run before the fill and order
 * callbacks.
 */
using System;
using System.Collections.Generic;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using InstrumentKeys;
using OrderExecution;
using XTAPI;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The XTAPI provider (030) drives X_TRADER's COM objects, which can't be created here: its
    /// connect ends at the COM creation. Its own logic is driven through its COM callbacks, with
    /// objects that answer the calls it makes on X_TRADER's interfaces.
    /// </summary>
    public class XTAPITests : IDisposable
    {
        /// <summary>
        /// This is the single provider of the shared host, so its trackers, subscriptions and
        /// settings carry over between tests.
        /// </summary>
        private readonly IProvider xtapi;
        /// <summary>
        /// Filled on the provider's side and read by the test, hence the locks around it.
        /// </summary>
        private readonly List<ExecutionReport> reports = new List<ExecutionReport>();

        public XTAPITests()
        {
            // Defines the instrument the tests name. Run also clears the host's printed text, so
            // WaitFor in a test sees only what follows.
            TestHost.Run("instrument CL|Jun27 FUT");
            xtapi = ProviderManager.Providers["XTAPI"];
            ((IExecutionProvider)xtapi).ExecutionReport += OnReport;
        }

        /// <summary>
        /// xUnit builds and disposes an instance per test; unsubscribing keeps an earlier
        /// instance's list from collecting later tests' reports.
        /// </summary>
        public void Dispose()
        {
            ((IExecutionProvider)xtapi).ExecutionReport -= OnReport;
        }

        private void OnReport(object sender, ExecutionReportEventArgs args)
        {
            lock (reports)
                reports.Add(args.ExecutionReport);
        }

        /// <summary>
        /// Waits for the provider's reports, in the order it sent them.
        /// </summary>
        private List<ExecutionReport> WaitReports(int count)
        {
            // Waits up to ten seconds, then requires exactly the count, so an extra report that is
            // already in fails the test. The copy is taken under the lock.
            TestHost.Until(() => reports.Count >= count);
            lock (reports)
            {
                Assert.Equal(count, reports.Count);
                return new List<ExecutionReport>(reports);
            }
        }

        private object Call(string method, params object[] args)
        {
            return Internals.Call(xtapi, method, args);
        }

        private T Field<T>(string name)
        {
            return Internals.Field<T>(xtapi, name);
        }

        /// <summary>
        /// Tracks an order of 150 as sent under the site order key.
        /// </summary>
        private void Track(string localKey, string clOrdID)
        {
            // The quantity of 150 is the total that the fill test's fills reach.
            SingleOrder order = new SingleOrder { ClOrdID = clOrdID, Symbol = "CL|Jun27", OrderQty = 150 };
            // The entry is keyed by the local key that the test's COM objects return.
            Field<Dictionary<string, OrderFillTracker>>("orderTrackers")[localKey] = new OrderFillTracker(order);
        }

        [Fact]
        public void ConnectReportsThatX_TRADERsComServerIsMissing()
        {
            // Without a COM server, both a market data request and connect end in errors, and the
            // provider stays disconnected.
            Assert.Contains("  42 XTAPI", TestHost.Run("list"));
            TestHost.Run("marketdata XTAPI CL|Jun27");
            TestHost.WaitFor("XTAPI: error Connection error");
            TestHost.Run("connect XTAPI");
            TestHost.WaitFor("XTAPI: error ole32.dll");
            Assert.False(xtapi.IsConnected);
        }

        [Fact]
        public void FailedRequestsAreReportedAndTheQueueGoesOn()
        {
            // Three requests fail in different ways: a cancel for an order never tracked, a new
            // order of a type the provider rejects, and a FIX subscription ('1') that ends in the
            // same error as connect.
            Call("ProcessRequest", new OrderCancelRequest { OrigClOrdID = "X0" });
            Call("ProcessRequest", new NewOrderSingle { ClOrdID = "X1", OrdType = OrdType.TrailingStop });
            FIXMarketDataRequest request = new FIXMarketDataRequest { SubscriptionRequestType = '1' };
            request.AddGroup(new FIXMDEntryTypesGroup { MDEntryType = '0' });
            request.AddGroup(new FIXRelatedSymGroup { Symbol = "CL|Jun27", SecurityType = "FUT" });
            Call("ProcessRequest", request);
            // The test waits for the last request's error, then expects the first two in the same
            // text, showing that earlier failures don't stop later requests.
            string output = TestHost.WaitFor("XTAPI: error ole32.dll");
            Assert.Contains("XTAPI: error Unknown order X0", output);
            Assert.Contains("XTAPI: error Unsupported order type TrailingStop", output);
        }

        [Fact]
        public void InstrumentKeySplitsTheSymbolAtTheSeparatorElseTakesTheMaturity()
        {
            FIXRelatedSymGroup group = new FIXRelatedSymGroup { Symbol = "CL|Jun27", SecurityType = "FUT" };
            // With the symbol unsplit, this maturity becomes the contract 20270620.
            group.SetDateTimeValue(FIXFields.MaturityDate, new DateTime(2027, 6, 20));
            // The key's parts are exchange, product, product type and contract, in the order of
            // its properties Symbol, Exchange, Currency and Account.
            InstrumentKey2 whole = (InstrumentKey2)Call("CreateInstrumentKey", group);
            Assert.Equal("CL|Jun27", whole.Exchange);
            Assert.Equal("20270620", whole.Account);
            // With | as the separator, the symbol splits into product CL and contract Jun27.
            TestHost.Run("set XTAPI ProductContractSeparator |");
            try
            {
                InstrumentKey2 split = (InstrumentKey2)Call("CreateInstrumentKey", group);
                Assert.Equal("CL", split.Exchange);
                Assert.Equal("Jun27", split.Account);
            }
            finally
            {
                // Reset in finally because every test shares the provider and its settings.
                TestHost.Run("set XTAPI ProductContractSeparator  ");
            }
            group.Symbol = "NOSUCH";
            // A different symbol yields a key unequal to the first.
            Assert.NotEqual(whole, Call("CreateInstrumentKey", group));
        }

        [Fact]
        public void FillsAddUpToTheOrdersAveragePrice()
        {
            Track("K1", "F1");
            // Each fill object answers every call with its row: local key, price, quantity, fill
            // kind and an id. The foreach variable is fresh on each pass, so each lambda keeps its
            // own row.
            foreach (object[] keys in new object[][] {
                new object[] { "K1", 10.0, 100, "PARTFILL", "E1" },
                new object[] { "K1", 16.0, 20, "BUST", "E2" },
                new object[] { "K1", 15.0, 30, "FILL", "E3" } })
                Call("OnFill", ComObject.Of<TTFillObj>((name, args) => keys));
            // A fill of another kind is not reported, but counts: (1000 + 320 + 450) / 150.
            List<ExecutionReport> fills = WaitReports(2);
            // Cumulative quantity runs 100, then 100 + 20 + 30 = 150, the tracked quantity, so the
            // last fill reports Filled with nothing left.
            Assert.Equal(ExecType.PartialFill, fills[0].ExecType);
            Assert.Equal(100, fills[0].CumQty);
            Assert.Equal(10, fills[0].AvgPx);
            Assert.Equal(ExecType.Fill, fills[1].ExecType);
            Assert.Equal(OrdStatus.Filled, fills[1].OrdStatus);
            Assert.Equal(150, fills[1].CumQty);
            Assert.Equal(0, fills[1].LeavesQty);
            // Compared to 9 decimals because the average comes from floating-point sums.
            Assert.Equal(11.8, fills[1].AvgPx, 9);
        }

        [Fact]
        public void OrderSetUpdatesReportNewPendingCancelAndCancelledOnly()
        {
            Track("K2", "O2");
            Queue<TTOrderTrackerObj> trackers = new Queue<TTOrderTrackerObj>();
            // Three trackers carry a new order under K2 with differing codes, the second with a
            // text. They are expected to give New, PendingCancel and Cancelled, in that order.
            foreach (object[] keys in new object[][] {
                new object[] { "K2", 8200, "", "", "", "", "", "" },
                new object[] { "K2", 8207, "", "", "", "", "", "cancel sent" },
                new object[] { "K2", 8201, "", "", "", "", "", "" } })
            {
                // Declared inside the loop so each tracker returns its own order. A tracker
                // answers 1 to get_HasNewOrder and the order to any other call.
                TTOrderObj order = ComObject.Of<TTOrderObj>((name, args) => keys);
                trackers.Enqueue(ComObject.Of<TTOrderTrackerObj>((name, args) => name == "get_HasNewOrder" ? (object)1 : order));
            }
            // A fourth tracker has no new order and a Confirmed old order; it must add no report,
            // so exactly three are awaited.
            TTOrderObj old = ComObject.Of<TTOrderObj>((name, args) => new object[] { "K2", 0, "Confirmed", "", "" });
            trackers.Enqueue(ComObject.Of<TTOrderTrackerObj>((name, args) => name == "get_HasNewOrder" ? (object)0 : old));
            // The order set hands out the trackers one per call in queue order, then returns null.
            Call("OnOrderSetUpdate", ComObject.Of<TTOrderSet>((name, args) => trackers.Count > 0 ? trackers.Dequeue() : null));
            List<ExecutionReport> updates = WaitReports(3);
            Assert.Equal(new ExecType[] { ExecType.New, ExecType.PendingCancel, ExecType.Cancelled }, updates.ConvertAll(report => report.ExecType).ToArray());
            // The second report carries the order's text, and the cancel names the tracked ClOrdID
            // O2 as its original.
            Assert.Equal("cancel sent", updates[1].Text);
            Assert.Equal("O2", updates[2].OrigClOrdID);
        }

        [Fact]
        public void QuotesOfASubscribedInstrumentStopWhenItIsNotFound()
        {
            // The instrument answers get_Get with a fixed row of prices and sizes, get_SeriesKey
            // with the text the error names, and anything else with one fixed string.
            TTInstrObj instrument = ComObject.Of<TTInstrObj>((name, args) =>
                name == "get_Get" ? new object[] { 2.5, 10, 2.75, 20 } : name == "get_SeriesKey" ? "CL Jun27" : (object)"CME");
            // The subscription is keyed by a key built from this same object, mapped to the
            // instrument the constructor defined.
            Field<Dictionary<InstrumentKey2, Instrument>>("quoteSubscriptions")[new InstrumentKey2(instrument)] = InstrumentManager.Instruments["CL|Jun27"];
            Call("OnQuoteUpdate", null, instrument);
            TestHost.WaitFor("XTAPI: quote CL|Jun27");
            // After not found, the error names the series key, and the next update prints no
            // quote.
            Call("OnQuoteInstrumentNotFound", null, instrument);
            Call("OnQuoteUpdate", null, instrument);
            string output = TestHost.WaitFor("XTAPI: error Instrument subscribe rejected for CL Jun27");
            // Splitting gives one more part than the text occurs, so exactly one quote was printed
            // since the constructor's Run.
            Assert.Equal(1, output.Split(new string[] { "XTAPI: quote" }, StringSplitOptions.None).Length - 1);
        }
    }
}

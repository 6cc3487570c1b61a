/*
 * Checks that the simulation execution provider fills orders from market data replayed by the
 * simulation data provider, driving everything through host commands and editor dialogs. xUnit
 * builds a new instance for each test, and the constructor connects the shared provider, puts back
 * the fill settings that tests change, and collects execution reports in a list. Assertions then
 * read that list through Last. Feed writes objects to a new series in a store shared by all
 * instances, makes it the simulator's only input and starts a replay, and tests assert right after
 * it returns. Dispose detaches the handler so a later test's reports stay out of this list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrameTix.Data;
using DrameTix.Execution;
using DrameTix.File;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using DrameTix.Simulation;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// The simulation plug-ins in the example host. Market data reaches the orders as it does in a
    /// simulation: series written to a store and replayed by the simulation data provider.
    /// </summary>
    public class SimulationTests : IDisposable
    {
        /// <summary>
        /// Static, so every test instance writes into the same store folder, which is why series
        /// names have to stay unique.
        /// </summary>
        private static readonly DataFile store = new DataFile(Path.Combine(TestEnvironment.ConfigHome, "simulation"));
        /// <summary>
        /// Numbers each series written to the store, giving names such as "SIM1.Feed1", then
        /// "SIM1.Feed2", so a name is never added twice.
        /// </summary>
        private static int series;
        private readonly SimulationExecutionProvider execution;
        private readonly SimulationDataProvider data;
        private readonly List<ExecutionReport> reports = new List<ExecutionReport>();

        /// <summary>
        /// The providers come from ProviderManager and are shared by all tests, so whatever one
        /// test changes stays changed unless it is reset here.
        /// </summary>
        public SimulationTests()
        {
            TestHost.Run("connect SimulationExecutionProvider");
            execution = (SimulationExecutionProvider)ProviderManager.Providers["SimulationExecutionProvider"];
            data = (SimulationDataProvider)ProviderManager.Providers["SimulationDataProvider"];
            execution.FillOnQuote = execution.FillOnTrade = true;
            // Tests switch these on (PartialFills, FillAtLimitPrice, FillOnBar); each test starts
            // with quote and trade fills only.
            execution.FillOnBar = execution.PartialFills = execution.FillAtLimitPrice = false;
            execution.FillOnBarMode = FillOnBarMode.LastBarClose;
            // Removes the filter that BarModesAndFilter sets through BarFilterStr.
            execution.BarFilter.Reset();
            execution.ExecutionReport += OnExecutionReport;
        }

        public void Dispose()
        {
            // If the handler stayed attached, reports from later tests would also reach this
            // instance's list and keep the instance alive.
            execution.ExecutionReport -= OnExecutionReport;
        }

        private void OnExecutionReport(object sender, ExecutionReportEventArgs args)
        {
            reports.Add(args.ExecutionReport);
        }

        /// <summary>
        /// Writes the objects as a new series of the instrument (each test has its own) and
        /// replays it.
        /// </summary>
        private void Feed(string symbol, params DrameTix.Data.IDataObject[] objects)
        {
            // The instrument is created with type CS only the first time a symbol is fed.
            if (InstrumentManager.Instruments[symbol] == null)
                TestHost.Run("instrument " + symbol + " CS");
            // The prefix increment makes the first name end in "Feed1".
            IDataSeries dataSeries = store.Series.Add(symbol + ".Feed" + ++series);
            foreach (DrameTix.Data.IDataObject obj in objects)
                dataSeries.Add(obj.DateTime, obj);
            // Clearing first stops the series of earlier tests from being replayed again.
            data.Simulator.InputSeries.Clear();
            data.Simulator.InputSeries.Add(dataSeries);
            data.Simulator.Start(true);
        }

        private static Quote Quote(double bid, int bidSize, double ask, int askSize)
        {
            return new Quote(DateTime.Now, bid, bidSize, ask, askSize);
        }

        private static Trade Trade(double price, int size = 100)
        {
            return new Trade(DateTime.Now, price, size);
        }

        /// <summary>
        /// Size defaults to 60. BarModesAndFilter relies on a filter that lets a bar of size 60
        /// through and stops one of 300.
        /// </summary>
        private static Bar Bar(double open, double high, double low, double close, long size = 60)
        {
            return new Bar(DateTime.Now, open, high, low, close, 1000, size);
        }

        private ExecutionReport Last(ExecType execType)
        {
            // Returns the newest matching report. LINQ's Last throws InvalidOperationException
            // when there is none, so a fill that never came fails the test right here.
            return reports.Last(report => report.ExecType == execType);
        }

        [Fact]
        public void RandomDataProviderStreamsAndListsItsSubscriptions()
        {
            // Provider 220 is given a Delay of 50, subscribed to RND1 and left to stream for 0.3
            // seconds, so its quote and trade lines show up in the output.
            string output = TestHost.Run("instrument RND1 CS", "set 220 Delay 50", "connect 220", "marketdata 220 RND1", "wait 0.3");
            Assert.Contains("RandomDataProvider #220: quote RND1", output);
            Assert.Contains("RandomDataProvider #220: trade RND1", output);
            string row = null;
            EditorService.Edit(ProviderManager.Providers[220], "Data", form =>
            {
                // Joins the texts of the first subscription row's cells, one of them the symbol,
                // with spaces.
                row = string.Join(" ", SharedDialogsTests.Find<ListView>(form).Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
                return DialogResult.OK;
            });
            // Disconnects before asserting, so a failed assertion does not leave the provider
            // streaming into other tests.
            TestHost.Run("disconnect 220");
            Assert.Equal("RND1 True True", row);
        }

        [Fact]
        public void OrdersFillCancelAndReplace()
        {
            Feed("SIM1", Quote(9.9, 100, 10.1, 100));
            // The ask is 10.1, so a buy limit at 10 stays working and only a New report comes
            // back.
            string output = TestHost.Run("order SimulationExecutionProvider SIM1 buy limit 100 10");
            string id = TestHost.OrderId(output);
            Assert.Contains("execution report " + id + " New", output);
            // A limit below the ask is left working until it is replaced at the ask; a done order
            // can't be cancelled.
            output = TestHost.Run("replace " + id + " 100 10.1");
            Assert.Contains("Replace REPLACED filled 0 of 100", output);
            Assert.Contains("execution report " + id + " Fill FILLED filled 100 of 100 at 10.1", output);
            output = TestHost.Run("order SimulationExecutionProvider SIM1 sell limit 50 11", "cancel " + id);
            // The backreference \1 requires the cancel reject to carry the same id as the cancel
            // request sent for the filled order.
            Assert.Matches(@"Cancel (H\d+) for order " + id + @"[\s\S]*cancel reject \1 \(UnknownOrder\)", output);
            string sell = TestHost.OrderId(output);
            // The sell limit at 11 sits above the 9.9 bid, so it is still working and can be
            // cancelled.
            Assert.Contains("execution report " + sell + " Canceled", TestHost.Run("cancel " + sell));
            TestHost.Run("disconnect SimulationExecutionProvider");
            // After disconnecting, a new order is rejected at once with nothing filled.
            Assert.Contains("Rejected filled 0 of 10 at 0 Provider is not connected", TestHost.Run("order SimulationExecutionProvider SIM1 buy market 10"));
        }

        [Fact]
        public void StopAndLimitTriggers()
        {
            // A trade at 10.5 sets the last price below both stops.
            Feed("SIM2", Trade(10.5));
            string stop = TestHost.OrderId(TestHost.Run("order SimulationExecutionProvider SIM2 buy stop 100 11"));
            string stopLimit = TestHost.OrderId(TestHost.Run("order SimulationExecutionProvider SIM2 buy stoplimit 100 11.1 11"));
            Feed("SIM2", Trade(10.9));
            // 10.9 is still below both stop prices, so neither order has filled yet.
            Assert.DoesNotContain(reports, report => report.ExecType == ExecType.Fill);
            // The trade that reaches the stops fills the stop; the stop limit fills from the next.
            Feed("SIM2", Trade(11.2));
            Assert.Equal(stop, Last(ExecType.Fill).ClOrdID);
            Assert.Equal(11.2, Last(ExecType.Fill).AvgPx);
            // The stop limit is filled at 11.05 and not at 11.15, which shows that 11.15 did not
            // meet the order's limit.
            Feed("SIM2", Trade(11.15), Trade(11.05));
            Assert.Equal(stopLimit, Last(ExecType.Fill).ClOrdID);
            Assert.Equal(11.05, Last(ExecType.Fill).AvgPx);
            // At the limit price where set: a sell limit at 10 reports 10 on the trade at 11.05.
            execution.FillAtLimitPrice = true;
            TestHost.Run("order SimulationExecutionProvider SIM2 sell limit 100 10");
            Assert.Equal(10, Last(ExecType.Fill).AvgPx);
        }

        [Fact]
        public void PartialFillsTakeTheSizeOffered()
        {
            execution.PartialFills = true;
            // Only 40 are offered at the 20 ask, so the market buy of 100 takes 40 and stays
            // partially filled.
            Feed("SIM3", Quote(19.9, 30, 20, 40));
            TestHost.Run("order SimulationExecutionProvider SIM3 buy market 100");
            Assert.Equal(40, Last(ExecType.PartialFill).CumQty);
            Feed("SIM3", Quote(19.9, 30, 20.5, 100));
            ExecutionReport fill = Last(ExecType.Fill);
            Assert.Equal(60, fill.LastQty);
            // The remaining 60 fill at the new 20.5 ask: (40·20 + 60·20.5) / 100 = 20.3. It is
            // compared to six decimals so floating-point rounding does not fail it.
            Assert.Equal((40 * 20 + 60 * 20.5) / 100, fill.AvgPx, 6);
        }

        [Fact]
        public void BuyCoverLimitFillsOnTheQuoteThatReachesIt()
        {
            Feed("SIM8", Quote(9.9, 100, 10.1, 100));
            // The limit of 10 is below the 10.1 ask, so the order waits. The next quote's ask of
            // 10 reaches it.
            LimitOrder order = new LimitOrder(execution, PortfolioManager.DefaultPortfolio, InstrumentManager.Instruments["SIM8"], Side.BuyCover, 100, 10);
            order.ClOrdID = "SIM8.cover";
            // The order is built directly with a fixed ClOrdID so the fill can be matched to it,
            // then registered in OrderManager before it is sent.
            order.TransactTime = Clock.Now;
            order.TimeInForce = TimeInForce.Day;
            OrderManager.Orders.All.Add(order);
            ((IExecutionProvider)execution).SendNewOrderSingle(order);
            Feed("SIM8", Quote(9.8, 100, 10, 100));
            Assert.Equal("SIM8.cover", Last(ExecType.Fill).ClOrdID);
        }

        [Fact]
        public void BarModesAndFilter()
        {
            // With quote and trade fills off, only the replayed bars can fill.
            execution.FillOnQuote = execution.FillOnTrade = false;
            execution.FillOnBar = true;
            Feed("SIM4", Bar(10, 12, 9, 11));
            TestHost.Run("order SimulationExecutionProvider SIM4 buy market 10");
            // In LastBarClose mode the market buy fills at once at the close, 11, of the last bar.
            Assert.Equal(11, Last(ExecType.Fill).AvgPx);
            execution.FillOnBarMode = FillOnBarMode.NextBarOpen;
            TestHost.Run("order SimulationExecutionProvider SIM4 buy market 10", "order SimulationExecutionProvider SIM4 buy limit 10 9.5");
            // In NextBarOpen mode both new orders wait for a bar, so the first fill is still the
            // only one.
            Assert.Single(reports, report => report.ExecType == ExecType.Fill);
            // Only one-minute bars fill orders: the five-minute bar goes by.
            execution.BarFilterStr = "True-True,Time,60";
            Feed("SIM4", Bar(8, 9, 7, 8.5, 300));
            Assert.Single(reports, report => report.ExecType == ExecType.Fill);
            Feed("SIM4", Bar(11.5, 12, 9.4, 10));
            // On the bar that passes the filter, the market buy fills at its open, 11.5, and the
            // buy limit at 9.5 because the bar's low of 9.4 reaches it.
            Assert.Equal(new[] { 11, 11.5, 9.5 }, reports.Where(report => report.ExecType == ExecType.Fill).Select(report => report.AvgPx));
        }

        [Fact]
        public void CommissionOfEachFill()
        {
            Feed("SIM5", Trade(20));
            // Each type is applied to a sell of 10 at the 20 trade price.
            double[] commissions = new[] { CommType.PerShare, CommType.Percent, CommType.Absolute }.Select(type =>
            {
                execution.CommissionProvider.CommType = type;
                execution.CommissionProvider.Commission = 0.5;
                TestHost.Run("order SimulationExecutionProvider SIM5 sell market 10");
                return Last(ExecType.Fill).Commission;
            }).ToArray();
            // PerShare gives 0.5 × 10 = 5, Percent gives 0.5% of 200 = 1, and Absolute gives 0.5.
            Assert.Equal(new[] { 5, 1, 0.5 }, commissions);
        }

        [Fact]
        public void OrderEntriesAreEditedAndSentAtTheirTime()
        {
            SimulationExecutionService service = (SimulationExecutionService)ProviderManager.Providers["SimulationExecutionService"];
            Feed("SIM6", Quote(30, 100, 30.2, 100));
            string title = null, row = null;
            // The list editor is opened and its Add button is clicked from code.
            EditorService.Edit(service, "OrderEntries", list =>
            {
                // Add opens EditOrderForm for a new entry; its OK adds the entry to the list.
                Timer timer = new Timer();
                // Clicking Add does not return while the edit form is shown. The timer's Tick is
                // handled by the message loop running during that time, so it can read the form's
                // title and close it with OK.
                timer.Tick += delegate
                {
                    timer.Stop();
                    // Takes the most recently opened form, which is the entry editor.
                    Form edit = Application.OpenForms[Application.OpenForms.Count - 1];
                    title = edit.Text;
                    edit.DialogResult = DialogResult.OK;
                };
                timer.Start();
                SharedDialogsTests.Find<ToolStrip>(list).Items[0].PerformClick();
                return DialogResult.OK;
            });
            DrameTix.Simulation.OrderEntry entry = service.OrderEntries.Single();
            entry.Instrument = InstrumentManager.Instruments["SIM6"];
            entry.OrderQty = 5;
            // The entry comes due 0.3 seconds after this line. The "wait 0.6" below leaves time
            // for it to be sent and filled against the 30.2 ask.
            entry.DateTime = DateTime.Now.AddSeconds(0.3);
            EditorService.Edit(service, "OrderEntries", list =>
            {
                row = SharedDialogsTests.Find<ListView>(list).Items[0].SubItems[1].Text;
                return DialogResult.OK;
            });
            // The service sends due entries only while it is connected.
            TestHost.Run("connect SimulationExecutionService", "wait 0.6", "disconnect SimulationExecutionService");
            Assert.Equal("S658", title);
            Assert.Equal("SIM6", row);
            Assert.Equal("SimulationExecutionService.1", Last(ExecType.Fill).ClOrdID);
            Assert.Equal(30.2, Last(ExecType.Fill).AvgPx);
        }

        [Fact]
        public void PauseHoldsTheObjectTheRunWaitsFor()
        {
            // A separate simulator, so the shared data provider's simulator is left alone.
            Simulator simulator = new Simulator();
            // At user-defined speed the replay waits between objects by their timestamps, here 0.5
            // seconds between the two trades.
            simulator.SimulationMode = SimulationMode.UserDefinedSpeed;
            IDataSeries slow = store.Series.Add("SIMP.Feed" + ++series);
            DateTime time = DateTime.Now;
            slow.Add(time, new Trade(time, 1, 100));
            slow.Add(time.AddSeconds(0.5), new Trade(time.AddSeconds(0.5), 2, 100));
            int raised = 0;
            simulator.NewObject += args => raised++;
            simulator.InputSeries.Add(slow);
            simulator.Start(false);
            Assert.True(TestHost.Until(() => raised == 1));
            simulator.Pause();
            // Sleeps longer than the 0.5-second gap, so without the pause the second trade would
            // already have been raised.
            System.Threading.Thread.Sleep(1000);
            Assert.Equal(1, raised);
            simulator.Continue();
            Assert.True(TestHost.Until(() => raised == 2));
        }

        [Fact]
        public void SimulatorFormDrivesTheSimulator()
        {
            Simulator simulator = data.Simulator;
            List<SimulatorState> states = new List<SimulatorState>();
            string[] series = null;
            // Feeding no objects only makes sure SIM7 exists and starts an empty replay.
            Feed("SIM7");
            simulator.SimulationMode = SimulationMode.UserDefinedSpeed;
            simulator.InputSeries.Clear();
            // Other tests write the framework's store folder: the store is begun anew there.
            TestEnvironment.ClearStore();
            IDataSeries slow = DataManager.AddDataSeries(InstrumentManager.Instruments["SIM7"], "Slow");
            slow.Add(DateTime.Now, Trade(1));
            slow.Add(DateTime.Now.AddMinutes(1), Trade(2));
            simulator.InputSeries.Add(slow);
            // Records every state change, so the sequence of start, pause, continue and stop can
            // be checked at the end.
            EventHandler onStateChanged = (sender, args) => states.Add(simulator.CurrentState);
            simulator.StateChanged += onStateChanged;
            EditorService.Edit(data, "Simulator", form =>
            {
                // Buttons are looked up by their texts. The start button's text changes after a
                // pause.
                Button start = SharedDialogsTests.Find<Button>(form, "S2222");
                start.PerformClick();
                SharedDialogsTests.Find<Button>(form, "S2124").PerformClick();
                Application.DoEvents();
                // The start button continues a paused run; stop ends it.
                Assert.Equal("S2396", start.Text);
                start.PerformClick();
                SharedDialogsTests.Find<Button>(form, "S2192").PerformClick();
                // Pumps messages until the stopped state arrives, with a limit of 5000.
                SharedDialogsTests.Pump(() => simulator.CurrentState == SimulatorState.Stopped, 5000);
                // The picker of the input series lists the store's series.
                using (Form picker = new DataSeriesSelection.DataSeriesPickerForm())
                    series = SharedDialogsTests.Find<ListView>(picker).Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                return DialogResult.Cancel;
            });
            // The shared simulator goes back to MaxSpeed, so other tests' Feed calls are not
            // slowed down.
            simulator.SimulationMode = SimulationMode.MaxSpeed;
            simulator.StateChanged -= onStateChanged;
            Assert.Equal(new[] { SimulatorState.Running, SimulatorState.Paused, SimulatorState.Running, SimulatorState.Stopped }, states.ToArray());
            Assert.Contains("SIM7.Slow", series);
        }
    }
}

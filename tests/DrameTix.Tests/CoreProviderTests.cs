/*
 * CoreTestProvider is a minimal provider. Its settings results come from two public fields,
 * OnConnect counts its calls, and public methods raise the protected trade and execution-report
 * paths. The tests feed it to the static ProviderManager, OrderManager and Clock, which every test
 * shares. Each test uses its own Id from 201 to 206 and its own symbols so that no test sees
 * another's registration. Checks follow the events a provider raises: Error, StatusChanged,
 * Connected, OrderCancelReject.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DrameTix.Data;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Pricers;
using DrameTix.Providers;
using Xunit;

namespace DrameTix.Tests
{
    /// <summary>
    /// A provider as the plug-ins write them: settings checked in OnValidateSettings, connected
    /// in OnConnect.
    /// </summary>
    internal class CoreTestProvider : Provider, IMarketDataProvider, IExecutionProvider
    {
        /// <summary>
        /// Id and Name are fixed at construction. ProviderManager looks the provider up by either.
        /// </summary>
        private readonly byte id;
        private readonly string name;
        /// <summary>
        /// A non-null value is added as an error or a warning on each settings check. Null adds
        /// nothing.
        /// </summary>
        public string SettingError, SettingWarning;
        /// <summary>
        /// Counts the calls that got past the settings check and the Id check into OnConnect.
        /// </summary>
        public int Connects;

        public CoreTestProvider(byte id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public override byte Id { get { return id; } }

        public override string Name { get { return name; } }

        protected override void OnValidateSettings(ProviderSettingErrorList errors)
        {
            if (SettingError != null)
                errors.AddError(SettingError);
            if (SettingWarning != null)
                errors.AddWarning(SettingWarning);
        }

        /// <summary>
        /// Both statuses are set in turn, so StatusChanged is raised twice, Connecting then
        /// Connected, before Connected.
        /// </summary>
        protected override void OnConnect()
        {
            Connects++;
            SetStatus(ProviderStatus.Connecting);
            SetStatus(ProviderStatus.Connected);
        }

        /// <summary>
        /// Makes the protected OnNewTrade callable from a test. The instrument's last trade is
        /// updated through it.
        /// </summary>
        public void EmitTrade(IFIXInstrument instrument, Trade trade)
        {
            OnNewTrade(instrument, trade);
        }

        /// <summary>
        /// Builds a bare report with just the order ids, the exec type and the cumulative quantity,
        /// and passes it to OnExecutionReport, where the order manager matches it to an order.
        /// </summary>
        public void EmitReport(string clOrdID, string origClOrdID, ExecType execType, double cumQty)
        {
            ExecutionReport report = new ExecutionReport();
            report.ClOrdID = clOrdID;
            report.OrigClOrdID = origClOrdID;
            report.ExecType = execType;
            report.CumQty = cumQty;
            OnExecutionReport(report);
        }
    }

    public class CoreProviderTests
    {
        [Fact]
        public void ProviderManagerKeepsOneProviderPerId()
        {
            // Adding the same object twice succeeds. A second object with the same Id is refused,
            // so the first keeps both its Id and its name.
            CoreTestProvider provider = new CoreTestProvider(201, "CoreTest201");
            Assert.True(ProviderManager.Add(provider));
            Assert.True(ProviderManager.Add(provider));
            CoreTestProvider other = new CoreTestProvider(201, "CoreTest201b");
            Assert.False(ProviderManager.Add(other));

            Assert.Same(provider, ProviderManager.Providers[(byte)201]);
            Assert.False(ProviderManager.Providers.Contains("CoreTest201b"));
            Assert.Same(provider, ProviderManager.ExecutionProviders["CoreTest201"]);
            Assert.Same(provider, ProviderManager.MarketDataProviders[(byte)201]);
            // The provider implements only the market data and execution interfaces, so the
            // historical list gives null for its Id.
            Assert.Null(ProviderManager.HistoricalDataProviders[(byte)201]);

            // Connect of the provider whose Id is taken stops with an error.
            List<ProviderError> errors = new List<ProviderError>();
            // The refused provider's Connect raises exactly one Error naming itself and never
            // reaches OnConnect.
            other.Error += e => errors.Add(e.Error);
            other.Connect();
            Assert.Equal(0, other.Connects);
            Assert.Same(other, Assert.Single(errors).Provider);
        }

        [Fact]
        public void ConnectChecksSettingsThenRaisesStatusEvents()
        {
            CoreTestProvider provider = new CoreTestProvider(202, "CoreTest202");
            List<object> events = new List<object>();
            provider.Error += e => events.Add("error " + e.Error.Message);
            provider.StatusChanged += (s, e) => events.Add(provider.Status);
            provider.Connected += (s, e) => events.Add("connected");

            // The provider is never added to ProviderManager, so only the settings decide here.
            provider.SettingError = "Host is empty";
            provider.SettingWarning = "Port is default";
            provider.Connect();
            // Each check result arrives as an Error event, and a warning's message is prefixed
            // "Warning: ". An error stops Connect before any status change.
            Assert.Equal(new object[] { "error Host is empty", "error Warning: Port is default" }, events);
            Assert.Equal(0, provider.Connects);
            Assert.False(provider.IsConnected);

            // Warnings alone don't stop the connection; a second Connect runs again.
            events.Clear();
            provider.SettingError = null;
            // With only a warning, the warning is still raised first, then both statuses and
            // Connected, in that order.
            provider.Connect(1000);
            Assert.Equal(new object[] { "error Warning: Port is default", ProviderStatus.Connecting, ProviderStatus.Connected, "connected" }, events);
            Assert.True(provider.IsConnected);
            // Connect on a connected provider calls OnConnect again, so the count reaches 2.
            provider.Connect();
            Assert.Equal(2, provider.Connects);
        }

        [Fact]
        public void CancelAndReplaceWhileDisconnectedAreRejectedUnderTheirOwnClOrdID()
        {
            CoreTestProvider provider = new CoreTestProvider(206, "CoreTest206");
            List<OrderCancelReject> rejects = new List<OrderCancelReject>();
            provider.OrderCancelReject += (s, e) => rejects.Add(e.OrderCancelReject);
            // The provider is not connected and not registered. Each request comes back as a
            // reject that keeps the request's own ClOrdID and its OrigClOrdID.
            provider.SendOrderCancelRequest(new OrderCancelRequest { ClOrdID = "CORE.C2", OrigClOrdID = "CORE.C1" });
            provider.SendOrderCancelReplaceRequest(new OrderCancelReplaceRequest { ClOrdID = "CORE.C3", OrigClOrdID = "CORE.C1" });
            Assert.Equal(2, rejects.Count);
            Assert.Equal(new string[] { "CORE.C2", "CORE.C1" }, new string[] { rejects[0].ClOrdID, rejects[0].OrigClOrdID });
            Assert.Equal(new string[] { "CORE.C3", "CORE.C1" }, new string[] { rejects[1].ClOrdID, rejects[1].OrigClOrdID });
        }

        [Fact]
        public void IndexPricerPricesTheLegsFromTheirLastTrades()
        {
            CoreTestProvider provider = new CoreTestProvider(203, "CoreTest203");
            ProviderManager.Add(provider);
            Instrument a = new Instrument("CORE.PA", "CS");
            Instrument b = new Instrument("CORE.PB", "CS");
            // These trades set each instrument's Trade, which IndexPricer reads.
            provider.EmitTrade(a, new Trade(Clock.Now, 10.0, 1));
            provider.EmitTrade(b, new Trade(Clock.Now, 15.0, 1));
            Assert.Equal(15.0, b.Trade.Price);

            Instrument spread = new Instrument("CORE.PAB", "MLEG");
            spread.AddGroup(new Leg(a, '1', 2.0));
            spread.AddGroup(new Leg(b, '2', 1.0));
            spread.Pricer = new IndexPricer();
            // Side '1' adds and side '2' subtracts the weighted last price: 2 × 10 − 1 × 15 = 5.
            // The overload with a time gives the same price.
            Assert.Equal(5.0, spread.Price());
            Assert.Equal(5.0, spread.Price(DateTime.Now));

            // A third leg with side '9' makes pricing throw ApplicationException.
            spread.AddGroup(new Leg(b, '9', 1.0));
            Assert.Throws<ApplicationException>(() => spread.Price());
        }

        [Fact]
        public void ReportsFindAnOrderUnderTheClOrdIDOfItsLastReplace()
        {
            CoreTestProvider provider = new CoreTestProvider(205, "CoreTest205");
            ProviderManager.Add(provider);
            SingleOrder order = new LimitOrder(provider, null, new Instrument("CORE.R", "CS"), Side.Buy, 5, 10);
            order.ClOrdID = "CORE.R1";
            // The order is registered only under CORE.R1. Each Replace report moves it to its new
            // ClOrdID: R1 to R2 to R3.
            OrderManager.Orders.All.Add(order);
            provider.EmitReport("CORE.R2", "CORE.R1", ExecType.Replace, 0);
            provider.EmitReport("CORE.R3", "CORE.R2", ExecType.Replace, 0);
            // The fill under CORE.R3 reaches the order through that chain and sets its CumQty to
            // 4.
            provider.EmitReport("CORE.R3", null, ExecType.PartialFill, 4);
            Assert.Equal(4, order.CumQty);
        }

        [Fact]
        public void ClockRemindersFireAtTheirTimeUnlessRemoved()
        {
            List<ReminderEventArgs> fired = new List<ReminderEventArgs>();
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Reminders may fire off the test thread, so both handlers lock the list and the kept
            // one signals the wait.
            ReminderEventHandler kept = e => { lock (fired) fired.Add(e); done.Set(); };
            ReminderEventHandler removed = e => { lock (fired) fired.Add(e); };
            DateTime time = Clock.Now.AddMilliseconds(300);
            // The removed reminder is due 100 ms before the kept one. Had RemoveReminder not
            // worked, it would be in the list by the time the kept one fires.
            Clock.AddReminder(removed, time.AddMilliseconds(-100), "removed");
            Clock.AddReminder(kept, time, "kept");
            Clock.RemoveReminder(removed);

            Assert.True(done.Wait(5000));
            Assert.True(Clock.Now >= time);
            // Gives any late callback time to land before the single-entry check.
            Thread.Sleep(200);
            ReminderEventArgs e1 = Assert.Single(fired);
            // SignalTime is the scheduled time, not the moment the handler ran.
            Assert.Equal(time, e1.SignalTime);
            Assert.Equal("kept", e1.Data);
        }
    }
}

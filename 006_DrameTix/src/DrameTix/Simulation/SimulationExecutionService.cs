/*
 * Connecting plans the entries as clock reminders, each carrying its entry as data. When a
 * reminder is due, OnReminder looks up the execution provider by the name in the settings, builds
 * an order from the entry and sends it. Reloading and disconnecting both remove the reminders of
 * OnReminder before anything else happens.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading;
using DrameTix.Execution;
using DrameTix.Providers;

namespace DrameTix.Simulation
{
    /// <summary>
    /// Sends its order entries at their times while connected: each enabled entry whose time is
    /// still to come becomes an order, sent through the execution provider named in the settings.
    /// </summary>
    public class SimulationExecutionService : Provider
    {
        private OrderEntryList orderEntries = new OrderEntryList();
        /// <summary>
        /// Counts the orders sent, shared by all reminders of this service. Interlocked.Increment
        /// starts it at 1, so the first order is "SimulationExecutionService.1" and the next is
        /// ".2".
        /// </summary>
        private int nextId;

        public override byte Id
        {
            get { return 3; }
        }

        public override string Name
        {
            get { return "SimulationExecutionService"; }
        }

        public SimulationExecutionService()
        {
            // The default target is the simulated fill provider. The name is only looked up when a
            // reminder fires, so changing it while connected affects later orders.
            ExecutionProvider = "SimulationExecutionProvider";
            ProviderManager.Add(this);
        }

        [Category(CATEGORY_SETTINGS), Editor(typeof(OrderEntryEditors.OrderEntryEditor), typeof(UITypeEditor))]
        public OrderEntryList OrderEntries
        {
            get { return orderEntries; }
        }

        [Category(CATEGORY_SETTINGS), DefaultValue("SimulationExecutionProvider")]
        public string ExecutionProvider { get; set; }

        protected override void OnConnect()
        {
            SetStatus(ProviderStatus.Connected);
            // This runs after the status is set to Connected, because ReloadOrderEntries returns
            // without planning anything while IsConnected is false.
            ReloadOrderEntries();
        }

        protected override void OnDisconnect()
        {
            Clock.RemoveReminder(OnReminder);
            SetStatus(ProviderStatus.Disconnected);
        }

        /// <summary>
        /// Plans the entries again, after they have been edited.
        /// </summary>
        public void ReloadOrderEntries()
        {
            // Reminders are removed before the connection check, so a reload while disconnected
            // still clears the old plan.
            Clock.RemoveReminder(OnReminder);
            if (!IsConnected)
                return;
            // Only enabled entries strictly after Clock.Now are planned. An entry at 09:30 with
            // the clock at 09:30 is skipped and never sent.
            foreach (OrderEntry entry in orderEntries)
                if (entry.Enabled && entry.DateTime > Clock.Now)
                    Clock.AddReminder(OnReminder, entry.DateTime, entry);
        }

        private void OnReminder(ReminderEventArgs args)
        {
            OrderEntry entry = (OrderEntry)args.Data;
            IExecutionProvider provider = ProviderManager.ExecutionProviders[ExecutionProvider];
            // A missing provider fails only this entry and is reported through OnError. Later
            // reminders look the name up again.
            if (provider == null)
            {
                OnError("No execution provider {0}", ExecutionProvider);
                return;
            }
            SingleOrder order = new SingleOrder();
            order.ClOrdID = Name + "." + Interlocked.Increment(ref nextId);
            order.Provider = provider;
            order.Instrument = entry.Instrument;
            order.Side = entry.Side;
            order.OrdType = entry.OrdType;
            order.OrderQty = entry.OrderQty;
            order.Price = entry.Price;
            order.StopPx = entry.StopPx;
            order.Text = entry.Text;
            order.TransactTime = Clock.Now;
            OrderManager.Orders.All.Add(order);
            provider.SendNewOrderSingle(order);
        }
    }
}

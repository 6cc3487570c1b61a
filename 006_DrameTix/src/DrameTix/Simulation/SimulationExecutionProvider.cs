using System.Collections.Generic;
using System.ComponentModel;
using DrameTix.FIX;
using DrameTix.Providers;
using OrderFillSimulation;

namespace DrameTix.Simulation
{
    /// <summary>
    /// Fills orders in process from the market data of their instruments. Each order accepted
    /// gets a New report and a SimulatedOrderFiller, which fills it from quotes, trades or bars as
    /// the settings say; cancel and replace go to the filler of the order's ClOrdID, and a request
    /// for an order with no filler (unknown or done) is refused with a cancel reject.
    /// </summary>
    public class SimulationExecutionProvider : Provider, IExecutionProvider
    {
        /// <summary>
        /// The filler of each working order by its ClOrdID: a filler adds itself when it starts
        /// and removes itself when its order is done or replaced.
        /// </summary>
        internal Dictionary<string, SimulatedOrderFiller> fillers = new Dictionary<string, SimulatedOrderFiller>();

        private BarFilter barFilter = new BarFilter();

        public override byte Id
        {
            get { return 2; }
        }

        public override string Name
        {
            get { return "SimulationExecutionProvider"; }
        }

        public SimulationExecutionProvider()
        {
            ProviderManager.Add(this);
        }

        protected override void OnInitSettings()
        {
            FillOnQuote = true;
            FillOnTrade = true;
            TriggerOnQuote = true;
            TriggerOnTrade = true;
            CommissionProvider = new CommissionProvider();
            SlippageProvider = new SlippageProvider();
        }

        [Category(CATEGORY_SETTINGS), DefaultValue(true)]
        public bool FillOnQuote { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(FillOnQuoteMode.LastQuote)]
        public FillOnQuoteMode FillOnQuoteMode { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(true)]
        public bool FillOnTrade { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(FillOnTradeMode.LastTrade)]
        public FillOnTradeMode FillOnTradeMode { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool FillOnBar { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(FillOnBarMode.LastBarClose)]
        public FillOnBarMode FillOnBarMode { get; set; }

        /// <summary>
        /// The feeds that trigger a stop limit or trailing order before it can fill.
        /// </summary>
        [Category(CATEGORY_SETTINGS), DefaultValue(true)]
        public bool TriggerOnQuote { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(true)]
        public bool TriggerOnTrade { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool TriggerOnBar { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool FillAtLimitPrice { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool FillAtStopPrice { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool PartialFills { get; set; }

        [Category(CATEGORY_SETTINGS), DefaultValue(false)]
        public bool FillAtWorstQuoteRate { get; set; }

        [Category(CATEGORY_SETTINGS)]
        public BarFilter BarFilter
        {
            get { return barFilter; }
        }

        /// <summary>
        /// The bar filter as text ("True-True,Time,60"), as BarFilter writes and reads it.
        /// </summary>
        [Browsable(false)]
        public string BarFilterStr
        {
            get { return barFilter.ToString(); }
            set { barFilter.Load(value); }
        }

        [Category(CATEGORY_SETTINGS)]
        public ICommissionProvider CommissionProvider { get; set; }

        [Category(CATEGORY_SETTINGS)]
        public ISlippageProvider SlippageProvider { get; set; }

        protected override void OnConnect()
        {
            SetStatus(ProviderStatus.Connected);
        }

        protected override void OnDisconnect()
        {
            SetStatus(ProviderStatus.Disconnected);
        }

        protected override void OnSend(NewOrderSingle order)
        {
            ExecutionReport report = new ExecutionReport();
            report.TransactTime = Clock.Now;
            report.ClOrdID = order.ClOrdID;
            report.ExecType = ExecType.New;
            report.OrdStatus = OrdStatus.New;
            report.Symbol = order.Symbol;
            report.Side = order.Side;
            report.OrdType = order.OrdType;
            report.OrderQty = order.OrderQty;
            report.Price = order.Price;
            report.StopPx = order.StopPx;
            report.LeavesQty = order.OrderQty;
            report.Text = order.Text;
            EmitExecutionReport(report);
            new SimulatedOrderFiller(this, order);
        }

        protected override void OnSend(OrderCancelRequest request)
        {
            SimulatedOrderFiller filler;
            if (fillers.TryGetValue(request.OrigClOrdID, out filler))
                filler.ExpireOrder();
            else
                Reject(request, CxlRejReason.UnknownOrder, "No working order {0}", request.OrigClOrdID);
        }

        protected override void OnSend(OrderCancelReplaceRequest request)
        {
            SimulatedOrderFiller filler;
            if (fillers.TryGetValue(request.OrigClOrdID, out filler))
                filler.ReplaceOrder(request);
            else
                Reject(request, CxlRejReason.UnknownOrder, "No working order {0}", request.OrigClOrdID);
        }

        /// <summary>
        /// Sends a report of a filler.
        /// </summary>
        internal void EmitExecutionReport(ExecutionReport report)
        {
            OnExecutionReport(report);
        }
    }
}

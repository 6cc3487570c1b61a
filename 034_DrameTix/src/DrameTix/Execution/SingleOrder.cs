using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace DrameTix.Execution
{
    /// <summary>
    /// An order for one instrument, sent through an execution provider and booked to a
    /// portfolio. Setting the instrument writes its symbol (and its security type, exchange and
    /// currency where it has them) into the order's FIX fields, where providers read them.
    /// </summary>
    public class SingleOrder : NewOrderSingle, IOrder
    {
        private Instrument instrument;
        private IExecutionProvider provider;
        private Portfolio portfolio;
        private double cumQty;

        public SingleOrder()
        {
            OrdStatus = OrdStatus.PendingNew;
        }

        public Instrument Instrument
        {
            get { return this.instrument; }
            set
            {
                this.instrument = value;
                if (value == null)
                    return;
                this.Symbol = value.Symbol;
                if (value.ContainsField(FIXFields.SecurityType))
                    this.SecurityType = value.SecurityType;
                if (value.ContainsField(FIXFields.SecurityExchange))
                    this.SecurityExchange = value.SecurityExchange;
                if (value.ContainsField(FIXFields.Currency))
                    this.Currency = value.Currency;
            }
        }

        public IExecutionProvider Provider
        {
            get { return this.provider; }
            set { this.provider = value; }
        }

        public Portfolio Portfolio
        {
            get { return this.portfolio; }
            set { this.portfolio = value; }
        }

        /// <summary>
        /// The quantity filled so far; 0 until a fill is booked to the order.
        /// </summary>
        public double CumQty
        {
            get { return this.cumQty; }
            set { this.cumQty = value; }
        }

        // The rest of the order's state, as the execution reports of its provider give it; the
        // status, pending new until the first report, is kept in its FIX field as the others are.

        public OrdStatus OrdStatus
        {
            get { return FIXOrdStatus.FromFIX(GetCharValue(FIXFields.OrdStatus)); }
            private set { SetCharValue(FIXFields.OrdStatus, FIXOrdStatus.ToFIX(value)); }
        }

        public double LeavesQty { get; private set; }

        public double AvgPx { get; private set; }

        public bool IsDone
        {
            get { return OrdStatus == OrdStatus.Filled || OrdStatus == OrdStatus.Cancelled || OrdStatus == OrdStatus.Rejected; }
        }

        /// <summary>
        /// Takes the state of a report for this order; a replace also gives the order its new
        /// quantity and prices.
        /// </summary>
        public void OnExecutionReport(ExecutionReport report)
        {
            OrdStatus = report.OrdStatus;
            CumQty = report.CumQty;
            LeavesQty = report.LeavesQty;
            AvgPx = report.AvgPx;
            if (report.ExecType == ExecType.Replace)
            {
                OrderQty = report.OrderQty;
                Price = report.Price;
                StopPx = report.StopPx;
            }
        }

        // How the simulated execution fills the order: FillOnBarMode and StrategyFill, where set,
        // take the place of the provider's settings; a stop limit or trailing order is
        // IsStopLimitReady once its stop has been reached.

        public int FillOnBarMode
        {
            get { return GetIntValue(FIXFields.FillOnBarMode); }
            set { SetIntValue(FIXFields.FillOnBarMode, value); }
        }

        public bool StrategyFill
        {
            get { return GetBoolValue(FIXFields.StrategyFill); }
            set { SetBoolValue(FIXFields.StrategyFill, value); }
        }

        public double StrategyPrice { get; set; }

        public string StrategyComponent { get; set; }

        public bool ForceMarketOrder { get; set; }

        public bool IsStopLimitReady { get; set; }
    }
}

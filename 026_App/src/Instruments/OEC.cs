/*
 * Tracks per-instrument position state and averages the fills of single orders. InstrumentHolder
 * keeps a FIX instrument reference that only its protected constructor assigns, and PositionState
 * builds on it with flags, money amounts and counters that start at zero and change only through
 * public setters. OrderAverage reads the client order id and quantity from a new order, then
 * MergeFill folds each fill into a quantity-weighted average price while moving quantity from
 * remaining to filled.
 */
namespace Instruments {
    class InstrumentHolder {
        DrameTix.FIX.IFIXInstrument instrument = null;
        protected InstrumentHolder(DrameTix.FIX.IFIXInstrument o) {
            this.SetInstrument(o);
        }
        public DrameTix.FIX.IFIXInstrument Instrument() {
            return this.instrument;
        }
        /// <summary>
        /// Private, so the instrument can be set only during construction and cannot be replaced
        /// later.
        /// </summary>
        void SetInstrument(DrameTix.FIX.IFIXInstrument o) {
            instrument = o;
        }
    }
}

namespace Positions {
    using Instruments;

    class PositionState : InstrumentHolder {
        bool isActive = false;
        bool isClosed = false;
        double balance = 0d;
        double marketValue = 0d;
        double margin = 0d;
        int buyCount = 0;
        int sellCount = 0;
        int openCount = 0;
        /// <summary>
        /// Resets every field through its setter to the same values the field initializers already
        /// give, so a new position starts inactive, open and with zero amounts and counts.
        /// </summary>
        public PositionState(DrameTix.FIX.IFIXInstrument o) : base(o) {
            this.SetIsActive(false);
            this.SetIsClosed(false);
            this.SetBalance(0d);
            this.SetMarketValue(0d);
            this.SetMargin(0d);
            this.SetBuyCount(0);
            this.SetSellCount(0);
            this.SetOpenCount(0);
        }
        public bool IsActive() {
            return this.isActive;
        }
        public void SetIsActive(bool o) {
            isActive = o;
        }
        public bool IsClosed() {
            return isClosed;
        }
        public void SetIsClosed(bool o) {
            isClosed = o;
        }
        public double Balance() {
            return balance;
        }
        public void SetBalance(double o) {
            balance = o;
        }
        public double MarketValue() {
            return marketValue;
        }
        public void SetMarketValue(double o) {
            marketValue = o;
        }
        public double Margin() {
            return margin;
        }
        public void SetMargin(double o) {
            margin = o;
        }
        public int BuyCount() {
            return buyCount;
        }
        public void SetBuyCount(int o) {
            buyCount = o;
        }
        public int SellCount() {
            return sellCount;
        }
        public void SetSellCount(int o) {
            sellCount = o;
        }
        public int OpenCount() {
            return openCount;
        }
        public void SetOpenCount(int o) {
            openCount = o;
        }
    }
}

namespace Orders {
    class OrderAverage {
        DrameTix.FIX.NewOrderSingle order = null;
        string clOrdId;
        int orderQty = 0;
        int filledQty = 0;
        double avgPrice = 0d;
        public OrderAverage(DrameTix.FIX.NewOrderSingle o) {
            this.SetOrder(o);
            // Both casts need o to be a FIXNewOrderSingle at runtime; any other NewOrderSingle
            // throws InvalidCastException, and a null o throws on the member access.
            this.SetClOrdId(((DrameTix.FIX.FIXNewOrderSingle)o).ClOrdID);
            // The explicit int cast drops any fractional part of the order quantity.
            this.SetOrderQty((int)((DrameTix.FIX.FIXNewOrderSingle)o).OrderQty);
            this.SetFilledQty(0);
            this.SetAvgPrice(0d);
        }
        public DrameTix.FIX.NewOrderSingle Order() {
            return this.order;
        }
        void SetOrder(DrameTix.FIX.NewOrderSingle o) {
            order = o;
        }
        public string ClOrdId() {
            return this.clOrdId;
        }
        public void SetClOrdId(string o) {
            clOrdId = o;
        }
        public int OrderQty() {
            return this.orderQty;
        }
        public void SetOrderQty(int o) {
            orderQty = o;
        }
        public int FilledQty() {
            return this.filledQty;
        }
        void SetFilledQty(int o) {
            filledQty = o;
        }
        public double AvgPrice() {
            return this.avgPrice;
        }
        void SetAvgPrice(double o) {
            avgPrice = o;
        }
        /// <summary>
        /// o is the fill price and s the fill quantity. The average is computed before FilledQty
        /// changes, because the formula needs the old filled amount: with 10 filled at 100 and a
        /// fill of 5 at 106, (1000 + 530) / 15 gives 102. If both the filled amount and s are zero,
        /// the double division gives NaN.
        /// </summary>
        public void MergeFill(double o, int s) {
            this.SetAvgPrice((this.AvgPrice() * this.FilledQty() + o * s) / (this.FilledQty() + s));
            // OrderQty becomes the quantity still open, for example 20 turns into 15 after that
            // fill, and nothing keeps it from going below zero.
            this.SetOrderQty(this.OrderQty() - s);
            this.SetFilledQty(this.FilledQty() + s);
        }
    }
}

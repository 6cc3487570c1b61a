/*
 * Tracks the running state of one order built from a new-order message: its client order ids,
 * quantity, limit and stop prices, fill totals and any pending cancel or replace request. The
 * constructor copies the starting values from the message. ApplyFill then folds each execution
 * into the average price, filled quantity and open quantity. Public setters let callers change
 * ids, quantity, prices and open quantity directly.
 */
namespace Orders {
    using DrameTix;
    using DrameTix.FIX;

    internal class OrderTracker {
        public OrderTracker(NewOrderSingle o) {
            this.SetOrder(o);
            // The message is cast to the FIX form for every field, so any other NewOrderSingle
            // type throws InvalidCastException here.
            this.SetClOrdId(((FIXNewOrderSingle)o).ClOrdID);
            this.SetOrigClOrdId(null);
            // The cast to int drops any fractional part of the quantity.
            this.SetOrderQty((int)((FIXNewOrderSingle)o).OrderQty);
            this.SetPrice(((FIXNewOrderSingle)o).Price);
            this.SetStopPrice(((FIXNewOrderSingle)o).StopPx);
            // Nothing is filled yet, so the whole quantity starts open.
            this.SetAvgPx(0.0);
            this.SetCumQty(0);
            this.SetLeavesQty((int)((FIXNewOrderSingle)o).OrderQty);
            this.SetCancelRequest(null);
            this.SetReplaceRequest(null);
        }

        public NewOrderSingle GetOrder() {
            return this.order;
        }

        private void SetOrder(NewOrderSingle value) {
            this.order = value;
        }

        public string GetClOrdId() {
            return this.clOrdId;
        }

        public void SetClOrdId(string value) {
            this.clOrdId = value;
        }

        public string GetOrigClOrdId() {
            return this.origClOrdId;
        }

        public void SetOrigClOrdId(string value) {
            this.origClOrdId = value;
        }

        public int GetOrderQty() {
            return this.orderQty;
        }

        public void SetOrderQty(int value) {
            this.orderQty = value;
        }

        public double GetPrice() {
            return this.price;
        }

        public void SetPrice(double value) {
            this.price = value;
        }

        public double GetStopPrice() {
            return this.stopPrice;
        }

        public void SetStopPrice(double value) {
            this.stopPrice = value;
        }

        public double GetAvgPx() {
            return this.avgPx;
        }

        /// <summary>
        /// Only the constructor and ApplyFill change the average price and filled quantity.
        /// </summary>
        private void SetAvgPx(double value) {
            this.avgPx = value;
        }

        public int GetCumQty() {
            return this.cumQty;
        }

        private void SetCumQty(int value) {
            this.cumQty = value;
        }

        public int GetLeavesQty() {
            return this.leavesQty;
        }

        /// <summary>
        /// Open quantity can also be set from outside, so it need not equal order quantity minus
        /// filled quantity.
        /// </summary>
        public void SetLeavesQty(int value) {
            this.leavesQty = value;
        }

        public OrderCancelRequest GetCancelRequest() {
            return this.cancelRequest;
        }

        public void SetCancelRequest(OrderCancelRequest value) {
            this.cancelRequest = value;
        }

        public OrderCancelReplaceRequest GetReplaceRequest() {
            return this.replaceRequest;
        }

        public void SetReplaceRequest(OrderCancelReplaceRequest value) {
            this.replaceRequest = value;
        }

        /// <summary>
        /// The average price must be computed before the filled quantity grows, because it weights
        /// the old average by the old filled quantity. For example, 100 at 10 gives an average of
        /// 10; then 50 at 13 gives (10*100 + 13*50)/150 = 11.
        /// </summary>
        public void ApplyFill(double p, int q) {
            // With q of 0 and no earlier fills this is 0/0 in double arithmetic and gives NaN.
            // Open quantity is not clamped and goes below zero if q exceeds it.
            this.SetAvgPx((this.GetAvgPx() * this.GetCumQty() + p * q) / (this.GetCumQty() + q));
            this.SetCumQty(this.GetCumQty() + q);
            this.SetLeavesQty(this.GetLeavesQty() - q);
        }

        private NewOrderSingle order;
        private string clOrdId;
        private string origClOrdId;
        private int orderQty;
        private double price;
        private double stopPrice;
        private double avgPx;
        private int cumQty;
        private int leavesQty;
        private OrderCancelRequest cancelRequest;
        private OrderCancelReplaceRequest replaceRequest;
    }
}

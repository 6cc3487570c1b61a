/*
 * Tracks one order: the originating NewOrderSingle, any cancel or cancel/replace request attached
 * later through the public setters, its identifiers, and running fill totals. The constructor
 * starts the order with no fills and its whole quantity outstanding. Each ApplyFill then folds one
 * execution into the volume-weighted average price, adds to the filled quantity and subtracts from
 * the remaining one. Average price, filled quantity and the original order can only be changed
 * from inside the class.
 */
using DrameTix.FIX;

namespace Orders
{
    /// <summary>
    /// 记录报单是否成交
    /// </summary>
    class OrderTracker
    {
        /// <summary>
        /// new new order
        /// </summary>
        private NewOrderSingle newOrderSingle;
        /// <summary>
        /// cancle order
        /// </summary>
        private OrderCancelRequest cancelRequest;
         /// <summary>
        /// update order
        /// </summary>
        private OrderCancelReplaceRequest cancelReplaceRequest;
        /// <summary>
        /// the OrderID
        /// </summary>
        private string clOrdId;
        /// <summary>
        /// the SessionID
        /// </summary>
        private string origClOrdId;
        /// <summary>
        /// the avg execPrice
        /// </summary>
        private double avgPx;
        /// <summary>
        /// the make deal volume
        /// </summary>
        private int cumQty;
        /// <summary>
        /// the order remain volume 
        /// </summary>
        private int leavesQty;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="order">the order</param>
        /// <param name="sessionId">sessionID</param>
        public OrderTracker(NewOrderSingle order,string sessionId)
        {
            SetNewOrderSingle(order);
            // The cancel request starts as null, and cancelReplaceRequest is not set here, so it
            // keeps its default of null.
            SetCancelRequest(null);
            SetClOrdId(order.ClOrdID);
            // origClOrdId takes the sessionId argument.
            SetOrigClOrdId(sessionId);
            SetAvgPx(0);
            SetCumQty(0);
            // The whole order quantity starts as remaining, converted to int by the cast.
            SetLeavesQty((int)order.OrderQty);
        }

        public NewOrderSingle GetNewOrderSingle()
        {
            return newOrderSingle;
        }

        private void SetNewOrderSingle(NewOrderSingle value)
        {
            newOrderSingle = value;
        }

        public OrderCancelRequest GetCancelRequest()
        {
            return cancelRequest;
        }

        public void SetCancelRequest(OrderCancelRequest value)
        {
            cancelRequest = value;
        }

        public OrderCancelReplaceRequest GetCancelReplaceRequest()
        {
            return cancelReplaceRequest;
        }

        public void SetCancelReplaceRequest(OrderCancelReplaceRequest value)
        {
            cancelReplaceRequest = value;
        }

        public string GetClOrdId()
        {
            return clOrdId;
        }

        public void SetClOrdId(string value)
        {
            clOrdId = value;
        }

        public string GetOrigClOrdId()
        {
            return origClOrdId;
        }

        public void SetOrigClOrdId(string value)
        {
            origClOrdId = value;
        }

        public double GetAvgPx()
        {
            return avgPx;
        }

        private void SetAvgPx(double value)
        {
            avgPx = value;
        }

        public int GetCumQty()
        {
            return cumQty;
        }

        private void SetCumQty(int value)
        {
            cumQty = value;
        }

        public int GetLeavesQty()
        {
            return leavesQty;
        }

        public void SetLeavesQty(int value)
        {
            leavesQty = value;
        }

        /// <summary>
        /// The new average weights the old one by the quantity already filled. For example, avgPx
        /// 10 over cumQty 100 plus a fill of 50 at 13 gives (1000 + 650) / 150 = 11.
        /// </summary>
        public void ApplyFill(double price, int qty)
        {
            // recalculate the avg execPrice
            SetAvgPx((GetAvgPx() * GetCumQty() + price * qty) / (GetCumQty() + qty));
            // The filled quantity is raised only after the average is computed, because the
            // average uses the old cumQty as its weight.
            SetCumQty(GetCumQty() + qty);
            // The remaining quantity falls by the filled amount, e.g. 200 left after a fill of 50
            // becomes 150.
            SetLeavesQty(GetLeavesQty() - qty);
        }
    }
}

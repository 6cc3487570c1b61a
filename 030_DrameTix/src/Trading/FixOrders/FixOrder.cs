/*
 * Holds the state of one FIX order on an instrument with a price multiplier. The constructor
 * copies the identifier, side, type, time in force, quantity and prices from a NewOrderSingle and
 * starts the order unfilled, with the whole quantity still left. Fills are folded in through
 * ApplyFill, which keeps a quantity-weighted average price and moves quantity from leaves to
 * cumulative. Side, order type, time in force, average price and cumulative quantity have private
 * setters, so only the constructor and ApplyFill change them. Identifiers, quantities, prices and
 * the pending cancel or cancel/replace requests can also be set from outside.
 */
using System.Runtime.CompilerServices;

using DrameTix.FIX;
using DrameTix.Instruments;

namespace Trading.FixOrders
{
    internal class FixOrder : MultiplierInstruments.MultiplierInstrument
    {
        /// <summary>
        /// Filled from ClOrdID at construction; the public setter lets callers replace it
        /// afterwards.
        /// </summary>
        private string clOrderId;

        /// <summary>
        /// Stays null from construction until a caller sets it through SetOrigClOrderId.
        /// </summary>
        private string origClOrderId;

        private Side side;

        private OrdType ordType;

        private TimeInForce timeInForce;

        private int orderQty;

        private double price;

        private double stopPrice;

        /// <summary>
        /// Quantity-weighted average of all fill prices applied so far; it is 0.0 before the first
        /// fill.
        /// </summary>
        private double avgPx;

        private int cumQty;

        /// <summary>
        /// Quantity still open; it starts equal to orderQty and changes only through ApplyFill or
        /// the public setter.
        /// </summary>
        private int leavesQty;

        /// <summary>
        /// Pending cancel request, or null when none is held; the constructor clears it along with
        /// cancelReplaceRequest.
        /// </summary>
        private OrderCancelRequest cancelRequest;

        private OrderCancelReplaceRequest cancelReplaceRequest;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FixOrder(NewOrderSingle newOrderSingle, IFIXInstrument instrument, decimal multiplier)
            : base(instrument, multiplier)
        {
            // The interface value is cast to FIXNewOrderSingle to reach ClOrdID, OrderQty, Price
            // and StopPx; an argument of any other implementing type throws InvalidCastException
            // here.
            SetClOrderId(((FIXNewOrderSingle)newOrderSingle).ClOrdID);
            SetOrigClOrderId(null);
            SetSide(newOrderSingle.Side);
            SetOrdType(newOrderSingle.OrdType);
            SetTimeInForce(newOrderSingle.TimeInForce);
            // OrderQty is cast to int, so any fractional part is dropped, e.g. 10.7 becomes 10.
            SetOrderQty((int)((FIXNewOrderSingle)newOrderSingle).OrderQty);
            SetPrice(((FIXNewOrderSingle)newOrderSingle).Price);
            SetStopPrice(((FIXNewOrderSingle)newOrderSingle).StopPx);
            SetAvgPx(0.0);
            SetCumQty(0);
            // Leaves begins as the full order quantity, truncated the same way, to match the
            // cumulative quantity of 0 set just above.
            SetLeavesQty((int)((FIXNewOrderSingle)newOrderSingle).OrderQty);
            SetCancelRequest(null);
            SetCancelReplaceRequest(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string GetClOrderId()
        {
            return clOrderId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetClOrderId(string value)
        {
            clOrderId = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string GetOrigClOrderId()
        {
            return origClOrderId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetOrigClOrderId(string value)
        {
            origClOrderId = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public Side GetSide()
        {
            return side;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetSide(Side value)
        {
            side = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public OrdType GetOrdType()
        {
            return ordType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetOrdType(OrdType value)
        {
            ordType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TimeInForce GetTimeInForce()
        {
            return timeInForce;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetTimeInForce(TimeInForce value)
        {
            timeInForce = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public int GetOrderQty()
        {
            return orderQty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetOrderQty(int value)
        {
            orderQty = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetPrice()
        {
            return price;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetPrice(double value)
        {
            price = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetStopPrice()
        {
            return stopPrice;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetStopPrice(double value)
        {
            stopPrice = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public double GetAvgPx()
        {
            return avgPx;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetAvgPx(double value)
        {
            avgPx = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public int GetCumQty()
        {
            return cumQty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetCumQty(int value)
        {
            cumQty = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public int GetLeavesQty()
        {
            return leavesQty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetLeavesQty(int value)
        {
            leavesQty = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public OrderCancelRequest GetCancelRequest()
        {
            return cancelRequest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetCancelRequest(OrderCancelRequest value)
        {
            cancelRequest = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public OrderCancelReplaceRequest GetCancelReplaceRequest()
        {
            return cancelReplaceRequest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetCancelReplaceRequest(OrderCancelReplaceRequest value)
        {
            cancelReplaceRequest = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyFill(double fillPrice, int fillQty)
        {
            // The new average weights the old average by cumQty and the fill price by fillQty. For
            // example, an average of 100 over 10 units plus a fill of 10 at 110 gives (1000 +
            // 1100) / 20 = 105. This line must run before cumQty is updated, because it reads the
            // old cumulative quantity.
            SetAvgPx((GetAvgPx() * (double)GetCumQty() + fillPrice * (double)fillQty) / (double)(GetCumQty() + fillQty));
            SetCumQty(GetCumQty() + fillQty);
            // Leaves drops by the same amount that cumQty rises, so cumQty + leavesQty stays
            // constant across fills unless a setter changes one of them.
            SetLeavesQty(GetLeavesQty() - fillQty);
        }
    }
}

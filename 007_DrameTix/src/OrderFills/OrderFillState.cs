/*
 * Tracks how much of one order is filled and its volume-weighted average fill price.
 */
using System.Drawing.Design;
using DrameTix;
using DrameTix.Execution;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.GS;

namespace OrderFills
{
    internal class OrderFillState
    {
        public DrameTix.Execution.SingleOrder Order;
        public double RemainingQty;
        public double FilledQty;
        public double AveragePrice;

        public OrderFillState(DrameTix.Execution.SingleOrder o)
        {
            this.Order = o;
            this.RemainingQty = o.OrderQty;
            this.FilledQty = 0;
            this.AveragePrice = 0;
        }

        public void ApplyFill(double o,double s)
        {
            this.AveragePrice = (this.AveragePrice*this.FilledQty + o * s) / (this.FilledQty + s);
            this.RemainingQty -= s;
            this.FilledQty += s;
        }
    }
}

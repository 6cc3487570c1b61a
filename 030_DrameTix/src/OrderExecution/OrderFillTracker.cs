/*
 * Tracks the fill state of one order: remaining quantity, filled quantity and the volume-weighted
 * average fill price.
 */
namespace OrderExecution;

using DrameTix.Execution;
using DrameTix.FIX;
using System.Runtime.CompilerServices;

internal class OrderFillTracker
{
    internal SingleOrder order;
    internal double remainingQty;
    internal double filledQty;
    internal double averagePrice;

    internal OrderFillTracker(SingleOrder o)
    {
        this.order = o;
        this.remainingQty = ((FIXNewOrderSingle) o).OrderQty;
        this.filledQty = 0.0;
        this.averagePrice = 0.0;
    }

    internal void ApplyFill(double price, double qty)
    {
        // For example, after 100 filled at 10.0, a fill of 50 at 11.0 gives (10*100 + 11*50) / 150
        // = 10.33.
        this.averagePrice = ((this.averagePrice * this.filledQty) + (price * qty)) / (this.filledQty + qty);
        this.remainingQty -= qty;
        this.filledQty += qty;
    }
}

/*
 * Wraps a single Order given at construction; its setter is private, so the wrapped order cannot
 * be replaced afterwards.
 */
using System.Runtime.CompilerServices;
using TradingTechnologies.TTAPI;

class OrderRecord
{
    private Order order;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OrderRecord(Order o)
    {
        SetOrder(o);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Order GetOrder()
    {
        return order;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetOrder(Order o)
    {
        order = o;
    }
}

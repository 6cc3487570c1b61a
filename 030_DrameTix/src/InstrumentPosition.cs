/*
 * Holds buy and sell quantities for one instrument, identified by its InstrumentDetails, with both
 * counts starting at zero. The details are fixed at construction because their setter is private.
 * The quantity setters replace values outright, so callers must add to the current value
 * themselves.
 */
using System.Runtime.CompilerServices;
using TradingTechnologies.TTAPI;

class InstrumentPosition
{
    private InstrumentDetails details;

    /// <summary>
    /// Buy and sell totals are kept separately rather than netted; nothing here combines them.
    /// </summary>
    private int buyQuantity;

    private int sellQuantity;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public InstrumentPosition(InstrumentDetails o)
    {
        SetInstrumentDetails(o);
        SetBuyQuantity(0);
        SetSellQuantity(0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public InstrumentDetails GetInstrumentDetails()
    {
        return details;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetInstrumentDetails(InstrumentDetails o)
    {
        details = o;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetBuyQuantity()
    {
        return buyQuantity;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetBuyQuantity(int o)
    {
        buyQuantity = o;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetSellQuantity()
    {
        return sellQuantity;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSellQuantity(int o)
    {
        sellQuantity = o;
    }
}

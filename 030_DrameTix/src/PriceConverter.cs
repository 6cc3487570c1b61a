using System.Runtime.CompilerServices;
using TradingTechnologies.TTAPI;

/// <summary>
/// Scales between gateway prices and adapter prices by a multiplier, using decimal arithmetic.
/// </summary>
internal static class PriceConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static double ToDouble(Price price, decimal multiplier)
    {
        // Gateway price times multiplier; 1.25 with multiplier 100 gives 125.
        return decimal.ToDouble(decimal.Multiply((decimal)price.ToDouble(), multiplier));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Price FromDouble(Instrument instrument, double value, decimal multiplier)
    {
        return Price.FromDouble(instrument, decimal.ToDouble(decimal.Divide((decimal)value, multiplier)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Price FromDouble(Order order, double value, decimal multiplier)
    {
        return Price.FromDouble(order, decimal.ToDouble(decimal.Divide((decimal)value, multiplier)));
    }
}

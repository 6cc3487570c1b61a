/*
 * Translates between SecurityType code strings and ProductType values, and from OptionType to
 * PutOrCall. Only futures, options and multileg spreads are mapped. Any other input, including a
 * null code, yields null, so callers must handle the unmapped case.
 */
using DrameTix.FIX;
using System.Runtime.CompilerServices;
using TradingTechnologies.TTAPI;

namespace Mappings
{
    static class TypeMappings
    {
        public static class ProductTypeCodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static ProductType? FromCode(string o)
            {
                switch (o)
                {
                    case SecurityType.FUTURE:
                        return ProductType.Future;
                    case SecurityType.OPTION:
                        return ProductType.Option;
                    case SecurityType.MULTILEG:
                        return ProductType.Spread;
                    default:
                        return null;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string ToCode(ProductType o)
            {
                // Compares by Id rather than by reference, so any ProductType with a matching Id
                // maps; e.g. Spread gives MULTILEG, which FromCode turns back into Spread.
                if (o.Id == ProductType.Future.Id)
                {
                    return SecurityType.FUTURE;
                }
                if (o.Id == ProductType.Option.Id)
                {
                    return SecurityType.OPTION;
                }
                if (o.Id == ProductType.Spread.Id)
                {
                    return SecurityType.MULTILEG;
                }
                return null;
            }
        }

        public static class OptionTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static PutOrCall? ToPutOrCall(OptionType o)
            {
                // Values other than Call and Put return null rather than throwing.
                switch (o)
                {
                    case OptionType.Call:
                        return PutOrCall.Call;
                    case OptionType.Put:
                        return PutOrCall.Put;
                    default:
                        return null;
                }
            }
        }
    }
}

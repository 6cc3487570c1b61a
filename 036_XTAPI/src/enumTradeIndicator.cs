/*
 * Trade indicator codes 0 to 2, where the zero member, UNKNOWN, is also the default value.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("9863ECAD-5BC8-4CA2-9788-63A9350F0215")]
    public enum enumTradeIndicator
    {
        TRADE_INDICATOR_UNKNOWN = 0,
        TRADE_INDICATOR_HIT = 1,
        TRADE_INDICATOR_TAKE = 2
    }
}

/*
 * Five rounding kinds with explicit values 0 to 4, where ROUND_ERROR is an ordinary member with
 * value 4.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("875A966F-C4DF-44BC-98FC-EFA7230629BB")]
    public enum enumRoundPriceType
    {
        ROUND_NONE = 0,
        ROUND_UP = 1,
        ROUND_DOWN = 2,
        ROUND_NEAREST = 3,
        ROUND_ERROR = 4
    }
}

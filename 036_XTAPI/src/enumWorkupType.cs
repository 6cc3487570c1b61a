/*
 * Workup type codes 0 to 2, with NONE as 0, mirroring the hit and take values of
 * enumTradeIndicator.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("1A999FA6-4D4E-4D85-8B07-65AA3C34AD8E")]
    public enum enumWorkupType
    {
        WORKUP_TYPE_NONE = 0,
        WORKUP_TYPE_HIT = 1,
        WORKUP_TYPE_TAKE = 2
    }
}

/*
 * Three rounding choices with explicit values 0 to 2, exposed to COM under a fixed GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("5A333461-25C1-4F53-B808-A6BE4B0F6D93")]
    public enum enumRoundOptions
    {
        NO_ROUND = 0,
        AGGRESSIVE_ROUND = 1,
        CONSERVATIVE_ROUND = 2
    }
}

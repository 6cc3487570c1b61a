/*
 * Four session roll states numbered 0 to 3; SESSION_ROLL_UNKNOWN is 0, so it is also the default
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("271724A7-EFD0-4238-9DF9-DC153F5CF19D")]
    public enum enumSessionRollState
    {
        SESSION_ROLL_UNKNOWN = 0,
        SESSION_ROLL_DETECTED = 1,
        SESSION_ROLL_START = 2,
        SESSION_ROLL_END = 3
    }
}

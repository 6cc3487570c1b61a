/*
 * Workup state codes 0 to 2, with WORKUP_STATE_NONE as 0 and therefore the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("7EA7ABA4-D428-4AF6-BC02-F8C73AB0AB7E")]
    public enum enumWorkupState
    {
        WORKUP_STATE_NONE = 0,
        WORKUP_STATE_PRIVATE = 1,
        WORKUP_STATE_PUBLIC = 2
    }
}

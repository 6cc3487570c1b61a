/*
 * Two lookup modes, narrow and wide, stored as UInt32 rather than int.
 */
using System;

namespace FeedOSAPI.Types
{
	public enum LookupMode : UInt32
	{
		LookupMode_Narrow        = 0,
		LookupMode_Wide          = 1,
	};
};

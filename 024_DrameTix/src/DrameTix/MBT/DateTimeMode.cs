/*
 * Chooses how incoming market data is timestamped: the local clock, exchange local time or
 * exchange UTC.
 */
using System.ComponentModel;

namespace DrameTix.MBT
{
	public enum DateTimeMode
	{
		[Description("Uses local time from DrameTixs Clock")]
		LocalTime, 
		[Description("Uses exchange time")] 
		ExchangeTime, 
		[Description("Uses exchange UTC (universal time) time")] 
		ExchangeUTCTime
	}
}

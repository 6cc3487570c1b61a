/*
 * Lists the ways a historical data request can end.
 */
namespace DrameTix.TorroDor
{
	enum HistoricalDataRequestStatus
	{
		Completed = 0,
		Cancelled = 1,
		Error = 2
	}
}

/*
 * Five feed states, running from active through probable to confirmed disruption.
 */
namespace FeedOSAPI.Types
{
	public enum FeedState : int
	{
		FeedState_Active               = 0,
		FeedState_ProbablyNormal       = 1,
		FeedState_ProbablyDisrupted    = 2,
		FeedState_Disrupted_TechnicalLevel = 3,
		FeedState_Disrupted_ExchangeLevel  = 4,
	};
};

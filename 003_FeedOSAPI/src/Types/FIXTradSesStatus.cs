/*
 * Names trading-status codes 0 to 25 as an int-backed enum. Each member has an explicit value, so
 * reordering lines never changes the integer a name stands for, and a cast from int maps by value;
 * an int outside 0 to 25 casts without error to an unnamed value.
 */
namespace FeedOSAPI.Types
{
	public enum FIXTradSesStatus : int
	{
		/// <summary>
		/// Zero is the default, so a field of this type that was never set reads as UNKNOWN; it is
		/// a separate member from UnknownOrInvalid (20).
		/// </summary>
		FIXSecurityTradingStatus_UNKNOWN                    = 0,
		FIXSecurityTradingStatus_OpeningDelay               = 1,
		FIXSecurityTradingStatus_TradingHalt                = 2,
		FIXSecurityTradingStatus_Resume                     = 3,
		FIXSecurityTradingStatus_NoOpenNoResume             = 4,
		FIXSecurityTradingStatus_PriceIndication            = 5,
		FIXSecurityTradingStatus_TradingRangeIndication     = 6,
		FIXSecurityTradingStatus_MarketImbalanceBuy         = 7,
		FIXSecurityTradingStatus_MarketImbalanceSell        = 8,
		FIXSecurityTradingStatus_MarketOnCloseImbalanceBuy  = 9,
		FIXSecurityTradingStatus_MarketOnCloseImbalanceSell = 10,
		/// <summary>
		/// A placeholder holds 11 so the numbering has no gap.
		/// </summary>
		FIXSecurityTradingStatus_NOT_ASSIGNED_11            = 11,
		FIXSecurityTradingStatus_NoMarketImbalance          = 12,
		FIXSecurityTradingStatus_NoMarketOnCloseImbalance   = 13,
		FIXSecurityTradingStatus_ITSPreOpening              = 14,
		FIXSecurityTradingStatus_NewPriceIndication         = 15,
		FIXSecurityTradingStatus_TradeDisseminationTime     = 16,
		FIXSecurityTradingStatus_ReadyToTrade               = 17,
		FIXSecurityTradingStatus_NotAvailableForTrading     = 18,
		FIXSecurityTradingStatus_NotTradedOnThisMarket      = 19,
		FIXSecurityTradingStatus_UnknownOrInvalid           = 20,
		FIXSecurityTradingStatus_PreOpen                    = 21,
		FIXSecurityTradingStatus_OpeningRotation            = 22,
		FIXSecurityTradingStatus_FastMarket                 = 23,
		FIXSecurityTradingStatus_PreCross                   = 24,
		FIXSecurityTradingStatus_Cross                      = 25,
	};
};

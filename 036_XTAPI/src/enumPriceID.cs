/*
 * Names the price, quantity, theoretical-value and status fields as integer codes, with a fixed
 * GUID so that COM clients see one stable enum type.
 */
using System;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [Guid("900A7C03-84B0-47C5-B808-B4519C30BDB7")]
    public enum enumPriceID
    {
        /// <summary>
        /// No member has the value 0, so default(enumPriceID) or an unset field matches no name.
        /// </summary>
        ttUnknown = -1,
        /// <summary>
        /// Every later member counts up by one from here, so ttBestAskPrice is 3; inserting or
        /// moving a line renumbers everything after it.
        /// </summary>
        ttBestBidPrice = 1,
        ttBestBidQty,
        ttBestAskPrice,
        ttBestAskQty,
        ttLastTradedPrice,
        ttTotalTradedQty,
        ttLastTradedQty,
        ttHighPrice,
        ttLowPrice,
        ttOpenPrice,
        ttClosePrice,
        ttSettlePrice,
        ttImpliedBidPrice,
        ttImpliedBidQty,
        ttImpliedAskPrice,
        ttImpliedAskQty,
        ttSeriesStatus,
        ttUpperLimitPrice,
        ttLowerLimitPrice,
        ttTheoPrice,
        ttTheoBid,
        ttTheoAsk,
        ttTheoVola,
        ttTheoDelta,
        ttTheoGamma,
        ttTheoVega,
        ttTheoRho,
        ttTheoTheta,
        ttTheoBidQty,
        ttTheoAskQty,
        ttOTCTradePrice,
        ttOTCTradeQty,
        ttAccumLTQ,
        ttTradeState,
        ttBidOrderId,
        ttAskOrderId,
        ttIndicativeBid,
        ttIndicativeBidQty,
        ttIndicativeAsk,
        ttIndicativeAskQty,
        ttHitTake,
        /// <summary>
        /// This member is 42, one past ttHitTake at 41, so it can bound a loop over codes 1 to 41.
        /// </summary>
        ttEndOfEnumPriceID
    }
}

/*
 * Pairs a low-level market id with its current TradingSessionStatus. Both are set once by the
 * constructor and exposed through getters, and the id is surfaced under the name FOSMarketId.
 */
using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// current trading session status on a market
    /// </summary>
    public class MarketStatus
    {
        protected UInt16 m_FOSLowLevelMarketId;
        protected TradingSessionStatus m_TradingSessionStatus;

        public MarketStatus(
            UInt16 FOSLowLevelMarketId,
            TradingSessionStatus TradingSessionStatus)
        {
            m_FOSLowLevelMarketId = FOSLowLevelMarketId;
            m_TradingSessionStatus = TradingSessionStatus;
        }

        public UInt16 FOSMarketId { get { return m_FOSLowLevelMarketId; } }
        public TradingSessionStatus TradingSessionStatus { get { return m_TradingSessionStatus; } }
    }
}

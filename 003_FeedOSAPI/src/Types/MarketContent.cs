/*
 * Pairs a low-level market id with its list of MarketBranchContent entries. Both are set by the
 * constructor and read back through getters, and the list is returned as the same object that was
 * passed in.
 */
using System;
using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    public class MarketContent
    {
        protected UInt16 m_FOSLowLevelMarketId;
        protected List<MarketBranchContent> m_MarketBranchContentList;

        public MarketContent(
            UInt16 FOSLowLevelMarketId, 
            List<MarketBranchContent> MarketBranchContentList)
        {
            m_FOSLowLevelMarketId = FOSLowLevelMarketId;
            m_MarketBranchContentList = MarketBranchContentList;
        }

        public UInt16 FOSMarketId { get { return m_FOSLowLevelMarketId; } }
        public List<MarketBranchContent> MarketBranchContentList { get { return m_MarketBranchContentList; } }
    }
}

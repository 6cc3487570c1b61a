using System;
using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// A partial refresh of an order book: for each side, the limits that replace the book from a
    /// start level on, and whether they reach the end of that side. OrderBook.Update applies it;
    /// the times it is made with are not kept, since nothing reads them.
    /// </summary>
    public class OrderBookRefresh
    {
        public OrderBookRefresh(ValueType ServerUTCDateTime, ValueType MarketUTCDateTime,
                                bool IsBidEndReached, int BidStartLevel, List<OrderBookEntryExt> BidLimits,
                                bool IsAskEndReached, int AskStartLevel, List<OrderBookEntryExt> AskLimits)
        {
            this.m_IsBidEndReached   = IsBidEndReached;
            this.m_BidStartLevel     = BidStartLevel;
            this.m_BidLimits         = BidLimits;
            this.m_IsAskEndReached   = IsAskEndReached;
            this.m_AskStartLevel     = AskStartLevel;
            this.m_AskLimits         = AskLimits;
        }

        public bool IsBidEndReached
        { get { return m_IsBidEndReached; } set { m_IsBidEndReached = value; } }

        public int BidStartLevel
        { get { return m_BidStartLevel; } set { m_BidStartLevel = value; } }

        /// <summary>
        /// Null when the refresh leaves the bid side alone.
        /// </summary>
        public List<OrderBookEntryExt> BidLimits
        { get { return m_BidLimits; } set { m_BidLimits = value; } }

        public bool IsAskEndReached
        { get { return m_IsAskEndReached; } set { m_IsAskEndReached = value; } }

        public int AskStartLevel
        { get { return m_AskStartLevel; } set { m_AskStartLevel = value; } }

        /// <summary>
        /// Null when the refresh leaves the ask side alone.
        /// </summary>
        public List<OrderBookEntryExt> AskLimits
        { get { return m_AskLimits; } set { m_AskLimits = value; } }

        protected bool                    m_IsBidEndReached;
        protected int                     m_BidStartLevel;
        protected List<OrderBookEntryExt> m_BidLimits;
        protected bool                    m_IsAskEndReached;
        protected int                     m_AskStartLevel;
        protected List<OrderBookEntryExt> m_AskLimits;
    }
}

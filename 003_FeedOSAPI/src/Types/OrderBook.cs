/*
 * Keeps bid and ask depth as two lists indexed by level, plus a server timestamp. The constructor
 * adopts the caller's lists, and three Update overloads then edit them in place. A refresh
 * rewrites a run of levels from a start index and may cut the tail. A delta applies one insert,
 * remove, quantity change or clear at a single level. A depth update trims both sides. Each Update
 * first replaces the timestamp, and refresh starts or delta levels past the end of a list are
 * skipped rather than raising errors.
 */
using System;
using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    
    
    public class OrderBook
    {
        /// <summary>
        /// Stores the list references without copying, so later Updates also change the caller's
        /// lists; a side's list must be non-null before any Update touches it.
        /// </summary>
        public OrderBook(ValueType ServerUTCDateTime, List<OrderBookEntryExt> BidLimits, List<OrderBookEntryExt>  AskLimits)
        {
            this.m_ServerUTCDateTime = ServerUTCDateTime;
            this.m_BidLimits         = BidLimits;
            this.m_AskLimits         = AskLimits;
        }
        public ValueType ServerUTCDateTime
        { get { return m_ServerUTCDateTime; } }
        
        public List<OrderBookEntryExt> BidLimits
        { get { return m_BidLimits; } }
        
        public List<OrderBookEntryExt> AskLimits
        { get { return m_AskLimits; } }
        
        /// <summary>
        /// When a side's end is reached, this first trims that list to start + count entries and
        /// then writes entries from the start index. Example: with 5 bids, BidStartLevel 2, two
        /// entries and the end reached, index 4 is removed and indices 2 and 3 are overwritten,
        /// leaving 4 levels.
        /// </summary>
        public void Update(ValueType ServerUTCDateTime, OrderBookRefresh orderBookRefresh)
        {
            this.m_ServerUTCDateTime = ServerUTCDateTime;
            if (orderBookRefresh.BidLimits != null && orderBookRefresh.IsBidEndReached)
            {
                while (m_BidLimits.Count > ( orderBookRefresh.BidStartLevel + orderBookRefresh.BidLimits.Count ))
                {
                    m_BidLimits.RemoveAt(m_BidLimits.Count - 1);
                }
            }
            
            if (orderBookRefresh.AskLimits != null && orderBookRefresh.IsAskEndReached)
            {
                while (m_AskLimits.Count > ( orderBookRefresh.AskStartLevel + orderBookRefresh.AskLimits.Count ))
                {
                    m_AskLimits.RemoveAt(m_AskLimits.Count - 1);
                }
            }
            
            // A start beyond Count is ignored, since writing there would leave a gap; with 3
            // levels, start 5 changes nothing.
            if (orderBookRefresh.BidLimits != null && orderBookRefresh.BidStartLevel <= m_BidLimits.Count)
            {
            	int i = orderBookRefresh.BidStartLevel;
	            foreach (OrderBookEntryExt l in orderBookRefresh.BidLimits)
	            {
                    // i starts at or below Count, and each insert grows Count along with i, so i
                    // never passes Count and every entry is written.
                    if (i == m_BidLimits.Count) // insert mode
                    {
			    		m_BidLimits.Insert(i, l);
                    }
		    		else if (i < m_BidLimits.Count) // overwrite mode
		    		{
		    			m_BidLimits[ i ] = l;
		    		}
		    		i++;
		        }
            }
            
            if (orderBookRefresh.AskLimits != null && orderBookRefresh.AskStartLevel <= m_AskLimits.Count)
            {
            	int i = orderBookRefresh.AskStartLevel;
	            foreach (OrderBookEntryExt l in orderBookRefresh.AskLimits)
	            {
                    if (i == m_AskLimits.Count) // insert mode
                    {
			    		m_AskLimits.Insert(i, l);
                    }
		    		else if (i < m_AskLimits.Count) // overwrite mode
		    		{
		    			m_AskLimits[ i ] = l;
		    		}
		    		i++;
		        }
            }
        }
        
        /// <summary>
        /// Applies exactly one action at Level; a Level past the end of the list leaves the book
        /// unchanged apart from the timestamp.
        /// </summary>
        public void Update(ValueType ServerUTCDateTime, OrderBookDeltaRefresh orderBookDeltaRefresh)
        {
			this.m_ServerUTCDateTime = ServerUTCDateTime;
			switch (orderBookDeltaRefresh.Action)
			{
			// Removes Level and every higher index on both sides: with 5 levels and Level 2,
			// indices 2 to 4 go, and Level 0 empties the side.
			case OrderBookDeltaAction.OrderBookDeltaAction_ALLClearFromLevel:
				{
					if (m_BidLimits.Count > orderBookDeltaRefresh.Level)
						m_BidLimits.RemoveRange((int)orderBookDeltaRefresh.Level, m_BidLimits.Count - orderBookDeltaRefresh.Level);
					if (m_AskLimits.Count > orderBookDeltaRefresh.Level)
						m_AskLimits.RemoveRange((int)orderBookDeltaRefresh.Level, m_AskLimits.Count - orderBookDeltaRefresh.Level);
				};
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_BidClearFromLevel:
				{
					if (m_BidLimits.Count > orderBookDeltaRefresh.Level)
						m_BidLimits.RemoveRange((int)orderBookDeltaRefresh.Level, m_BidLimits.Count - orderBookDeltaRefresh.Level);
				};
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_AskClearFromLevel:
				{
					if (m_AskLimits.Count > orderBookDeltaRefresh.Level)
						m_AskLimits.RemoveRange((int)orderBookDeltaRefresh.Level, m_AskLimits.Count - orderBookDeltaRefresh.Level);			
				};
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_BidInsertAtLevel:
				// A Level equal to Count appends; anything beyond that is dropped.
				if (orderBookDeltaRefresh.Level <= m_BidLimits.Count)
					m_BidLimits.Insert((int)orderBookDeltaRefresh.Level, new OrderBookEntryExt(orderBookDeltaRefresh.Price, orderBookDeltaRefresh.Qty, -1));
				break;		
			case OrderBookDeltaAction.OrderBookDeltaAction_AskInsertAtLevel:
				if (orderBookDeltaRefresh.Level <= m_AskLimits.Count)
					m_AskLimits.Insert((int)orderBookDeltaRefresh.Level, new OrderBookEntryExt(orderBookDeltaRefresh.Price, orderBookDeltaRefresh.Qty, -1));
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_BidRemoveLevel:
				if (orderBookDeltaRefresh.Level < m_BidLimits.Count)
					m_BidLimits.RemoveAt((int)orderBookDeltaRefresh.Level);
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_AskRemoveLevel:
				if (orderBookDeltaRefresh.Level < m_AskLimits.Count)
					m_AskLimits.RemoveAt((int)orderBookDeltaRefresh.Level);
				break;
			// Sets Size on the stored entry object itself. Entries must be class instances,
			// because assigning Size through the list indexer requires it, so any other holder of
			// that object, such as the refresh list it came from, sees the new quantity.
			case OrderBookDeltaAction.OrderBookDeltaAction_BidChangeQtyAtLevel:
				if (orderBookDeltaRefresh.Level < m_BidLimits.Count)
					m_BidLimits[(int)orderBookDeltaRefresh.Level].Size = orderBookDeltaRefresh.Qty;
				break;
			case OrderBookDeltaAction.OrderBookDeltaAction_AskChangeQtyAtLevel:
				if (orderBookDeltaRefresh.Level < m_AskLimits.Count)
					m_AskLimits[(int)orderBookDeltaRefresh.Level].Size = orderBookDeltaRefresh.Qty;
				break;
            }
        }
        
        /// <summary>
        /// Cuts each side to at most maxVisibleDepth levels: 8 bids with depth 5 lose indices 5 to
        /// 7. A negative depth reaches RemoveRange and throws ArgumentOutOfRangeException.
        /// </summary>
        public void Update(ValueType ServerUTCDateTime, int maxVisibleDepth)
        {
            this.m_ServerUTCDateTime = ServerUTCDateTime;
            
            if (m_BidLimits.Count > maxVisibleDepth)
            {
            	m_BidLimits.RemoveRange(maxVisibleDepth, m_BidLimits.Count - maxVisibleDepth );            	
            }
            
            if (m_AskLimits.Count > maxVisibleDepth)
            {
            	m_AskLimits.RemoveRange(maxVisibleDepth, m_AskLimits.Count - maxVisibleDepth );
            }
        }
        
        /// <summary>
        /// This boxed value is replaced at the start of every Update, even when no level changes.
        /// </summary>
        protected ValueType                m_ServerUTCDateTime;
        protected List<OrderBookEntryExt> m_BidLimits;
        protected List<OrderBookEntryExt> m_AskLimits;
    }
}

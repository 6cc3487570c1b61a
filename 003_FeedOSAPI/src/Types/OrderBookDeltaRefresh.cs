/*
 * Holds one order book change: an OrderBookDeltaAction together with the level, price and quantity
 * it applies to. All four are kept in private fields with getters only, and the level, being a
 * byte, ranges from 0 to 255.
 */
using System;

namespace FeedOSAPI.Types
{
    public class OrderBookDeltaRefresh
    {
        private OrderBookDeltaAction m_Action;
        private byte m_Level;
        private Double m_Price;
        private Double m_Qty;

        public OrderBookDeltaRefresh(OrderBookDeltaAction action, byte level, Double price, Double qty)
        {
            m_Action = action;
            m_Level = level;
            m_Price = price;
            m_Qty = qty;
        }

        public OrderBookDeltaAction Action { get { return m_Action; } }
        public byte Level { get { return m_Level; } }
        public Double Price { get { return m_Price; } }
        public Double Qty { get { return m_Qty; } }
    }
}

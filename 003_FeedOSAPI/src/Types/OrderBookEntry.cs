using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// a price level in the orderbook
    /// </summary>
    public class OrderBookEntry
    {
        /// <summary>
        /// Marks an unknown order count. This class does not store NbOrders at all.
        /// </summary>
        public const int Orderbook_Nb_Orders_Unknown = -1;

        protected Double m_Price;
        protected Double m_Size;

        /// <summary>
        /// NbOrders is accepted but discarded. Use OrderBookEntryExt when the order count matters.
        /// </summary>
        public OrderBookEntry(
            Double Price,
            Double Size,
            Int32 NbOrders)
        {
            m_Price = Price;
            m_Size = Size;
        }

        /// <summary>
        /// cannot be modified
        /// </summary>
        public Double Price { get { return m_Price; } }
        /// <summary>
        /// can be modified
        /// </summary>
        public Double Size { get { return m_Size; } set { m_Size = value; } }
    }
}

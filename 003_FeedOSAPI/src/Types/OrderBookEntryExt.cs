using System;
using System.Text;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// a price level in the orderbook cache (history/archive following fixing and snaphot in orderbook solidification)
    /// </summary>
    public class OrderBookEntryExt // Orderbook_Entry_Ext
    {
        /// <summary>
        /// only send NbOrders>=0 or ORDERBOOK_NB_ORDERS_UNKNOWN if you don't know NbOrders
        /// </summary>
        public const int Orderbook_Nb_Orders_Unknown = -1; // obsolete. should USE C# properties.
        /// <summary>
        /// Sentinel values for NbOrders. -1 means unknown and 0 means an empty level. Any positive
        /// value is a real count.
        /// </summary>
        public const int ORDERBOOK_NB_ORDERS_UNKNOWN = -1;
        public const int ORDERBOOK_NB_ORDERS_EMPTY = 0;

        protected Double m_Price;
        protected Double m_Size;
        protected Int32 m_NbOrders;

        /// <summary>
        /// NbOrders may be set to ORDERBOOK_NB_ORDERS_UNKNOWN
        /// </summary>
        public OrderBookEntryExt(
            Double Price,
            Double Size,
            Int32 NbOrders)
        {
            m_Price = (Double)Price;
            m_Size = (Double)Size;
            m_NbOrders = (Int32)NbOrders;
        }

        /// <summary>
        /// cannot be modified
        /// </summary>
        public Double Price { get { return m_Price; } }
        /// <summary>
        /// can be modified
        /// </summary>
        public Double Size { get { return m_Size; } set { m_Size = value; } }
        /// <summary>
        /// can be modified if set to ORDERBOOK_NB_ORDERS_UNKNOWN
        /// </summary>
        public Int32 NbOrders { get { return m_NbOrders; } set { m_NbOrders = value; } }

        /// <summary>
        /// Formats one line, for example "BID\tprice=10.500\tqty=200\tnb_orders=3\n". The price is
        /// fixed to three decimals in the given culture, while qty uses the current culture's
        /// default format.
        /// </summary>
        public string DumpOneSideLimit(string BidOrAsk, System.Globalization.CultureInfo culture)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(BidOrAsk);
            sb.Append("\tprice=");
            sb.Append(this.Price.ToString("F3", culture));
            sb.Append("\tqty=");
            sb.Append(this.Size);
            switch (this.NbOrders)
            {
            // These case labels depend on the two sentinels keeping distinct values. Other
            // negative counts fall through to the numeric branch.
            case OrderBookEntryExt.ORDERBOOK_NB_ORDERS_UNKNOWN: sb.Append("\tnb_orders=?"); break;
            case OrderBookEntryExt.ORDERBOOK_NB_ORDERS_EMPTY: sb.Append("\t(NO ORDER)"); break;
            default: sb.Append("\tnb_orders="); sb.Append(this.NbOrders.ToString()); break;
            }

            sb.Append('\n');

            return sb.ToString();
        }
    }
}

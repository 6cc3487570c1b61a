using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// a trade-through event on an instrument
    /// </summary>
    public class TradeEventExt
    {
        protected UInt32 m_InstrumentCode;
        /// <summary>
        /// Boxed ValueType, so it may be null when no timestamp was supplied.
        /// </summary>
        protected System.ValueType m_ServerUTCDateTime;
        protected System.ValueType m_MarketUTCDateTime;
        protected QuotationTradeEventExt m_QuotationTradeEventExt;

        public TradeEventExt(
            UInt32 instrumentCode,
            System.ValueType serverUTCDateTime,
            System.ValueType marketUTCDateTime,
            QuotationTradeEventExt quotationTradeEventExt)
        {
            m_InstrumentCode = instrumentCode;
            m_ServerUTCDateTime = serverUTCDateTime;
            m_MarketUTCDateTime = marketUTCDateTime;
            m_QuotationTradeEventExt = quotationTradeEventExt;
        }

        /// <summary>
        /// the instrument on which you receive a new trade-through event
        /// </summary>
        public UInt32 InstrumentCode { get { return m_InstrumentCode; } }
        /// <summary>
        /// the server UTC timestamp of this trade-through
        /// </summary>
        public System.ValueType ServerUTCDateTime { get { return m_ServerUTCDateTime; } }
        /// <summary>
        /// the market UTC timestamp of this trade-through
        /// </summary>
        public System.ValueType MarketUTCDateTime { get { return m_MarketUTCDateTime; } }
        /// <summary>
        /// the value associated to this quotation delta refresh
        /// </summary>
        public QuotationTradeEventExt QuotationTradeEventExt { get { return m_QuotationTradeEventExt; } }
    }
}

/*
 * Carries one trade event's data, set by the constructor and exposed outside only through getters.
 * Lists and boxed values are kept as the references passed in, so the caller and every reader
 * share the same List objects and see each other's changes to their contents.
 */
using System;
using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    public class QuotationTradeEventExt
    {
        /// <summary>
        /// No argument is checked; a null is stored as given and returned by the matching getter.
        /// </summary>
        public QuotationTradeEventExt(OrderBookEntryExt BestBid, OrderBookEntryExt BestAsk, OCHLDaily OCHLDaily, ValueType LastTradeQty, ValueType Price, List<TagNumAndValue> Context, List<TagNumAndValue> Values)
        {
            this.m_BestBid      = BestBid;
            this.m_BestAsk      = BestAsk;
            this.m_OCHLDaily    = OCHLDaily;
            this.m_LastTradeQty = LastTradeQty;
            this.m_Price        = Price;
            this.m_Context      = Context;
            this.m_Values       = Values;
        }
        
        public OrderBookEntryExt BestBid
        { get { return m_BestBid; } }
        
        public OrderBookEntryExt BestAsk
        { get { return m_BestAsk; } }
        
        public OCHLDaily OCHLDaily
        { get { return m_OCHLDaily; } }
        
        /// <summary>
        /// Declared as ValueType, so any boxed value type or null can arrive here; readers must
        /// test the runtime type before unboxing.
        /// </summary>
        public ValueType LastTradeQty
        { get { return m_LastTradeQty; } }
        
        public ValueType Price
        { get { return m_Price; } }
        
        public List<TagNumAndValue> Context
        { get { return m_Context; } }
        
        public List<TagNumAndValue> Values
        { get { return m_Values; } }
        
        
        protected OrderBookEntryExt m_BestBid;
        protected OrderBookEntryExt m_BestAsk;
        protected OCHLDaily         m_OCHLDaily;
        protected ValueType         m_LastTradeQty;
        protected ValueType         m_Price;
        protected List<TagNumAndValue> m_Context;
        protected List<TagNumAndValue> m_Values;
    }
}

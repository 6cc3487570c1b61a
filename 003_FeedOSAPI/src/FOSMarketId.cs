/*
 * Wraps a read-only 16-bit market code whose named unknown value is zero; both constructors are
 * private, so no outside code can create one.
 */
using System;

namespace FeedOSAPI
{
    public class FOSMarketId
    {
        public const UInt16 MARKET_ID_unknown = 0;
        
        private FOSMarketId()
        {
        }
        private FOSMarketId(FOSMarketId FOSMarketId)
        {
        }
        
        public UInt16 internalCode
        {
            get { return this.m_internal; }
        }
        
        protected UInt16 m_internal;
    }
}

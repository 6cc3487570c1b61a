using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// a low level market characteristics
    /// </summary>
    public class MarketCharacteristics
    {
        /// <summary>
        /// Plain immutable record. No argument is validated, so the strings may be null.
        /// </summary>
        protected UInt16 m_FOSLowLevelMarketId;
        protected string m_MIC;
        protected string m_TimeZone;
        protected string m_Country;
        /// <summary>
        /// An upper bound declared for the market, not a count of instruments currently loaded.
        /// </summary>
        protected UInt32 m_NbMaxInstruments;

        public MarketCharacteristics(
            UInt16 FOSLowLevelMarketId,
            string MIC,
            string TimeZone,
            string Country,
            UInt32 NbMaxInstruments)
        {
            m_FOSLowLevelMarketId = FOSLowLevelMarketId;
            m_MIC = MIC;
            m_TimeZone = TimeZone;
            m_Country = Country;
            m_NbMaxInstruments = NbMaxInstruments;
        }

        /// <summary>
        /// the low level market internal identifier
        /// </summary>
        public UInt16 FOSMarketId { get { return m_FOSLowLevelMarketId; } }
        /// <summary>
        /// the market MIC code, e.g. 'XPAR'
        /// </summary>
        public string MIC { get { return m_MIC; } }
        /// <summary>
        /// the TimeZone of the market, e.g. 'Central European Standard Time':
        /// either null or according to a Window standard
        /// </summary>
        public string TimeZone { get { return m_TimeZone; } }
        /// <summary>
        /// the ISO Alpha 2 code of the main country containing this low level market, e.g. 'FR'
        /// </summary>
        public string Country { get { return m_Country; } }
        /// <summary>
        /// the maximum number of instruments that may exist/be handled on this low level market
        /// </summary>
        public UInt32 NbMaxInstruments { get { return m_NbMaxInstruments; } }
    }
}

using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Convenience class designed to contain and provide instrument level1 data.
    /// </summary>    
    public class InstrumentQuotationData
    {
        /// <summary>
        /// Creates an instance of InstrumentQuotationData class.
        /// </summary>
        /// <param name="TradSesStatusEnum"> See FIXTradSesStatus. </param>
        /// <param name="DailyOpeningPrice"> price level""(e.g. $100 may be displayed $1 by convention) at which an instrument has traded at the beginning of day. </param>
        /// <param name="DailyClosingPrice"> price level at which an instrument has traded at the end of day. </param>
        /// <param name="DailyHighPrice"> price level at which an instrument has traded at the highest price during the day. </param>
        /// <param name="DailyLowPrice"> price level at which an instrument has traded at the lowest price during the day. </param>
        /// <param name="PreviousDailyClosingPrice"> price level at which an instrument has traded at the end of the previous day. </param>
        /// <param name="DailyTotalVolumeTraded"> total volume of contracts traded during the day. </param>
        /// <param name="LastPrice"> price at which the last trade on an instrument has been created.</param>
        /// <param name="LastTradeQty"> size of the last trade on an instrument.</param>
        /// <param name="LastTradeDateTime"> the timestamp of the last trade on an instrument.</param>
        public InstrumentQuotationData(FIXTradSesStatus TradSesStatusEnum, 
                                       double DailyOpeningPrice, 
                                       double DailyClosingPrice, 
                                       double DailyHighPrice, 
                                       double DailyLowPrice, 
                                       double PreviousDailyClosingPrice, 
                                       double DailyTotalVolumeTraded, 
                                       double LastPrice, 
                                       double LastTradeQty, 
                                       DateTime LastTradeDateTime)
        {
            m_TradSesStatusEnum = TradSesStatusEnum;
            m_DailyOpeningPrice = DailyOpeningPrice;
            m_DailyClosingPrice = DailyClosingPrice;
            m_DailyHighPrice = DailyHighPrice;
            m_DailyLowPrice = DailyLowPrice;
            m_PreviousDailyClosingPrice = PreviousDailyClosingPrice;
            m_DailyTotalVolumeTraded = DailyTotalVolumeTraded;
            m_LastPrice = LastPrice;
            m_LastTradeQty = LastTradeQty;
            m_LastTradeDateTime = LastTradeDateTime;
        }

        /// <summary>
        /// The status of the instrument.
        /// </summary>
        /// <remarks> See FIXTradSesStatus. </remarks>
        public FIXTradSesStatus TradSesStatusEnum { get { return m_TradSesStatusEnum; } }
        /// <summary>
        /// The opening price level""(e.g. $100 may be displayed $1 by convention) at which an instrument has traded at the beginning of day.
        /// </summary>
        public double DailyOpeningPrice { get { return m_DailyOpeningPrice; } }
        /// <summary>
        /// The price level at which an instrument has traded at the end of day.
        /// </summary>
        public double DailyClosingPrice { get { return m_DailyClosingPrice; } }
        /// <summary>
        /// The price level at which an instrument has traded at the highest price during the day.
        /// </summary>
        public double DailyHighPrice { get { return m_DailyHighPrice; } }
        /// <summary>
        /// The price level at which an instrument has traded at the lowest price during the day.
        /// </summary>
        public double DailyLowPrice { get { return m_DailyLowPrice; } }
        /// <summary>
        /// The price level at which an instrument has traded at the end of the previous day.
        /// </summary>
        public double PreviousDailyClosingPrice { get { return m_PreviousDailyClosingPrice; } }
        /// <summary>
        /// The total volume of contracts traded during the day.
        /// </summary>
        public double DailyTotalVolumeTraded { get { return m_DailyTotalVolumeTraded; } }
        /// <summary>
        /// The price at which the last trade on an instrument has been created.
        /// </summary>
        public double LastPrice { get { return m_LastPrice; } }
        /// <summary>
        /// The size of the last trade on an instrument.
        /// </summary>
        public double LastTradeQty { get { return m_LastTradeQty; } }
        /// <summary>
        /// The timestamp of the last trade on an instrument.
        /// </summary>
        public DateTime LastTradeDateTime { get { return m_LastTradeDateTime; } }

        /// <summary>
        /// The status of the instrument.
        /// </summary>
        protected FIXTradSesStatus m_TradSesStatusEnum;
        /// <summary>
        /// The opening price level""(e.g. $100 may be displayed $1 by convention) at which an instrument has traded at the beginning of day.
        /// </summary>
        protected double m_DailyOpeningPrice;
        /// <summary>
        /// The price level at which an instrument has traded at the end of day.
        /// </summary>
        protected double m_DailyClosingPrice;
        /// <summary>
        /// The price level at which an instrument has traded at the highest price during the day.
        /// </summary>
        protected double m_DailyHighPrice;
        /// <summary>
        /// The price level at which an instrument has traded at the lowest price during the day.
        /// </summary>
        protected double m_DailyLowPrice;
        /// <summary>
        /// The price level at which an instrument has traded at the end of the previous day.
        /// </summary>
        protected double m_PreviousDailyClosingPrice;
        /// <summary>
        /// The total volume of contracts traded during the day.
        /// </summary>
        protected double m_DailyTotalVolumeTraded;
        /// <summary>
        /// The price at which the last trade on an instrument has been created.
        /// </summary>
        protected double m_LastPrice;
        /// <summary>
        /// The size of the last trade on an instrument.
        /// </summary>
        protected double m_LastTradeQty;
        /// <summary>
        /// The timestamp of the last trade on an instrument.
        /// </summary>
        protected DateTime m_LastTradeDateTime;
     }
}

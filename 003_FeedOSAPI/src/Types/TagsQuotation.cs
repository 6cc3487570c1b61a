using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Here are the constants representing the most usefull tags for Quotation and OrderBook
    /// Note that the other tags (than the ones defined here) has to be accessed using TagNumber class
    /// </summary>
    public class TagsQuotation
    {
        #region Define a Tag for each type
        /// <summary>
        /// (DateTime) The session open time.
        /// </summary>
        public const UInt32 TAG_TradSesOpenTime = 342;
        /// <summary>
        /// (Double) The fall limit of the instrument.
        /// </summary>
        public const UInt32 TAG_LowLimitPrice = 1148;
        /// <summary>
        /// (Double) The rise limit of the instrument.
        /// </summary>
        public const UInt32 TAG_HighLimitPrice = 1149;

        /// <summary>
        /// (UInt32) Internal identifier of the current trading state of the instrument.
        /// </summary>
        public const UInt32 TAG_TradingStatus = 9100;
        /// <summary>
        /// (Int32) Internal identifier of the current trading session.
        /// </summary>
        public const UInt32 TAG_TradingSessionId = 9101;
        /// <summary>
        /// (Double) The last transaction price of the instrument.
        /// </summary>
        public const UInt32 TAG_LastPrice = 9106;
        /// <summary>
        /// (Int64) The quantity exchanged on the last transaction on the instrument.
        /// </summary>
        public const UInt32 TAG_LastTradeQty = 9107;
        /// <summary>
        /// (DateTime) The exact timestamp of the last transaction on the instrument. 
        /// </summary>
        public const UInt32 TAG_LastTradeTimestamp = 9108;

        /// <summary>
        /// (Int64) The volume of the current trading session.
        /// </summary>
        public const UInt32 TAG_SessionTotalVolumeTraded = 9120;
        /// <summary>
        /// (Double) The first transaction price of the instrument on the current session.
        /// </summary>
        public const UInt32 TAG_SessionOpeningPrice = 9121;
        /// <summary>
        /// (Double) The closing price of the instrument on the previous session.
        /// </summary>
        public const UInt32 TAG_PreviousSessionClosingPrice = 9122;
        /// <summary>
        /// (Double) The settlement transaction price of the instrument on the previous session.
        /// This is different from TAG_DailyClosingPrice (9132) that corresponds to the last
        /// transaction price of the instrument (before the exchange inhibits any transaction 
        /// to ensure the closing price).
        /// </summary>
        public const UInt32 TAG_PreviousSessionSettlementPrice = 9123;
        /// <summary>
        /// (Double) The maximum price of the current session.
        /// </summary>
        public const UInt32 TAG_SessionHighPrice = 9124;
        /// <summary>
        /// (Double) The minimum price of the current session.
        /// </summary>
        public const UInt32 TAG_SessionLowPrice = 9125;
        /// <summary>
        /// (Double) The VWAP of the current session. Do not forget that only instruments with 
        /// trade quantities can compute this VWAP.
        /// </summary>
        public const UInt32 TAG_SessionVWAPPrice = 9126;
        /// <summary>
        /// (Double) The amount expressed in instrument currency of the current session.
        /// </summary>
        public const UInt32 TAG_SessionTotalAssetTraded = 9127;

        /// <summary>
        /// (Int64) The cumulative volume of the trading day. Note that this can be different
        /// than the sum of the volume of the different trading sessions of the day.
        /// </summary>
        public const UInt32 TAG_DailyTotalVolumeTraded = 9130;
        /// <summary>
        /// (Double) The first transaction price of the instrument on the trading days.
        /// </summary>
        public const UInt32 TAG_DailyOpeningPrice = 9131;
        /// <summary>
        /// (Double) The last transaction price of the instrument (before the exchange inhibits
        /// any transaction to ensure the closing price).
        /// </summary>
        public const UInt32 TAG_DailyClosingPrice = 9132;
        /// <summary>
        /// (Double) The settlement transaction price of the instrument on the trading
        /// days. This is different from TAG_DailyClosingPrice (9132) that corresponds 
        /// to the last transaction price of the instrument (before the exchange inhibits 
        /// any transaction to ensure the closing price).
        /// </summary>
        public const UInt32 TAG_DailySettlementPrice = 9133;
        /// <summary>
        /// (Double) The maximum price of the trading day.
        /// </summary>
        public const UInt32 TAG_DailyHighPrice = 9134;
        /// <summary>
        /// (Double) The minimum price of the trading day.
        /// </summary>
        public const UInt32 TAG_DailyLowPrice = 9135;
        /// <summary>
        /// (Double) The amount expressed in instrument currency of the trading day.
        /// </summary>
        public const UInt32 TAG_DailyTotalAssetTraded = 9136;
        
        /// <summary>
        /// (Int64) The cumulative volume of the day before. Note that this can be different
        /// than the sum of the day before volume of the different trading sessions of the day.
        /// </summary>
        public const UInt32 TAG_PreviousDailyTotalVolumeTraded = 9137;
        /// <summary>
        /// (Double) The amount expressed in instrument currency of the last trading day (before 
        /// the TAG_DailyTotalAssetTraded of the trading day).
        /// </summary>
        public const UInt32 TAG_PreviousDailyTotalAssetTraded = 9138;

        /// <summary>
        /// (Double) The last transaction price of the instrument on the previous trading day.
        /// </summary>
        public const UInt32 TAG_PreviousDailyClosingPrice = 9142;
        /// <summary>
        /// (DateTime) The day of the last trading day.
        /// </summary>
        public const UInt32 TAG_PreviousBusinessDay = 9143;
        /// <summary>
        /// (DateTime) The day of the current trading day.
        /// </summary>
        public const UInt32 TAG_CurrentBusinessDay = 9144;
        /// <summary>
        /// (Double) The settlement transaction price of the instrument on the previous session.
        /// This is different from TAG_DailyClosingPrice (9132) that corresponds to the last
        /// transaction price of the instrument (before the exchange inhibits any transaction 
        /// to ensure the closing price).
        /// </summary>
        public const UInt32 TAG_PreviousDailySettlementPrice = 9145;

        /// <summary>
        /// (Int64) The open interest of the current trading day.
        /// Only for few markets.
        /// </summary>
        public const UInt32 TAG_OpenInterest = 9150;

        /// <summary>
        /// (DateTime) The exact UTC timestamp of the open quotation of the day.
        /// </summary>
        public const UInt32 TAG_InternalDailyOpenTimestamp = 9300;
        /// <summary>
        /// (DateTime) The exact UTC timestamp of the close quotation of the day.
        /// </summary>
        public const UInt32 TAG_InternalDailyCloseTimestamp = 9301;
        /// <summary>
        /// (DateTime) The exact UTC timestamp of the high quotation of the day.
        /// </summary>
        public const UInt32 TAG_InternalDailyHighTimestamp = 9302;
        /// <summary>
        /// (DateTime) The exact UTC timestamp of the low quotation of the day.
        /// </summary>
        public const UInt32 TAG_InternalDailyLowTimestamp = 9303;
        /// <summary>
        /// (DateTime) Activity timestamp of the price.
        /// </summary>
        public const UInt32 TAG_InternalPriceActivityTimestamp = 9304;

        /// <summary>
        /// Book Condition for Swiss market.
        /// </summary>
        public const UInt32 TAG_SWX_BookCondition = 14452;
        /// <summary>
        /// Latest Security Trading Status for Swiss market.
        /// </summary>
        public const UInt32 TAG_SWX_SecurityTradingStatus = 14453;
        /// <summary>
        /// Trading Session Subidentifier for Swiss market.
        /// </summary>
        public const UInt32 TAG_SWX_TradingSessionSubID = 14454;
        #endregion
        
        /// <summary>
        /// Private constructor, because this class is only a holder of tag constants.
        /// </summary>
        private TagsQuotation() { }
    }
}

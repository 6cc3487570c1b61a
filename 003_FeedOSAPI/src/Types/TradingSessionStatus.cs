using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Convenience class designed to contain and provide trading session status such as SessionId, 
    /// StatusEnum (see FIXTradSesStatus below), StartTime, OpenTime, PreCloseTime, CloseTime, EndTime. 
    /// </summary>    
    public class TradingSessionStatus
    {
        /// <summary>
        /// Creates an instance of TradingSessionStatus class.
        /// </summary>
        /// <param name="SessionId"> the session identifier. </param>
        /// <param name="TradSesStatusEnum"> See FIXTradSesStatus. </param>
        /// <param name="TradSesStartTime"> start time of the session, or null. </param>
        /// <param name="TradSesOpenTime"> open time of the session, or null. </param>
        /// <param name="TradSesPreCloseTime"> pre-close time of the session, or null. </param>
        /// <param name="TradSesCloseTime"> close time of the session, or null. </param>
        /// <param name="TradSesEndTime"> end time of the session, or null. </param>
        /// <param name="TotalVolumeTraded"> size traded. </param>
        /// <param name="LastUpdateTimestamp"> DateTime of last event received. </param>
        public TradingSessionStatus(byte SessionId, 
                                    FIXTradSesStatus TradSesStatusEnum, 
                                    ValueType TradSesStartTime, 
                                    ValueType TradSesOpenTime, 
                                    ValueType TradSesPreCloseTime, 
                                    ValueType TradSesCloseTime, 
                                    ValueType TradSesEndTime, 
                                    double TotalVolumeTraded, 
                                    ValueType LastUpdateTimestamp)
        {
            m_SessionId = SessionId;
            m_TradSesStatusEnum = TradSesStatusEnum;
            m_TradSesStartTime = TradSesStartTime;
            m_TradSesOpenTime = TradSesOpenTime;
            m_TradSesPreCloseTime = TradSesPreCloseTime;
            m_TradSesCloseTime = TradSesCloseTime;
            m_TradSesEndTime = TradSesEndTime;
            m_TotalVolumeTraded = TotalVolumeTraded;
            m_LastUpdateTimestamp = LastUpdateTimestamp;
        }
        /// <summary>
        /// The session identifier.
        /// </summary>
        public byte SessionId { get { return m_SessionId; } }
        /// <summary>
        /// For possible values see FIXTradSesStatus type.
        /// </summary>
        public FIXTradSesStatus TradSesStatusEnum { get { return m_TradSesStatusEnum; } }

        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        public ValueType TradSesStartTime { get { return m_TradSesStartTime; } }
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        public ValueType TradSesOpenTime { get { return m_TradSesOpenTime; } }
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        public ValueType TradSesPreCloseTime { get { return m_TradSesPreCloseTime; } }
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        public ValueType TradSesCloseTime { get { return m_TradSesCloseTime; } }
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        public ValueType TradSesEndTime { get { return m_TradSesEndTime; } }

        /// <summary>
        /// The cumulative quantity traded.
        /// </summary>
        public double TotalVolumeTraded { get { return m_TotalVolumeTraded; } }

        /// <summary>
        /// The timestamp of the last message.
        /// </summary>
        public ValueType LastUpdateTimestamp { get { return m_LastUpdateTimestamp; } }

        /// <summary>
        /// The session identifier.
        /// </summary>
        protected byte m_SessionId;
        /// <summary>
        /// The status of the instrument. See FIXTradSesStatus type.
        /// </summary>
        protected FIXTradSesStatus m_TradSesStatusEnum;
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        protected ValueType m_TradSesStartTime;
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        protected ValueType m_TradSesOpenTime;
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        protected ValueType m_TradSesPreCloseTime;
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        protected ValueType m_TradSesCloseTime;
        /// <summary>
        /// A ValueType containing DateTime? or null
        /// </summary>
        protected ValueType m_TradSesEndTime;
        /// <summary>
        /// The cumulative quantity traded.
        /// </summary>
        protected double m_TotalVolumeTraded;
        /// <summary>
        /// The timestamp of the last message.
        /// </summary>
        protected ValueType m_LastUpdateTimestamp;
    }
}

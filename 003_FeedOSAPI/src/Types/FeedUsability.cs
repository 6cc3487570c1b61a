/*
 * Records a feed's FeedState plus three boolean quality flags: latency penalty, out-of-date values
 * and bad data quality. ToString turns the state into a readable name through a static lookup
 * table and then appends each flag that is set.
 */
using System.Collections.Generic;
using System.Text;

namespace FeedOSAPI.Types
{
    public class FeedUsability
    {
        // used by ToString()
        static System.Collections.Generic.Dictionary<FeedState, string> mapStatus;
        /// <summary>
        /// The static constructor fills the shared table once, before first use, with five
        /// FeedState entries. ToString indexes the table directly, so a state without an entry here
        /// makes ToString throw KeyNotFoundException.
        /// </summary>
        static FeedUsability()
        {
            mapStatus = new Dictionary<FeedState, string>(5);
            mapStatus[FeedState.FeedState_Active] = "Active";
            mapStatus[FeedState.FeedState_ProbablyNormal] = "ProbablyNormal";
            mapStatus[FeedState.FeedState_ProbablyDisrupted] = "ProbablyDisrupted";
            mapStatus[FeedState.FeedState_Disrupted_TechnicalLevel] = "Disrupted_TechnicalLevel";
            mapStatus[FeedState.FeedState_Disrupted_ExchangeLevel] = "Disrupted_ExchangeLevel";
        }

        protected FeedState m_FeedState;
        protected bool m_LatencyPenalty;
        protected bool m_OutOfDateValues;
        protected bool m_BadDataQuality;

        public FeedUsability(
            FeedState  feedState,
            bool latencyPenalty,
            bool outOfDateValues,
            bool badDataQuality)
        {
            m_FeedState = feedState;
            m_LatencyPenalty = latencyPenalty;
            m_OutOfDateValues = outOfDateValues;
            m_BadDataQuality = badDataQuality;
        }

        public FeedState FeedState { get { return m_FeedState; } }
        public bool LatencyPenalty { get { return m_LatencyPenalty; } }
        public bool OutOfDateValues { get { return m_OutOfDateValues; } }
        public bool BadDataQuality { get { return m_BadDataQuality; } }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("FeedUsability is: ");
            s.Append(mapStatus[this.FeedState].ToString());
                // Flags are written in the order BadDataQuality, LatencyPenalty, OutOfDateValues,
                // not in constructor order. For example, Active with latency and bad quality gives
                // "FeedUsability is: Active ,BadDataQuality ,LatencyPenalty".
                if (BadDataQuality)
                    s.Append(" ,BadDataQuality");
                if (LatencyPenalty)
                    s.Append(" ,LatencyPenalty");
                if (OutOfDateValues)
                    s.Append(" ,OutOfDateValues");
            return s.ToString();
        }
    }
}

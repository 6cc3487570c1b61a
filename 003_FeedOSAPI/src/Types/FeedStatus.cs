/*
 * Groups a feed's FeedDescription, its overall FeedUsability and a list of per-service
 * FeedServiceStatus entries. ToString builds the text by chaining each part's own ToString, so the
 * result nests the feed, usability and service texts in that order.
 */
using System.Collections.Generic;
using System.Text;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Feed usability
    /// </summary>
    public class FeedStatus
    {
        protected FeedDescription m_FeedDescription;
        protected FeedUsability m_OverallUsability;
        protected List<FeedServiceStatus> m_ServiceStatus;

        public FeedStatus(FeedDescription feedDesc, FeedUsability overallUsability, List<FeedServiceStatus> serviceStatus)
        {
            m_FeedDescription = feedDesc;
            m_OverallUsability = overallUsability;
            m_ServiceStatus = serviceStatus;
        }

        /// <summary>
        /// the feed description
        /// </summary>
        public FeedDescription FeedDescription { get { return m_FeedDescription; } }
        /// <summary>
        /// the feed availability
        /// </summary>
        public FeedUsability FeedUsability { get { return m_OverallUsability; } }
        /// <summary>
        /// the feed service status
        /// </summary>
        public List<FeedServiceStatus> ServiceStatus { get { return m_ServiceStatus; } }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("FeedStatus ");
            // The description and the overall usability are used without a null check, so both
            // must be non-null for ToString to succeed.
            s.Append(m_FeedDescription.ToString());
            s.Append(" ,");
            s.Append(m_OverallUsability.ToString());
            s.Append(" ,");
            // A null service list only skips this section. Each entry ends with its own newline,
            // so two services give two lines, followed by the final newline below.
            if (m_ServiceStatus != null)
            {
                foreach (FeedServiceStatus f in m_ServiceStatus)
                    s.Append(f.ToString());
            }
            s.Append("\n");
            return s.ToString();
        }
    }
}

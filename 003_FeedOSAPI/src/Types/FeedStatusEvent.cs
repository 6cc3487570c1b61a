using System.Collections.Generic;
using System.Text;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// an event relative to the data flow from the data source
    /// </summary>
    public class FeedStatusEvent
    {
        protected FeedDescription m_FeedDescription;
        protected string m_EventType;
        protected List<string> m_EventDetails;

        public FeedStatusEvent(FeedDescription feedDesc, string eventType, List<string> eventDetails)
        {
            m_FeedDescription = feedDesc;
            m_EventType = eventType;
            m_EventDetails = eventDetails;
        }

        /// <summary>
        /// the feed source description
        /// </summary>
        public FeedDescription FeedDescription { get { return m_FeedDescription; } }
        /// <summary>
        /// the event type
        /// </summary>
        public string EventType { get { return m_EventType; } }
        /// <summary>
        /// the event details
        /// </summary>
        public List<string> EventDetails { get { return m_EventDetails; } }

        /// <summary>
        /// FeedDescription and EventType must be non-null. Details are concatenated with no
        /// separator, so "a" and "b" print as "ab".
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("FeedStatusEvent ");
            s.Append(m_FeedDescription.ToString());
            s.Append(" ,");
            s.Append(m_EventType.ToString());
            s.Append(" ,");
            if (m_EventDetails != null)
            {
                foreach (string f in m_EventDetails)
                    s.Append(f.ToString());
            }
            s.Append("\n");
            return s.ToString();
        }
    }
}

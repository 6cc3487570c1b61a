using System;
using System.Collections.Generic;
using System.Text;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Feed description (description of a data source).
    /// </summary>
    public class FeedDescription
    {
        protected string m_FeedName;
        protected List<UInt16> m_InternalSourceIds;

        public FeedDescription(string feedName, List<UInt16> internalSourceIds)
        {
            m_FeedName = feedName;
            m_InternalSourceIds = internalSourceIds;
        }

        /// <summary>
        /// Name of the data source.
        /// </summary>
        public string FeedName { get { return m_FeedName; } }
        /// <summary>
        /// Id for each exchange. Note that for most of the providers, we only
        /// have to find later the exchange id that is on a very accessible tag 
        /// in references.
        /// </summary>
        public List<UInt16> InternalSourceIds { get { return m_InternalSourceIds; } }

        /// <summary>
        /// Gives output like "Feed Xid 1, id 2, ". There is no separator after the name and a
        /// trailing ", " remains. m_FeedName must not be null, or this throws.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Feed ");
            s.Append(m_FeedName.ToString());
            if (m_InternalSourceIds != null)
            {
                UInt32 u;
                foreach (UInt16 x in m_InternalSourceIds)
                {
                    // Widened to UInt32 before printing. The printed digits are the same as the
                    // UInt16 value's.
                    u = (UInt32)x;
                    s.Append("id " + u.ToString() + ", ");
                }
            }
            return s.ToString();
        }

    }
}

/*
 * Holds one service's name and its FeedUsability, both set by the constructor and exposed only
 * through getters, and writes them out as one text line.
 */
using System.Text;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// Feed usability
    /// </summary>
    public class FeedServiceStatus
    {
        protected string m_ServiceName;
        protected FeedUsability m_Usability;

        public FeedServiceStatus(string serviceName, FeedUsability usability)
        {
            m_ServiceName = serviceName;
            m_Usability = usability;
        }

        /// <summary>
        /// the service name
        /// </summary>
        public string ServiceName { get { return m_ServiceName; } }
        /// <summary>
        /// the usability
        /// </summary>
        public FeedUsability Usability { get { return m_Usability; } }

        public override string  ToString()
        {
            StringBuilder s = new StringBuilder();            
            // Both fields are dereferenced with ToString, so a null name or usability throws here.
            // The trailing newline lets FeedStatus append several of these one after another.
            s.Append("FeedServiceStatus " + m_ServiceName.ToString() + " ,");
            s.Append(m_Usability.ToString());
            s.Append("\n");
            return s.ToString();
        }
    }
}

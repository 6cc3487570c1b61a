using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// a values delta refresh on an instrument
    /// </summary>
    public class QuotationValuesUpdate
    {
        /// <summary>
        /// Tag and value pairs changed by this update, held by reference.
        /// </summary>
        protected List<TagNumAndValue> m_Values;

        public QuotationValuesUpdate(List<TagNumAndValue> values)
        {
            m_Values = values;
        }

        /// <summary>
        /// the value associated to this quotation delta refresh
        /// </summary>
        public List<TagNumAndValue> Values { get { return m_Values; } }
    }
}

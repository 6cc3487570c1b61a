using System;

namespace FeedOSAPI.Types
{
    /// <summary>
    /// One tag of an instrument or quotation, addressed by its tag number (see TagsReferential and
    /// TagsQuotation); the value is either a boxed ValueType (numbers, DateTime) or a string.
    /// </summary>
    public class TagNumAndValue
    {
        protected UInt32 m_Num;
        protected object m_Value;

        public TagNumAndValue(UInt32 Num, object Value)
        {
            m_Num = Num;
            m_Value = Value;
        }

        /// <summary>
        /// the tag number
        /// </summary>
        public UInt32 Num { get { return m_Num; } }
        /// <summary>
        /// the value of the tag
        /// </summary>
        public object Value { get { return m_Value; } }
    }
}

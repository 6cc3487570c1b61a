/*
 * Wraps an instrument code and its list of referential attributes, which are tag-number and value
 * pairs, and exposes typed getters. Each getter searches the list for one tag number and casts the
 * value it finds. String getters use "as string" and return null when the tag is absent. Numeric
 * and date getters unbox the value to one exact type, rebox it as ValueType, and return null when
 * the tag is absent. FOSMarketId instead returns 0 when absent. Every lookup is a linear List.Find
 * that takes the first match, so repeated tags after the first are never seen.
 */
using System;
using System.Collections.Generic;

namespace FeedOSAPI.Types
{
    public class InstrumentCharacteristics
    {
        /// <summary>
        /// Each predicate matches one tag number, and Find with it returns the first attribute
        /// carrying that number, or null. These are instance fields, so every object allocates its
        /// own twenty delegates, and all getter calls reuse them.
        /// </summary>
        private Predicate<TagNumAndValue> FirstPriceCurrency = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 15; });
        private Predicate<TagNumAndValue> FirstSymbol = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 55; });
        private Predicate<TagNumAndValue> FirstDescription = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 107; });
        private Predicate<TagNumAndValue> FirstSecurityType = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 167; });
        private Predicate<TagNumAndValue> FirstFOSMarketId = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 207; });
        private Predicate<TagNumAndValue> FirstContractMultiplier = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 231; });
        private Predicate<TagNumAndValue> FirstCFICode = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 461; });
        private Predicate<TagNumAndValue> FirstSecuritySubType = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 762; });
        private Predicate<TagNumAndValue> FirstStrikeCurrency = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 947; });
        private Predicate<TagNumAndValue> FirstInternalCreationDate = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9400; });
        private Predicate<TagNumAndValue> FirstInternalModificationDate = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9401; });
        private Predicate<TagNumAndValue> FirstInternalSourceId = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9403; });
        private Predicate<TagNumAndValue> FirstLocalCodeStr = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9500; });
        private Predicate<TagNumAndValue> FirstISIN = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9503; });
        private Predicate<TagNumAndValue> FirstSEDOL = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9505; });
        private Predicate<TagNumAndValue> FirstPriceIncrement_static = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9506; });
        /// <summary>
        /// Tag 202 sits out of numeric order here; the order of these fields has no effect on any
        /// lookup.
        /// </summary>
        private Predicate<TagNumAndValue> FirstStrikePrice = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 202; });
        private Predicate<TagNumAndValue> FirstMaturityYear = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9512; });
        private Predicate<TagNumAndValue> FirstMaturityMonth = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9513; });
        private Predicate<TagNumAndValue> FirstMaturityDay = ((TagNumAndValue tagNumAndValue) => { return tagNumAndValue.Num == 9514; });

        protected UInt32 m_InstrumentCode;
        /// <summary>
        /// The getters call Find on this list without a null check, so a null list passed to the
        /// constructor makes every typed getter throw NullReferenceException. ReferentialAttributes
        /// itself still returns null in that case.
        /// </summary>
        protected List<TagNumAndValue> m_ReferentialAttributes;

        public InstrumentCharacteristics(
            System.UInt32 InstrumentCode,
            List<TagNumAndValue> ReferentialAttributes)
        {
            m_InstrumentCode = (UInt32)InstrumentCode;
            m_ReferentialAttributes = ReferentialAttributes;
        }

        /// <summary>
        /// The instrument identifier.
        /// </summary>
        public UInt32 InstrumentCode
        {
            get { return m_InstrumentCode; }
        }

        /// <summary>
        /// Complete characteristics of this instrument.
        /// the type of the TagNumAndValue is:
        /// - either ValueType for numbers and DateTime,
        /// - or string for the others.
        /// </summary>
        public List<TagNumAndValue> ReferentialAttributes
        {
            // Returns the same list the constructor received, so later changes to it are seen by
            // every typed getter.
            get { return m_ReferentialAttributes; }
        }

        /// <summary>
        /// (FIX:15) currency of the instrument
        /// </summary>
        public string PriceCurrency
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstPriceCurrency);
                // "as string" returns null both when the tag is missing and when its value is not
                // a string, so a null result alone does not show that the tag is absent.
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:55) eg the short name of the instrument
        /// </summary>
        public string Symbol
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstSymbol);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:107) the long name of the instrument
        /// </summary>
        public string Description
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstDescription);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:167)
        /// </summary>
        public string SecurityType
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstSecurityType);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:207)
        /// </summary>
        public UInt16 FOSMarketId
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstFOSMarketId);
                // This is the only getter that returns 0 rather than null for a missing tag. The
                // unboxing cast needs the stored value to be exactly a boxed UInt16; any other
                // boxed type throws InvalidCastException.
                return t == null ? (UInt16)(0) : ((UInt16)(t.Value));
            }
        }
        /// <summary>
        /// (FIX:231)
        /// </summary>
        public System.ValueType ContractMultiplier
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstContractMultiplier);
                // The value is unboxed as Double and boxed again. A stored value of another
                // numeric type, such as Int32 or Single, throws InvalidCastException instead of
                // being converted.
                return t == null ? null : ((System.ValueType)((Double)t.Value));
            }
        }
        /// <summary>
        /// (FIX:461)
        /// </summary>
        public string CFICode
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstCFICode);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:762) eg product code for futures and options
        /// </summary>
        public string SecuritySubType
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstSecuritySubType);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// (FIX:947)
        /// </summary>
        public string StrikeCurrency
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstStrikeCurrency);
                return t == null ? null : t.Value as string;
            }
        }
        /// <summary>
        /// the creation timestamp of the instrument
        /// </summary>
        public System.ValueType InternalCreationDate
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstInternalCreationDate);
                // Needs a boxed DateTime under tag 9400. Callers receive either a boxed DateTime
                // or null and must test for null and cast back themselves.
                return t == null ? null : ((System.ValueType)((DateTime)t.Value));
            }
        }
        /// <summary>
        /// the timestamp of the last modification of the instrument
        /// </summary>
        public System.ValueType InternalModificationDate
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstInternalModificationDate);
                // Same rule as the creation date, for tag 9401: the stored value must be a boxed
                // DateTime or the cast throws.
                return t == null ? null : ((System.ValueType)((DateTime)t.Value));
            }
        }
        public System.ValueType InternalSourceId
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstInternalSourceId);
                // Tag 9403 must hold a boxed UInt16. A value stored as Int32, for example, makes
                // this getter throw.
                return t == null ? null : ((System.ValueType)((UInt16)t.Value));
            }
        }
        public string LocalCodeStr
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstLocalCodeStr);
                // The three code getters here (9500, 9503, 9505) follow the string rule: absent
                // tag or non-string value gives null.
                return t == null ? null : t.Value as string;
            }
        }
        public string ISIN
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstISIN);
                return t == null ? null : t.Value as string;
            }
        }
        public string SEDOL
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstSEDOL);
                return t == null ? null : t.Value as string;
            }
        }
        public System.ValueType PriceIncrement_static
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstPriceIncrement_static);
                // Like ContractMultiplier, tag 9506 must hold a boxed Double, which is returned
                // reboxed as ValueType.
                return t == null ? null : ((System.ValueType)((Double)t.Value));
            }
        }
        public System.ValueType StrikePrice
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstStrikePrice);
                // Tag 202 must hold a boxed Double. An instrument without a strike returns null
                // here.
                return t == null ? null : ((System.ValueType)((Double)t.Value));
            }
        }
        public System.ValueType MaturityYear
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstMaturityYear);
                // The year is read as UInt16, while the month and day below are read as Byte. Each
                // cast needs that exact boxed type; for example, a month stored as Int32 throws
                // InvalidCastException.
                return t == null ? null : ((System.ValueType)((UInt16)t.Value));
            }
        }
        public System.ValueType MaturityMonth
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstMaturityMonth);
                return t == null ? null : ((System.ValueType)((Byte)t.Value));
            }
        }
        public System.ValueType MaturityDay
        {
            get
            {
                TagNumAndValue t = m_ReferentialAttributes.Find(FirstMaturityDay);
                // Each maturity part is read on its own, so any of year, month or day may be null
                // while the others are present.
                return t == null ? null : ((System.ValueType)((Byte)t.Value));
            }
        }
    }
}

using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// Market data request (V) with its entry types and instruments.
    /// </summary>
    [Serializable]
    public class FIXMarketDataRequest : FIXMessage
    {
        public string MDReqID
        {
            get { return GetStringValue(FIXFields.MDReqID); }
            set { SetStringValue(FIXFields.MDReqID, value); }
        }

        /// <summary>
        /// The raw FIX char; if unset it reads as '\0'.
        /// </summary>
        public char SubscriptionRequestType
        {
            get { return GetCharValue(FIXFields.SubscriptionRequestType); }
            set { SetCharValue(FIXFields.SubscriptionRequestType, value); }
        }

        /// <summary>
        /// An unset depth reads as 0, the same as a stored 0; ContainsField(FIXFields.MarketDepth)
        /// tells the two apart.
        /// </summary>
        public int MarketDepth
        {
            get { return GetIntValue(FIXFields.MarketDepth); }
            set { SetIntValue(FIXFields.MarketDepth, value); }
        }

        public int MDUpdateType
        {
            get { return GetIntValue(FIXFields.MDUpdateType); }
            set { SetIntValue(FIXFields.MDUpdateType, value); }
        }

        /// <summary>
        /// Counts the FIXMDEntryTypesGroup entries added, so it is 0 until the first AddGroup, not
        /// a value read from tag 267.
        /// </summary>
        public int NoMDEntryTypes
        {
            get { return GetGroupCount(FIXFields.NoMDEntryTypes); }
        }

        public FIXMDEntryTypesGroup GetMDEntryTypesGroup(int index)
        {
            // An index from 0 to NoMDEntryTypes - 1. With none added, the lookup throws
            // KeyNotFoundException; past the end, it throws ArgumentOutOfRangeException.
            return (FIXMDEntryTypesGroup)GetGroup(FIXFields.NoMDEntryTypes, index);
        }

        public void AddGroup(FIXMDEntryTypesGroup group)
        {
            AddGroup(FIXFields.NoMDEntryTypes, group);
        }

        public int NoRelatedSym
        {
            get { return GetGroupCount(FIXFields.NoRelatedSym); }
        }

        public FIXRelatedSymGroup GetRelatedSymGroup(int index)
        {
            // Same index range and exceptions as GetMDEntryTypesGroup, counted by NoRelatedSym.
            return (FIXRelatedSymGroup)GetGroup(FIXFields.NoRelatedSym, index);
        }

        public void AddGroup(FIXRelatedSymGroup group)
        {
            AddGroup(FIXFields.NoRelatedSym, group);
        }

        public bool AggregatedBook
        {
            // Reads false when unset. If tag 266 was stored as another field type, for example a
            // string field built by FIXField.Field, the cast in GetField throws
            // InvalidCastException instead.
            get { return GetBoolValue(FIXFields.AggregatedBook); }
            set { SetBoolValue(FIXFields.AggregatedBook, value); }
        }
    }

    /// <summary>
    /// One entry type (NoMDEntryTypes, 267) of a market data request.
    /// </summary>
    [Serializable]
    public class FIXMDEntryTypesGroup : FIXGroup
    {
        public char MDEntryType
        {
            // The raw entry-type char; '\0' when unset.
            get { return GetCharValue(FIXFields.MDEntryType); }
            set { SetCharValue(FIXFields.MDEntryType, value); }
        }
    }

    /// <summary>
    /// One instrument (NoRelatedSym, 146) of a market data request.
    /// </summary>
    [Serializable]
    public class FIXRelatedSymGroup : FIXGroup
    {
        public string Symbol
        {
            // Each instrument entry holds only Symbol and SecurityType, stored under the same tags
            // an order uses.
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public string SecurityType
        {
            get { return GetStringValue(FIXFields.SecurityType); }
            set { SetStringValue(FIXFields.SecurityType, value); }
        }
    }

    /// <summary>
    /// Market data request reject (Y).
    /// </summary>
    [Serializable]
    public class MarketDataRequestReject : FIXMessage
    {
        public string MDReqID
        {
            get { return GetStringValue(FIXFields.MDReqID); }
            set { SetStringValue(FIXFields.MDReqID, value); }
        }

        /// <summary>
        /// An unset Text reads as "", not null.
        /// </summary>
        public string Text
        {
            get { return GetStringValue(FIXFields.Text); }
            set { SetStringValue(FIXFields.Text, value); }
        }
    }

    /// <summary>
    /// Market data snapshot/full refresh (W) of one instrument.
    /// </summary>
    [Serializable]
    public class FIXMarketDataSnapshot : FIXMessage
    {
    }

    /// <summary>
    /// News (B).
    /// </summary>
    [Serializable]
    public class FIXNews : FIXMessage
    {
    }
}

using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// Security definition request (c).
    /// </summary>
    [Serializable]
    public class FIXSecurityDefinitionRequest : FIXMessage
    {
        /// <summary>
        /// This uses the same tag as FIXSecurityDefinition.SecurityReqID, so a request's id can be
        /// copied into a definition and compared there.
        /// </summary>
        public string SecurityReqID
        {
            get { return GetStringValue(FIXFields.SecurityReqID); }
            set { SetStringValue(FIXFields.SecurityReqID, value); }
        }

        /// <summary>
        /// The value is stored as an int under its tag. Setting it replaces any earlier value for
        /// that tag.
        /// </summary>
        public int SecurityRequestType
        {
            get { return GetIntValue(FIXFields.SecurityRequestType); }
            set { SetIntValue(FIXFields.SecurityRequestType, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public string SecurityID
        {
            get { return GetStringValue(FIXFields.SecurityID); }
            set { SetStringValue(FIXFields.SecurityID, value); }
        }

        public string SecurityType
        {
            get { return GetStringValue(FIXFields.SecurityType); }
            set { SetStringValue(FIXFields.SecurityType, value); }
        }

        public string SecurityExchange
        {
            get { return GetStringValue(FIXFields.SecurityExchange); }
            set { SetStringValue(FIXFields.SecurityExchange, value); }
        }
    }

    /// <summary>
    /// Security definition (d): one instrument of the reply, with its legs, underlyings and
    /// alternative ids. TotNoRelatedSym counts the definitions of the whole reply.
    /// </summary>
    [Serializable]
    public class FIXSecurityDefinition : FIXMessage
    {
        /// <summary>
        /// This reads the same tag as the request's SecurityReqID. A definition can therefore be
        /// matched to the request that carries an equal id.
        /// </summary>
        public string SecurityReqID
        {
            get { return GetStringValue(FIXFields.SecurityReqID); }
            set { SetStringValue(FIXFields.SecurityReqID, value); }
        }

        public string SecurityResponseID
        {
            get { return GetStringValue(FIXFields.SecurityResponseID); }
            set { SetStringValue(FIXFields.SecurityResponseID, value); }
        }

        public int SecurityResponseType
        {
            get { return GetIntValue(FIXFields.SecurityResponseType); }
            set { SetIntValue(FIXFields.SecurityResponseType, value); }
        }

        public int TotNoRelatedSym
        {
            get { return GetIntValue(FIXFields.TotNoRelatedSym); }
            set { SetIntValue(FIXFields.TotNoRelatedSym, value); }
        }

        public string Symbol
        {
            get { return GetStringValue(FIXFields.Symbol); }
            set { SetStringValue(FIXFields.Symbol, value); }
        }

        public string SecurityID
        {
            get { return GetStringValue(FIXFields.SecurityID); }
            set { SetStringValue(FIXFields.SecurityID, value); }
        }

        public string SecurityIDSource
        {
            get { return GetStringValue(FIXFields.SecurityIDSource); }
            set { SetStringValue(FIXFields.SecurityIDSource, value); }
        }

        public string SecurityType
        {
            get { return GetStringValue(FIXFields.SecurityType); }
            set { SetStringValue(FIXFields.SecurityType, value); }
        }

        public string SecurityExchange
        {
            get { return GetStringValue(FIXFields.SecurityExchange); }
            set { SetStringValue(FIXFields.SecurityExchange, value); }
        }

        public string Currency
        {
            get { return GetStringValue(FIXFields.Currency); }
            set { SetStringValue(FIXFields.Currency, value); }
        }

        public string SecurityDesc
        {
            get { return GetStringValue(FIXFields.SecurityDesc); }
            set { SetStringValue(FIXFields.SecurityDesc, value); }
        }

        /// <summary>
        /// MaturityMonthYear, MaturityDay and MaturityDate are three separate tags. Setting one of
        /// them leaves the other two unchanged.
        /// </summary>
        public string MaturityMonthYear
        {
            get { return GetStringValue(FIXFields.MaturityMonthYear); }
            set { SetStringValue(FIXFields.MaturityMonthYear, value); }
        }

        public string MaturityDay
        {
            get { return GetStringValue(FIXFields.MaturityDay); }
            set { SetStringValue(FIXFields.MaturityDay, value); }
        }

        /// <summary>
        /// The value is read and written as a DateTime through the base class. The string maturity
        /// fields above are not derived from it.
        /// </summary>
        public DateTime MaturityDate
        {
            get { return GetDateTimeValue(FIXFields.MaturityDate); }
            set { SetDateTimeValue(FIXFields.MaturityDate, value); }
        }

        public double StrikePrice
        {
            get { return GetDoubleValue(FIXFields.StrikePrice); }
            set { SetDoubleValue(FIXFields.StrikePrice, value); }
        }

        public int PutOrCall
        {
            get { return GetIntValue(FIXFields.PutOrCall); }
            set { SetIntValue(FIXFields.PutOrCall, value); }
        }

        /// <summary>
        /// The count comes from the groups stored under the NoUnderlyings tag. With no setter, it
        /// changes only when AddGroup(FIXUnderlyingsGroup) adds a group, so it cannot disagree with
        /// the groups actually held.
        /// </summary>
        public int NoUnderlyings
        {
            get { return GetGroupCount(FIXFields.NoUnderlyings); }
        }

        public FIXUnderlyingsGroup GetUnderlyingsGroup(int index)
        {
            // The stored group is cast to FIXUnderlyingsGroup. A group of any other type under
            // this tag makes the cast throw InvalidCastException.
            return (FIXUnderlyingsGroup)GetGroup(FIXFields.NoUnderlyings, index);
        }

        /// <summary>
        /// The overload is chosen by the group's type. It files the group under NoUnderlyings, so
        /// the NoUnderlyings count then grows by one.
        /// </summary>
        public void AddGroup(FIXUnderlyingsGroup group)
        {
            AddGroup(FIXFields.NoUnderlyings, group);
        }

        public int NoLegs
        {
            // The count comes from the groups stored under NoLegs, in the same way as
            // NoUnderlyings.
            get { return GetGroupCount(FIXFields.NoLegs); }
        }

        public FIXLegsGroup GetLegsGroup(int index)
        {
            // The stored group is cast to FIXLegsGroup, so a group of another type under NoLegs
            // throws InvalidCastException.
            return (FIXLegsGroup)GetGroup(FIXFields.NoLegs, index);
        }

        public int NoSecurityAltID
        {
            get { return GetGroupCount(FIXFields.NoSecurityAltID); }
        }

        public FIXSecurityAltIDGroup GetSecurityAltIDGroup(int index)
        {
            return (FIXSecurityAltIDGroup)GetGroup(FIXFields.NoSecurityAltID, index);
        }

        public void AddGroup(FIXSecurityAltIDGroup group)
        {
            AddGroup(FIXFields.NoSecurityAltID, group);
        }

        public string CFICode
        {
            get { return GetStringValue(FIXFields.CFICode); }
            set { SetStringValue(FIXFields.CFICode, value); }
        }

        /// <summary>
        /// A single-character field, read and written as a char rather than as a string.
        /// </summary>
        public char OptAttribute
        {
            get { return GetCharValue(FIXFields.OptAttribute); }
            set { SetCharValue(FIXFields.OptAttribute, value); }
        }

        public string SecuritySubType
        {
            get { return GetStringValue(FIXFields.SecuritySubType); }
            set { SetStringValue(FIXFields.SecuritySubType, value); }
        }

        /// <summary>
        /// The value is stored as a double, so a tick size such as 0.01 is held in binary floating
        /// point rather than as exact decimal text.
        /// </summary>
        public double TickSize
        {
            get { return GetDoubleValue(FIXFields.TickSize); }
            set { SetDoubleValue(FIXFields.TickSize, value); }
        }

        /// <summary>
        /// How the instrument's prices are shown.
        /// </summary>
        public string PriceDisplay { get; set; }
    }
}

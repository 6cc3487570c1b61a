using System;

namespace DrameTix.FIX
{
    /// <summary>
    /// The FIX fields that name and describe an instrument, with its legs and alternative ids.
    /// </summary>
    [Serializable]
    public class FIXInstrument : FIXGroup, IFIXInstrument
    {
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

        public string Currency
        {
            get { return GetStringValue(FIXFields.Currency); }
            set { SetStringValue(FIXFields.Currency, value); }
        }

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

        public int NoLegs
        {
            get { return GetGroupCount(FIXFields.NoLegs); }
        }

        public FIXLegsGroup GetLegsGroup(int index)
        {
            return (FIXLegsGroup)GetGroup(FIXFields.NoLegs, index);
        }

        public void AddGroup(FIXLegsGroup group)
        {
            AddGroup(FIXFields.NoLegs, group);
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
        /// The first alternative id of the source (a provider's name), or null.
        /// </summary>
        public FIXSecurityAltIDGroup GetSecurityAltIDGroup(string source)
        {
            for (int i = 0; i < this.NoSecurityAltID; i++)
            {
                FIXSecurityAltIDGroup group = this.GetSecurityAltIDGroup(i);
                if (group.SecurityAltIDSource == source)
                    return group;
            }
            return null;
        }

        public double TickSize
        {
            get { return GetDoubleValue(FIXFields.TickSize); }
            set { SetDoubleValue(FIXFields.TickSize, value); }
        }
    }

    /// <summary>
    /// One leg (NoLegs, 555) of an instrument or security definition.
    /// </summary>
    [Serializable]
    public class FIXLegsGroup : FIXGroup
    {
        public string LegSymbol
        {
            get { return GetStringValue(FIXFields.LegSymbol); }
            set { SetStringValue(FIXFields.LegSymbol, value); }
        }

        public char LegSide
        {
            get { return GetCharValue(FIXFields.LegSide); }
            set { SetCharValue(FIXFields.LegSide, value); }
        }

        public double LegRatioQty
        {
            get { return GetDoubleValue(FIXFields.LegRatioQty); }
            set { SetDoubleValue(FIXFields.LegRatioQty, value); }
        }
    }

    /// <summary>
    /// One underlying (NoUnderlyings, 711) of a security definition.
    /// </summary>
    [Serializable]
    public class FIXUnderlyingsGroup : FIXGroup
    {
        public string UnderlyingSymbol
        {
            get { return GetStringValue(FIXFields.UnderlyingSymbol); }
            set { SetStringValue(FIXFields.UnderlyingSymbol, value); }
        }

        public string UnderlyingSecurityID
        {
            get { return GetStringValue(FIXFields.UnderlyingSecurityID); }
            set { SetStringValue(FIXFields.UnderlyingSecurityID, value); }
        }

        public string UnderlyingSecurityType
        {
            get { return GetStringValue(FIXFields.UnderlyingSecurityType); }
            set { SetStringValue(FIXFields.UnderlyingSecurityType, value); }
        }

        public string UnderlyingSecurityExchange
        {
            get { return GetStringValue(FIXFields.UnderlyingSecurityExchange); }
            set { SetStringValue(FIXFields.UnderlyingSecurityExchange, value); }
        }

        public DateTime UnderlyingMaturityDate
        {
            get { return GetDateTimeValue(FIXFields.UnderlyingMaturityDate); }
            set { SetDateTimeValue(FIXFields.UnderlyingMaturityDate, value); }
        }

        public string UnderlyingMaturityMonthYear
        {
            get { return GetStringValue(FIXFields.UnderlyingMaturityMonthYear); }
            set { SetStringValue(FIXFields.UnderlyingMaturityMonthYear, value); }
        }
    }

    /// <summary>
    /// One alternative id (NoSecurityAltID, 454) of an instrument or security definition.
    /// </summary>
    [Serializable]
    public class FIXSecurityAltIDGroup : FIXGroup
    {
        public string SecurityAltID
        {
            get { return GetStringValue(FIXFields.SecurityAltID); }
            set { SetStringValue(FIXFields.SecurityAltID, value); }
        }

        public string SecurityAltIDSource
        {
            get { return GetStringValue(FIXFields.SecurityAltIDSource); }
            set { SetStringValue(FIXFields.SecurityAltIDSource, value); }
        }
    }
}

/*
 * Translates order fields between platform enums and the values stored in FIX messages, one static
 * class per field with a ToFIX and FromFIX pair. Most pairs use matching switches, so a member
 * written and read back returns itself and any value outside the cases throws. FIXExecType and
 * FIXOrdStatus instead index a string of chars by the member's number, CxlRejReason and PutOrCall
 * write the member's number itself, and FIXPositionEffect falls back to '\0' and Default instead
 * of throwing.
 */
using System;

namespace DrameTix.FIX
{
    // Converters between the FIX values of the order fields and the platform enums. FromFIX of a
    // value with no enum member throws ArgumentException, except where the enum has a member for
    // "no value" (ExecType.Undefined, OrdStatus.Undefined, PositionEffect.Default), which ToFIX
    // writes as '\0'.

    public static class FIXSide
    {
        /// <summary>
        /// Any value outside the four cases, such as an int cast to Side, throws.
        /// </summary>
        public static char ToFIX(Side side)
        {
            switch (side)
            {
                case Side.Buy: return '1';
                case Side.Sell: return '2';
                // FIX has no buy-to-cover side: it takes the buy side '3', which IndexPricer
                // counts with the buys.
                case Side.BuyCover: return '3';
                case Side.SellShort: return '5';
                default: throw new ArgumentException("Unknown Side " + side);
            }
        }

        /// <summary>
        /// Only '1', '2', '3' and '5' are read; '4' or any other char throws.
        /// </summary>
        public static Side FromFIX(char side)
        {
            switch (side)
            {
                case '1': return Side.Buy;
                case '2': return Side.Sell;
                case '3': return Side.BuyCover;
                case '5': return Side.SellShort;
                default: throw new ArgumentException("Unknown FIX Side '" + side + "'");
            }
        }
    }

    public static class FIXOrdType
    {
        /// <summary>
        /// Covers six order types: the codes '1' to '4' plus 'T' and 'U'.
        /// </summary>
        public static char ToFIX(OrdType ordType)
        {
            switch (ordType)
            {
                case OrdType.Market: return '1';
                case OrdType.Limit: return '2';
                case OrdType.Stop: return '3';
                case OrdType.StopLimit: return '4';
                // Trailing stops have no FIX 4.x type: 'T' is the code the Currenex provider
                // reads as a trailing stop; 'U' follows it for the trailing stop limit.
                case OrdType.TrailingStop: return 'T';
                case OrdType.TrailingStopLimit: return 'U';
                default: throw new ArgumentException("Unknown OrdType " + ordType);
            }
        }

        public static OrdType FromFIX(char ordType)
        {
            switch (ordType)
            {
                case '1': return OrdType.Market;
                case '2': return OrdType.Limit;
                case '3': return OrdType.Stop;
                case '4': return OrdType.StopLimit;
                case 'T': return OrdType.TrailingStop;
                case 'U': return OrdType.TrailingStopLimit;
                default: throw new ArgumentException("Unknown FIX OrdType '" + ordType + "'");
            }
        }
    }

    public static class FIXTimeInForce
    {
        /// <summary>
        /// '2' and '5' have no member here, so neither direction produces or accepts them.
        /// </summary>
        public static char ToFIX(TimeInForce timeInForce)
        {
            switch (timeInForce)
            {
                case TimeInForce.Day: return '0';
                case TimeInForce.GoodTillCancel: return '1';
                case TimeInForce.ImmediateOrCancel: return '3';
                case TimeInForce.FillOrKill: return '4';
                case TimeInForce.GoodTillDate: return '6';
                // 'X' with the seconds in tag 7558, as the Currenex provider sends it.
                case TimeInForce.GoodForSeconds: return 'X';
                default: throw new ArgumentException("Unknown TimeInForce " + timeInForce);
            }
        }

        public static TimeInForce FromFIX(char timeInForce)
        {
            switch (timeInForce)
            {
                case '0': return TimeInForce.Day;
                case '1': return TimeInForce.GoodTillCancel;
                case '3': return TimeInForce.ImmediateOrCancel;
                case '4': return TimeInForce.FillOrKill;
                case '6': return TimeInForce.GoodTillDate;
                case 'X': return TimeInForce.GoodForSeconds;
                default: throw new ArgumentException("Unknown FIX TimeInForce '" + timeInForce + "'");
            }
        }
    }

    public static class FIXExecType
    {
        // The FIX char of each member, in the enum's order.
        private const string Chars = "0124568E";

        /// <summary>
        /// Undefined is tested first as it has no char in the string; any other member k writes
        /// Chars[k], so the members must keep the order of the string, and a number past its end
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static char ToFIX(ExecType execType)
        {
            return execType == ExecType.Undefined ? '\0' : Chars[(int)execType];
        }

        public static ExecType FromFIX(char execType)
        {
            // IndexOf gives -1 for a char not in the string, '\0' among them, which reads as
            // Undefined; e.g. '4' sits at index 3 and gives (ExecType)3.
            int index = Chars.IndexOf(execType);
            return index < 0 ? ExecType.Undefined : (ExecType)index;
        }
    }

    public static class FIXOrdStatus
    {
        // The FIX char of each member, in the enum's order.
        private const string Chars = "0124568AE";

        /// <summary>
        /// Same scheme as FIXExecType with a nine-char string; a new OrdStatus member needs its
        /// char at the matching position.
        /// </summary>
        public static char ToFIX(OrdStatus ordStatus)
        {
            return ordStatus == OrdStatus.Undefined ? '\0' : Chars[(int)ordStatus];
        }

        public static OrdStatus FromFIX(char ordStatus)
        {
            // E.g. 'A' sits at index 7 and gives (OrdStatus)7; an unknown char reads as Undefined
            // without throwing.
            int index = Chars.IndexOf(ordStatus);
            return index < 0 ? OrdStatus.Undefined : (OrdStatus)index;
        }
    }

    public static class FIXCxlRejReason
    {
        public static int ToFIX(CxlRejReason reason)
        {
            // The member's number is sent as it stands, so each CxlRejReason value is its own FIX
            // code.
            return (int)reason;
        }

        public static CxlRejReason FromFIX(int reason)
        {
            // Enum.IsDefined rejects numbers with no member, so a bad code throws here instead of
            // becoming an unnamed enum value.
            if (!Enum.IsDefined(typeof(CxlRejReason), reason))
                throw new ArgumentException("Unknown FIX CxlRejReason " + reason);
            return (CxlRejReason)reason;
        }
    }

    public static class FIXCxlRejResponseTo
    {
        /// <summary>
        /// Only the two request kinds map; anything else throws in either direction.
        /// </summary>
        public static char ToFIX(CxlRejResponseTo responseTo)
        {
            switch (responseTo)
            {
                case CxlRejResponseTo.OrderCancelRequest: return '1';
                case CxlRejResponseTo.OrderCancelReplaceRequest: return '2';
                default: throw new ArgumentException("Unknown CxlRejResponseTo " + responseTo);
            }
        }

        public static CxlRejResponseTo FromFIX(char responseTo)
        {
            switch (responseTo)
            {
                case '1': return CxlRejResponseTo.OrderCancelRequest;
                case '2': return CxlRejResponseTo.OrderCancelReplaceRequest;
                default: throw new ArgumentException("Unknown FIX CxlRejResponseTo '" + responseTo + "'");
            }
        }
    }

    /// <summary>
    /// PutOrCall (201) is an int in FIX: 0 put, 1 call.
    /// </summary>
    public static class FIXPutOrCall
    {
        public static int ToFIX(PutOrCall putOrCall)
        {
            // Writes the member's number, which agrees with FromFIX only while Put is 0 and Call
            // is 1.
            return (int)putOrCall;
        }

        public static PutOrCall FromFIX(int putOrCall)
        {
            switch (putOrCall)
            {
                case 0: return PutOrCall.Put;
                case 1: return PutOrCall.Call;
                default: throw new ArgumentException("Unknown FIX PutOrCall " + putOrCall);
            }
        }
    }

    public static class FIXPositionEffect
    {
        public static char ToFIX(PositionEffect positionEffect)
        {
            // Default and any other value write '\0' rather than throwing.
            switch (positionEffect)
            {
                case PositionEffect.Open: return 'O';
                case PositionEffect.Close: return 'C';
                case PositionEffect.Rolled: return 'R';
                case PositionEffect.FIFO: return 'F';
                default: return '\0';
            }
        }

        public static PositionEffect FromFIX(char positionEffect)
        {
            // Never throws: any char not listed, '\0' included, reads as Default, so a Default
            // written by ToFIX comes back as Default.
            switch (positionEffect)
            {
                case 'O': return PositionEffect.Open;
                case 'C': return PositionEffect.Close;
                case 'R': return PositionEffect.Rolled;
                case 'F': return PositionEffect.FIFO;
                default: return PositionEffect.Default;
            }
        }
    }
}

/*
 * Names the FIX tag numbers that the message and group classes pass to FIXGroup's Get*Value and
 * Set*Value methods, which key each stored field by its tag. Some constants also serve as the
 * count tags under which FIXGroup files repeating groups. Two properties of one message that name
 * the same constant, or two constants with the same number, share one stored field.
 */
namespace DrameTix.FIX
{
    /// <summary>
    /// FIX tag numbers of the fields the message classes hold.
    /// </summary>
    public static class FIXFields
    {
        /// <summary>
        /// The constants are not listed in numeric order; this has no effect, since each one is
        /// used by name.
        /// </summary>
        public const int Account = 1;
        public const int AvgPx = 6;
        public const int ClOrdID = 11;
        public const int Commission = 12;
        public const int CumQty = 14;
        public const int Currency = 15;
        public const int ExecID = 17;
        public const int ExecInst = 18;
        public const int HandlInst = 21;
        public const int SecurityIDSource = 22;
        public const int LastPx = 31;
        public const int LastQty = 32;
        public const int OrderID = 37;
        public const int OrderQty = 38;
        /// <summary>
        /// The OrdStatus, OrdType, Side and TimeInForce tags hold raw FIX chars, written through
        /// the messages' char properties. The store never holds the enums of the same names in this
        /// namespace.
        /// </summary>
        public const int OrdStatus = 39;
        public const int OrdType = 40;
        public const int OrigClOrdID = 41;
        public const int Price = 44;
        public const int SecurityID = 48;
        public const int Side = 54;
        public const int Symbol = 55;
        public const int Text = 58;
        public const int TimeInForce = 59;
        public const int TransactTime = 60;
        public const int TradeDate = 75;
        public const int PositionEffect = 77;
        public const int StopPx = 99;
        public const int CxlRejReason = 102;
        public const int OrdRejReason = 103;
        public const int SecurityDesc = 107;
        public const int MinQty = 110;
        public const int ExpireTime = 126;
        public const int NoRelatedSym = 146;
        public const int ExecType = 150;
        public const int LeavesQty = 151;
        public const int SecurityType = 167;
        public const int SecondaryOrderID = 198;
        public const int MaturityMonthYear = 200;
        public const int PutOrCall = 201;
        public const int StrikePrice = 202;
        public const int MaturityDay = 205;
        public const int SecurityExchange = 207;
        public const int MaxShow = 210;
        /// <summary>
        /// MDReqID is a string in both the market data request and its reject, so the same id text
        /// fits either message.
        /// </summary>
        public const int MDReqID = 262;
        public const int SubscriptionRequestType = 263;
        public const int MarketDepth = 264;
        public const int MDUpdateType = 265;
        public const int NoMDEntryTypes = 267;
        public const int MDEntryType = 269;
        public const int UnderlyingSymbol = 311;
        public const int SecurityReqID = 320;
        public const int SecurityRequestType = 321;
        public const int SecurityResponseID = 322;
        public const int SecurityResponseType = 323;
        public const int TotNoRelatedSym = 393;
        public const int CxlRejResponseTo = 434;
        public const int NoSecurityAltID = 454;
        public const int SecurityAltID = 455;
        public const int SecurityAltIDSource = 456;
        public const int UnderlyingSecurityExchange = 308;
        public const int UnderlyingSecurityType = 310;
        public const int UnderlyingSecurityID = 309;
        public const int MaturityDate = 541;
        public const int NoLegs = 555;
        public const int LegRatioQty = 623;
        public const int LegSide = 624;
        public const int LegSymbol = 600;
        public const int NoUnderlyings = 711;
        public const int CFICode = 461;
        public const int TickSize = 969;
        public const int ClearingAccount = 440;
        public const int UnderlyingMaturityDate = 542;
        public const int CommType = 13;
        public const int ExecTransType = 20;
        public const int AggregatedBook = 266;
        // The platform's own tags: an order's expiry in seconds and its trailing amount, as the
        // Currenex provider sends them, and the fill rules an order gives the simulated execution.
        public const int ExpireSeconds = 7558;
        public const int TrailingAmt = 7587;
        public const int StrategyFill = 11103;
        public const int FillOnBarMode = 11201;
        public const int SenderSubID = 50;
        public const int DeliverToCompID = 128;
        public const int Product = 460;
        public const int SecondaryClOrdID = 526;
        public const int Rule80A = 47;
        /// <summary>
        /// OpenClose has the same number as PositionEffect, 77. In one message, a value set under
        /// either name replaces one set under the other and reads back through both.
        /// </summary>
        public const int OpenClose = 77;
        public const int OnBehalfOfSubID = 116;
        public const int CustomerOrFirm = 204;
        public const int OptAttribute = 206;
        public const int UnderlyingMaturityMonthYear = 313;
        public const int UnderlyingStrikePrice = 316;
        public const int UnderlyingOptAttribute = 317;
        public const int RatioQty = 319;
        public const int ExecRestatementReason = 378;
        public const int MultiLegReportingType = 442;
        public const int SecuritySubType = 762;
        public const int ExpireDate = 432;
        public const int BodyLength = 9;
    }
}

// Stand-in for the old QuickFix .NET API's named fields (FIX 4.2 to 4.4 tags), with the values the
// providers name, and the getters of the messages and groups that hold them: getX throws
// FieldNotFound where isSetX is false.
using System;

namespace QuickFix
{
    public class Account : StringField { public Account(string value) : base(1, value) { } }
    public class AvgPx : DoubleField { public AvgPx(double value) : base(6, value) { } }
    public class ClOrdID : StringField { public ClOrdID(string value) : base(11, value) { } }
    public class ExecInst : StringField { public ExecInst(string value) : base(18, value) { } }
    public class Commission : DoubleField { public Commission(double value) : base(12, value) { } }
    public class CommType : CharField { public CommType(char value) : base(13, value) { } }
    public class CumQty : DoubleField { public CumQty(double value) : base(14, value) { } }
    public class Currency : StringField { public Currency(string value) : base(15, value) { } }
    public class ExecID : StringField { public ExecID(string value) : base(17, value) { } }
    public class ExecTransType : CharField { public ExecTransType(char value) : base(20, value) { } }
    public class HandlInst : CharField { public HandlInst(char value) : base(21, value) { } }
    public class IDSource : StringField { public IDSource(string value) : base(22, value) { } }
    public class LastPx : DoubleField { public LastPx(double value) : base(31, value) { } }
    public class LastShares : DoubleField { public LastShares(double value) : base(32, value) { } }
    public class LastQty : DoubleField { public LastQty(double value) : base(32, value) { } }
    public class MsgType : StringField { public const string Logon = "A"; public MsgType(string value) : base(35, value) { } }
    public class OrderID : StringField { public OrderID(string value) : base(37, value) { } }
    public class OrderQty : DoubleField { public OrderQty(double value) : base(38, value) { } }
    public class OrdStatus : CharField { public const char FILLED = '2'; public const char CANCELED = '4'; public const char REJECTED = '8'; public OrdStatus(char value) : base(39, value) { } }
    public class OrdType : CharField { public const char MARKET = '1'; public const char LIMIT = '2'; public const char STOP = '3'; public const char STOP_LIMIT = '4'; public const char LIMIT_ON_CLOSE = 'B'; public const char MARKET_IF_TOUCHED = 'J'; public OrdType(char value) : base(40, value) { } }
    public class OrigClOrdID : StringField { public OrigClOrdID(string value) : base(41, value) { } }
    public class Price : DoubleField { public Price(double value) : base(44, value) { } }
    public class Rule80A : CharField { public Rule80A(char value) : base(47, value) { } }
    public class SecurityID : StringField { public SecurityID(string value) : base(48, value) { } }
    public class SenderSubID : StringField { public SenderSubID(string value) : base(50, value) { } }
    public class Side : CharField { public const char BUY = '1'; public const char SELL = '2'; public Side(char value) : base(54, value) { } }
    public class Symbol : StringField { public Symbol(string value) : base(55, value) { } }
    public class Text : StringField { public Text(string value) : base(58, value) { } }
    public class TimeInForce : CharField { public TimeInForce(char value) : base(59, value) { } }
    public class TransactTime : UtcTimeStampField { public TransactTime(DateTime value) : base(60, value) { } }
    public class TradeDate : StringField { public TradeDate(string value) : base(75, value) { } }
    public class OpenClose : CharField { public OpenClose(char value) : base(77, value) { } }
    public class RawData : StringField { public RawData(string value) : base(96, value) { } }
    public class StopPx : DoubleField { public StopPx(double value) : base(99, value) { } }
    public class ExDestination : StringField { public ExDestination(string value) : base(100, value) { } }
    public class CxlRejReason : IntField { public CxlRejReason(int value) : base(102, value) { } }
    public class OrdRejReason : IntField { public OrdRejReason(int value) : base(103, value) { } }
    public class ClientID : StringField { public ClientID(string value) : base(109, value) { } }
    public class MinQty : DoubleField { public MinQty(double value) : base(110, value) { } }
    public class QuoteID : StringField { public QuoteID(string value) : base(117, value) { } }
    public class DeliverToCompID : StringField { public DeliverToCompID(string value) : base(128, value) { } }
    public class BidSize : DoubleField { public BidSize(double value) : base(134, value) { } }
    public class OfferSize : DoubleField { public OfferSize(double value) : base(135, value) { } }
    public class NoRelatedSym : IntField { public NoRelatedSym(int value) : base(146, value) { } }
    public class ExecType : CharField { public const char CANCELED = '4'; public const char REPLACE = '5'; public const char PENDING_CANCEL = '6'; public const char PENDING_REPLACE = 'E'; public ExecType(char value) : base(150, value) { } }
    public class LeavesQty : DoubleField { public LeavesQty(double value) : base(151, value) { } }
    public class SecurityType : StringField { public const string FOREIGN_EXCHANGE_CONTRACT = "FOR"; public SecurityType(string value) : base(167, value) { } }
    public class BidSpotRate : DoubleField { public BidSpotRate(double value) : base(188, value) { } }
    public class OfferSpotRate : DoubleField { public OfferSpotRate(double value) : base(190, value) { } }
    public class SecondaryOrderID : StringField { public SecondaryOrderID(string value) : base(198, value) { } }
    public class MaturityMonthYear : StringField { public MaturityMonthYear(string value) : base(200, value) { } }
    public class PutOrCall : IntField { public PutOrCall(int value) : base(201, value) { } }
    public class StrikePrice : DoubleField { public StrikePrice(double value) : base(202, value) { } }
    public class CustomerOrFirm : IntField { public CustomerOrFirm(int value) : base(204, value) { } }
    public class MaturityDay : StringField { public MaturityDay(string value) : base(205, value) { } }
    public class OptAttribute : CharField { public OptAttribute(char value) : base(206, value) { } }
    public class SecurityExchange : StringField { public SecurityExchange(string value) : base(207, value) { } }
    public class MaxShow : DoubleField { public MaxShow(double value) : base(210, value) { } }
    public class MDReqID : StringField { public MDReqID(string value) : base(262, value) { } }
    public class SubscriptionRequestType : CharField { public const char SNAPSHOT_PLUS_UPDATES = '1'; public const char DISABLE_PREVIOUS_SNAPSHOT_PLUS_UPDATE_REQUEST = '2'; public SubscriptionRequestType(char value) : base(263, value) { } }
    public class MarketDepth : IntField { public MarketDepth(int value) : base(264, value) { } }
    public class MDUpdateType : IntField { public const int INCREMENTAL_REFRESH = 1; public MDUpdateType(int value) : base(265, value) { } }
    public class AggregatedBook : BooleanField { public AggregatedBook(bool value) : base(266, value) { } }
    public class NoMDEntries : IntField { public NoMDEntries(int value) : base(268, value) { } }
    public class MDEntryType : CharField { public const char BID = '0'; public const char OFFER = '1'; public const char TRADE = '2'; public MDEntryType(char value) : base(269, value) { } }
    public class MDEntryPx : DoubleField { public MDEntryPx(double value) : base(270, value) { } }
    public class MDEntrySize : DoubleField { public MDEntrySize(double value) : base(271, value) { } }
    public class MDEntryID : StringField { public MDEntryID(string value) : base(278, value) { } }
    public class MDUpdateAction : CharField { public const char NEW = '0'; public MDUpdateAction(char value) : base(279, value) { } }
    public class MDEntryPositionNo : IntField { public MDEntryPositionNo(int value) : base(290, value) { } }
    public class NoQuoteEntries : IntField { public NoQuoteEntries(int value) : base(295, value) { } }
    public class NoQuoteSets : IntField { public NoQuoteSets(int value) : base(296, value) { } }
    public class QuoteEntryID : StringField { public QuoteEntryID(string value) : base(299, value) { } }
    public class QuoteSetID : StringField { public QuoteSetID(string value) : base(302, value) { } }
    public class UnderlyingSecurityExchange : StringField { public UnderlyingSecurityExchange(string value) : base(308, value) { } }
    public class UnderlyingSecurityID : StringField { public UnderlyingSecurityID(string value) : base(309, value) { } }
    public class UnderlyingSecurityType : StringField { public UnderlyingSecurityType(string value) : base(310, value) { } }
    public class UnderlyingSymbol : StringField { public UnderlyingSymbol(string value) : base(311, value) { } }
    public class UnderlyingMaturityMonthYear : StringField { public UnderlyingMaturityMonthYear(string value) : base(313, value) { } }
    public class UnderlyingStrikePrice : DoubleField { public UnderlyingStrikePrice(double value) : base(316, value) { } }
    public class UnderlyingOptAttribute : CharField { public UnderlyingOptAttribute(char value) : base(317, value) { } }
    public class RatioQty : DoubleField { public RatioQty(double value) : base(319, value) { } }
    public class SecurityReqID : StringField { public SecurityReqID(string value) : base(320, value) { } }
    public class SecurityRequestType : IntField { public SecurityRequestType(int value) : base(321, value) { } }
    public class SecurityResponseID : StringField { public SecurityResponseID(string value) : base(322, value) { } }
    public class SecurityResponseType : IntField { public SecurityResponseType(int value) : base(323, value) { } }
    public class ExecRestatementReason : IntField { public ExecRestatementReason(int value) : base(378, value) { } }
    public class TotalNumSecurities : IntField { public TotalNumSecurities(int value) : base(393, value) { } }
    public class ExpireDate : StringField { public ExpireDate(string value) : base(432, value) { } }
    public class CxlRejResponseTo : CharField { public CxlRejResponseTo(char value) : base(434, value) { } }
    public class ClearingAccount : StringField { public ClearingAccount(string value) : base(440, value) { } }
    public class MultiLegReportingType : CharField { public MultiLegReportingType(char value) : base(442, value) { } }
    public class Product : IntField { public Product(int value) : base(460, value) { } }
    public class SecondaryClOrdID : StringField { public SecondaryClOrdID(string value) : base(526, value) { } }
    public class Username : StringField { public Username(string value) : base(553, value) { } }
    public class Password : StringField { public Password(string value) : base(554, value) { } }

    public partial class FieldMap
    {
        /// <summary>
        /// These getters sit on FieldMap, so in this stub every message, group and header has all
        /// of them, whatever its message type. In QuickFix, the typed getters belong only to the
        /// generated message and group classes whose definitions hold those fields.
        /// </summary>
        public Account getAccount() { return new Account(getString(1)); }
        public bool isSetAccount() { return isSetField(1); }
        public AvgPx getAvgPx() { return new AvgPx(getDouble(6)); }
        public bool isSetAvgPx() { return isSetField(6); }
        public ClOrdID getClOrdID() { return new ClOrdID(getString(11)); }
        public bool isSetClOrdID() { return isSetField(11); }
        public Commission getCommission() { return new Commission(getDouble(12)); }
        public bool isSetCommission() { return isSetField(12); }
        public CommType getCommType() { return new CommType(getChar(13)); }
        public bool isSetCommType() { return isSetField(13); }
        public CumQty getCumQty() { return new CumQty(getDouble(14)); }
        public bool isSetCumQty() { return isSetField(14); }
        public Currency getCurrency() { return new Currency(getString(15)); }
        public bool isSetCurrency() { return isSetField(15); }
        public ExecID getExecID() { return new ExecID(getString(17)); }
        public bool isSetExecID() { return isSetField(17); }
        public ExecTransType getExecTransType() { return new ExecTransType(getChar(20)); }
        public bool isSetExecTransType() { return isSetField(20); }
        public IDSource getIDSource() { return new IDSource(getString(22)); }
        public bool isSetIDSource() { return isSetField(22); }
        public LastPx getLastPx() { return new LastPx(getDouble(31)); }
        public bool isSetLastPx() { return isSetField(31); }
        public LastShares getLastShares() { return new LastShares(getDouble(32)); }
        public LastQty getLastQty() { return new LastQty(getDouble(32)); }
        public bool isSetLastShares() { return isSetField(32); }
        public bool isSetLastQty() { return isSetField(32); }
        public OrderID getOrderID() { return new OrderID(getString(37)); }
        public bool isSetOrderID() { return isSetField(37); }
        public OrderQty getOrderQty() { return new OrderQty(getDouble(38)); }
        public bool isSetOrderQty() { return isSetField(38); }
        public OrdStatus getOrdStatus() { return new OrdStatus(getChar(39)); }
        public bool isSetOrdStatus() { return isSetField(39); }
        public OrdType getOrdType() { return new OrdType(getChar(40)); }
        public bool isSetOrdType() { return isSetField(40); }
        public OrigClOrdID getOrigClOrdID() { return new OrigClOrdID(getString(41)); }
        public bool isSetOrigClOrdID() { return isSetField(41); }
        public Price getPrice() { return new Price(getDouble(44)); }
        public bool isSetPrice() { return isSetField(44); }
        public SecurityID getSecurityID() { return new SecurityID(getString(48)); }
        public bool isSetSecurityID() { return isSetField(48); }
        public Side getSide() { return new Side(getChar(54)); }
        public bool isSetSide() { return isSetField(54); }
        public Symbol getSymbol() { return new Symbol(getString(55)); }
        public bool isSetSymbol() { return isSetField(55); }
        public Text getText() { return new Text(getString(58)); }
        public bool isSetText() { return isSetField(58); }
        public TimeInForce getTimeInForce() { return new TimeInForce(getChar(59)); }
        public bool isSetTimeInForce() { return isSetField(59); }
        public TradeDate getTradeDate() { return new TradeDate(getString(75)); }
        public bool isSetTradeDate() { return isSetField(75); }
        public StopPx getStopPx() { return new StopPx(getDouble(99)); }
        public bool isSetStopPx() { return isSetField(99); }
        public CxlRejReason getCxlRejReason() { return new CxlRejReason(getInt(102)); }
        public bool isSetCxlRejReason() { return isSetField(102); }
        public OrdRejReason getOrdRejReason() { return new OrdRejReason(getInt(103)); }
        public bool isSetOrdRejReason() { return isSetField(103); }
        public MinQty getMinQty() { return new MinQty(getDouble(110)); }
        public bool isSetMinQty() { return isSetField(110); }
        public QuoteID getQuoteID() { return new QuoteID(getString(117)); }
        public bool isSetQuoteID() { return isSetField(117); }
        public BidSize getBidSize() { return new BidSize(getDouble(134)); }
        public bool isSetBidSize() { return isSetField(134); }
        public OfferSize getOfferSize() { return new OfferSize(getDouble(135)); }
        public bool isSetOfferSize() { return isSetField(135); }
        public NoRelatedSym getNoRelatedSym() { return new NoRelatedSym(getInt(146)); }
        public ExecType getExecType() { return new ExecType(getChar(150)); }
        public bool isSetExecType() { return isSetField(150); }
        public LeavesQty getLeavesQty() { return new LeavesQty(getDouble(151)); }
        public bool isSetLeavesQty() { return isSetField(151); }
        public SecurityType getSecurityType() { return new SecurityType(getString(167)); }
        public bool isSetSecurityType() { return isSetField(167); }
        public BidSpotRate getBidSpotRate() { return new BidSpotRate(getDouble(188)); }
        public bool isSetBidSpotRate() { return isSetField(188); }
        public OfferSpotRate getOfferSpotRate() { return new OfferSpotRate(getDouble(190)); }
        public bool isSetOfferSpotRate() { return isSetField(190); }
        public SecondaryOrderID getSecondaryOrderID() { return new SecondaryOrderID(getString(198)); }
        public bool isSetSecondaryOrderID() { return isSetField(198); }
        public MaturityMonthYear getMaturityMonthYear() { return new MaturityMonthYear(getString(200)); }
        public bool isSetMaturityMonthYear() { return isSetField(200); }
        public PutOrCall getPutOrCall() { return new PutOrCall(getInt(201)); }
        public bool isSetPutOrCall() { return isSetField(201); }
        public StrikePrice getStrikePrice() { return new StrikePrice(getDouble(202)); }
        public bool isSetStrikePrice() { return isSetField(202); }
        public MaturityDay getMaturityDay() { return new MaturityDay(getString(205)); }
        public bool isSetMaturityDay() { return isSetField(205); }
        public OptAttribute getOptAttribute() { return new OptAttribute(getChar(206)); }
        public bool isSetOptAttribute() { return isSetField(206); }
        public SecurityExchange getSecurityExchange() { return new SecurityExchange(getString(207)); }
        public bool isSetSecurityExchange() { return isSetField(207); }
        public MaxShow getMaxShow() { return new MaxShow(getDouble(210)); }
        public bool isSetMaxShow() { return isSetField(210); }
        public MDReqID getMDReqID() { return new MDReqID(getString(262)); }
        public bool isSetMDReqID() { return isSetField(262); }
        public NoMDEntries getNoMDEntries() { return new NoMDEntries(getInt(268)); }
        public MDEntryType getMDEntryType() { return new MDEntryType(getChar(269)); }
        public bool isSetMDEntryType() { return isSetField(269); }
        public MDEntryPx getMDEntryPx() { return new MDEntryPx(getDouble(270)); }
        public bool isSetMDEntryPx() { return isSetField(270); }
        public MDEntrySize getMDEntrySize() { return new MDEntrySize(getDouble(271)); }
        public bool isSetMDEntrySize() { return isSetField(271); }
        public MDEntryID getMDEntryID() { return new MDEntryID(getString(278)); }
        public MDUpdateAction getMDUpdateAction() { return new MDUpdateAction(getChar(279)); }
        public MDEntryPositionNo getMDEntryPositionNo() { return new MDEntryPositionNo(getInt(290)); }
        public bool isSetMDEntryPositionNo() { return isSetField(290); }
        public NoQuoteEntries getNoQuoteEntries() { return new NoQuoteEntries(getInt(295)); }
        public NoQuoteSets getNoQuoteSets() { return new NoQuoteSets(getInt(296)); }
        public QuoteEntryID getQuoteEntryID() { return new QuoteEntryID(getString(299)); }
        public QuoteSetID getQuoteSetID() { return new QuoteSetID(getString(302)); }
        public UnderlyingSecurityExchange getUnderlyingSecurityExchange() { return new UnderlyingSecurityExchange(getString(308)); }
        public UnderlyingSecurityID getUnderlyingSecurityID() { return new UnderlyingSecurityID(getString(309)); }
        public UnderlyingSecurityType getUnderlyingSecurityType() { return new UnderlyingSecurityType(getString(310)); }
        public UnderlyingSymbol getUnderlyingSymbol() { return new UnderlyingSymbol(getString(311)); }
        public UnderlyingMaturityMonthYear getUnderlyingMaturityMonthYear() { return new UnderlyingMaturityMonthYear(getString(313)); }
        public bool isSetUnderlyingMaturityMonthYear() { return isSetField(313); }
        public UnderlyingStrikePrice getUnderlyingStrikePrice() { return new UnderlyingStrikePrice(getDouble(316)); }
        public bool isSetUnderlyingStrikePrice() { return isSetField(316); }
        public UnderlyingOptAttribute getUnderlyingOptAttribute() { return new UnderlyingOptAttribute(getChar(317)); }
        public bool isSetUnderlyingOptAttribute() { return isSetField(317); }
        public RatioQty getRatioQty() { return new RatioQty(getDouble(319)); }
        public bool isSetRatioQty() { return isSetField(319); }
        public SecurityReqID getSecurityReqID() { return new SecurityReqID(getString(320)); }
        public bool isSetSecurityReqID() { return isSetField(320); }
        public SecurityResponseID getSecurityResponseID() { return new SecurityResponseID(getString(322)); }
        public bool isSetSecurityResponseID() { return isSetField(322); }
        public SecurityResponseType getSecurityResponseType() { return new SecurityResponseType(getInt(323)); }
        public ExecRestatementReason getExecRestatementReason() { return new ExecRestatementReason(getInt(378)); }
        public bool isSetExecRestatementReason() { return isSetField(378); }
        public TotalNumSecurities getTotalNumSecurities() { return new TotalNumSecurities(getInt(393)); }
        public bool isSetTotalNumSecurities() { return isSetField(393); }
        public ExpireDate getExpireDate() { return new ExpireDate(getString(432)); }
        public bool isSetExpireDate() { return isSetField(432); }
        public CxlRejResponseTo getCxlRejResponseTo() { return new CxlRejResponseTo(getChar(434)); }
        public bool isSetCxlRejResponseTo() { return isSetField(434); }
        public MultiLegReportingType getMultiLegReportingType() { return new MultiLegReportingType(getChar(442)); }
        public bool isSetMultiLegReportingType() { return isSetField(442); }
        public Product getProduct() { return new Product(getInt(460)); }
    }
}

// Stand-in for the old QuickFix .NET API's FIX 4.4 messages (namespace QuickFix44): the messages
// the providers send and receive, with their repeating groups, and the factory that makes them from
// their MsgType.
namespace QuickFix44
{
    public class Message : QuickFix.Message
    {
        public Message()
        {
            getHeader().setString(8, "FIX.4.4");
        }

        internal Message(string msgType) : this()
        {
            getHeader().setString(35, msgType);
        }
    }

    public class Logon : Message { public Logon() : base("A") { } }

    public class NewOrderSingle : Message { public NewOrderSingle() : base("D") { } }

    public class ExecutionReport : Message { public ExecutionReport() : base("8") { } }

    public class MarketDataRequestReject : Message { public MarketDataRequestReject() : base("Y") { } }

    public class MassQuoteAcknowledgement : Message { public MassQuoteAcknowledgement() : base("b") { } }

    public class MarketDataRequest : Message
    {
        public MarketDataRequest() : base("V")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            return countTag == 146 ? new NoRelatedSym() : null;
        }

        public class NoRelatedSym : QuickFix.Group
        {
            // Symbol, SymbolSfx, SecurityID, SecurityIDSource, Product, SecurityType,
            // SecurityExchange.
            public NoRelatedSym() : base(146, 55, new int[] { 55, 65, 48, 22, 460, 167, 207 }) { }
        }
    }

    public class MassQuote : Message
    {
        public MassQuote() : base("i")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            return countTag == 296 ? new NoQuoteSets() : null;
        }

        public class NoQuoteSets : QuickFix.Group
        {
            // QuoteSetID, UnderlyingSymbol, QuoteSetValidUntilTime, TotNoQuoteEntries,
            // LastFragment, and the quote entries.
            public NoQuoteSets() : base(296, 302, new int[] { 302, 311, 367, 304, 893, 295 }) { }

            protected override QuickFix.Group newGroup(int countTag)
            {
                return countTag == 295 ? new NoQuoteEntries() : null;
            }

            public class NoQuoteEntries : QuickFix.Group
            {
                // QuoteEntryID, the instrument, BidPx, OfferPx, BidSize, OfferSize,
                // ValidUntilTime, BidSpotRate, OfferSpotRate, BidForwardPoints,
                // OfferForwardPoints, TransactTime, Currency.
                public NoQuoteEntries() : base(295, 299, new int[] { 299, 55, 65, 48, 22, 460, 167, 132, 133, 134, 135, 62, 188, 190, 189, 191, 60, 15 }) { }
            }
        }
    }

    public class MessageFactory : QuickFix.MessageFactory
    {
        /// <summary>
        /// An empty message of the type; types without their own class get a plain FIX 4.4
        /// message.
        /// </summary>
        public QuickFix.Message create(string beginString, string msgType)
        {
            switch (msgType)
            {
                case "A": return new Logon();
                case "D": return new NewOrderSingle();
                case "8": return new ExecutionReport();
                case "V": return new MarketDataRequest();
                case "Y": return new MarketDataRequestReject();
                case "i": return new MassQuote();
                case "b": return new MassQuoteAcknowledgement();
                default: return new Message(msgType);
            }
        }
    }
}

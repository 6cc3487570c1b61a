// Stand-in for the old QuickFix .NET API's FIX 4.3 messages (namespace QuickFix43): the messages
// the providers send and receive, with their repeating groups, and the factory that makes them from
// their MsgType.
namespace QuickFix43
{
    public class Message : QuickFix.Message
    {
        public Message()
        {
            getHeader().setString(8, "FIX.4.3");
        }

        internal Message(string msgType) : this()
        {
            getHeader().setString(35, msgType);
        }
    }

    public class Logon : Message { public Logon() : base("A") { } }

    public class NewOrderSingle : Message { public NewOrderSingle() : base("D") { } }

    public class OrderCancelRequest : Message { public OrderCancelRequest() : base("F") { } }

    public class OrderCancelReplaceRequest : Message { public OrderCancelReplaceRequest() : base("G") { } }

    public class ExecutionReport : Message { public ExecutionReport() : base("8") { } }

    public class OrderCancelReject : Message { public OrderCancelReject() : base("9") { } }

    public class MarketDataRequestReject : Message { public MarketDataRequestReject() : base("Y") { } }

    public class MarketDataRequest : Message
    {
        public MarketDataRequest() : base("V")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            switch (countTag)
            {
                case 267: return new NoMDEntryTypes();
                case 146: return new NoRelatedSym();
                default: return null;
            }
        }

        public class NoMDEntryTypes : QuickFix.Group
        {
            public NoMDEntryTypes() : base(267, 269, new int[] { 269 }) { }
        }

        public class NoRelatedSym : QuickFix.Group
        {
            // Symbol, SymbolSfx, SecurityID, SecurityIDSource, Product, SecurityType,
            // SecurityExchange.
            public NoRelatedSym() : base(146, 55, new int[] { 55, 65, 48, 22, 460, 167, 207 }) { }
        }
    }

    public class MarketDataIncrementalRefresh : Message
    {
        public MarketDataIncrementalRefresh() : base("X")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            return countTag == 268 ? new NoMDEntries() : null;
        }

        public class NoMDEntries : QuickFix.Group
        {
            // MDUpdateAction, DeleteReason, MDEntryType, MDEntryID, MDEntryRefID, the instrument,
            // MDEntryPx, Currency, MDEntrySize, MDEntryDate, MDEntryTime, MDEntryPositionNo, Text.
            public NoMDEntries() : base(268, 279, new int[] { 279, 285, 269, 278, 280, 55, 65, 48, 22, 460, 167, 207, 270, 15, 271, 272, 273, 290, 58 }) { }
        }
    }

    public class MessageFactory : QuickFix.MessageFactory
    {
        /// <summary>
        /// An empty message of the type; types without their own class get a plain FIX 4.3
        /// message.
        /// </summary>
        public QuickFix.Message create(string beginString, string msgType)
        {
            switch (msgType)
            {
                case "A": return new Logon();
                case "D": return new NewOrderSingle();
                case "F": return new OrderCancelRequest();
                case "G": return new OrderCancelReplaceRequest();
                case "8": return new ExecutionReport();
                case "9": return new OrderCancelReject();
                case "V": return new MarketDataRequest();
                case "Y": return new MarketDataRequestReject();
                case "X": return new MarketDataIncrementalRefresh();
                default: return new Message(msgType);
            }
        }
    }
}

// Stand-in for the old QuickFix .NET API's FIX 4.2 messages (namespace QuickFix42): the messages
// the providers send and receive, with their repeating groups, and the factory that makes them from
// their MsgType.
namespace QuickFix42
{
    public class Message : QuickFix.Message
    {
        public Message()
        {
            getHeader().setString(8, "FIX.4.2");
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

    public class SecurityDefinitionRequest : Message { public SecurityDefinitionRequest() : base("c") { } }

    public class SecurityDefinition : Message
    {
        public SecurityDefinition() : base("d")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            return countTag == 146 ? new NoRelatedSym() : null;
        }

        /// <summary>
        /// This group knows only the nine listed fields. QuickFix's FIX 4.2 class for it takes
        /// every field the version defines for the group.
        /// </summary>
        public class NoRelatedSym : QuickFix.Group
        {
            // The legs: UnderlyingSymbol, UnderlyingSecurityID, UnderlyingSecurityExchange,
            // UnderlyingSecurityType, UnderlyingMaturityMonthYear, UnderlyingStrikePrice,
            // UnderlyingOptAttribute, RatioQty, Side.
            public NoRelatedSym() : base(146, 311, new int[] { 311, 309, 308, 310, 313, 316, 317, 319, 54 }) { }
        }
    }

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
            // Symbol, SymbolSfx, SecurityID, IDSource, SecurityType, SecurityExchange.
            public NoRelatedSym() : base(146, 55, new int[] { 55, 65, 48, 22, 167, 207 }) { }
        }
    }

    public class MarketDataSnapshotFullRefresh : Message
    {
        public MarketDataSnapshotFullRefresh() : base("W")
        {
        }

        protected override QuickFix.Group newGroup(int countTag)
        {
            return countTag == 268 ? new NoMDEntries() : null;
        }

        public class NoMDEntries : QuickFix.Group
        {
            // MDEntryType, MDEntryPx, Currency, MDEntrySize, MDEntryDate, MDEntryTime, QuoteCondition,
            // MDEntryPositionNo, Text.
            public NoMDEntries() : base(268, 269, new int[] { 269, 270, 15, 271, 272, 273, 276, 290, 58 }) { }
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
            public NoMDEntries() : base(268, 279, new int[] { 279, 285, 269, 278, 280, 55, 65, 48, 22, 167, 207, 270, 15, 271, 272, 273, 290, 58 }) { }
        }
    }

    public class MessageFactory : QuickFix.MessageFactory
    {
        /// <summary>
        /// An empty message of the type; types without their own class get a plain FIX 4.2
        /// message.
        /// </summary>
        public QuickFix.Message create(string beginString, string msgType)
        {
            // Only these twelve MsgTypes get their own class. Any other, such as Heartbeat "0",
            // comes back as a plain QuickFix42.Message, whereas QuickFix's FIX 4.2 factory has a
            // class for each message type of the version.
            switch (msgType)
            {
                case "A": return new Logon();
                case "D": return new NewOrderSingle();
                case "F": return new OrderCancelRequest();
                case "G": return new OrderCancelReplaceRequest();
                case "8": return new ExecutionReport();
                case "9": return new OrderCancelReject();
                case "c": return new SecurityDefinitionRequest();
                case "d": return new SecurityDefinition();
                case "V": return new MarketDataRequest();
                case "Y": return new MarketDataRequestReject();
                case "W": return new MarketDataSnapshotFullRefresh();
                case "X": return new MarketDataIncrementalRefresh();
                default: return new Message(msgType);
            }
        }
    }
}

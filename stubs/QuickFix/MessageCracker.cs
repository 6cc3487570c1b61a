// Stand-in for the old QuickFix .NET API's message cracker: hands a received message to the
// onMessage of its type and FIX version; a type with no override throws UnsupportedMessageType.
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace QuickFix
{
    public class MessageCracker
    {
        public virtual void onMessage(QuickFix42.SecurityDefinition message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix42.MarketDataRequestReject message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix42.MarketDataSnapshotFullRefresh message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix42.MarketDataIncrementalRefresh message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix42.ExecutionReport message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix42.OrderCancelReject message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix43.MarketDataRequestReject message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix43.MarketDataIncrementalRefresh message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix43.ExecutionReport message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix43.OrderCancelReject message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix44.MarketDataRequestReject message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix44.MassQuote message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public virtual void onMessage(QuickFix44.ExecutionReport message, SessionID sessionID) { throw new UnsupportedMessageType(); }

        public void crack(Message message, SessionID sessionID)
        {
            // Only the thirteen overloads above can be found, so any other message type, including
            // a plain QuickFix42, 43 or 44 Message from the factories, throws
            // UnsupportedMessageType here. QuickFix's cracker has an onMessage for each message
            // type of each FIX version.
            MethodInfo onMessage = typeof(MessageCracker).GetMethod("onMessage", new[] { message.GetType(), typeof(SessionID) });
            if (onMessage == null)
                throw new UnsupportedMessageType();
            try
            {
                onMessage.Invoke(this, new object[] { message, sessionID });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }
    }
}

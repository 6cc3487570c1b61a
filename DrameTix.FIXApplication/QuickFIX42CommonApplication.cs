using DrameTix.FIX;
using QuickFix;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// The FIX 4.2 application of a QuickFIX42CommonProvider: its price and order sessions,
    /// received application messages handed to their onMessage, and the provider's requests and
    /// orders turned into FIX messages by the Send overloads of each venue's subclass.
    /// </summary>
    public abstract class QuickFIX42CommonApplication : QuickFix42.MessageCracker, Application
    {
        protected QuickFIX42CommonProvider provider;

        /// <summary>
        /// The sessions of the provider's settings; null for a session not enabled.
        /// </summary>
        protected internal SessionID priceSessionID;

        protected internal SessionID orderSessionID;

        protected QuickFIX42CommonApplication(QuickFIX42CommonProvider provider)
        {
            this.provider = provider;
        }

        protected bool SessionEquals(SessionID sessionID, SessionID other)
        {
            return sessionID != null && sessionID.Equals(other);
        }

        public virtual void onCreate(SessionID sessionID)
        {
        }

        public virtual void onLogon(SessionID sessionID)
        {
            provider.OnSessionLogon(sessionID);
        }

        public virtual void onLogout(SessionID sessionID)
        {
            provider.OnSessionLogout(sessionID);
        }

        public virtual void toAdmin(Message message, SessionID sessionID)
        {
        }

        public virtual void toApp(Message message, SessionID sessionID)
        {
        }

        public virtual void fromAdmin(Message message, SessionID sessionID)
        {
        }

        public virtual void fromApp(Message message, SessionID sessionID)
        {
            crack(message, sessionID);
        }

        public abstract void Send(FIXMarketDataRequest request);

        public abstract void Send(FIXNewOrderSingle order);

        public abstract void Send(FIXOrderCancelRequest request);

        public abstract void Send(FIXOrderCancelReplaceRequest request);

        public virtual void Send(FIXSecurityDefinitionRequest request)
        {
            provider.EmitError(provider.Name + ": security definition requests are not supported");
        }

        public override void onMessage(QuickFix42.MarketDataRequestReject message, SessionID sessionID)
        {
            DrameTix.FIX.MarketDataRequestReject reject = new DrameTix.FIX.MarketDataRequestReject();
            reject.MDReqID = message.getMDReqID().getValue();
            if (message.isSetText())
                reject.Text = message.getText().getValue();
            provider.EmitMarketDataRequestReject(reject);
        }

        protected void EmitExecutionReport(ExecutionReport report)
        {
            provider.EmitExecutionReport(report);
        }

        protected void EmitOrderCancelReject(OrderCancelReject reject)
        {
            provider.EmitOrderCancelReject(reject);
        }

        protected void EmitSecurityDefinition(FIXSecurityDefinition definition)
        {
            provider.EmitSecurityDefinition(definition);
        }
    }
}

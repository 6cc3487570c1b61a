/*
 * Bridges a QuickFIX initiator and a DrameTix provider in both directions. QuickFIX calls the
 * Application methods: logons and logouts go to the provider's session bookkeeping, and
 * application messages go to crack, which picks the onMessage overload of the message's class.
 * Outbound, the provider calls Send, whose defaults route to OnSend; those are empty, except the
 * security definition one, which emits an error. The protected On... and Emit... helpers forward
 * what a subclass decodes to the provider's Emit methods, which raise its events.
 */
using DrameTix.Data;
using DrameTix.FIX;
using QuickFix;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// The FIX application of a QuickFIXProvider: its price and order sessions, received
    /// application messages handed to the onMessage of their type and FIX version, and the
    /// provider's requests and orders handed to Send, which a venue's subclass overrides, or to
    /// the OnSend that Send calls. The On... and Emit... calls raise the provider's events.
    /// </summary>
    public abstract class QuickFIXApplication : MessageCracker, Application
    {
        /// <summary>
        /// Set by the constructor, or, after the parameterless constructor, by
        /// QuickFIXProvider.OnConnect right after creation; onLogon, onLogout and the On... helpers
        /// dereference it.
        /// </summary>
        protected internal QuickFIXProvider provider;

        /// <summary>
        /// The sessions of the provider's settings; null for a session not enabled.
        /// </summary>
        protected internal SessionID priceSessionID;

        /// <summary>
        /// QuickFIXProvider.OnConnect assigns both session fields, for enabled sessions, before the
        /// initiator starts, so they are in place by the time any logon arrives.
        /// </summary>
        protected internal SessionID orderSessionID;

        protected QuickFIXApplication()
        {
        }

        protected QuickFIXApplication(QuickFIXProvider provider)
        {
            this.provider = provider;
        }

        /// <summary>
        /// False whenever sessionID is null, so a null ID given here never matches, whatever other
        /// is.
        /// </summary>
        protected bool SessionEquals(SessionID sessionID, SessionID other)
        {
            return sessionID != null && sessionID.Equals(other);
        }

        protected bool IsPriceSession(SessionID sessionID)
        {
            return SessionEquals(sessionID, priceSessionID);
        }

        protected bool IsOrderSession(SessionID sessionID)
        {
            return SessionEquals(sessionID, orderSessionID);
        }

        public virtual void onCreate(SessionID sessionID)
        {
        }

        /// <summary>
        /// Forwards so that the provider can mark this session logged on and report Connected once
        /// every enabled session has logged on.
        /// </summary>
        public virtual void onLogon(SessionID sessionID)
        {
            provider.OnSessionLogon(sessionID);
        }

        /// <summary>
        /// Forwards so that the provider clears this session's flag and drops back to Connecting,
        /// or to Disconnected when it is stopping.
        /// </summary>
        public virtual void onLogout(SessionID sessionID)
        {
            provider.OnSessionLogout(sessionID);
        }

        /// <summary>
        /// Empty hooks: admin and application messages pass through in both directions unaltered
        /// unless a subclass overrides them.
        /// </summary>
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
            // crack looks up the onMessage overload for the message's concrete class; a type with
            // no override here or in a subclass falls to MessageCracker's own default.
            crack(message, sessionID);
        }

        public virtual void Send(FIXMarketDataRequest request)
        {
            OnSend(request);
        }

        public virtual void Send(FIXSecurityDefinitionRequest request)
        {
            OnSend(request);
        }

        public virtual void Send(FIXNewOrderSingle order)
        {
            // Casts to the NewOrderSingle overload of OnSend; the cancel and cancel-replace
            // overloads likewise cast, while the market data and security definition requests pass
            // as they are.
            OnSend((NewOrderSingle)order);
        }

        public virtual void Send(FIXOrderCancelRequest request)
        {
            OnSend((OrderCancelRequest)request);
        }

        public virtual void Send(FIXOrderCancelReplaceRequest request)
        {
            OnSend((OrderCancelReplaceRequest)request);
        }

        protected virtual void OnSend(FIXMarketDataRequest request)
        {
        }

        protected virtual void OnSend(FIXSecurityDefinitionRequest request)
        {
            // Unless a subclass overrides it, nothing is sent: a provider named X emits "X:
            // security definition requests are not supported".
            provider.EmitError(provider.Name + ": security definition requests are not supported");
        }

        protected virtual void OnSend(NewOrderSingle order)
        {
        }

        protected virtual void OnSend(OrderCancelRequest request)
        {
        }

        protected virtual void OnSend(OrderCancelReplaceRequest request)
        {
        }

        public override void onMessage(QuickFix42.MarketDataRequestReject message, SessionID sessionID)
        {
            // The FIX 4.2 and 4.3 rejects differ in class but are handled alike, since both
            // resolve to the private overload taking Message.
            OnMarketDataRequestReject(message);
        }

        public override void onMessage(QuickFix43.MarketDataRequestReject message, SessionID sessionID)
        {
            OnMarketDataRequestReject(message);
        }

        private void OnMarketDataRequestReject(Message message)
        {
            DrameTix.FIX.MarketDataRequestReject reject = new DrameTix.FIX.MarketDataRequestReject();
            // MDReqID is always read, but Text only when the reject carries it, leaving Text at
            // its default otherwise; the result then goes to the overload that emits it.
            reject.MDReqID = message.getMDReqID().getValue();
            if (message.isSetText())
                reject.Text = message.getText().getValue();
            OnMarketDataRequestReject(reject);
        }

        protected void OnNewQuote(IFIXInstrument instrument, Quote quote)
        {
            provider.EmitQuote(quote, instrument);
        }

        protected void OnNewTrade(IFIXInstrument instrument, Trade trade)
        {
            provider.EmitTrade(trade, instrument);
        }

        protected void OnNewMarketDepth(IFIXInstrument instrument, DrameTix.Data.MarketDepth marketDepth)
        {
            provider.EmitMarketDepth(marketDepth, instrument);
        }

        protected void OnError(string format, params object[] args)
        {
            // Formats before emitting, e.g. OnError("{0} of {1}", 2, 3) emits "2 of 3"; a format
            // naming more placeholders than args throws FormatException here.
            provider.EmitError(string.Format(format, args));
        }

        protected void OnMarketDataRequestReject(DrameTix.FIX.MarketDataRequestReject reject)
        {
            provider.EmitMarketDataRequestReject(reject);
        }

        protected void OnExecutionReport(ExecutionReport report)
        {
            provider.EmitExecutionReport(report);
        }

        protected void OnOrderCancelReject(OrderCancelReject reject)
        {
            provider.EmitOrderCancelReject(reject);
        }

        protected void OnSecurityDefinition(FIXSecurityDefinition definition)
        {
            provider.EmitSecurityDefinition(definition);
        }

        protected void Reject(NewOrderSingle order, string text)
        {
            provider.EmitReject(order, text);
        }

        protected void EmitExecutionReport(ExecutionReport report)
        {
            // A second name for OnExecutionReport: the call goes to the provider's
            // EmitExecutionReport and then to the provider's OnExecutionReport, which raises the
            // event.
            OnExecutionReport(report);
        }

        protected void EmitOrderCancelReject(OrderCancelReject reject)
        {
            OnOrderCancelReject(reject);
        }

        protected void EmitSecurityDefinition(FIXSecurityDefinition definition)
        {
            OnSecurityDefinition(definition);
        }
    }
}

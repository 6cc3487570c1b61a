using System.Collections;
using DrameTix.FIX;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A FIX 4.2 provider on the sessions of QuickFIXProvider, its requests and orders turned into
    /// FIX messages by the application that CreateApplicationInstance makes; it keeps the market
    /// data subscriptions it has sent.
    /// </summary>
    public abstract class QuickFIX42CommonProvider : QuickFIX42Provider
    {
        /// <summary>
        /// The market data subscriptions sent, RequestRecords by MDReqID.
        /// </summary>
        protected Hashtable mdRequests = new Hashtable();

        protected abstract QuickFIX42CommonApplication CreateApplicationInstance();

        protected override QuickFIXApplication CreateApplication()
        {
            return CreateApplicationInstance();
        }

        public override string BeginString
        {
            get { return BeginStringEnum.FIX42.Description(); }
        }

        protected override void OnSend(FIXMarketDataRequest request)
        {
            if (request.SubscriptionRequestType == '1')
                mdRequests[request.MDReqID] = new RequestRecord(request);
            base.OnSend(request);
            if (request.SubscriptionRequestType == '2')
                mdRequests.Remove(request.MDReqID);
        }
    }
}

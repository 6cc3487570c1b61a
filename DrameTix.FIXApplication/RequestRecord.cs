using DrameTix.FIX;

namespace DrameTix.FIXApplication
{
    /// <summary>
    /// A market data subscription a provider has sent: the request and the platform symbol of
    /// its first instrument.
    /// </summary>
    public class RequestRecord
    {
        public RequestRecord(FIXMarketDataRequest request)
        {
            Request = request;
        }

        public FIXMarketDataRequest Request { get; private set; }

        public string Symbol
        {
            get { return Request.GetRelatedSymGroup(0).Symbol; }
        }
    }
}

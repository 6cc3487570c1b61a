/*
 * Pairs one FIX market data request with an integer count that starts at zero; the request is
 * fixed at construction, and the count is only read or overwritten through the accessors, never
 * changed by the class itself.
 */
namespace MarketDataRequests
{
    using DrameTix.FIX;
    using System.Runtime.CompilerServices;

    internal class MarketDataRequestTracker
    {
        private FIXMarketDataRequest request;
        private int requestCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MarketDataRequestTracker(FIXMarketDataRequest n)
        {
            this.request = n;
            this.requestCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FIXMarketDataRequest GetMarketDataRequest()
        {
            return this.request;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetRequestCount()
        {
            return this.requestCount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetRequestCount(int n)
        {
            // Replaces the count outright, so an increment takes a GetRequestCount read followed
            // by this call.
            this.requestCount = n;
        }
    }
}

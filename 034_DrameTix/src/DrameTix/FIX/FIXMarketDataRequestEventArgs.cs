/*
 * Wraps a FIXMarketDataRequest for an event handler; Request is set only once, by the constructor.
 */
using System;

namespace DrameTix.FIX
{
    public class FIXMarketDataRequestEventArgs : EventArgs
    {
        public FIXMarketDataRequestEventArgs(FIXMarketDataRequest request)
        {
            Request = request;
        }

        public FIXMarketDataRequest Request { get; private set; }
    }
}

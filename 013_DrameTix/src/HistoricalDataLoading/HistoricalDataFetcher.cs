/*
 * Turns a provider's event-driven delivery of historical data into one blocking call. Fetch
 * subscribes to the provider's quote, trade, bar and end-of-request events, sends the request,
 * then waits on a reset event until the request completes, is cancelled or errors. The handlers
 * keep only events whose request id matches this request. They collect quotes, trades and bars
 * into one list in arrival order, which Fetch returns after unsubscribing.
 */
using System.Collections;
using System.Threading;
using DrameTix.Providers;
using System.Runtime.CompilerServices;
#pragma warning disable 169

namespace HistoricalDataLoading
{
	internal class HistoricalDataFetcher
	{

		private ArrayList results;
        private IHistoricalDataProvider provider;
		private HistoricalDataRequest request;
        /// <summary>
        /// Set by any of the three end-of-request handlers and created fresh in each Fetch.
        /// </summary>
        private ManualResetEventSlim finishedEvent;

        [MethodImpl (MethodImplOptions.NoInlining)]
		public HistoricalDataFetcher(IHistoricalDataProvider provider, HistoricalDataRequest request)
		{
            this.provider = provider;
			this.request = request;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		public ArrayList Fetch()
		{
			results = new ArrayList ();
			// A fresh list and an unsignaled event for each call, so a second Fetch sees neither
			// earlier results nor an event that is already set.
			finishedEvent = new ManualResetEventSlim(false);
			// Subscribing before sending means no event raised while the request is sent is
			// missed; if completion arrives before Wait, the manual-reset event stays set and Wait
			// returns at once.
			Subscribe ();
            provider.SendHistoricalDataRequest (request);
			// There is no timeout: Wait returns only once a completed, cancelled or error event
			// carries this request id. Cancellation and error also end the wait, so the returned
			// list may be partial or empty.
			finishedEvent.Wait ();
			Unsubscribe ();
			return results;
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		private void Subscribe()
		{
            provider.NewHistoricalQuote += new HistoricalQuoteEventHandler (OnNewHistoricalQuote);
            provider.NewHistoricalTrade += new HistoricalTradeEventHandler (OnNewHistoricalTrade);
            provider.NewHistoricalBar += new HistoricalBarEventHandler (OnNewHistoricalBar);
            provider.HistoricalDataRequestCompleted += new HistoricalDataEventHandler (OnRequestCompleted);
            provider.HistoricalDataRequestCancelled += new HistoricalDataEventHandler (OnRequestCancelled);
            provider.HistoricalDataRequestError += new HistoricalDataErrorEventHandler (OnRequestError);
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
		private void Unsubscribe()
		{
            // Fresh delegates remove the ones added earlier, because delegate equality compares
            // target and method.
            provider.NewHistoricalQuote -= new HistoricalQuoteEventHandler (OnNewHistoricalQuote);
            provider.NewHistoricalTrade -= new HistoricalTradeEventHandler (OnNewHistoricalTrade);
            provider.NewHistoricalBar -= new HistoricalBarEventHandler (OnNewHistoricalBar);
            provider.HistoricalDataRequestCompleted -= new HistoricalDataEventHandler (OnRequestCompleted);
            provider.HistoricalDataRequestCancelled -= new HistoricalDataEventHandler (OnRequestCancelled);
            provider.HistoricalDataRequestError -= new HistoricalDataErrorEventHandler (OnRequestError);
		}

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnNewHistoricalQuote(object sender, HistoricalQuoteEventArgs args)
        {
            // Only events for this request are kept; events for other request ids on the same
            // provider are ignored.
            if (args.RequestId == request.RequestId) {
                results.Add (args.Quote);
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnNewHistoricalTrade(object sender, HistoricalTradeEventArgs args)
        {
            if (args.RequestId == request.RequestId) {
                results.Add (args.Trade);
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnNewHistoricalBar(object sender, HistoricalBarEventArgs args)
        {
            if (args.RequestId == request.RequestId) {
                results.Add (args.Bar);
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnRequestCompleted(object sender, HistoricalDataEventArgs args)
        {
            if (args.RequestId == request.RequestId) {
                finishedEvent.Set ();
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnRequestCancelled(object sender, HistoricalDataEventArgs args)
        {
            if (args.RequestId == request.RequestId) {
                finishedEvent.Set ();
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void OnRequestError(object sender, HistoricalDataErrorEventArgs args)
        {
            if (args.RequestId == request.RequestId) {
                finishedEvent.Set ();
            }
        }
	}
}

/*
 * Holds market data requests keyed by due time and, on a background thread, raises RequestReceived
 * for each request once its time has been reached. Schedule adds requests under a lock on the
 * shared sorted list. Run polls that list about once a second, moves every due request out while
 * holding the lock, and raises the event after releasing it. Start must be called before anything
 * fires. After Stop, the loop finishes its current pass, exits and discards whatever is still
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using DrameTix.FIX;

namespace MarketDataScheduling
{
    internal class MarketDataScheduler
    {
        /// <summary>
        /// Keys stay sorted by due time, and each list keeps its requests in the order they were
        /// scheduled; the list also serves as the lock object for both threads.
        /// </summary>
        private SortedList<DateTime, List<FIXMarketDataRequest>> requests;

        /// <summary>
        /// Volatile so the worker's loop sees the flag written by Stop from another thread.
        /// </summary>
        private volatile bool running;

        public event EventHandler<FIXMarketDataRequestEventArgs> RequestReceived;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarketDataScheduler()
        {
            requests = new SortedList<DateTime, List<FIXMarketDataRequest>>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            Thread thread = new Thread(new ParameterizedThreadStart(Run));
            thread.Name = StringResources.ResourceLookup.GetString(1160);
            thread.IsBackground = true;
            running = true;
            ManualResetEvent started = new ManualResetEvent(false);
            thread.Start(started);
            // Start blocks until Run has signalled from the new thread.
            started.WaitOne();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            running = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Schedule(DateTime time, FIXMarketDataRequest request)
        {
            lock (requests)
            {
                List<FIXMarketDataRequest> list;
                // Requests given the same time share one list, so they fire together in scheduling
                // order.
                if (!requests.TryGetValue(time, out list))
                {
                    list = new List<FIXMarketDataRequest>();
                    requests.Add(time, list);
                }
                list.Add(request);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Run(object state)
        {
            ((ManualResetEvent)state).Set();
            while (running)
            {
                List<FIXMarketDataRequest> due = new List<FIXMarketDataRequest>();
                lock (requests)
                {
                    DateTime now = DateTime.UtcNow;
                    int i = 0;
                    while (i < requests.Count)
                    {
                        // Keys are compared with the current UTC time. At 10:00:05 with keys
                        // 10:00:00 and 10:00:10, the first entry is taken and i stays 0; the next
                        // key is not due, so i becomes 1 and the scan ends.
                        if (now >= requests.Keys[i])
                        {
                            due.AddRange(requests.Values[i]);
                            // i is not advanced because removal shifts the later entries down into
                            // slot i.
                            requests.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                // Handlers run outside the lock, so other threads calling Schedule are not held up
                // while they execute.
                foreach (FIXMarketDataRequest request in due)
                {
                    EventHandler<FIXMarketDataRequestEventArgs> handler = RequestReceived;
                    if (handler != null)
                    {
                        handler(this, new FIXMarketDataRequestEventArgs(request));
                    }
                }
                // A request can fire up to about a second late, plus however long the handlers
                // take.
                Thread.Sleep(TimeSpan.FromSeconds(1d));
            }
            // Requests still pending when the loop ends are dropped.
            lock (requests)
            {
                requests.Clear();
            }
        }
    }
}

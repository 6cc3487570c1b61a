/*
 * Tracks a connection state made of an active flag, a retry count, a set of pending ids and order
 * books keyed by session id. Reset returns all four to their starting values, and the constructor
 * calls it to set that start.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OrderTracking;

namespace SessionTracking {
    class SessionState {
        bool isActive;
        int retryCount;
        /// <summary>
        /// This is a hash set, so adding an id that is already present leaves only one copy.
        /// </summary>
        ISet<string> pendingIds;
        IDictionary<string, OrderBook> sessions;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public SessionState ()
        {
            // Both collections must exist before Reset runs, because Reset clears them and would
            // fail on a null reference.
            SetPendingIds (new HashSet<string> ());
            SetSessions (new Dictionary<string, OrderBook> ());
            Reset ();
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public bool IsActive ()
        {
            return isActive;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetIsActive (bool o)
        {
            isActive = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public int RetryCount ()
        {
            return retryCount;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void SetRetryCount (int o)
        {
            retryCount = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public ISet<string> PendingIds ()
        {
            return pendingIds;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetPendingIds (ISet<string> value)
        {
            pendingIds = value;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public IDictionary<string, OrderBook> Sessions ()
        {
            return sessions;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetSessions (IDictionary<string, OrderBook> value)
        {
            sessions = value;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void Reset ()
        {
            SetIsActive (false);
            SetRetryCount (0);
            // The collections are cleared in place, not replaced, so references taken earlier from
            // PendingIds() or Sessions() see them empty after a reset.
            PendingIds ().Clear ();
            Sessions ().Clear ();
        }
    }
}

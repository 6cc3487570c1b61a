/*
 * Groups order entries for one session id in a dictionary keyed by SecurityKey. SecurityKey
 * compares keys by their text, so keys built from separate messages with equal values find the
 * same entry.
 */
using System.Collections.Generic;
using OrderTracking;
using SecurityKeys;
using OrderEntries;
using System.Runtime.CompilerServices;
using FixOrderRecords;

namespace OrderTracking {
    class OrderBook {
        string sessionId;
        IDictionary<SecurityKey, OrderEntry> entries;

        [MethodImpl (MethodImplOptions.NoInlining)]
        public OrderBook (string o)
        {
            SetSessionId (o);
            SetEntries (new Dictionary<SecurityKey, OrderEntry> ());
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public string SessionId ()
        {
            return sessionId;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetSessionId (string o)
        {
            sessionId = o;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public IDictionary<SecurityKey, OrderEntry> Entries ()
        {
            // The live dictionary is returned, so callers add and remove entries on it directly,
            // while the session id and the dictionary instance itself cannot be replaced.
            return entries;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void SetEntries (IDictionary<SecurityKey, OrderEntry> value)
        {
            entries = value;
        }
    }
}

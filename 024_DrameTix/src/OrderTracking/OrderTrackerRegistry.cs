/*
 * Maps client order IDs to order trackers, locking the registry instance around each dictionary
 * operation so threads can register, remove and look up trackers concurrently.
 */
using System.Collections.Generic;
using System.Linq;
using App.Orders;

namespace OrderTracking
{
    class OrderTrackerRegistry
	{
		Dictionary<string, OrderTracker> trackers;
		public OrderTrackerRegistry()
		{
			trackers = new Dictionary<string, OrderTracker>();
		}
		
		public void Register(string clOrdId, OrderTracker tracker)
		{
			// Dictionary.Add throws if this ID is already registered.
			lock (this)
				trackers.Add(clOrdId, tracker);
		}
		
		public void Unregister(string clOrdId)
		{
			lock (this)
				trackers.Remove(clOrdId);
		}
		
		public bool TryGetTracker(string clOrdId, out OrderTracker tracker)
		{
			lock (this)
				return trackers.TryGetValue(clOrdId, out tracker);
		}
		
		public KeyValuePair<string, OrderTracker>[] GetAllTrackers()
		{
			lock (this)
			{
				// Copying inside the lock gives callers a snapshot they can iterate while other
				// threads modify the dictionary.
				List<KeyValuePair<string, OrderTracker>> list = new List<KeyValuePair<string, OrderTracker>>();
				foreach (KeyValuePair<string, OrderTracker> kvp in trackers)
				{
					list.Add(kvp);
				}
				return list.ToArray();
			}
		}
	}
}

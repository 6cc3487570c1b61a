/*
 * Tracks live order requests by id and records which session keys have changed since the last
 * snapshot. Upsert, Remove and RemoveOlderThan update the requests and mark the sessions they
 * touch. TakeOwnerBooks then builds aggregated bid/ask books for changed sessions that pass a
 * filter, and clears the changed set afterwards, so each change is reported once.
 */
using System;
using System.Collections.Generic;
using DrameTix.FIX;

namespace OrderStreamBooks
{
    internal class OrderBook
    {
        /// <summary>
        /// Requests keyed by the caller's id. That id differs from the order id that
        /// RemoveOlderThan compares.
        /// </summary>
        private Dictionary<long, OrderRequests.OrderRequest> requests;

        /// <summary>
        /// Sessions touched since the last TakeOwnerBooks call. Duplicates collapse because this is
        /// a set.
        /// </summary>
        private HashSet<KeyModels.KeyBase> changedKeys;

        public OrderBook()
        {
            this.requests = new Dictionary<long, OrderRequests.OrderRequest>();
            this.changedKeys = new HashSet<KeyModels.KeyBase>();
        }

        public void Reset()
        {
            this.requests.Clear();
            this.changedKeys.Clear();
        }

        /// <summary>
        /// The old session is marked as well as the new one, because reusing an id under another
        /// session changes both books.
        /// </summary>
        public void Upsert(KeyModels.KeyBase session, long id, long orderId, long action, sbyte side, double price, int quantity)
        {
            OrderRequests.OrderRequest existing;
            if (this.requests.TryGetValue(id, out existing))
            {
                this.changedKeys.Add(existing.GetSession());
            }
            // Only action 0 with positive price and quantity stores the request. For example, (id
            // 7, action 0, price 10.5, quantity 3) is stored, while a later call for id 7 with
            // action 2 or quantity 0 deletes it.
            if (action == (long)0 && price > 0 && quantity > 0)
            {
                this.requests[id] = new OrderRequests.OrderRequest(session, orderId, side, price, quantity);
            }
            else
            {
                this.requests.Remove(id);
            }
            this.changedKeys.Add(session);
        }

        /// <summary>
        /// Unknown ids are ignored and mark no session.
        /// </summary>
        public void Remove(long id)
        {
            OrderRequests.OrderRequest request;
            if (this.requests.TryGetValue(id, out request))
            {
                this.changedKeys.Add(request.GetSession());
                this.requests.Remove(id);
            }
        }

        public void RemoveOlderThan(long orderId)
        {
            // The keys are copied first because entries cannot be removed from the dictionary
            // while it is being enumerated.
            List<long> ids = new List<long>(this.requests.Keys);
            foreach (long id in ids)
            {
                // The stored order id is compared, not the dictionary key. Requests equal to the
                // threshold are kept.
                if (this.requests[id].GetOrderId() < orderId)
                {
                    this.changedKeys.Add(this.requests[id].GetSession());
                    this.requests.Remove(id);
                }
            }
        }

        public OrderBooks.OrderBook[] TakeOwnerBooks(IEnumerable<KeyModels.KeyBase> filterKeys)
        {
            OrderBooks.OrderBook[] result;
            try
            {
                Dictionary<KeyModels.KeyBase, OrderBooks.OrderBook> books = new Dictionary<KeyModels.KeyBase, OrderBooks.OrderBook>();
                // Changed sessions outside filterKeys are dropped here and then cleared in
                // finally, so their changes are discarded, not kept for a later call.
                this.changedKeys.IntersectWith(filterKeys);
                // Books are created only from requests still present, so a session whose last
                // request was removed gets no book at all.
                if (this.changedKeys.Count > 0)
                {
                    foreach (OrderRequests.OrderRequest request in this.requests.Values)
                    {
                        if (!this.changedKeys.Contains(request.GetSession()))
                        {
                            continue;
                        }
                        KeyModels.KeyBase key = request.GetSession();
                        OrderBooks.OrderBook book;
                        if (!books.TryGetValue(key, out book))
                        {
                            book = new OrderBooks.OrderBook(key);
                            books.Add(key, book);
                        }
                        // Side 1 goes to bids and side 2 to asks, the quantities of entries at one
                        // price adding up to one level. Other sides are skipped, but the session
                        // still gets a book, which may be empty.
                        switch (request.GetSide())
                        {
                            case (sbyte)1:
                                {
                                    int quantity;
                                    // A missing price leaves quantity at 0, so bids of 3 and 4 at
                                    // 10.5 add up to one level of 7.
                                    book.GetBids().TryGetValue(request.GetPrice(), out quantity);
                                    book.GetBids()[request.GetPrice()] = quantity + request.GetQuantity();
                                    break;
                                }
                            case (sbyte)2:
                                {
                                    int quantity;
                                    book.GetAsks().TryGetValue(request.GetPrice(), out quantity);
                                    book.GetAsks()[request.GetPrice()] = quantity + request.GetQuantity();
                                    break;
                                }
                        }
                    }
                }
                OrderBooks.OrderBook[] array = new OrderBooks.OrderBook[books.Count];
                books.Values.CopyTo(array, 0);
                result = array;
            }
            finally
            {
                // Runs even if building the books throws, so the changed set is always emptied
                // after a call.
                this.changedKeys.Clear();
            }
            return result;
        }
    }
}

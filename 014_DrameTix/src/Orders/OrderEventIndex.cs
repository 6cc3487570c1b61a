/*
 * Groups order and trade holders by order number in the order they are added. Callers can list
 * every event for an order or fetch the latest holder of one type.
 */
using System.Collections.Generic;

using FlagMessages;
using DrameTix.AD.API;

namespace Orders
{
    internal class OrderEventIndex
    {
        Dictionary<int, List<FlagHolder>> dictionary;

        public OrderEventIndex()
        {
            this.dictionary = new Dictionary<int, List<FlagHolder>>();
        }

        public void Clear()
        {
            this.dictionary.Clear();
        }

        public void AddOrder(Order order)
        {
            // Orders and trades share one list per ord_no, so their interleaved sequence is kept.
            this.Add(order.ord_no, new OrderHolding.OrderHolder(order));
        }

        public void AddTrade(Trade trade)
        {
            this.Add(trade.ord_no, new TradeMessages.TradeHolder(trade));
        }

        public FlagHolder[] GetEvents(int id)
        {
            List<FlagHolder> list;
            // ToArray returns a copy, so callers cannot change the stored list; an unknown id
            // gives an empty array.
            if (this.dictionary.TryGetValue(id, out list))
                return list.ToArray();

            return new FlagHolder[0];
        }

        public T GetLast<T>(int id) where T : FlagHolder
        {
            FlagHolder[] elements = this.GetEvents(id);
            // Scanning backwards returns the most recently added match. If nothing matches,
            // default(T) is null because T derives from a class.
            for(int i=elements.Length-1; i>=0; i--)  
                if (elements[i] is T)
                    return (T)elements[i];

            return default(T);
        }

        void Add(int id, FlagHolder element)
        {
            List<FlagHolder> list;
            if (!this.dictionary.TryGetValue(id, out list))
            {
                list = new List<FlagHolder>();
                this.dictionary.Add(id, list);
            }
            list.Add(element);
        }
    }
}

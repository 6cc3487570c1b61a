using System.Collections.Generic;

namespace DrameTix.Execution
{
    public static class OrderManager
    {
        private static InstrumentOrderListTable orders = new InstrumentOrderListTable();

        public static InstrumentOrderListTable Orders
        {
            get { return orders; }
        }

        public static bool RemoveDoneOrders { get; set; }

        public static bool EnablePartialTransactions { get; set; }
    }

    /// <summary>
    /// The orders of this process; All finds an order by its ClOrdID.
    /// </summary>
    public class InstrumentOrderListTable
    {
        private OrderList all = new OrderList();

        internal InstrumentOrderListTable()
        {
        }

        public OrderList All
        {
            get { return all; }
        }
    }

    /// <summary>
    /// Orders by ClOrdID, a replaced order also under its replace's; an id not there reads as null.
    /// </summary>
    public class OrderList
    {
        private Dictionary<string, SingleOrder> orders = new Dictionary<string, SingleOrder>();

        internal OrderList()
        {
        }

        public SingleOrder this[string clOrdID]
        {
            get
            {
                SingleOrder order;
                lock (orders)
                    orders.TryGetValue(clOrdID, out order);
                return order;
            }
        }

        public void Add(SingleOrder order)
        {
            Add(order.ClOrdID, order);
        }

        internal void Add(string clOrdID, SingleOrder order)
        {
            lock (orders)
                orders[clOrdID] = order;
        }
    }
}

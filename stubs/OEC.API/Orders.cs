// Stands in for the orders of OEC's managed API (OEC.API, OEC.Data): the draft an order is sent
// or changed from, the order, its fills and the commands that cancel or change it. The client
// (OECClient.cs) works them.

namespace OEC.Data
{
    public enum OrderType
    {
        Market,
        Limit,
        Stop,
        StopLimit
    }

    public enum OrderSide
    {
        Buy,
        Sell
    }

    public enum OrderFlags
    {
        None,
        GTC,
        FOK,
        IOC
    }
}

namespace OEC.API
{
    using OEC.Data;

    public enum OrderState
    {
        None,
        Sent,
        Working,
        Completed,
        Cancelled,
        Rejected
    }

    public enum CommandType
    {
        None,
        Cancel,
        Modify
    }

    public enum CommandState
    {
        Sent,
        Confirmed,
        Rejected
    }

    /// <summary>
    /// A new order, or the changes to a working one. A stop order's stop is Price; a stop limit
    /// order's limit is Price2.
    /// </summary>
    public class OrderDraft
    {
        internal OrderDraft(Order order)
        {
            Order = order;
            if (order == null)
                return;
            Account = order.Account;
            Contract = order.Contract;
            Side = order.Side;
            Type = order.Type;
            Price = order.Price;
            Price2 = order.Price2;
            Quantity = order.Quantity;
        }

        public Account Account { get; set; }

        public Contract Contract { get; set; }

        public OrderSide Side { get; set; }

        public OrderType Type { get; set; }

        public double Price { get; set; }

        public double Price2 { get; set; }

        public int Quantity { get; set; }

        public OrderFlags Flags { get; set; }

        internal Order Order;
    }

    public class Order
    {
        internal Order(int id, OrderDraft draft)
        {
            ID = id;
            Account = draft.Account;
            Contract = draft.Contract;
            Side = draft.Side;
            Type = draft.Type;
            Price = draft.Price;
            Price2 = draft.Price2;
            Quantity = draft.Quantity;
        }

        public int ID { get; internal set; }

        public OrderState CurrentState { get; internal set; }

        internal Account Account;
        internal Contract Contract;
        internal OrderSide Side;
        internal OrderType Type;
        internal double Price;
        internal double Price2;
        internal int Quantity;
        internal int Filled;
    }

    public class Fill
    {
        internal Fill(int id, double price, int quantity)
        {
            ID = id;
            Price = price;
            Quantity = quantity;
        }

        public int ID { get; private set; }

        public double Price { get; private set; }

        public int Quantity { get; private set; }
    }

    /// <summary>
    /// A cancel or modify of an order, as the server answers it.
    /// </summary>
    public class Command
    {
        internal Command(int id, CommandType type)
        {
            ID = id;
            Type = type;
        }

        public int ID { get; private set; }

        public CommandType Type { get; private set; }

        public CommandState State { get; internal set; }

        public string ResultComments { get; internal set; }
    }
}

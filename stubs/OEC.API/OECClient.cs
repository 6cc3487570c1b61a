// Stands in for OEC's managed API (OEC.API), whose client logs in to OEC's trading servers, which
// can't be reached here. Plain classes with only the members the OpenECry provider calls: the
// client logs in, lists the contracts of its market (Market.cs), streams their prices, takes
// orders and keeps the account (Accounts.cs, Orders.cs). Everything runs in process, and every
// event is raised on the client's own thread, a moment after the call that causes it, as the
// server's answers would arrive.
using System;
using System.Collections.Generic;
using System.Threading;
using OEC.API.Bases;
using OEC.Data;

namespace OEC.API
{
    public delegate void LoginCompleteEvent();
    public delegate void LoginFailedEvent(FailReason reason);
    public delegate void DisconnectedEvent(bool isIntentional);
    public delegate void ErrorEvent(Exception e);
    public delegate void PriceTickEvent(Contract contract, Price price);
    public delegate void OrderConfirmedEvent(Order order, int reqID);
    public delegate void OrderStateChangedEvent(Order order, OrderState prevState);
    public delegate void OrderFilledEvent(Order order, Fill fill);
    public delegate void CommandUpdatedEvent(Order order, Command command);
    public delegate void BarsReceivedEvent(Subscription subscription, Bar[] bars);

    public enum FailReason
    {
        InvalidUserOrPassword
    }

    public class OECClient
    {
        /// <summary>
        /// The server's answers arrive this long after the request.
        /// </summary>
        private static readonly TimeSpan Latency = TimeSpan.FromMilliseconds(20);

        private readonly List<KeyValuePair<DateTime, Action>> queue = new List<KeyValuePair<DateTime, Action>>();
        private readonly HashSet<Contract> subscribed = new HashSet<Contract>();
        private Thread thread;
        private bool connected;
        private int lastRequestId;
        private int lastOrderId;
        private int lastFillId;
        private int lastCommandId;
        private int lastSubscriptionId;

        public event LoginCompleteEvent OnLoginComplete;
        public event LoginFailedEvent OnLoginFailed;
        public event DisconnectedEvent OnDisconnected;
        public event ErrorEvent OnError;
        public event PriceTickEvent OnPriceTick;
        public event OrderConfirmedEvent OnOrderConfirmed;
        public event OrderStateChangedEvent OnOrderStateChanged;
        public event OrderFilledEvent OnOrderFilled;
        public event CommandUpdatedEvent OnCommandUpdated;
        public event BarsReceivedEvent OnBarsReceived;

        public OECClient()
        {
            Accounts = new IDKeyList<int, string, Account>();
            BaseContracts = new IDKeyList<int, string, BaseContract>();
            Contracts = new IDKeyList<int, string, Contract>();
            Orders = new IDKeyList<int, int, Order>();
        }

        /// <summary>
        /// The application's key at OEC's servers; the stand-in does not read it.
        /// </summary>
        public string UUID { get; set; }

        public IDKeyList<int, string, Account> Accounts { get; private set; }

        public IDKeyList<int, string, BaseContract> BaseContracts { get; private set; }

        /// <summary>
        /// The contracts of the base contracts asked for with RequestContracts.
        /// </summary>
        public IDKeyList<int, string, Contract> Contracts { get; private set; }

        public IDKeyList<int, int, Order> Orders { get; private set; }

        /// <summary>
        /// Logs in: an empty user name is refused; any other gets an account of its own name and
        /// the market's base contracts. The market is in process, so host and port lead nowhere
        /// and there is no connection to restore.
        /// </summary>
        public void Connect(string host, int port, string username, string password, bool autoReconnect)
        {
            if (thread == null)
            {
                thread = new Thread(Run);
                thread.Name = "OEC.API client";
                thread.IsBackground = true;
                thread.Start();
            }
            Post(delegate
            {
                if (string.IsNullOrEmpty(username))
                {
                    if (OnLoginFailed != null)
                        OnLoginFailed(FailReason.InvalidUserOrPassword);
                    return;
                }
                if (Accounts[username] == null)
                {
                    int id = Accounts.Values.Count + 1;
                    Accounts.Add(id, username, new Account(id, username));
                }
                foreach (BaseContract baseContract in Market.List(DateTime.Today))
                    BaseContracts.Add(baseContract.ID, baseContract.Symbol, baseContract);
                connected = true;
                if (OnLoginComplete != null)
                    OnLoginComplete();
            });
        }

        public void Disconnect()
        {
            Post(delegate
            {
                connected = false;
                lock (subscribed)
                    subscribed.Clear();
                if (OnDisconnected != null)
                    OnDisconnected(true);
            });
        }

        /// <summary>
        /// Lists the contracts of a base contract in Contracts.
        /// </summary>
        public void RequestContracts(BaseContract baseContract)
        {
            foreach (Contract contract in baseContract.Contracts)
                Contracts.Add(contract.ID, contract.Symbol, contract);
        }

        /// <summary>
        /// The contract's prices arrive with OnPriceTick from the next step of the market on.
        /// </summary>
        public void Subscribe(Contract contract)
        {
            lock (subscribed)
                subscribed.Add(contract);
        }

        public void Unsubscribe(Contract contract)
        {
            lock (subscribed)
                subscribed.Remove(contract);
        }

        public OrderDraft CreateDraft()
        {
            return new OrderDraft(null);
        }

        /// <summary>
        /// A draft of changes to a working order, for ModifyOrder.
        /// </summary>
        public OrderDraft CreateDraft(Order order)
        {
            return new OrderDraft(order);
        }

        /// <summary>
        /// Sends an order. It is returned under a negative request id; the server confirms it
        /// under its own id, then it works, and fills at once in full when it is a market order or
        /// a limit order that crosses the market, else when the market reaches its limit.
        /// </summary>
        public Order SendOrder(OrderDraft draft)
        {
            Check(draft);
            Order order = new Order(Interlocked.Decrement(ref lastRequestId), draft);
            Post(delegate
            {
                int reqID = order.ID;
                order.ID = Interlocked.Increment(ref lastOrderId);
                Orders.Add(order.ID, order.ID, order);
                if (OnOrderConfirmed != null)
                    OnOrderConfirmed(order, reqID);
                SetState(order, OrderState.Sent);
                SetState(order, OrderState.Working);
                Match(order);
            });
            return order;
        }

        public void CancelOrder(Order order)
        {
            Command(order, CommandType.Cancel, delegate { SetState(order, OrderState.Cancelled); });
        }

        /// <summary>
        /// Changes the type, prices and quantity of the draft's working order to the draft's; the
        /// market's next step matches it again.
        /// </summary>
        public void ModifyOrder(OrderDraft draft)
        {
            Check(draft);
            Order order = draft.Order;
            Command(order, CommandType.Modify, delegate
            {
                order.Type = draft.Type;
                order.Price = draft.Price;
                order.Price2 = draft.Price2;
                order.Quantity = draft.Quantity;
            });
        }

        /// <summary>
        /// The contract's bars of the given minutes from start to end (or now), in one batch; an
        /// empty batch ends them.
        /// </summary>
        public Subscription RequestBars(Contract contract, DateTime start, DateTime end, SubscriptionType type, int barMinutes)
        {
            if (barMinutes <= 0)
                throw new ArgumentException("Bars are at least one minute long");
            Subscription subscription = new Subscription(Interlocked.Increment(ref lastSubscriptionId));
            Post(delegate
            {
                if (OnBarsReceived == null)
                    return;
                List<Bar> bars = Market.Bars(contract, start, end < DateTime.Now ? end : DateTime.Now, TimeSpan.FromMinutes(barMinutes));
                if (bars.Count > 0)
                    OnBarsReceived(subscription, bars.ToArray());
                OnBarsReceived(subscription, new Bar[0]);
            });
            return subscription;
        }

        private static void Check(OrderDraft draft)
        {
            if (draft.Contract == null)
                throw new ArgumentException("The order has no contract");
            if (draft.Quantity <= 0)
                throw new ArgumentException("The order's quantity must be positive");
        }

        /// <summary>
        /// A cancel or modify command: sent, then confirmed and done when the order is working,
        /// else rejected.
        /// </summary>
        private void Command(Order order, CommandType type, Action done)
        {
            Command command = new Command(Interlocked.Increment(ref lastCommandId), type);
            Post(delegate
            {
                if (OnCommandUpdated != null)
                    OnCommandUpdated(order, command);
            });
            Post(delegate
            {
                if (order.CurrentState == OrderState.Working)
                {
                    command.State = CommandState.Confirmed;
                    done();
                }
                else
                {
                    command.State = CommandState.Rejected;
                    command.ResultComments = "Order " + order.ID + " is " + order.CurrentState;
                }
                if (OnCommandUpdated != null)
                    OnCommandUpdated(order, command);
            });
        }

        /// <summary>
        /// Fills a working order in full at the inside market when it is a market order or its
        /// limit is reached; stop orders wait.
        /// </summary>
        private void Match(Order order)
        {
            if (order.CurrentState != OrderState.Working)
                return;
            Price price = Market.PriceAt(order.Contract, DateTime.Now);
            double fillPrice = order.Side == OrderSide.Buy ? price.AskPrice : price.BidPrice;
            bool crosses = order.Side == OrderSide.Buy ? order.Price >= fillPrice : order.Price <= fillPrice;
            if (order.Type != OrderType.Market && (order.Type != OrderType.Limit || !crosses))
                return;
            Fill fill = new Fill(Interlocked.Increment(ref lastFillId), fillPrice, order.Quantity - order.Filled);
            order.Filled += fill.Quantity;
            order.Account.AddFill(order.Contract, order.Side == OrderSide.Buy ? fill.Quantity : -fill.Quantity, fill.Price);
            if (OnOrderFilled != null)
                OnOrderFilled(order, fill);
            SetState(order, OrderState.Completed);
        }

        private void SetState(Order order, OrderState state)
        {
            OrderState prevState = order.CurrentState;
            order.CurrentState = state;
            if (OnOrderStateChanged != null)
                OnOrderStateChanged(order, prevState);
        }

        private void Post(Action action)
        {
            lock (queue)
            {
                queue.Add(new KeyValuePair<DateTime, Action>(DateTime.Now + Latency, action));
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Runs what is posted, in order, once it is due, and at each step of the market sends the
        /// subscribed contracts' prices and matches the working orders. An exception in a handler
        /// is reported with OnError.
        /// </summary>
        private void Run()
        {
            DateTime nextStep = DateTime.Now;
            while (true)
            {
                Action action = null;
                lock (queue)
                {
                    if (queue.Count > 0 && queue[0].Key <= DateTime.Now)
                    {
                        action = queue[0].Value;
                        queue.RemoveAt(0);
                    }
                    else
                        Monitor.Wait(queue, 10);
                }
                if (action == null && DateTime.Now >= nextStep)
                {
                    nextStep = DateTime.Now + Market.Step;
                    action = Step;
                }
                try
                {
                    if (action != null)
                        action();
                }
                catch (Exception e)
                {
                    if (OnError != null)
                        OnError(e);
                }
            }
        }

        private void Step()
        {
            if (!connected)
                return;
            List<Contract> contracts;
            lock (subscribed)
                contracts = new List<Contract>(subscribed);
            foreach (Contract contract in contracts)
                if (OnPriceTick != null)
                    OnPriceTick(contract, Market.PriceAt(contract, DateTime.Now));
            foreach (Order order in Orders.Values)
                Match(order);
        }
    }
}

namespace OEC.API.Bases
{
    /// <summary>
    /// Items found by their key, listed in the order of their ids.
    /// </summary>
    public class IDKeyList<TID, TKey, T> : IEnumerable<T> where T : class
    {
        private readonly SortedDictionary<TID, T> items = new SortedDictionary<TID, T>();
        private readonly Dictionary<TKey, T> keys = new Dictionary<TKey, T>();

        /// <summary>
        /// The item of the key; null when there is none.
        /// </summary>
        public T this[TKey key]
        {
            get
            {
                T item;
                lock (items)
                    return key != null && keys.TryGetValue(key, out item) ? item : null;
            }
        }

        public List<T> Values
        {
            get
            {
                lock (items)
                    return new List<T>(items.Values);
            }
        }

        internal void Add(TID id, TKey key, T item)
        {
            lock (items)
            {
                items[id] = item;
                keys[key] = item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

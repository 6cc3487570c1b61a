// Stands in for TT's managed API (TradingTechnologies.TTAPI), which needs TT's software and
// gateways: the API object with its login, the session, and the dispatcher that runs the caller's
// work and every event on one thread. Plain classes with only the members the TT provider calls;
// the market they talk to is worked out in process (Exchange.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace TradingTechnologies.TTAPI
{
    public delegate void ApiInitializeHandler(TTAPI api);

    /// <summary>
    /// The API object: created in X_TRADER mode (the logged-in desktop user) or with a universal
    /// login, it reports its connection or login once started. One exists per process.
    /// </summary>
    public class TTAPI
    {
        private static TTAPI current;

        private readonly Dispatcher dispatcher;
        private readonly string username;
        private readonly bool universalLogin;

        public static event EventHandler ShutdownCompleted;

        public event EventHandler<ConnectionStatusUpdateEventArgs> ConnectionStatusUpdate;
        public event EventHandler<AuthenticationStatusUpdateEventArgs> AuthenticationStatusUpdate;

        private TTAPI(Dispatcher dispatcher, string username, bool universalLogin)
        {
            this.dispatcher = dispatcher;
            this.username = username;
            this.universalLogin = universalLogin;
            Session = new Session();
        }

        public Session Session { get; private set; }

        public static void CreateXTraderModeTTAPI(Dispatcher dispatcher, ApiInitializeHandler handler)
        {
            Create(new TTAPI(dispatcher, Environment.UserName, false), handler);
        }

        public static void CreateUniversalLoginTTAPI(Dispatcher dispatcher, string username, string password, ApiInitializeHandler handler)
        {
            Create(new TTAPI(dispatcher, username, true), handler);
        }

        private static void Create(TTAPI api, ApiInitializeHandler handler)
        {
            current = api;
            api.dispatcher.BeginInvoke(() => handler(api));
        }

        /// <summary>
        /// Logs in (universal login refuses an empty user name) or attaches to X_TRADER, and
        /// reports the result on the dispatcher.
        /// </summary>
        public void Start()
        {
            dispatcher.BeginInvoke(delegate
            {
                if (!universalLogin)
                {
                    if (ConnectionStatusUpdate != null)
                        ConnectionStatusUpdate(this, new ConnectionStatusUpdateEventArgs(new ConnectionStatus(ConnectionResultCode.Success, "Connected to X_TRADER as " + username)));
                }
                else if (AuthenticationStatusUpdate != null)
                {
                    AuthenticationStatus status = string.IsNullOrEmpty(username)
                        ? new AuthenticationStatus(AuthenticationResultCode.InvalidUser, "Login failed: no user name")
                        : new AuthenticationStatus(AuthenticationResultCode.Success, "Logged in as " + username);
                    AuthenticationStatusUpdate(this, new AuthenticationStatusUpdateEventArgs(status));
                }
            });
        }

        /// <summary>
        /// Ends the API's subscriptions and reports ShutdownCompleted on its dispatcher.
        /// </summary>
        public static void Shutdown()
        {
            TTAPI api = current;
            current = null;
            if (api == null)
                return;
            api.dispatcher.BeginInvoke(delegate
            {
                api.dispatcher.DisposeSubscriptions();
                if (ShutdownCompleted != null)
                    ShutdownCompleted(null, EventArgs.Empty);
            });
        }
    }

    /// <summary>
    /// The logged-in user's session: subscriptions and orders are made in it.
    /// </summary>
    public class Session
    {
        internal Session()
        {
        }
    }

    public enum ConnectionResultCode
    {
        Success
    }

    public enum AuthenticationResultCode
    {
        Success,
        InvalidUser
    }

    public class ConnectionStatus
    {
        internal ConnectionStatus(ConnectionResultCode code, string message)
        {
            ConnectionResultCode = code;
            StatusMessage = message;
        }

        public ConnectionResultCode ConnectionResultCode { get; private set; }
        public string StatusMessage { get; private set; }
        public bool IsSuccess { get { return ConnectionResultCode == ConnectionResultCode.Success; } }
    }

    public class AuthenticationStatus
    {
        internal AuthenticationStatus(AuthenticationResultCode code, string message)
        {
            AuthenticationResultCode = code;
            StatusMessage = message;
        }

        public AuthenticationResultCode AuthenticationResultCode { get; private set; }
        public string StatusMessage { get; private set; }
        public bool IsSuccess { get { return AuthenticationResultCode == AuthenticationResultCode.Success; } }
    }

    public class ConnectionStatusUpdateEventArgs : EventArgs
    {
        internal ConnectionStatusUpdateEventArgs(ConnectionStatus status)
        {
            Status = status;
        }

        public ConnectionStatus Status { get; private set; }
    }

    public class AuthenticationStatusUpdateEventArgs : EventArgs
    {
        internal AuthenticationStatusUpdateEventArgs(AuthenticationStatus status)
        {
            Status = status;
        }

        public AuthenticationStatus Status { get; private set; }
    }

    /// <summary>
    /// Runs queued work, and every event of the subscriptions bound to it, on one thread.
    /// </summary>
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly List<DispatcherBoundSubscription> subscriptions = new List<DispatcherBoundSubscription>();

        public static WorkerDispatcher AttachWorkerDispatcher()
        {
            return new WorkerDispatcher();
        }

        /// <summary>
        /// Work queued after the dispatcher has shut down is dropped.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            if (!queue.IsAddingCompleted)
            {
                try
                {
                    queue.Add(action);
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        protected void RunQueue()
        {
            try
            {
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            }
            finally
            {
                queue.CompleteAdding();
                DisposeSubscriptions();
            }
        }

        protected void CompleteQueue()
        {
            BeginInvoke(() => queue.CompleteAdding());
        }

        internal void Add(DispatcherBoundSubscription subscription)
        {
            lock (subscriptions)
                subscriptions.Add(subscription);
        }

        internal void DisposeSubscriptions()
        {
            DispatcherBoundSubscription[] all;
            lock (subscriptions)
            {
                all = subscriptions.ToArray();
                subscriptions.Clear();
            }
            foreach (DispatcherBoundSubscription subscription in all)
                subscription.Dispose();
        }
    }

    /// <summary>
    /// A dispatcher on the thread that calls Run: Run works until BeginInvokeShutdown.
    /// </summary>
    public class WorkerDispatcher : Dispatcher
    {
        internal WorkerDispatcher()
        {
        }

        public void Run()
        {
            RunQueue();
        }

        public void BeginInvokeShutdown()
        {
            CompleteQueue();
        }
    }

    /// <summary>
    /// A subscription whose events run on its dispatcher; a streaming one updates on a timer until
    /// it is disposed or its dispatcher shuts down.
    /// </summary>
    public abstract class DispatcherBoundSubscription : IDisposable
    {
        private System.Threading.Timer timer;

        protected DispatcherBoundSubscription(Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;
            dispatcher.Add(this);
        }

        public object Tag { get; set; }

        protected Dispatcher Dispatcher { get; private set; }

        protected bool IsDisposed { get; private set; }

        public void Start()
        {
            Dispatcher.BeginInvoke(OnStart);
        }

        protected abstract void OnStart();

        /// <summary>
        /// Calls OnTick on the dispatcher at every step of the market.
        /// </summary>
        protected void StartTimer()
        {
            timer = new System.Threading.Timer(delegate { Dispatcher.BeginInvoke(delegate { if (!IsDisposed) OnTick(); }); }, null, Exchange.Step, Exchange.Step);
        }

        protected virtual void OnTick()
        {
        }

        public void Dispose()
        {
            IsDisposed = true;
            if (timer != null)
                timer.Dispose();
        }
    }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using OpenQuant.API;
using OpenQuant.API.Plugins;

using Microsoft.Win32;
using System.Linq;


namespace OpenQuant.IQ
{
    public class IQFeed : UserProvider
    {
        /// <summary>
        /// Upper bound for currentAttemptNumber when a history request hits a retryable server
        /// error; HistoricalAttempts starts from this value in the constructor.
        /// </summary>
        private const int DEFAULT_HISTORYATTEMPTS = 10;

        private const string CATEGORY_SETTINGS = "Settings";
        private const string CATEGORY_HISTORYSETTINGS = "HistorySettings";
        private const string DEFAULT_USERNAME = "";
        private const string DEFAULT_PASSWORD = "";
        private const bool DEFAULT_USEEXTENDEDTRADES = false;
        private const bool DEFAULT_USEOTHERTRADES = false;
        private const DebugState DEFAULT_DEBUG = DebugState.None;
        private const int DEFAULT_TIMEOFFSET = 0;
        /// <summary>
        /// Initial value of autoReconnect; it only has an effect together with autoReconnectAlive
        /// in UpdateConnectionStatus.
        /// </summary>
        private const bool AUTORECONNECT = true;
        

        /// <summary>
        /// Adapter version
        /// </summary>
        static string adapterVersion = "2014-09-05";


        /// <summary>
        /// autoReconnectAlive
        /// is used by AutoReconnect to stop reconnect if Disconnect called
        /// </summary>
        static bool autoReconnectAlive = true;
      


        /// <summary>
        /// Product ID value
        /// is used to intitiate IQFeed connection
        /// and if empty "" - after close Admin can't be connected agin
        /// </summary>
        static string ProductID = "YOUR_PRODUCT_ID";

        /// <summary>
        /// Logging switch between HH:mm:ss.fff and HH:mm:ss.fffffff
        /// </summary>
        public static string timefmt = "HH:mm:ss.fff";

        /// <summary>
        /// Allows the Debug setter to start the logger
        /// </summary>
        bool log_triger = false;

        /// <summary>
        /// connected flag
        /// </summary>
        bool IQFeed_IsConnected = false;


        /// <summary>
        /// RequestDisconnect flag
        /// </summary>
        bool RequestDisconnect = false;

        /// <summary>
        /// RequestShutDown flag
        /// </summary>
        bool RequestShutDown = false;


        /// <summary>
        /// the thread that does all the work 
        /// </summary>
        Thread dataThread = null;


        /// <summary>
        /// Backing fields for the settings properties. Because they are static, a value set through
        /// one instance is seen by all instances, and each constructor call resets them to the
        /// defaults.
        /// </summary>
        static bool useExtendedTrades, useOtherTrades;
        static DebugState debug;
        static int historicalAttempts;
        static int timeOffset;
        static bool autoReconnect;
        static bool uselevel2;

        /// <summary>
        /// Live subscription flags per IQFeed symbol. Subscribe and Unsubscribe add a key with
        /// SubscriptionDataType.Null before changing flags, and ProcessUpdateMsg tests these flags
        /// to decide which events an update produces.
        /// </summary>
        static Dictionary<string, SubscriptionDataType> subscribes = new Dictionary<string, SubscriptionDataType>();
        /// <summary>
        /// Maps the symbol as it appears in feed lines back to the OpenQuant instrument. The Level1
        /// and Level2 parsers look symbols up with the indexer, so a line for a symbol that was
        /// never subscribed throws KeyNotFoundException, which lands in the caller's catch block.
        /// </summary>
        static Dictionary<string, Instrument> instrumentList = new Dictionary<string, Instrument>();
        /// <summary>
        /// Per-symbol flag that is true while an order book snapshot is still being gathered after
        /// a Level2 subscribe; while it is true, Level2 rows go into L2Bids and L2Asks instead of
        /// being emitted.
        /// </summary>
        static Dictionary<string, bool> L2InitList = new Dictionary<string, bool>();
        /// <summary>
        /// Rows held back during the snapshot phase, keyed by book level, so a level seen twice
        /// keeps only its latest price and size; they are emitted as Add actions in ascending level
        /// order and then cleared.
        /// </summary>
        Dictionary<string, SortedList<int, Trade>> L2Asks = new Dictionary<string, SortedList<int, Trade>>();
        Dictionary<string, SortedList<int, Trade>> L2Bids = new Dictionary<string, SortedList<int, Trade>>();



        #region defstreams

        /// <summary>
        /// Func: Async delegate for the Level1 socket.
        /// </summary>
        AsyncCallback Level1Callback; // Asynchronous callback

        /// <summary>
        /// Level1 socket
        /// </summary>
        static Socket Level1Socket;

        /// <summary>
        /// Receive buffer handed to BeginReceive for Level1; one read can bring up to 262,144
        /// bytes, any number of complete lines plus a partial one.
        /// </summary>
        byte[] Level1SocketBuffer = new byte[262144];
        /// <summary>
        /// Bytes after the last line feed of the previous Level1 read. OnReceive puts them in front
        /// of the next read so a line split across two reads is parsed whole; it starts empty and
        /// is reset to empty after an exception during a read.
        /// </summary>
        byte[] Level1IncompleteSocketBuffer = new byte[0];
        /// <summary>
        /// True when no Level1 receive is pending. WaitForData clears it before calling
        /// BeginReceive and OnReceive sets it again, so WaitForData does not start a second receive
        /// while one is still outstanding.
        /// </summary>
        bool Level1NeedBeginReceive = true;



        /// <summary>
        /// Func: Async delegate for the Level2 socket.
        /// </summary>
        AsyncCallback Level2Callback; // Asynchronous callback

        /// <summary>
        /// Level2 socket
        /// </summary>
        Socket Level2Socket;

        /// <summary>
        /// Level2 counterparts of the Level1 receive buffer, carry-over bytes and pending-receive
        /// flag; they follow the same rules.
        /// </summary>
        byte[] Level2SocketBuffer = new byte[262144];
        byte[] Level2IncompleteSocketBuffer = new byte[0];
        bool Level2NeedBeginReceive = true;


        /// <summary>
        /// Func: Async delegate for the Lookup socket.
        /// </summary>
        AsyncCallback LookupCallback; // Asynchronous callback

        /// <summary>
        /// Lookup socket
        /// </summary>
        Socket LookupSocket;

        /// <summary>
        /// Count of retryable history errors seen since the last RequestHistoricalData call. It is
        /// one counter for the whole provider, not one per request, and it is compared with
        /// historicalAttempts before a resend.
        /// </summary>
        int currentAttemptNumber;

        /// <summary>
        /// Pending history requests keyed by symbol#BeginDate#EndDate with dates as yyyyMMdd. The
        /// key is also sent as the request ID, so every reply line starts with it and OnReceive
        /// uses it to find the request. For a symbol of three characters the key is 3+1+8+1+8 = 21
        /// characters long.
        /// </summary>
        Dictionary<string, HistoricalDataRequest> requests = new Dictionary<string, HistoricalDataRequest>();

        /// <summary>
        /// Lookup replies can be long, so this buffer takes 1,048,576 bytes per read, four times
        /// the Level1 buffer.
        /// </summary>
        byte[] LookupSocketBuffer = new byte[ 1048576 ];
        byte[] LookupIncompleteSocketBuffer = new byte[ 0 ];
        bool LookupNeedBeginReceive = true;

        #endregion

        /// <summary>
        /// Hourly timer that Run11 wires to timer2_Elapsed for the lifetime of the worker loop.
        /// </summary>
        System.Timers.Timer timer2 = new System.Timers.Timer();

        #region Properties

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(DEFAULT_USERNAME)]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// Passed to IQConnect as the -login argument in Connect only when it is not empty.
        /// </summary>
        static string username;

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(DEFAULT_PASSWORD)]
        [PasswordPropertyText(true)]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// Passed as the -password argument only when it is not empty; Connect places it on the
        /// IQConnect command line as plain text.
        /// </summary>
        static string password;

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(DEFAULT_DEBUG)]
        public DebugState Debug
        {
            get { return debug; }
            set
            {
                // The log file is opened here only after Connect has set log_triger, so choosing a
                // debug level before the first Connect leaves opening the log to Connect itself;
                // LoggerInit does nothing when the writer already exists.
                debug = value;
                if (debug != DebugState.None && log_triger)
                {// logging and log are enabled
                    LoggerInit();
                }
            }
        }

        /// <summary>
        /// Single log writer shared by all instances. Log writes only while it is non-null and
        /// debug is not None; Shutdown closes it and sets it back to null so a later LoggerInit can
        /// open the file again.
        /// </summary>
        static StreamWriter SW = null;	// object to write to logfile

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(DEFAULT_USEEXTENDEDTRADES)]
        public bool UseExtendedTrades
        {
            // When false, Level1 updates marked as extended trades are not emitted and history
            // ticks with basis 'E' are dropped.
            get { return useExtendedTrades; }
            set { useExtendedTrades = value; }
        }

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(DEFAULT_USEOTHERTRADES)]
        public bool UseOtherTrades
        {
            // When false, Level1 updates marked as other trades are not emitted and history ticks
            // with basis 'O' are dropped.
            get { return useOtherTrades; }
            set { useOtherTrades = value; }
        }

        [Category(CATEGORY_HISTORYSETTINGS)]
        [DefaultValue(DEFAULT_HISTORYATTEMPTS)]
        public int HistoricalAttempts
        {
            get
            {
                return historicalAttempts;
            }
            set
            {
                historicalAttempts = value;
            }
        }

        [Category(CATEGORY_HISTORYSETTINGS)]
        [DefaultValue(DEFAULT_TIMEOFFSET)]
        public int TimeOffset
        {
            // Hours added to timestamps of bar and tick replies and subtracted from the begin and
            // end times sent in HTT and HIT requests; daily requests and daily replies are not
            // shifted.
            get { return timeOffset; }
            set { timeOffset = value; }
        }

        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(AUTORECONNECT)]
        [Description("Auto reconnect managed by OpenQuant")]
        public bool AutoReconnect
        {
            // Consulted in UpdateConnectionStatus after a disconnect, and in Connect and
            // Disconnect to switch autoReconnectAlive on or off.
            get { return autoReconnect; }
            set { autoReconnect = value; }
        }

        const bool USELEVEL2 = false;
        [Description("Use Level2 Data")]
        [Category(CATEGORY_SETTINGS)]
        [DefaultValue(USELEVEL2)]
        public bool UseLevel2
        {
            // Read by Connect to open or skip the Level2 socket, and by Subscribe, Unsubscribe and
            // the disconnect paths to decide whether Level2 state is touched.
            get { return uselevel2; }
            set { uselevel2 = value; }
        }
        #endregion Properties

        /// <summary>
        /// Sets the provider metadata and resets every static setting to its default, so creating
        /// another instance also resets the settings seen by existing ones. An exception is
        /// reported with EmitError and logged.
        /// </summary>
        public IQFeed()
            : base()
        {
            try
            {
                name = "IQFeed";
                description = "IQFeed provider";
                id = 115;
                url = "http://www.iqfeed.net";

                username = DEFAULT_USERNAME;
                password = DEFAULT_PASSWORD;
                debug = DEFAULT_DEBUG;
                historicalAttempts = DEFAULT_HISTORYATTEMPTS;
                timeOffset = DEFAULT_TIMEOFFSET;
                useExtendedTrades = DEFAULT_USEEXTENDEDTRADES;
                useOtherTrades = DEFAULT_USEOTHERTRADES;
                autoReconnect = AUTORECONNECT;
                uselevel2 = USELEVEL2;
            }
            catch (Exception e)
            {
                EmitError("[IQFeed()] *error* " + e.Message);
                if (debug != IQFeed.DebugState.None) Log("[IQFeed()] *error* " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }
        }//

        /// <summary>
        /// Starts a session and returns before it is live: isConnected only becomes true later,
        /// when the Level1 stream delivers the server-connected system message to ProcessSystemMsg.
        /// If a step fails before the worker thread starts, the method reports an error and
        /// returns, leaving the provider disconnected.
        /// </summary>
        protected override void Connect()
        {


            // Repeated calls while connected do nothing.
            if (isConnected) return;

            try
            {
                // Set so that a worker thread from an earlier session leaves its loop and
                // WaitForData starts no new receives; InitThread clears it again once the new
                // sockets are open.
                RequestDisconnect = true;

                if (autoReconnect) autoReconnectAlive = true;//. for AutoReconnect

                // Subscriptions from a previous session are forgotten and nothing is sent again to
                // the feed for them. The Level2 maps are cleared only when Level2 is enabled.
                subscribes.Clear();
                instrumentList.Clear();
                if (uselevel2) L2InitList.Clear();
                if (uselevel2) L2Asks.Clear();
                if (uselevel2) L2Bids.Clear();

                // The pause spans several 100 ms iterations of Run11's loop, giving a previous
                // worker time to see RequestDisconnect and close its sockets.
                Thread.Sleep(500);

                string sPath = "";

                // The installation is looked up first in the native registry view and then under
                // Wow6432Node, where a 32-bit install lives on 64-bit Windows; if neither key
                // exists the method stops with an error.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DTN\IQFeed");
                RegistryKey keyW6432 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\DTN\IQFeed");

                if (key != null)
                {
                    sPath = key.GetValue("EXEDIR", "").ToString();
                    key.Close();

                    if (!sPath.EndsWith(@"\") && sPath.EndsWith(@"/")) sPath += @"\";
                    sPath += "IQConnect.exe";

                } else if (keyW6432 != null)
                {// for WOW6432 - 64bit OS
                    sPath = keyW6432.GetValue("EXEDIR", "").ToString();
                    keyW6432.Close();

                    if (!sPath.EndsWith(@"\") && sPath.EndsWith(@"/")) sPath += @"\";
                    sPath += "IQConnect.exe";

                }
                else
                {
                    EmitError("Oops.  Did you forget Install IQFeed? Could not find IQFeed");
                    return;
                }

             
                

                // From here on the Debug setter may open the log.
                log_triger = true;

                if (debug != IQFeed.DebugState.None)
                {
                     // The log is opened only when debug is on and the IQFeed Startup key under
                     // the current user exists, the same key GetIQFeedPort reads.
                     RegistryKey logflag = Registry.CurrentUser.OpenSubKey(@"Software\DTN\IQFeed\Startup");
                    if (logflag != null)LoggerInit();
                }



                // Sockets left from a previous session are closed; CloseSocket skips null or
                // disposed sockets, so on a first connect these calls do nothing.
                CloseSocket(LookupSocket, "History", "connect request");
                CloseSocket(Level1Socket, "L1", "connect request");
                if (uselevel2) CloseSocket(Level2Socket, "L2", "connect request");

                string ConnectParams = "";
                if (ProductID.Length > 0) ConnectParams += "-product " + ProductID + " ";
                ConnectParams += "-version 1.0.0.0 ";
                if (username.Length > 0) ConnectParams += "-login " + username + " ";
                if (password.Length > 0) ConnectParams += "-password " + password + " ";
                ConnectParams += "-savelogininfo ";
                ConnectParams += "-autoconnect";

               //. remove trailing spaces from ConnectParams
               ConnectParams.TrimEnd(new char[] { ' ' });


                // IQConnect is started only if no process with that name is running, and the loop
                // then polls every 100 ms until the process appears; the wait has no timeout.
                if (Process.GetProcessesByName("iqconnect").Length == 0)
                {
                    Process.Start("IQConnect.exe", ConnectParams);
                    while (Process.GetProcessesByName("iqconnect").Length == 0)
                        Thread.Sleep(100);
                }


                // Blocks the caller until the Admin port reports the feed connected. Each failed
                // attempt sends a connect command through ConnectAsAdmin and waits 100 ms, so this
                // loop keeps running for as long as the Admin port does not report a connection.
                while (!ConnectAsAdmin())
                {
                    Thread.Sleep(100);
                }


                // All data sockets connect to IQConnect on the loopback address.
                IPAddress ip = IPAddress.Parse("127.0.0.1");
                

                //Start History
                LookupSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                

                // The port comes from the user's Startup registry key; without that key
                // GetIQFeedPort returns 0, the connect below throws, and the catch reports the
                // error and returns.
                int iLookupPort = GetIQFeedPort("Lookup");
                IPEndPoint remoteEPLookup = new IPEndPoint(ip, iLookupPort);

                try
                {
                    if (debug != IQFeed.DebugState.None) Log("try to connect History");
                    LookupSocket.Connect(remoteEPLookup);
                    if (debug != IQFeed.DebugState.None) Log("History connected");

                    // Each data socket names the client and selects protocol 5.0 before anything
                    // else is sent on it.
                    SendCmd(LookupSocket, "S,SET CLIENT NAME,OpenQuant\r\n");
                    SendCmd(LookupSocket, "S,SET PROTOCOL,5.0\r\n");//5.0

                }
                catch (Exception e)
                {
                    EmitError("Oops.  Did you forget to Login first?\n" +
                                        "Take a Look at the LaunchingTheFeed example app\n" + e.Message + " *error* Connecting to IQFeed");
                    if (debug != IQFeed.DebugState.None) Log("*error* subscruibe History" + e.Message);
                    return;
                }


                // The Level2 socket is created only when UseLevel2 is on; otherwise Level2Socket
                // keeps whatever value it had.
                if (uselevel2)
                {
                    Level2Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    
                    int iL2Port = GetIQFeedPort("Level2");
                    IPEndPoint remoteEPL2 = new IPEndPoint(ip, iL2Port);

                    try
                    {
                        if (debug != IQFeed.DebugState.None) Log("try to connect L2");
                        Level2Socket.Connect(remoteEPL2);
                        if (debug != IQFeed.DebugState.None) Log("L2 connected");

                        SendCmd(Level2Socket, "S,SET CLIENT NAME,OpenQuant\r\n");
                        SendCmd(Level2Socket, "S,SET PROTOCOL,5.0\r\n");//5.0

                    }
                    catch (Exception e)
                    {
                        EmitError("Oops.  Did you forget to Login first?\n" +
                                            "Take a Look at the LaunchingTheFeed example app\n" + e.Message + " *error* Connecting to IQFeed");
                        if (debug != IQFeed.DebugState.None) Log("*error* subscruibe " + e.Message);
                        return;
                    }
                }


                //***Start Level 1 Price Change Status Updates
                Level1Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                

                int iL1Port = GetIQFeedPort("Level1");
                IPEndPoint remoteEPL1 = new IPEndPoint(ip, iL1Port);
               

                try
                {
                    if (debug != IQFeed.DebugState.None) Log("try to connect L1");
                    Level1Socket.Connect(remoteEPL1);
                    if (debug != IQFeed.DebugState.None) Log("L1 connected");

                    SendCmd(Level1Socket, "S,SET CLIENT NAME,OpenQuant\r\n");
                    SendCmd(Level1Socket, "S,SET PROTOCOL,5.0\r\n");//5.0
                    // The field list fixes the layout of every Level1 'Q' line: symbol, last, last
                    // size, message contents, bid, ask, bid size, ask size, extended trade,
                    // extended trade size. ProcessUpdateMsg reads fields by these positions and
                    // rejects lines that do not split into exactly 12 parts, so this list and that
                    // parser must change together.
                    SendCmd(Level1Socket, "S,SELECT UPDATE FIELDS,Symbol,Last,Last Size,Message Contents,Bid,Ask,Bid Size,Ask Size,Extended Trade,Extended Trade Size,\r\n");

                }
                catch (Exception e)
                {
                    EmitError("Oops.  Did you forget to Login first?\n" +
                                        "Take a Look at the LaunchingTheFeed example app\n" + e.Message + " *error* Connecting to IQFeed");
                    if (debug != IQFeed.DebugState.None) Log("*error* subscruibe " + e.Message);
                    return;
                }

                // Sets RequestDisconnect and RequestShutDown back to false and starts the worker
                // that arms the receives.
                InitThread();

            }
            catch (Exception e)
            {
                EmitError(" [Connect] *error* " + e.ToString());
                if (debug != IQFeed.DebugState.None) Log("[Connect] *error* " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }
        }

        //.************Start functions ***********
        protected override void Disconnect()
        {
            try
            {
                // Does nothing unless the session reached the connected state.
                if (isConnected == false) return;

                // The worker loop exits on this flag and then closes all three sockets.
                RequestDisconnect = true;
                Log("[Disconnect] RequestDisconnect: " + RequestDisconnect.ToString());


                // Stops UpdateConnectionStatus below from starting an automatic reconnect for this
                // requested disconnect.
                if ( autoReconnect) autoReconnectAlive = false;//. for AutoReconnect


                // Gives the worker thread, which polls every 100 ms, time to leave its loop before
                // the status is reported as disconnected.
                Thread.Sleep(500);
                IQFeed_IsConnected = false;
                UpdateConnectionStatus();
            }

            catch (Exception e)
            {
                EmitError(" [Disconnect] *error* " + e.ToString());
                if (debug != IQFeed.DebugState.None) Log("[Disconnect] *error* " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }
        }
        /// <summary>
        /// Stops the session and then closes the log writer; the writer is closed only when debug
        /// is still not None at this point.
        /// </summary>
        protected override void Shutdown()
        {
            RequestShutDown = true;
            Log("[Shutdown] RequestShutDown: " + RequestShutDown.ToString());

            // Disconnect returns at once when not connected, so in that case the shutdown flag set
            // above is what stops a worker that is still running.
            Disconnect();

            if(debug != IQFeed.DebugState.None)
            {
                if (SW != null)
                {
                    Thread.Sleep(100);
                    Log("CLOSING OpenQuant");
                    SW.Close();
                    SW = null;
                }
            }

            Thread.Sleep(500);
           
        }
        /// <summary>
        /// Registers the instrument and sends a watch request. Level1 gets 'w' plus the symbol only
        /// for the first of Quote or Trade on a symbol, so adding Trade to an existing Quote
        /// subscription sends nothing and just widens the flags. OrderBook sends the same request
        /// on the Level2 socket and restarts the snapshot phase. Because of the else branch, a call
        /// that carries Quote or Trade together with OrderBook handles only the Level1 part.
        /// </summary>
        protected override void Subscribe(Instrument instrument, SubscriptionDataType subscriptionDataType)
        {
            if(debug == IQFeed.DebugState.FULL)
                Log("Try to Subscribe " + instrument.Symbol + " " + subscriptionDataType);

            if (!isConnected)
            {
                EmitError(" Not connected.");
                return;
            }

            try
            {
                // The symbol under the "IQFeed" key is used everywhere in this class, because
                // incoming lines carry the feed's symbol.
                if (!subscribes.ContainsKey(instrument.GetSymbol("IQFeed")))
                    subscribes.Add(instrument.GetSymbol("IQFeed"), SubscriptionDataType.Null);

                if (!instrumentList.ContainsKey(instrument.GetSymbol("IQFeed")))
                    instrumentList.Add(instrument.GetSymbol("IQFeed"), instrument);

                // Level2 state is prepared for every subscribed symbol when Level2 is on, even for
                // Quote-only subscriptions, so the Level2 parser finds entries for every known
                // symbol.
                if (uselevel2 && !L2InitList.ContainsKey(instrument.GetSymbol("IQFeed")))
                    L2InitList.Add(instrument.GetSymbol("IQFeed"), true);

                if (uselevel2 && !L2Asks.ContainsKey(instrument.GetSymbol("IQFeed")))
                    L2Asks.Add(instrument.GetSymbol("IQFeed"), new SortedList<int, Trade>());

                if (uselevel2 && !L2Bids.ContainsKey(instrument.GetSymbol("IQFeed")))
                    L2Bids.Add(instrument.GetSymbol("IQFeed"), new SortedList<int, Trade>());


                string sRequest;

                sRequest = "w";

                sRequest += instrument.GetSymbol("IQFeed");

                sRequest += "\r\n";

                if (subscriptionDataType.HasFlag(SubscriptionDataType.Quote) || subscriptionDataType.HasFlag(SubscriptionDataType.Trade))
                {
                    if (!subscribes[instrument.GetSymbol("IQFeed")].HasFlag(SubscriptionDataType.Quote) && !subscribes[instrument.GetSymbol("IQFeed")].HasFlag(SubscriptionDataType.Trade))
                        SendCmd(Level1Socket, sRequest);
                    subscribes[instrument.GetSymbol("IQFeed")] |= subscriptionDataType;
                }
                else
                    if (uselevel2 && subscriptionDataType.HasFlag(SubscriptionDataType.OrderBook))
                    {
                        // A new OrderBook subscribe resets the book: Init actions for both sides
                        // are emitted with zero values, and following rows are buffered until
                        // OnReceive flushes the snapshot.
                        L2InitList[instrument.GetSymbol("IQFeed")] = true;
                        EmitNewOrderBookUpdate(instrument, Clock.Now, BidAsk.Bid, OrderBookAction.Init, 0, 0, 0);
                        EmitNewOrderBookUpdate(instrument, Clock.Now, BidAsk.Ask, OrderBookAction.Init, 0, 0, 0);
                        SendCmd(Level2Socket, sRequest);
                        subscribes[instrument.GetSymbol("IQFeed")] |= subscriptionDataType;
                    }
            }
            catch (Exception e)
            {
                EmitError("[Subscribe] *error*: " + e.Message);
                if (debug == IQFeed.DebugState.FULL) Log("[Subscribe] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }
        }
        /// <summary>
        /// Sends 'r' plus the symbol on the Level1 or Level2 socket and updates the subscription
        /// flags; once the flags are back to Null and Level2 is on, the symbol's Level2 state is
        /// removed. The instrument itself stays in instrumentList.
        /// </summary>
        protected override void Unsubscribe(Instrument instrument, SubscriptionDataType subscriptionDataType)
        {

            if (debug == IQFeed.DebugState.FULL)
                Log("Try to UnSubscribe " + instrument.Symbol + " " + subscriptionDataType);

            if (!isConnected)
            {
                EmitError(" Not connected.");
                return;
            }

            try
            {
                if (!subscribes.ContainsKey(instrument.GetSymbol("IQFeed")))
                    subscribes.Add(instrument.GetSymbol("IQFeed"), SubscriptionDataType.Null);

                string sRequest;

                sRequest = "r";

                sRequest += instrument.GetSymbol("IQFeed");

                sRequest += "\r\n";

                if (subscriptionDataType.HasFlag(SubscriptionDataType.Quote) || subscriptionDataType.HasFlag(SubscriptionDataType.Trade))
                {
                    if(!subscribes[instrument.GetSymbol("IQFeed")].HasFlag(SubscriptionDataType.Quote) || !subscribes[instrument.GetSymbol("IQFeed")].HasFlag(SubscriptionDataType.Trade))
                        SendCmd(Level1Socket, sRequest);
                    subscribes[instrument.GetSymbol("IQFeed")] ^= subscriptionDataType;
                }
                else
                    if (uselevel2 && subscriptionDataType.HasFlag(SubscriptionDataType.OrderBook))
                    {
                        SendCmd(Level2Socket, sRequest);
                        subscribes[instrument.GetSymbol("IQFeed")] |= subscriptionDataType;
                    }

                // With these keys removed, a Level2 row that still arrives for the symbol throws
                // in the Level2 parser and is handled by OnReceive's catch.
                if (uselevel2 && subscribes[instrument.GetSymbol("IQFeed")] == SubscriptionDataType.Null)
                {
                    L2InitList.Remove(instrument.GetSymbol("IQFeed"));
                    L2Asks.Remove(instrument.GetSymbol("IQFeed"));
                    L2Bids.Remove(instrument.GetSymbol("IQFeed"));
                }
    
            }
            catch (Exception e)
            {
                EmitError("[Unsubscribe] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log("[Unsubscribe] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }
        }

        //.**********
        #region Logger Methods
        public void LoggerInit()
        {

            try
            {
                // Opens the log in append mode only once; later calls with a writer already open
                // do nothing. The file sits at a fixed path under the roaming application data
                // folder, and a missing folder makes the StreamWriter constructor throw, which is
                // reported through EmitError.
                if (SW == null)
                {
                    string spath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    spath += @"\DrameTix Ltd\OpenQuant\Framework\logs\IQFeed.txt";
                    SW = new StreamWriter(spath, true);//. StreamWriter for Logging

                  
                    Log("****************************************");
                    Log("Start logging");
                    Log("version from " + adapterVersion);
                    Log("today date is " + DateTime.Now.ToString("yyyy-MM-dd"));
                    
                    
                }
               
            }
            catch (Exception e)
            {
                EmitError("[LoggerInit] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
            }

        }
        /// <summary>
        /// Each line gets the current local time in timefmt, and the writer is flushed after every
        /// line so the file stays current if the process ends abruptly. With debug None or no
        /// writer, messages are dropped.
        /// </summary>
        public void Log(string message)
        {
           
            try
            {
                if (debug != IQFeed.DebugState.None)
                {
                    if (SW != null)
                    {
                        SW.WriteLine(DateTime.Now.ToString(timefmt) + " " + message);
                        SW.Flush();
                    }
                    
                }
                
            }
            catch (Exception e)
            {
                EmitError(DateTime.Now.ToString(timefmt) + " [Log] *error*: " + e.Message);
            }
        }
        

        #endregion Logger Methods

        /// <summary>
        /// Returns true only when the first Admin message is a STATS line whose thirteenth
        /// comma-separated field is "Connected". Otherwise it sends S,CONNECT and returns false,
        /// and Connect calls it again after 100 ms. Exceptions, including a reply with too few
        /// fields for the index lookups, are logged and give false.
        /// </summary>
        private bool ConnectAsAdmin()
        {
            Socket m_socketAdmin = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            

            int iAdminPort = GetIQFeedPort("Admin");
            IPEndPoint remoteEPAdmin = new IPEndPoint(ip, iAdminPort);

            try
            {
                if (debug == IQFeed.DebugState.FULL)
                    Log("try to connect as admin");

                m_socketAdmin.Connect(remoteEPAdmin);


                if (m_socketAdmin.Connected)
                {
                    
                    if (debug == IQFeed.DebugState.FULL)
                        Log("connect as admin successfull");
                    byte[] dataRec = new byte[1000];

                    // A single Receive of up to 1000 bytes is taken as the first Admin message; a
                    // new socket is created on every call.
                    int ret = m_socketAdmin.Receive(dataRec);

                    string strRecInBytes = Encoding.ASCII.GetString(dataRec, 0, ret);
                    if (debug == IQFeed.DebugState.FULL)
                        Log(strRecInBytes);


                    // Split runs on the text of that one read; a line such as S,STATS,... with
                    // "Connected" at index 12 makes the method return true.
                    if (strRecInBytes.Split(',')[1] == "STATS")
                        if (strRecInBytes.Split(',')[12] == "Connected")
                        {// was alwayt connected

                            m_socketAdmin.Disconnect(true);
                            return true;
                        }

                    string strAdminCmd = "S,CONNECT\r\n";

                    byte[] byData = new byte[strAdminCmd.Length];
                    byData = System.Text.Encoding.ASCII.GetBytes(strAdminCmd);

                    if (debug == IQFeed.DebugState.FULL)
                        Log("Admin send: " + strAdminCmd.Trim());

                    m_socketAdmin.Send(byData);

                    m_socketAdmin.Disconnect(true);
                    return false;


                }

            }catch (Exception e)
            {
                if (debug != IQFeed.DebugState.None) Log("connect as admin failed[*error*]: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Publishes IQFeed_IsConnected to OpenQuant through isConnected and the Connected or
        /// Disconnected events. On disconnect it waits a second and, if the IQConnect process is
        /// gone while auto reconnect is enabled and not switched off by Disconnect, calls Connect
        /// directly on the calling thread, which can be a socket receive callback.
        /// </summary>
        public void UpdateConnectionStatus()
        {

            if (IQFeed_IsConnected)
            {//connected

                
                if (debug != IQFeed.DebugState.None) Log("Connection status changed: Connected");

                Thread.Sleep(100);

                isConnected = true;
                this.EmitConnected();

            }
            else
            {//disconnected

                
                if (debug != IQFeed.DebugState.None) Log("Connection status changed: Disconnected");

                isConnected = false;
                this.EmitDisconnected();

                Thread.Sleep(1000);
                if (Process.GetProcessesByName("iqconnect").Length == 0)
                {
                    if (debug != IQFeed.DebugState.None) Log("IQConnect was CLOSED!!!");
                    if (autoReconnect && autoReconnectAlive)
                    {
                        if (debug != IQFeed.DebugState.None) Log("Auto Reconnect");
                        this.EmitError("Auto Reconnect");
                        Connect();
                    }
                }
               
            }

        }
        #region SendCommandsToSocket
        /// <summary>
        /// Starts an asynchronous ASCII send on one of the three provider sockets, chosen by
        /// reference; a socket that matches none of them sends nothing. Completion is handled in
        /// SendCallback.
        /// </summary>
        public void SendCmd(Socket socket, string Cmd)
        {

            try
            {
                byte[] byData = new byte[Cmd.Length];
                byData = System.Text.Encoding.ASCII.GetBytes(Cmd);

                if (socket == Level1Socket)
                {
                    if (Level1Socket != null)
                    {
                        if (debug == IQFeed.DebugState.FULL) Log("[SendCmd] L1 start send: " + Cmd);
                        Level1Socket.BeginSend(byData, 0, byData.Length, SocketFlags.None, new AsyncCallback(SendCallback), Level1Socket);
                    }
                    else Log("[SendCmd]  L1 command not sent: m_sockLevel1=null");

                }
                else if (socket == Level2Socket)
                {
                    if (Level2Socket != null)
                    {
                        if (debug == IQFeed.DebugState.FULL) Log("[SendCmd] L2 start send: " + Cmd);
                        Level2Socket.BeginSend(byData, 0, byData.Length, SocketFlags.None, new AsyncCallback(SendCallback), Level2Socket);
                    }
                    else Log("[SendCmd] L2 command not sent: m_sockMarketDepth=null");

                }
                else if (socket == LookupSocket)
                {
                    if (LookupSocket != null)
                    {
                        if (debug == IQFeed.DebugState.FULL) Log("[SendCmd] History start send: " + Cmd);
                        LookupSocket.BeginSend(byData, 0, byData.Length, SocketFlags.None, new AsyncCallback(SendCallback), LookupSocket);
                    }
                    else Log("[SendCmd] History command not sent: LookupCallback=null");

                }

            }
            catch (Exception e)
            {
                EmitError("[SendCmd] *error*: " + e.Message);
                Log("[SendCmd] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);

                // A failure to start a send is treated as a broken session: the worker loop exits
                // on RequestDisconnect and every socket is closed.
                RequestDisconnect = true;
                CloseSocket(LookupSocket, "History", "exception[SendCmd]");
                CloseSocket(Level1Socket, "L1", "exception[SendCmd]");
                CloseSocket(Level2Socket, "L2", "exception[SendCmd]");
                
            }
        }
        /// <summary>
        /// Completes a send started by SendCmd; the socket arrives as the async state, and the
        /// number of bytes sent is only logged.
        /// </summary>
        public void SendCallback(IAsyncResult ar)
        {

            try
            {
                Socket socket = (Socket)ar.AsyncState;

                int bytesSent = socket.EndSend(ar);

                string sTypeSocket = "[SendCallback] ";
                if (socket == Level1Socket) sTypeSocket += " L1 ";
                else if (socket == Level2Socket) sTypeSocket += " L2 ";
                else if (socket == LookupSocket) sTypeSocket += " History ";
                sTypeSocket += "sent " + bytesSent + " bytes";

                Log(sTypeSocket);

            }
            catch (Exception e)
            {
                EmitError("[SendCallback] *error*: " + e.Message);
                Log("[SendCallback] *error*: " + e.Message);
                if (debug != IQFeed.DebugState.None) Log(e.StackTrace);

           }

        }
        #endregion

        #region Control Thread
        /// <summary>
        /// Clears the stop flags before starting Run11, and starts a new worker only when none is
        /// alive, so a second Connect reuses a worker that is still looping.
        /// </summary>
        public void InitThread()
        {
            RequestDisconnect = false;
            RequestShutDown = false;

            if (dataThread == null || !dataThread.IsAlive)
            {
                dataThread = new System.Threading.Thread(new System.Threading.ThreadStart(Run11));
                dataThread.SetApartmentState(System.Threading.ApartmentState.MTA);//.start thread in MTA-model
                dataThread.Start();
            }
        }//InitThread

        /// <summary>
        /// Body of the worker thread. It arms one receive per socket on its first pass and
        /// afterwards only sleeps in 100 ms steps, while all data handling happens in OnReceive on
        /// the socket callback threads. When RequestDisconnect or RequestShutDown is set it
        /// detaches the GC timer and closes the sockets.
        /// </summary>
        public void Run11()
        {
            try
            {
                if( debug != IQFeed.DebugState.None) Log("Thread Run start");

                // send initial command to send all updates
                Level1NeedBeginReceive = true;
                if(uselevel2)Level2NeedBeginReceive = true;
                LookupNeedBeginReceive = true;
                
                bool first_iter = true;
                // An interval of 3,600,000 ms makes timer2 fire hourly; the handler added here is
                // removed again after the loop ends.
                timer2.Enabled = true;
                timer2.Interval =3600000;
                timer2.Elapsed +=new ElapsedEventHandler(timer2_Elapsed);
                while (!RequestDisconnect && !RequestShutDown)
                {
                    {
                        try
                        {
                            if (first_iter)
                            {
                                
                                
                                // Receives are armed once here; after that each OnReceive call
                                // arms the next receive for its own socket, so the loop does not
                                // touch the sockets again.
                                WaitForData("Level1");
                                if(uselevel2)WaitForData("MarketDepth");
                                WaitForData("History");

                                first_iter = false;

                            }
                            
                            Thread.Sleep(100);

                        }
                        catch( Exception err )
                        {
                            EmitError(" [dataThread] *error* " + err.Message);
                            if (debug != IQFeed.DebugState.None) Log("[dataThread] *error* " + err.Message);
                        }
                    }
                }//while

                timer2.Elapsed -= new ElapsedEventHandler(timer2_Elapsed);
                timer2.Enabled = false;


                if( debug != IQFeed.DebugState.None ) Log("Thread Run stop");
                // Sockets are closed on the worker thread after the loop ends; CloseSocket skips
                // sockets that are null or already disposed.
                CloseSocket(LookupSocket, "History", "Thread Run stop");
                CloseSocket(Level1Socket, "L1", "Thread Run stop");
                CloseSocket(Level2Socket, "L2", "Thread Run stop");
                Thread.Sleep(500);

            }catch (Exception err)
            {
                EmitError(" [dataThread] *error* " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[dataThread] *error* " + err.Message);
                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
            }
        }//Run11
        /// <summary>
        /// Reports whether the socket object can still be used: false for null or when Poll throws,
        /// as it does for a disposed socket. The three Poll results are ignored, so a connected but
        /// idle socket still gives true. Each Poll waits up to 16,000 microseconds, so a call can
        /// take about 48 ms.
        /// </summary>
        public bool SocketCheck(Socket socket, string name)
        {
            bool bOK = true;
            
            
            try
            {
                if (socket == null) { bOK = false; return bOK; }

                socket.Poll(16000, SelectMode.SelectWrite);
                socket.Poll(16000, SelectMode.SelectRead);
                socket.Poll(16000, SelectMode.SelectError);

                return bOK;
                
          
            }catch( Exception ex )
            {
                if (debug == IQFeed.DebugState.FULL)
                {
                    // ObjectDisposedException is the expected case after a socket was closed and
                    // is not logged.
                    if (ex.GetType().ToString() != "System.ObjectDisposedException")
                    {
                        Log(name + " SocketException: " + ex.Message);
                       
                    }
                }
                    
                return false;
            }
            


        }

        /// <summary>
        /// Shuts down both directions and closes the socket only when SocketCheck passes, so
        /// calling it again on the same socket does nothing. Type and Msg only feed the FULL debug
        /// log.
        /// </summary>
        private void CloseSocket(Socket socket, string Type, string Msg)
        {
            if (SocketCheck(socket, "SocketCheck[" + Type + "]"))
            {
                if (debug == IQFeed.DebugState.FULL) Log(Type + " socket shutdown started (by " + Msg + ")");
                socket.Shutdown(SocketShutdown.Both);
                if (debug == IQFeed.DebugState.FULL) Log(Type + " socket shutdown completed (by " + Msg + ")");

                if (debug == IQFeed.DebugState.FULL) Log(Type + " socket close started (by " + Msg + ")");
                socket.Close();
                if (debug == IQFeed.DebugState.FULL) Log(Type + " socket close completed (by " + Msg + ")");
            }//SocketCheck
        }//CloseSocket

        /// <summary>
        /// Reads the port for one of four named connections from the current user's IQFeed Startup
        /// key, with fixed defaults when the value is missing, and returns 0 when the key itself is
        /// missing. Any other name leaves the string empty, and Convert.ToInt32 then throws
        /// FormatException.
        /// </summary>
        private int GetIQFeedPort(string sPort)
        {
            int iPort = 0;

            RegistryKey portKey = Registry.CurrentUser.OpenSubKey(@"Software\DTN\IQFeed\Startup");

            if (portKey != null)
            {
                string sPortValue = "";
                switch (sPort)
                {
                    case "Level1":
                        sPortValue = portKey.GetValue("Level1Port", "5009").ToString();
                        break;

                    case "Lookup":
                        sPortValue = portKey.GetValue("LookupPort", "9100").ToString();
                        break;

                    case "Level2":
                        sPortValue = portKey.GetValue("Level2Port", "9200").ToString();
                        break;

                    case "Admin":
                        sPortValue = portKey.GetValue("AdminPort", "9200").ToString();
                        break;

                }
                // A registry value that is not numeric throws here, and the exception reaches the
                // caller.
                iPort = Convert.ToInt32(sPortValue);
                
            }
            return iPort;
        }
        #endregion

        #region OnReceive
        /// <summary>
        /// Waits for the next socket to receive from the IQFeed
        /// </summary>
        private void WaitForData(string sSocketName)
        {
            try
            {
                // After a disconnect request no new receive is started.
                if (RequestDisconnect) return;

                if (sSocketName.Equals("Level1"))
                {
                    // The callback delegate is created once per socket kind and reused for every
                    // receive.
                    if (Level1Callback == null)
                    {
                        Level1Callback = new AsyncCallback(OnReceive);
                    }
                    // The socket name is passed as the async state; OnReceive reads it back to
                    // tell which socket completed.
                    if (Level1NeedBeginReceive)
                    {
                        Level1NeedBeginReceive = false;
                        Level1Socket.BeginReceive(Level1SocketBuffer, 0, Level1SocketBuffer.Length, SocketFlags.None, Level1Callback, sSocketName);
                    }
                }
                else if (sSocketName.Equals("MarketDepth"))
                {
                    if (Level2Callback == null)
                    {
                        Level2Callback = new AsyncCallback(OnReceive);
                    }
                    if (Level2NeedBeginReceive)
                    {
                        Level2NeedBeginReceive = false;
                        this.Level2Socket.BeginReceive(Level2SocketBuffer, 0, Level2SocketBuffer.Length, SocketFlags.None, Level2Callback, sSocketName);
                    }
                }

                else if (sSocketName.Equals("History"))
                {
                    if (LookupCallback == null)
                    {
                        LookupCallback = new AsyncCallback(OnReceive);
                    }
                    if (LookupNeedBeginReceive)
                    {
                        LookupNeedBeginReceive = false;
                        LookupSocket.BeginReceive(LookupSocketBuffer, 0, LookupSocketBuffer.Length, SocketFlags.None, LookupCallback, sSocketName);
                    }
                }


            }catch( Exception err )
            {
                EmitError("[WaitForData] *error* <" + sSocketName + ">: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[WaitForData] *error* <" + sSocketName + ">: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
            }
        }//WaitForData


        /// <summary>
        /// Single completion handler for all three sockets, selected by the name passed as async
        /// state. Each branch ends the read, puts the saved partial line in front of the new bytes,
        /// handles each complete line ending in a line feed, stores the tail and calls WaitForData
        /// again. Exceptions from parsing or the socket are caught at the end of the method, which
        /// resets that socket's carry-over and, in most cases, arms the next receive.
        /// </summary>
        private void OnReceive(IAsyncResult asyn)
        {
            // Holds the last line parsed on the Level2 or History paths so the catch block can log
            // the bytes behind an exception; Level1 lines are not stored here.
            byte[] debugdata = new byte[1];

            try
            {//.asyn.AsyncState =  "Level1", "MarketDepth", "History"
                if (asyn.AsyncState.ToString().Equals("Level1"))
                {

                    // During a disconnect, a completion for a socket that is null or disposed
                    // returns at once instead of calling EndReceive on it.
                    if (RequestDisconnect) if (!SocketCheck(Level1Socket, "[OnReceive] L1 check")) return;


                    int bytesRead = 0;


                    bytesRead = Level1Socket.EndReceive(asyn);
                    // Zero bytes means the server closed the connection, so no read follows.
                    if (bytesRead == 0) return;

                    byte[] data;

                    // The new array is carry-over plus this read; a 5-byte tail and a 100-byte
                    // read give a 105-byte array with the tail first.
                    data = new byte[bytesRead + Level1IncompleteSocketBuffer.Length];

                    Array.Copy(Level1IncompleteSocketBuffer, 0, data, 0, Level1IncompleteSocketBuffer.Length);
                    Array.Copy(Level1SocketBuffer, 0, data, Level1IncompleteSocketBuffer.Length, bytesRead);


                    int startInd = 0;
                    // Scans for byte 10, the line feed. Each line excludes the line feed; any
                    // carriage return before it stays in the string.
                    for (int cnt = 0; cnt < data.Length; cnt++)
                    {
                        if (data[cnt] == 10)
                        {
                            int dataLen = cnt - startInd;


                            string msg = System.Text.Encoding.ASCII.GetString(data, startInd, dataLen);

                            // The first character picks the handler: 'Q' lines are updates and 'S'
                            // lines are system messages; lines starting with anything else are
                            // skipped.
                            if (msg[0] == 'Q')//.update message
                                ProcessUpdateMsg(msg);
                            else if (msg[0] == 'S')//.Connection message
                                ProcessSystemMsg(msg);

                            startInd = cnt + 1;
                        }
                    }

                    // Everything after the last line feed is kept for the next read. If the read
                    // ended exactly on a line feed, startInd equals data.Length and the carry-over
                    // is empty.
                    Level1IncompleteSocketBuffer = new byte[data.Length - startInd];
                    Array.Copy(data, startInd, Level1IncompleteSocketBuffer, 0, data.Length - startInd);

                    // The next receive starts only after this read is fully parsed, which keeps
                    // lines in order.
                    Level1NeedBeginReceive = true;
                    if (!RequestDisconnect)
                        WaitForData("Level1");


                }//.if "Level1"
                else if (asyn.AsyncState.ToString().Equals("MarketDepth"))
                {

                    if (RequestDisconnect) if (!SocketCheck(Level2Socket, "[OnReceive] L2 check")) return;


                    int bytesRead = 0;


                    bytesRead = Level2Socket.EndReceive(asyn);
                    if (bytesRead == 0) return;

                    byte[] data;

                    data = new byte[bytesRead + Level2IncompleteSocketBuffer.Length];

                    Array.Copy(Level2IncompleteSocketBuffer, 0, data, 0, Level2IncompleteSocketBuffer.Length);
                    Array.Copy(Level2SocketBuffer, 0, data, Level2IncompleteSocketBuffer.Length, bytesRead);


                    int startInd = 0;
                    for (int cnt = 0; cnt < data.Length; cnt++)
                    {
                        if (data[cnt] == 10)
                        {
                            // Each Level2 line is copied without its line feed and parsed byte by
                            // byte.
                            int dataLen = cnt - startInd;
                            byte[] singleBuffer = new byte[dataLen];

                            Array.Copy(data, startInd, singleBuffer, 0, dataLen);

                            startInd = cnt + 1;

                            // Lines starting with these four characters are skipped without
                            // parsing.
                            if (singleBuffer[0] == 'T' || singleBuffer[0] == 'S' || singleBuffer[0] == 'O' || singleBuffer[0] == 'n') continue;

                            if (singleBuffer[0] == 'E')
                            {// if account not authorised for L2 then close L2 connection
                                string sErr = StrParse(singleBuffer, 0, dataLen);
                                if (debug != IQFeed.DebugState.None) Log("Level2: " + sErr);
                                this.EmitError("Level2: " + sErr);
                                // This one error closes the Level2 socket and returns without
                                // storing the tail or arming another receive, so Level2 stays off
                                // for the rest of the session; other errors are reported and the
                                // next line is processed.
                                if (sErr.Contains("Account not authorized for Level II"))
                                {
                                    if (uselevel2) CloseSocket(Level2Socket, "L2", "Close L2: Account not authorized for Level II");
                                    return;
                                }
                                continue;
                            }
                            //.update message
                            debugdata = singleBuffer;


                            // One flag per comma-terminated field: each comma clears the first
                            // flag still set, so the if-else chain below handles fields strictly
                            // in order, and cnt2 always points at the start of the current field.
                            // A last field with no comma after it is never parsed.
                            bool b1 = true;//field cnt=1 Summary Code
                            bool b2 = true;//field cnt=2 - Symbol
                            bool b3 = true;//field cnt=3 - Level id
                            bool b4 = true;//field cnt=4 - Bid price
                            bool b5 = true;//field cnt=5 - Ask price
                            bool b6 = true;//field cnt=6 - Bid size
                            bool b7 = true;//field cnt=7 - Ask size 
                            bool b8 = true;//field cnt=8 - skipped
                            bool b9 = true;//field cnt=9 - skipped
                            bool b10 = true;//field cnt=10 - skipped
                            bool b11 = true;//field cnt=11 - skipped
                            bool b12 = true;//field cnt=12 - (T) bid side flag
                            bool b13 = true;//field cnt=13 - (T) ask side flag
                            bool b14 = true;//field cnt=14 - skipped


                            bool bZord = false;//Message 'Z' = Order Book has been reset.  Anything that is on the book before the 'Z' should be removed.

                            bool isAsk = false;
                            bool isBid = false;

                            double bidVal = 0;
                            double askVal = 0;

                            int bSize = 0;
                            int aSize = 0;
                            int level = 0;
                            int cnt2 = 0;

                            string inst2 = "";


                            for (int cnt3 = 0; cnt3 < singleBuffer.Length; cnt3++)
                            {
                                if (singleBuffer[cnt3] == ',')
                                {
                                    if (b1)//field cnt=1 Summary Code
                                    {
                                        b1 = false;
                                        string sTmp = StrParse(singleBuffer, cnt2, cnt3);
                                        if (sTmp == "Z") bZord = true;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b2)//field cnt=2 - Symbol
                                    {
                                        b2 = false;
                                        inst2 = StrParse(singleBuffer, cnt2, cnt3);
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b3)//field cnt=3 - Level id
                                    {
                                        b3 = false;
                                        if (instrumentList[inst2].Type == InstrumentType.Futures)
                                        {
                                            // For futures the level is read from the third byte of
                                            // the field onward, minus one, so a field whose digits
                                            // from that byte are 3 gives level 2; every other
                                            // instrument type is treated as a single level 0. The
                                            // instrument lookup throws for a symbol not in
                                            // instrumentList.
                                            level = IntParse(singleBuffer, cnt2 + 2,cnt3) - 1;
                                        }
                                        else
                                        {
                                            level = 0;
                                        }
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b4)//field cnt=4 - Bid price
                                    {
                                        b4 = false;
                                        bidVal = DoubleParse(singleBuffer, cnt2, cnt3);
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b5)//field cnt=5 - Ask price
                                    {
                                        b5 = false;
                                        askVal = DoubleParse(singleBuffer, cnt2, cnt3);
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b6)//field cnt=6 - Bid size
                                    {
                                        b6 = false;
                                        // An empty size field leaves the size at 0 instead of
                                        // being parsed.
                                        if (cnt3 - cnt2 > 0) bSize = IntParse(singleBuffer, cnt2, cnt3);
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b7)//field cnt=7 - Ask size
                                    {
                                        b7 = false;
                                        if (cnt3 - cnt2 > 0) aSize = IntParse(singleBuffer, cnt2, cnt3);
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b8)//field cnt=8
                                    {
                                        b8 = false;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b9)//field cnt=9
                                    {
                                        b9 = false;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b10)//field cnt=10
                                    {
                                        b10 = false;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b11)//field cnt=11
                                    {
                                        b11 = false;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b12)//field cnt=12 - (T) bid side flag
                                    {
                                        b12 = false;
                                        string sTmp = StrParse(singleBuffer, cnt2, cnt3);
                                        if (sTmp == "T") isBid = true;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b13)//field cnt=13 - (T) ask side flag
                                    {
                                        b13 = false;
                                        string sTmp = StrParse(singleBuffer, cnt2, cnt3);
                                        if (sTmp == "T") isAsk = true;
                                        cnt2 = cnt3 + 1;
                                    }
                                    else if (b14)//field cnt=14
                                    {
                                        b14 = false;
                                        cnt2 = cnt3 + 1;
                                    }



                                }//if at end of symbol string

                            }//for to process the message


                            // The first non-'Z' row after a subscribe flushes the buffered
                            // snapshot: buffered bids and then asks are emitted as Add actions
                            // with their level as position, in ascending level order, and the
                            // buffers are cleared. The current row is then handled below as a
                            // normal Update because the flag is now false. A 'Z' row does not
                            // trigger the flush.
                            if (L2InitList[inst2] && !bZord)//.OrderBook init
                            {
                                L2InitList[inst2] = false;

                                L2Bids[inst2].Reverse();
                                foreach (KeyValuePair<int, Trade> item in L2Bids[inst2])
                                {
                                    EmitNewOrderBookUpdate(instrumentList[inst2], Clock.Now, BidAsk.Bid, OrderBookAction.Add,
                                        item.Value.Price, item.Value.Size, item.Key);
                                }
                                L2Bids[inst2].Clear();

                                foreach (KeyValuePair<int, Trade> item in L2Asks[inst2])
                                {
                                    EmitNewOrderBookUpdate(instrumentList[inst2], Clock.Now, BidAsk.Ask, OrderBookAction.Add,
                                        item.Value.Price, item.Value.Size, item.Key);


                                }
                                L2Asks[inst2].Clear();
                            }



                            // A row can change the bid side, the ask side or both, depending on
                            // the flags read from fields 12 and 13; a row with neither flag
                            // changes nothing.
                            if (isBid)
                            {
                                if (L2InitList[inst2])
                                {
                                    // If the same level arrives twice before the flush, the later
                                    // row replaces the earlier one.
                                    L2Bids[inst2][level] = new Trade(Clock.Now, bidVal, bSize);
                                }
                                else
                                {
                                    EmitNewOrderBookUpdate(instrumentList[inst2], Clock.Now, BidAsk.Bid, OrderBookAction.Update,
                                        bidVal, bSize, level);


                                }
                            }
                            if (isAsk)
                            {
                                // Mirrors the bid branch for the ask side.
                                if (L2InitList[inst2])
                                {
                                    L2Asks[inst2][level] = new Trade(Clock.Now, askVal, aSize);

                                }
                                else
                                {
                                    EmitNewOrderBookUpdate(instrumentList[inst2], Clock.Now, BidAsk.Ask, OrderBookAction.Update,
                                        askVal, aSize, level);
                                }

                            }




                        }//if at end of symbol string


                    }

                    // Same tail handling as Level1: the bytes after the last line feed wait for
                    // the next read.
                    Level2IncompleteSocketBuffer = new byte[data.Length - startInd];
                    Array.Copy(data, startInd, Level2IncompleteSocketBuffer, 0, data.Length - startInd);

                    Level2NeedBeginReceive = true;
                    if (!RequestDisconnect)
                        WaitForData("MarketDepth");


                }//.if "MarketDepth"
                else if (asyn.AsyncState.ToString().Equals("History"))
                {


                    if (RequestDisconnect) if (!SocketCheck(LookupSocket, "[OnReceive] History check")) return;

                    
                    int bytesRead = 0;


                    bytesRead = LookupSocket.EndReceive(asyn);
                    if (bytesRead == 0) return;

                    byte[] data;

                    data = new byte[bytesRead + LookupIncompleteSocketBuffer.Length];

                    Array.Copy(LookupIncompleteSocketBuffer, 0, data, 0, LookupIncompleteSocketBuffer.Length);
                    Array.Copy(LookupSocketBuffer, 0, data, LookupIncompleteSocketBuffer.Length, bytesRead);


                    // Set by the two retryable server errors; it decides below whether the request
                    // is sent again.
                    bool NeedResend = false;


                    string reqID = "";

                    int startInd = 0;
                    for (int cnt = 0; cnt < data.Length; cnt++)
                    {
                        if (data[cnt] == 10)
                        {
                            // Unlike Level1 and Level2, history lines keep their trailing line
                            // feed, which is why 1 is added here and why the end-of-data length
                            // check below counts it.
                            int dataLen = cnt - startInd + 1;

                            byte[] singleBufferArr = new byte[dataLen];
                            Array.Copy(data, startInd, singleBufferArr, 0, dataLen);
                            debugdata = singleBufferArr;

                            startInd = cnt + 1;




                            int firstInd = 0;
                            // The request ID is everything before the first comma; firstInd comes
                            // back pointing at the byte after that comma, where the payload
                            // starts.
                            reqID = GetRequestID(singleBufferArr, ref firstInd);

                            bool bValid = true;


                            // Lines for IDs not in the map, such as replies to a cancelled or
                            // already completed request, are ignored.
                            if (!requests.ContainsKey(reqID)) bValid = false;

                            if (bValid)
                            {


                                // An error line has a one-character 'E' field right after the
                                // request ID.
                                bool errMsg = ErrMsgCheck(singleBufferArr, firstInd);

                                if (errMsg)
                                {
                                    // Errors that a retry cannot cure fail the request at once and
                                    // remove it, freeing its key for a new request.
                                    string sErrMsg = GetErrMsg(singleBufferArr, firstInd);
                                    if (debug != IQFeed.DebugState.None) Log("ErrMsg: " + sErrMsg);
                                    if (sErrMsg.Contains("!NO_DATA!"))
                                    {
                                        this.EmitHistoricalDataError(requests[reqID], "NO_DATA");
                                        requests.Remove(reqID);
                                        bValid = false;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " NO_DATA");
                                    }
                                    else if (sErrMsg.Contains("Invalid symbol"))
                                    {
                                        this.EmitHistoricalDataError(requests[reqID], "Invalid Symbol");
                                        requests.Remove(reqID);
                                        bValid = false;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " Invalid Symbol");
                                    }
                                    else if (sErrMsg.Contains("!SYNTAX_ERROR!"))
                                    {
                                        this.EmitHistoricalDataError(requests[reqID], "SYNTAX_ERROR");
                                        requests.Remove(reqID);
                                        bValid = false;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " SYNTAX_ERROR");
                                    }
                                    else if (sErrMsg.Contains("Could not connect to History socket"))
                                    {
                                        // The two retryable errors keep the request in the map,
                                        // count one attempt in the shared counter and set
                                        // NeedResend.
                                        bValid = false;
                                        currentAttemptNumber++;
                                        NeedResend = true;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " Could not connect to History socket, Current Attempt Number: " + currentAttemptNumber);
                                    }
                                    else if (sErrMsg.Contains("Unknown Server Error code 0"))
                                    {
                                        bValid = false;
                                        currentAttemptNumber++;
                                        NeedResend = true;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " Unknown Server Error, Current Attempt Number: " + currentAttemptNumber);
                                    }
                                    else
                                    {
                                        this.EmitHistoricalDataError(requests[reqID], "Error Not Recognized: " + sErrMsg);
                                        requests.Remove(reqID);
                                        bValid = false;
                                        if (debug != IQFeed.DebugState.None) Log(reqID + " Error Not Recognized");

                                    }
                                    // The break leaves the line loop, so the lines after this one
                                    // in the same read are not parsed now: startInd points just
                                    // past this line, and the remaining bytes are saved as
                                    // carry-over and handled when the next read completes.
                                    break;

                                }
                                else if (singleBufferArr.Length == 11 + reqID.Length + 1 && EndMsgCheck(singleBufferArr, reqID.Length + 1))//.+1 - for ","
                                {//.test close if data completed
                                    // End of data: the line is exactly the ID, a comma and 11 more
                                    // bytes, the first eight of which EndMsgCheck tests. For a
                                    // 21-character ID the line must be 33 bytes long. The request
                                    // is completed and removed, and the loop is left in the same
                                    // way as after an error.
                                    this.EmitHistoricalDataCompleted(requests[reqID]);
                                    if (debug != IQFeed.DebugState.None) Log("Request " + reqID + " Completed");
                                    requests.Remove(reqID);
                                    bValid = false;
                                    break;
                                }

                                // Values kept when a field is missing: the date stays one tick
                                // past DateTime.MinValue and numbers stay 0.
                                DateTime date = new DateTime(1);

                                double dOpen = 0, dLow = 0, dHigh = 0, dClose = 0, dTrade = 0;
                                int intVol = 0;

                                double dBid = 0, dAsk = 0;

                                bool dateToken = true;

                                // The request's DataType decides how the rest of the line is read;
                                // the first field is always the timestamp, parsed by a different
                                // date routine for each type.
                                if (requests[reqID].DataType == DataType.Daily)
                                {//.Daily
                                    bool b1 = true;
                                    bool b2 = true;
                                    bool b3 = true;
                                    bool b4 = true;
                                    bool b5 = true;

                                    
                                    for (int cnt2 = firstInd; cnt2 < singleBufferArr.Length; cnt2++)
                                    {
                                        if (singleBufferArr[cnt2] == ',')
                                        {


                                            if (dateToken)
                                            {
                                                dateToken = false;
                                                // Daily rows use only the date part, and no time
                                                // offset is applied.
                                                date = DayParse(singleBufferArr, firstInd);

                                                firstInd = cnt2 + 1;
                                            }
                                            else
                                            {


                                                if (b1)
                                                {
                                                    dHigh = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b1 = false;

                                                    // A zero high, low, open or close marks the row
                                                    // invalid and it is not emitted; an empty volume
                                                    // field leaves 0.
                                                    if (dHigh == 0) { bValid = false; break; }

                                                }
                                                else if (b2)
                                                {
                                                    dLow = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b2 = false;

                                                    if (dLow == 0) { bValid = false; break; }
                                                }
                                                else if (b3)
                                                {

                                                    dOpen = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b3 = false;

                                                    if (dOpen == 0) { bValid = false; break; }
                                                }
                                                else if (b4)
                                                {

                                                    dClose = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b4 = false;

                                                    if (dClose == 0) { bValid = false; break; }
                                                }
                                                else if (b5)
                                                {

                                                    if (cnt2 - firstInd > 0) intVol = IntParse(singleBufferArr, firstInd, cnt2);

                                                    b5 = false;
                                                }
                                                else break;
                                                firstInd = cnt2 + 1;

                                            }

                                        }
                                    }



                                    if (bValid)
                                        this.EmitNewHistoricalBar(requests[reqID], date, dOpen, dHigh, dLow, dClose, (long)intVol);


                                }
                                else if (requests[reqID].DataType == DataType.Bar)
                                {//.Bar
                                    bool b1 = true;
                                    bool b2 = true;
                                    bool b3 = true;
                                    bool b4 = true;
                                    bool b5 = true;
                                    bool b6 = true;


                                    for (int cnt2 = firstInd; cnt2 < singleBufferArr.Length; cnt2++)
                                    {
                                        if (singleBufferArr[cnt2] == ',')
                                        {


                                            if (dateToken)
                                            {
                                                dateToken = false;

                                                date = DateParse(singleBufferArr, firstInd);

                                                // The timestamp is moved back by BarSize seconds to
                                                // give the bar's begin time and then shifted by
                                                // TimeOffset hours. Example: a stamp of 10:05:00
                                                // with BarSize 300 and TimeOffset 2 gives 12:00:00.
                                                date = date.AddSeconds(-requests[reqID].BarSize);// begin time
                                                if (timeOffset != 0)
                                                {
                                                    date = date.AddHours(timeOffset);
                                                }

                                                firstInd = cnt2 + 1;
                                            }
                                            else
                                            {


                                                if (b1)
                                                {
                                                    dHigh = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b1 = false;

                                                    if (dHigh == 0) { bValid = false; break; }

                                                }
                                                else if (b2)
                                                {
                                                    dLow = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b2 = false;

                                                    if (dLow == 0) { bValid = false; break; }
                                                }
                                                else if (b3)
                                                {

                                                    dOpen = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b3 = false;

                                                    if (dOpen == 0) { bValid = false; break; }
                                                }
                                                else if (b4)
                                                {

                                                    dClose = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b4 = false;

                                                    if (dClose == 0) { bValid = false; break; }
                                                }
                                                else if (b5)
                                                {
                                                    //.unused OI
                                                    b5 = false;
                                                }
                                                else if (b6)
                                                {

                                                    if (cnt2 - firstInd > 0) intVol = IntParse(singleBufferArr, firstInd, cnt2);

                                                    b6 = false;
                                                }
                                                firstInd = cnt2 + 1;

                                            }

                                        }
                                    }



                                    if (bValid)
                                        this.EmitNewHistoricalBar(requests[reqID], date, dOpen, dHigh, dLow, dClose, (long)intVol);


                                }
                                else if (requests[reqID].DataType == DataType.Trade)
                                {//.Trade
                                    // After the timestamp, fields are taken in the order of these
                                    // flags; only Last, Last_Size and Basis_For_Last are used, and
                                    // the others just move firstInd forward.
                                    bool b2 = true;//.Last
                                    bool b3 = true;//.Last_Size
                                    bool b4 = true;//.Total_Volume
                                    bool b5 = true;//.Bid
                                    bool b6 = true;//.Ask
                                    bool b7 = true;//.Tick_ID
                                    bool b8 = true;//.Basis_For_Last



                                    for (int cnt2 = firstInd; cnt2 < singleBufferArr.Length; cnt2++)
                                    {
                                        if (singleBufferArr[cnt2] == ',')
                                        {


                                            if (dateToken)
                                            {
                                                dateToken = false;
                                                date = DateParseMS(singleBufferArr, firstInd);

                                                if (timeOffset != 0)
                                                {
                                                    date = date.AddHours(timeOffset);
                                                }

                                                firstInd = cnt2 + 1;
                                            }
                                            else
                                            {
                                                if (b2)
                                                {
                                                    b2 = false;


                                                    dTrade = DoubleParse(singleBufferArr, firstInd, cnt2);


                                                    if (dTrade == 0) { bValid = false; break; }


                                                }
                                                else if (b3)
                                                {

                                                    if (cnt2 - firstInd > 0) intVol = IntParse(singleBufferArr, firstInd, cnt2);

                                                    b3 = false;
                                                }
                                                else if (b4)
                                                {
                                                    b4 = false;
                                                }
                                                else if (b5)
                                                {
                                                    b5 = false;
                                                }
                                                else if (b6)
                                                {
                                                    b6 = false;
                                                }
                                                else if (b7)
                                                {
                                                    b7 = false;
                                                }
                                                else if (b8)
                                                {
                                                    string cond = StrParse(singleBufferArr, firstInd, cnt2);
                                                    // Basis 'E' and 'O' rows are dropped unless
                                                    // UseExtendedTrades or UseOtherTrades is on; any
                                                    // other basis passes.
                                                    if (cond == "E" && !useExtendedTrades)
                                                    {
                                                        bValid = false;
                                                        break;
                                                    }


                                                    if (cond == "O" && !useOtherTrades)
                                                    {
                                                        bValid = false;
                                                        break;
                                                    }

                                                    b8 = false;
                                                }

                                                firstInd = cnt2 + 1;

                                            }

                                        }
                                    }



                                    if (bValid)
                                        EmitNewHistoricalTrade(requests[reqID], date, dTrade, intVol);



                                }
                                else if (requests[reqID].DataType == DataType.Quote)
                                {//.Quote
                                    // Only the fourth and fifth fields after the timestamp are
                                    // used, as bid and ask; a zero in either drops the row, and
                                    // both sizes are emitted as 0.
                                    bool b1 = true;//.Last
                                    bool b2 = true;//.Last_Size
                                    bool b3 = true;//.Total_Volume
                                    bool b4 = true;//.Bid
                                    bool b5 = true;//.Ask



                                    for (int cnt2 = firstInd; cnt2 < singleBufferArr.Length; cnt2++)
                                    {
                                        if (singleBufferArr[cnt2] == ',')
                                        {


                                            if (dateToken)
                                            {
                                                dateToken = false;
                                                date = DateParseMS(singleBufferArr, firstInd);

                                                if (timeOffset != 0)
                                                {
                                                    date = date.AddHours(timeOffset);
                                                }

                                                firstInd = cnt2 + 1;
                                            }
                                            else
                                            {
                                                if (b1)
                                                {
                                                    b1 = false;
                                                }
                                                else if (b2)
                                                {
                                                    b2 = false;

                                                }
                                                else if (b3)
                                                {
                                                    b3 = false;
                                                }
                                                else if (b4)
                                                {
                                                    dBid = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b4 = false;

                                                    if (dBid == 0) { bValid = false; break; }
                                                }
                                                else if (b5)
                                                {
                                                    dAsk = DoubleParse(singleBufferArr, firstInd, cnt2);

                                                    b5 = false;

                                                    if (dAsk == 0) { bValid = false; break; }
                                                }

                                                firstInd = cnt2 + 1;

                                            }

                                        }
                                    }


                                    if (bValid) this.EmitNewHistoricalQuote(requests[reqID], date, dBid, 0, dAsk, 0);


                                }

                                if (!bValid)
                                {

                                    // With attempts left, the request is rebuilt by formRequest,
                                    // removed from the map so SendRequest can add it back under
                                    // the same key, and sent again; once currentAttemptNumber
                                    // reaches historicalAttempts only a log line is written and
                                    // the request stays in the map.
                                    if (NeedResend && currentAttemptNumber < historicalAttempts)
                                    {
                                        if (debug != IQFeed.DebugState.None) Log("NeedToResend " + NeedResend + ",attempt: " + currentAttemptNumber + "/" + historicalAttempts);

                                        string sRequest = this.formRequest(requests[reqID]);
                                        if (debug != IQFeed.DebugState.None) Log("Request: " + sRequest);
                                        HistoricalDataRequest savereq = requests[reqID];

                                        requests.Remove(reqID);

                                        this.SendRequest(savereq, sRequest);
                                        break;
                                    }
                                    else
                                    {
                                        if (NeedResend)
                                        {
                                            if (debug != IQFeed.DebugState.None) Log("NeedToResend " + NeedResend + ",attempt: " + currentAttemptNumber + "/" + historicalAttempts + " resend stopped");
                                            NeedResend = false;
                                            break;
                                        }
                                    }

                                }


                            }


                        }


                    }//for


                    // Carry-over for History, including any complete lines skipped by a break
                    // above.
                    LookupIncompleteSocketBuffer = new byte[data.Length - startInd];
                    Array.Copy(data, startInd, LookupIncompleteSocketBuffer, 0, data.Length - startInd);

                    LookupNeedBeginReceive = true;
                    if (!RequestDisconnect)
                        WaitForData("History");



                }//.History

            }catch( Exception err )
            {
                // The catch serves all three sockets; what follows depends on the exception type
                // and on which socket's read failed.
                EmitError("[OnReceive] *error* <" + asyn.AsyncState.ToString() + ">: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[OnReceive] *error* <" + asyn.AsyncState.ToString() + ">: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log(err.GetType().ToString());

                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
                if (debug != IQFeed.DebugState.None)
                {
                    Log("data: " + System.Text.Encoding.ASCII.GetString(debugdata, 0, debugdata.Length));
                }

                // For a socket exception, error code 10054 marks the whole session for disconnect
                // and closes the sockets; other socket error codes are only logged and no new
                // receive is started.
                if (err.GetType().ToString() == "System.Net.Sockets.SocketException")
                {
                    SocketException err2 = err as SocketException;
                    if (debug != IQFeed.DebugState.None) Log("Socket ErrorCode: " + err2.ErrorCode); 

                    if (err2.ErrorCode == 10054)
                    {
                        
                        RequestDisconnect = true;
                        CloseSocket(LookupSocket, "History", "exception");
                        CloseSocket(Level1Socket, "L1", "exception");
                        if (uselevel2) CloseSocket(Level2Socket, "L2", "exception");
                        
                    }
                }
                else if (asyn.AsyncState.ToString().Equals("History"))
                {
                    // Any other exception on History, such as a parse failure in one line, fails
                    // every pending history request, not only the one that line belonged to, and
                    // clears the map.
                    foreach (KeyValuePair<string, HistoricalDataRequest> entry in requests)
                    {
                        if (debug != IQFeed.DebugState.None) Log("Request " + entry.Key + " cancelled (by exception)");
                        this.EmitHistoricalDataError(entry.Value, err.Message);
                    }

                    requests.Clear();
                    // The bytes carried over from the failed read are dropped, and WaitForData is
                    // called so that receiving starts again on the same socket.
                    LookupIncompleteSocketBuffer = new byte[0];
                    LookupNeedBeginReceive = true;
                    if (!RequestDisconnect) WaitForData("History");
                }//.if History
                else if (asyn.AsyncState.ToString().Equals("Level1"))
                {
                    // For Level1 and Level2 the rest of the failed read is discarded and receiving
                    // starts again, so lines after the failing one in that read are lost.
                    Level1IncompleteSocketBuffer = new byte[0];
                    Level1NeedBeginReceive = true;
                    if (!RequestDisconnect) WaitForData("Level1");
                }
                else if (asyn.AsyncState.ToString().Equals("MarketDepth"))
                {
                    Level2IncompleteSocketBuffer = new byte[0];
                    Level2NeedBeginReceive = true;
                    if (!RequestDisconnect) WaitForData("MarketDepth");
                }

            }
        }//OnReceive
        #endregion
        #region Parsing Functions
        /// <summary>
        /// Parses a given byte[] value to a DateTime value...assumes that MILI Sec is space filled
        /// </summary>
        /// <param name="data">Byte Array to be parsed</param>
        /// <param name="start">Index of where parsing should start</param>
        /// <returns>A DateTime generated by the items in the byte[]</returns>
        private DateTime DateParse(byte[] data, int start)
        {
            try
            {
                // Reads fixed positions without checking separators: each digit is its byte minus
                // 48, the ASCII code of '0'; positions 0 to 3 form the year as
                // d0*1000+d1*100+d2*10+d3, 5 to 6 the month, 8 to 9 the day, 11 to 12 the hour, 14
                // to 15 the minute and 17 to 18 the second, so the text must be laid out as
                // yyyy-MM-dd HH:mm:ss.
                int year = data[start + 0] - 48;
                int month = data[start + 1] - 48;
                int day = data[start + 2] - 48;
                int dYear = data[start + 3] - 48;
                int dYear2 = year * 1000 + month * 100 + day * 10 + dYear;

                int hour = data[start + 5] - 48;
                int minute = data[start + 6] - 48;
                int dtTime = hour * 10 + minute;

                int monthfunc = data[start + 8] - 48;
                int day2 = data[start + 9] - 48;
                int dmonth = monthfunc * 10 + day2;


                int hour2 = data[start + 11] - 48;
                int minute2 = data[start + 12] - 48;
                int sec = data[start + 14] - 48;
                int sec2 = data[start + 15] - 48;
                int daytime = hour2 * 10 + minute2;
                int daysec = sec * 10 + sec2;

                int min2 = data[start + 17] - 48;
                int sec3 = data[start + 18] - 48;
                int timesec = min2 * 10 + sec3;


                return new DateTime(dYear2, dtTime, dmonth, daytime, daysec, timesec);
            }
            catch (Exception ex)
            {
                // Any failure, such as an out-of-range month, is logged with the raw bytes and
                // rethrown as ArgumentException, which OnReceive's catch handles.
                string thedata = System.Text.Encoding.ASCII.GetString(data, start, 18);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* data:" + thedata);
                string thedatafull = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* full data: " + thedatafull);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* message: " + ex.Message);
                throw new ArgumentException(ex.Message);
            }

        }
        private DateTime DateParseMS(byte[] data, int start)
        {
            try
            {
                int year = data[start + 0] - 48;
                int month = data[start + 1] - 48;
                int day = data[start + 2] - 48;
                int dYear = data[start + 3] - 48;
                int dYear2 = year * 1000 + month * 100 + day * 10 + dYear;

                int hour = data[start + 5] - 48;
                int minute = data[start + 6] - 48;
                int dtTime = hour * 10 + minute;

                int monthfunc = data[start + 8] - 48;
                int day2 = data[start + 9] - 48;
                int dmonth = monthfunc * 10 + day2;


                int hour2 = data[start + 11] - 48;
                int minute2 = data[start + 12] - 48;
                int sec = data[start + 14] - 48;
                int sec2 = data[start + 15] - 48;
                int daytime = hour2 * 10 + minute2;
                int daysec = sec * 10 + sec2;

                int min2 = data[start + 17] - 48;
                int sec3 = data[start + 18] - 48;
                int timesec = min2 * 10 + sec3;

                // Three more digits at positions 20 to 22 give milliseconds; 123 gives
                // 1*100+2*10+3 = 123 ms, so at least 23 bytes must follow start.
                int ms0 = data[start + 20] - 48;
                int ms1 = data[start + 21] - 48;
                int ms2 = data[start + 22] - 48;
                int ms = ms0 * 100 + ms1 * 10 + ms2;//100+10+1=111



                return new DateTime(dYear2, dtTime, dmonth, daytime, daysec, timesec, ms);
            }
            catch (Exception ex)
            {
                string thedata = System.Text.Encoding.ASCII.GetString(data, start, 22);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* data:" + thedata);
                string thedatafull = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* full data: " + thedatafull);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* message: " + ex.Message);
                throw new ArgumentException(ex.Message);
            }

        }

        /// <summary>
        /// Reads only the yyyy-MM-dd part at the same positions as DateParse and returns midnight
        /// of that day.
        /// </summary>
        private DateTime DayParse(byte[] data, int start)
        {
            try
            {
                int year = data[start + 0] - 48;
                int month = data[start + 1] - 48;
                int day = data[start + 2] - 48;
                int dYear = data[start + 3] - 48;
                int dYear2 = year * 1000 + month * 100 + day * 10 + dYear;

                int hour = data[start + 5] - 48;
                int minute = data[start + 6] - 48;
                int dtTime = hour * 10 + minute;

                int monthfunc = data[start + 8] - 48;
                int day2 = data[start + 9] - 48;
                int dmonth = monthfunc * 10 + day2;

                return new DateTime(dYear2, dtTime, dmonth);

            }
            catch (Exception ex)
            {
                string thedata = System.Text.Encoding.ASCII.GetString(data, start, 18);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* data:" + thedata);
                string thedatafull = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* full data: " + thedatafull);
                if (debug != IQFeed.DebugState.None) Log("[DateParse] *error* message: " + ex.Message);
                throw new ArgumentException(ex.Message);
            }

        }
        /// <summary>
        /// Parses a given byte[] value to a double value
        /// </summary>
        /// <param name="data">Byte Array to be parsed</param>
        /// <param name="start">Index of where parsing should start</param>
        /// <param name="end">Index of where parsing should end</param>
        /// <returns>Double generated by the items in the byte[]</returns>
        private double DoubleParse(byte[] data, int start, int end)
        {
            try
            {
                int flag = 1;

                // A leading byte 45, the minus sign, sets the sign and is skipped.
                if (data[start] == 45)
                {
                    flag = -1 * flag;
                    start += 1;
                }


                double totalVal = 0;
                double afterDecVal = 0;
                bool afterDec = false;
                int baseVal = 0;
                // Digits before byte 46, the decimal point, build the integer part; digits after
                // it build a separate integer while baseVal counts the decimals.
                for (int cnt = start; cnt < end; cnt++)
                {
                    if (data[cnt] == 46)
                        afterDec = true;
                    else
                    {
                        if (!afterDec)
                        {
                            totalVal = (totalVal * 10) + (data[cnt] - 48);
                        }
                        else
                        {
                            afterDecVal = (afterDecVal * 10) + (data[cnt] - 48);
                            baseVal++;
                        }
                    }
                }

                int divide = 1;

                for (; baseVal > 0; baseVal--)
                    divide *= 10;

                // Example -12.345: sign -1, integer 12, fraction 345 over 3 digits, divide 1000,
                // result -(12*1000+345)/1000 = -12.345. An empty field gives 0.
                return flag * ((totalVal * divide) + afterDecVal) / divide;
            }
            catch (Exception ex)
            {
                string thedata = System.Text.Encoding.ASCII.GetString(data, start, end - start);
                if (debug != IQFeed.DebugState.None) Log("[DoubleParse] *error* data: " + thedata);
                string thedatafull = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                if (debug != IQFeed.DebugState.None) Log("[DoubleParse] *error* full data: " + thedatafull);
                if (debug != IQFeed.DebugState.None) Log("[DoubleParse] *error* message: " + ex.Message);
                throw new ArgumentException(ex.Message);
            }


        }
        /// <summary>
        /// Parses a given byte[] value to an int value
        /// </summary>
        /// <param name="data">Byte Array to be parsed</param>
        /// <param name="start">Index of where parsing should start</param>
        /// <param name="end">Index of where parsing should end</param>
        /// <returns>Int generated by the items in the byte[]</returns>
        private int IntParse(byte[] data, int start, int end)
        {
            try
            {
                int flag = 1;

                // Same sign rule as DoubleParse; -42 gives -(4*10+2) = -42.
                if (data[start] == 45)
                {
                    flag = -1 * flag;
                    start += 1;

                }

                int val = 0;
                for (int cnt = start; cnt < end; cnt++)
                {
                    val = (val * 10) + (data[cnt] - 48);
                }


                return flag * val;
            }
            catch (Exception ex)
            {
                string thedata = System.Text.Encoding.ASCII.GetString(data, start, end - start);
                if (debug != IQFeed.DebugState.None) Log("[IntParse] *error* data: " + thedata);
                string thedatafull = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
                if (debug != IQFeed.DebugState.None) Log("[IntParse] *error* full data: " + thedatafull);
                if (debug != IQFeed.DebugState.None) Log("[IntParse] *error* message: " + ex.Message);
                throw new ArgumentException(ex.Message);
            }


        }
        /// <summary>
        /// Parses a given byte[] value to a string value
        /// </summary>
        /// <param name="data">Byte Array to be parsed</param>
        /// <param name="start">Index of where parsing should start</param>
        /// <param name="end">Index of where parsing should end</param>
        /// <returns>String generated by the items in the byte[]</returns>
        private string StrParse(byte[] data, int start, int end)
        {
            // end is exclusive, so StrParse(data, 2, 5) returns bytes 2, 3 and 4.
            int thelen = end - start;
            string retVal = System.Text.Encoding.ASCII.GetString(data, start, thelen);
            return retVal;
        }
        /// <summary>
        /// Retrieves the Request ID from a message sent down the socket. The IQFeed IQPrecus software prepends the request ID to each message sent down the socket.
        /// </summary>
        /// <param name="data">data array to be parsed for the request id</param>
        /// <param name="lastIndex">index of where the next part of the message needs to be appended. In the request id this will be the next char after the comma.</param>
        /// <returns>The request id for this message.</returns>
        private string GetRequestID(byte[] data, ref int lastIndex)
        {
            try
            {
                int reqCmaIndex = 0;
                // Byte 44 is a comma. With no comma at all, reqCmaIndex stays 0, the ID is empty
                // and lastIndex becomes 1.
                for (int cnt = 0; cnt < data.Length; cnt++)
                {
                    if (data[cnt] == 44)
                    {
                        reqCmaIndex = cnt;
                        break;
                    }
                }

                string retVal = this.StrParse(data, 0, reqCmaIndex);
                lastIndex = reqCmaIndex + 1;
                return retVal;
            }
            catch (Exception ex)
            {
                if (debug != IQFeed.DebugState.None) Log("[GetRequestID] *error* " + ex.Message);
                if (debug != IQFeed.DebugState.None) Log(ex.StackTrace);
                throw new ArgumentException(ex.Message);
            }
        }
        /// <summary>
        /// Determines if the given data index is at an error message issued from the IQFeed IQConnect program
        /// </summary>
        /// <param name="data">byte array that should contain the error message at the given start point</param>
        /// <param name="start">Index to start the ErrMsg check</param>
        /// <returns>True if the data is an error message, false otherwise</returns>
        private bool ErrMsgCheck(byte[] data, int start)
        {
            try
            {
                // Finds the first comma at or after start; the field before it counts as an error
                // marker only if it is exactly one byte, 69 ('E'). With no comma, cmaIndex stays 0
                // and len is negative, so the result is false.
                int cmaIndex = 0;
                for (int cnt = start; cnt < data.Length; cnt++)
                {
                    if (data[cnt] == 44)
                    {
                        cmaIndex = cnt;
                        break;
                    }
                }

                int len = cmaIndex - start;
                if (len == 1 && data[start] == 69)
                    {
                        return true;
                    }
                return false;
            }
            catch (Exception ex)
            {
                if (debug != IQFeed.DebugState.None) Log("[ErrMsgCheck] *error* " + ex.Message);
                if (debug != IQFeed.DebugState.None) Log("data.count: " + data.Length + "startInd: " + start);
                if (debug != IQFeed.DebugState.None) Log("data:" + System.Text.Encoding.ASCII.GetString(data, 0, data.Length));
                if (debug != IQFeed.DebugState.None) Log(ex.GetType().ToString());
                if (debug != IQFeed.DebugState.None) Log(ex.StackTrace);
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// Returns the Error message in a E, message from the IQFeed software
        /// </summary>
        /// <param name="data">byte array containing the error message</param>
        /// <param name="start">index to start the parsing of a message (E)</param>
        /// <returns>the error message from the IQFeed IQPrecus software</returns>
        private string GetErrMsg(byte[] data, int start)
        {
            try
            {
                int reqCmaIndex = 0;
                int reqEndIndex = 0;
                bool fndCma = false;
                // Takes the text from just after the first comma at or after start up to the
                // carriage return, byte 13, and also leaves out the byte right before the carriage
                // return, since reqEndIndex is cnt - 1 and StrParse's end is exclusive. Without a
                // carriage return, reqEndIndex stays 0, the length turns negative, GetString
                // throws, and the exception is rethrown as ArgumentException.
                for (int cnt = start; cnt < data.Length; cnt++)
                {
                    if (data[cnt] == 44 & !fndCma)
                    {
                        fndCma = true;
                        reqCmaIndex = cnt + 1;
                    }
                    else if (data[cnt] == 13 && fndCma)
                    {
                        reqEndIndex = cnt - 1;
                        break;
                    }
                }

                string retVal = this.StrParse(data, reqCmaIndex, reqEndIndex);
                return retVal;
            }
            catch (Exception ex)
            {
                if (debug != IQFeed.DebugState.None) Log("[GetErrMsg] *error* " + ex.Message);
                if (debug != IQFeed.DebugState.None) Log("data.count: " + data.Length + "startInd: " + start);
                if (debug != IQFeed.DebugState.None) Log("data:" + System.Text.Encoding.ASCII.GetString(data, 0, data.Length));
                if (debug != IQFeed.DebugState.None) Log(ex.StackTrace);
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// Verifies that the data array is at an end to IQFeed's string msg
        /// </summary>
        /// <param name="data">data array to check for !ENDMSG! start</param>
        /// <param name="start">where the starting char for !ENDMSG! is</param>
        /// <returns>true if !ENDMSG! found, false otherwise</returns>
        private bool EndMsgCheck(byte[] data, int start)
        {

            // Compares eight bytes from start against a fixed byte sequence; the caller's length
            // check makes sure these indexes exist.
            if (data[start] == 33 && data[1 + start] == 69 && data[2 + start] == 78 && data[3 + start] == 68 && data[4 + start] == 77 && data[5 + start] == 83 && data[6 + start] == 71 && data[7 + start] == 33)
            {
                return true;
            }
            return false;
        }

        private bool NoDataCheck(byte[] data, int start)
        {
            if (data[start] == 69 && data[1 + start] == 44 && data[2 + start] == 33 && data[3 + start] == 78 && data[4 + start] == 79 && data[5 + start] == 95 && data[6 + start] == 68 && data[7 + start] == 65 && data[8 + start] == 84 && data[9 + start] == 65 && data[10 + start] == 33)
            {
                return true;
            }
            return false;
        }

        private bool InvalidSymCheck(byte[] data, int start)
        {
            if (data[start] == 69 && data[1 + start] == 44 && data[2 + start] == 73 && data[3 + start] == 110 && data[4 + start] == 118 && data[5 + start] == 97 && data[6 + start] == 108 && data[7 + start] == 105 && data[8 + start] == 100 && data[9 + start] == 32 && data[10 + start] == 115 && data[11 + start] == 121 && data[12 + start] == 109 && data[13 + start] == 98 && data[14 + start] == 111 && data[15 + start] == 108 && data[16 + start] == 46 && data[17 + start] == 44)
            {
                return true;
            }
            return false;
        }

        private bool UnknownServerErrorCheck(byte[] data, int start)
        {
            if (data[start] == 69 && data[1 + start] == 44 && data[2 + start] == 85 && data[3 + start] == 110 && data[4 + start] == 107 && data[5 + start] == 110 && data[6 + start] == 111 && data[7 + start] == 119 && data[8 + start] == 110 && data[9 + start] == 32 && data[10 + start] == 83 && data[11 + start] == 101 && data[12 + start] == 114 && data[13 + start] == 118 && data[14 + start] == 101 && data[15 + start] == 114 && data[16 + start] == 32 && data[17 + start] == 69 && data[18 + start] == 114 && data[19 + start] == 114 && data[20 + start] == 111 && data[21 + start] == 114)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Processing Functions
        /// <summary>
        /// Turns one Level1 update line into trade and quote events stamped with Clock.Now rather
        /// than a feed time. Field 4 chooses the branch, tested in the order trade, quote,
        /// extended, other; a line that has an earlier branch's letter but lacks that branch's
        /// subscription flag falls through to the later tests.
        /// </summary>
        private void ProcessUpdateMsg(string sLine)
        {
            try
            {
                string tmp = sLine;

                //.message: Q,Symbol,Last,Last Size,Message Contents,Bid,Ask,Bid Size,Ask Size,Extended Trade,Extended Trade Size,
                //.Message Contents: "C" - last trade, "a" - ask, "b" - bid, "E" - extended trade, "o"/"O" - other trade

                string[] items = tmp.Split(',');

                string sym = items[1];

                // Twelve parts are the 'Q' tag, the ten fields selected in Connect and the text
                // after the final comma.
                if (items.Length != 12)
                {
                    if (debug != IQFeed.DebugState.None) Log("ProcessUpdateMsg Warning: fields count mismath " + items.Length + " instead 12");
                    if (debug != IQFeed.DebugState.None) Log("ProcessUpdateMsg Warning, buffer: " + sLine);
                    return;
                }

                Instrument instr = instrumentList[sym];

                if (instr == null)
                {
                    if (debug != IQFeed.DebugState.None) Log("ProcessUpdateMsg Warning: instrument not found " + sym);
                    if (debug != IQFeed.DebugState.None) Log("ProcessUpdateMsg Warning, buffer: " + sLine);
                    return;
                }

                if (items[4].Contains("C") && subscribes[sym].HasFlag(SubscriptionDataType.Trade))
                {
                    double Last;
                    int Volume = 0;

                    // Invariant culture keeps '.' as the decimal separator whatever the machine's
                    // locale; an empty Last Size leaves volume 0, and a zero price suppresses the
                    // trade.
                    Last = double.Parse(items[2], CultureInfo.InvariantCulture);
                    if (items[3] != "") Volume = int.Parse(items[3], CultureInfo.InvariantCulture);

                    if (Last != 0)
                        EmitNewTrade(instr, Clock.Now, Last, Volume);
                    // For FX, each trade update also produces a quote from the same line's bid and
                    // ask with both sizes set to 1, even when Last is 0.
                    if (instr.Type == InstrumentType.FX)
                    {
                        double AskPrice = double.Parse(items[6], CultureInfo.InvariantCulture);
                        int AskSize = 1;
                        double BidPrice = double.Parse(items[5], CultureInfo.InvariantCulture);
                        int BidSize = 1;
                        EmitNewQuote(instr, Clock.Now, BidPrice, BidSize, AskPrice, AskSize);
                    }

                }
                else
                    if ((items[4].Contains("a") || items[4].Contains("b")) && subscribes[sym].HasFlag(SubscriptionDataType.Quote))
                    {
                        // Empty prices become 0 and the quote is emitted only when both sides are
                        // non-zero; the size fields are parsed without an empty check.
                        double AskPrice = items[6].Length == 0 ? 0 : double.Parse(items[6], CultureInfo.InvariantCulture);
                        int AskSize = int.Parse(items[8], CultureInfo.InvariantCulture);
                        double BidPrice = items[5].Length == 0 ? 0 : double.Parse(items[5], CultureInfo.InvariantCulture);
                        int BidSize = int.Parse(items[7], CultureInfo.InvariantCulture);

                        if (AskPrice != 0 && BidPrice != 0)
                            EmitNewQuote(instr, Clock.Now, BidPrice, BidSize, AskPrice, AskSize);
                    }
                    else if (useExtendedTrades && items[4].Contains("E") && subscribes[sym].HasFlag(SubscriptionDataType.Trade))
                    {
                        // Extended and other trades take price and size from fields 9 and 10
                        // instead of 2 and 3.
                        double Last = double.Parse(items[9], CultureInfo.InvariantCulture);
                        int Size = 0;
                        if (items[10] != "") Size = int.Parse(items[10], CultureInfo.InvariantCulture);
                        if (Last != 0)
                        {
                            EmitNewTrade(instr, Clock.Now, Last, Size);
                        }
                    }
                    else if (useOtherTrades && (items[4].Contains("o") || items[4].Contains("O")) && subscribes[sym].HasFlag(SubscriptionDataType.Trade))
                    {
                        double Last = double.Parse(items[9], CultureInfo.InvariantCulture);
                        int Size = 0;
                        if (items[10] != "") Size = int.Parse(items[10], CultureInfo.InvariantCulture);

                        if (Last != 0)
                        {
                            EmitNewTrade(instr, Clock.Now, Last, Size);
                        }
                    }


                items = null;

            }catch( Exception err )
            {
                EmitError("[ProcessUpdateMsg] *error*: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[ProcessUpdateMsg] *error*: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("buffer: " + sLine);
                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
            }
        }//ProcessUpdateMsg
        /// <summary>
        /// Processes a given system message either starting or terminating the IQFeed connection
        /// </summary>
        /// <param name="sLine">Text value from the socket that has the system message</param>
        private void ProcessSystemMsg(string sLine)
        {
            
            
            // Handles Level1 'S' lines by the text of their second field; only the
            // server-connected and server-disconnected notices change anything.
            if(debug != IQFeed.DebugState.None) Log(sLine);

            string tmp = sLine;

            string[] items = tmp.Split(',');

            switch (items[1])
            {
                case "SERVER CONNECTED":
                    // A server-connected notice is what marks the provider connected and clears
                    // RequestDisconnect, both after Connect and after an automatic reconnect.
                    this.IQFeed_IsConnected = true;
                    RequestDisconnect = false;
                    UpdateConnectionStatus();
    
                    break;

                // On a disconnect notice, the sockets are shut down and closed here only when a
                // disconnect was requested; otherwise only the status changes, which may start an
                // automatic reconnect in UpdateConnectionStatus.
                case "SERVER DISCONNECTED":
                    //. close all connection if Disconnect called
                    if (RequestDisconnect)
                    {
                        if (debug != IQFeed.DebugState.None) Log("[Disconnect] Sockets shutdown started");

                        Level1Socket.Shutdown(SocketShutdown.Both);
                        LookupSocket.Shutdown(SocketShutdown.Both);
                        Level2Socket.Shutdown(SocketShutdown.Both);

                        if (debug != IQFeed.DebugState.None) Log("[Disconnect] Sockets shutdown completed");

                        if (debug != IQFeed.DebugState.None) Log("[Disconnect] Sockets close started");

                        Level1Socket.Close();
                        LookupSocket.Close();
                        Level2Socket.Close();

                        if (debug != IQFeed.DebugState.None) Log("[Disconnect] Sockets close completed");
                    }

                    this.IQFeed_IsConnected = false;
                    UpdateConnectionStatus();
                    break;
            }
        }
        #endregion

        //**********
        #region NQ Interface
        protected override void RequestHistoricalData( HistoricalDataRequest request )
		{

            try
            {

                // Every new request resets the shared retry counter, which also affects requests
                // still pending.
                currentAttemptNumber = 0;

                // A DataType without a branch in formRequest gives an empty string, which
                // SendRequest rejects with an error.
                string req = formRequest(request);


                SendRequest(request, req);
            }catch( Exception err )
            {
                EmitError("[RequestHistoricalData] *error*: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[RequestHistoricalData] *error* " + err.Message);
                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
                this.EmitHistoricalDataError(request, err.ToString());
            }
		}
        /// <summary>
        /// Reports the cancel first, then forgets the key built the same way as in formRequest;
        /// nothing is sent to the feed, so any reply lines still arriving for it are ignored by
        /// OnReceive because the key is gone.
        /// </summary>
        protected override void CancelHistoricalData(HistoricalDataRequest request)
        {

            try
            {

                EmitHistoricalDataCancelled(request);

                string sKey;
                sKey = request.Instrument.GetSymbol("IQFeed");

                sKey += "#";
                sKey += request.BeginDate.ToString("yyyyMMdd");
                sKey += "#";
                sKey += request.EndDate.ToString("yyyyMMdd");

                requests.Remove(sKey);
                if (debug == IQFeed.DebugState.FULL) Log("CancelHistoricalData: " + sKey);

            }
            catch (Exception err)
            {
                EmitError("[CancelHistoricalData] *error*: " + err.Message);
                if (debug != IQFeed.DebugState.None) Log("[CancelHistoricalData] *error* " + err.Message);
                if (debug != IQFeed.DebugState.None) Log(err.StackTrace);
            }
        }

        /// <summary>
        /// Builds the history command for the request's DataType and puts the request key in the ID
        /// slot so reply lines can be matched; the key is built the same way in SendRequest and
        /// CancelHistoricalData, and the three must stay identical.
        /// </summary>
        private string formRequest(HistoricalDataRequest request)
        {
            string Cmd = "";



            string sKey = "";


            sKey = request.Instrument.GetSymbol("IQFeed");

            sKey += "#";
            sKey += request.BeginDate.ToString("yyyyMMdd");
            sKey += "#";
            sKey += request.EndDate.ToString("yyyyMMdd");


            if (request.DataType == DataType.Trade || request.DataType == DataType.Quote)
            {
                string frmt = "HTT,{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n";

                // Tick and quote requests ask for the range from BeginDate to one day after
                // EndDate, both shifted by -TimeOffset hours. Example: EndDate at midnight with
                // TimeOffset 2 gives an end at 22:00 on EndDate's own day.
                Cmd = string.Format(frmt

                        , request.Instrument.GetSymbol("IQFeed")
                        , request.BeginDate.AddHours(-timeOffset).ToString("yyyyMMdd HHmmss")
                        , request.EndDate.AddHours(-timeOffset).AddDays(1).ToString("yyyyMMdd HHmmss")
                        , "10000000"
                        , ""
                        , ""
                        , "1"
                        , sKey
                        , "1000"

                        );

            }
            else if (request.DataType == DataType.Daily)
            {
                // Daily requests send the plain dates without any time shift.
                string frmt = "HDT,{0},{1},{2},{3},{4},{5},{6}\r\n";

                Cmd = string.Format(frmt

                    , request.Instrument.GetSymbol("IQFeed")
                    , request.BeginDate.ToString("yyyyMMdd")
                    , request.EndDate.ToString("yyyyMMdd")
                    , "100500"
                    , "1"                    
                    , sKey
                    , "1000"
                    

                    );

            }
            else if (request.DataType == DataType.Bar)
            {
                // Interval requests pass BarSize, which the bar parser also treats as seconds, and
                // the same shifted time range as tick requests; the slot after the end time is
                // left empty in the format string.
                string frmt = "HIT,{0},{1},{2},{3},,{4},{5},{6},{7},{8}\r\n";

                Cmd = string.Format(frmt

                    , request.Instrument.GetSymbol("IQFeed")
                    , request.BarSize
                    , request.BeginDate.AddHours(-timeOffset).ToString("yyyyMMdd HHmmss")
                    , request.EndDate.AddHours(-timeOffset).AddDays(1).ToString("yyyyMMdd HHmmss")
                    , ""
                    , ""
                    , "1"
                    , sKey
                    , "1000"


                    );

            }

            return Cmd;
        }

        /// <summary>
        /// Registers the request under its key and sends the command synchronously on the Lookup
        /// socket. The key is added before sending so a fast reply can be matched, and removed
        /// again if fewer bytes are sent than expected. A second request with the same symbol and
        /// dates while one is pending is refused.
        /// </summary>
        private void SendRequest(HistoricalDataRequest request, string sRequest)
        {

            string sKey = "";

            byte[] data;
            int size;
            int sent;


            sKey = request.Instrument.GetSymbol("IQFeed");

            sKey += "#";
            sKey += request.BeginDate.ToString("yyyyMMdd");
            sKey += "#";
            sKey += request.EndDate.ToString("yyyyMMdd");



            // Every command formRequest builds starts with 'H'; an empty command fails this test.
            if (sRequest.StartsWith("H"))//.H - History
            {

                if (!requests.ContainsKey(sKey))
                    requests.Add(sKey, request);//.Start History request
                else
                {
                    EmitHistoricalDataError(request, "Last request still not complete");
                    return;
                }



                data = new byte[sRequest.Length];
                data = System.Text.Encoding.ASCII.GetBytes(sRequest);

                size = data.Length;

                sent = LookupSocket.Send(data, size, SocketFlags.None);
                if (sent == size)
                {
                    if (debug != IQFeed.DebugState.None) Log(string.Format("{0}\r\n{1}", "Request Sent Successfully!", sRequest));
                }
                else
                {
                    requests.Remove(sKey);//.Remove if request not send
                    if (debug != IQFeed.DebugState.None) Log(string.Format(string.Format("{0}\r\n{1}", "*error* Sending Request!", sRequest)));
                    EmitHistoricalDataError(request, "*error* Sending Request!");

                }
            }//.If History request
            else
            {
                if (debug != IQFeed.DebugState.None) Log(string.Format("{0}\r\nRequest type selected was: ", sRequest));
                EmitHistoricalDataError(request, "*error* Sending Request!");
            }


        }///SendRequest

        #endregion

        /// <summary>
        /// Forces a full garbage collection once per hour while the worker runs, logging heap size
        /// before and after in FULL mode.
        /// </summary>
        void timer2_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (debug == IQFeed.DebugState.FULL) Log("Start GC: " + System.GC.GetTotalMemory(false));
            System.GC.Collect();
            if (debug == IQFeed.DebugState.FULL) Log("End GC: " + System.GC.GetTotalMemory(false));
        }

        /// <summary>
        /// None turns logging off; Errors enables the messages gated by a not-None check; FULL also
        /// enables the per-message traces gated by an equals-FULL check.
        /// </summary>
        public enum DebugState
        {
            None,
            Errors,
            FULL
        }



    }//IQFeed
}

// Stand-in for the old QuickFix .NET API's session layer (namespace QuickFix), which is not served
// for .NET Framework: the settings, a file store of sequence numbers, a file log, and an initiator
// whose sessions connect over TCP, log on (resetting the sequence numbers when ResetOnLogon is
// set), send and receive FIX messages with their checksums, answer test requests, send
// heartbeats, and log out. It checks no data dictionary: the message classes name their groups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuickFix
{
    public class ConfigError : Exception
    {
        public ConfigError(string message) : base(message)
        {
        }
    }

    public class SessionNotFound : Exception
    {
        public SessionNotFound(SessionID sessionID) : base("Session not found: " + sessionID)
        {
        }
    }

    public class UnsupportedMessageType : Exception
    {
        public UnsupportedMessageType() : base("Unsupported message type")
        {
        }
    }

    public interface Application
    {
        void onCreate(SessionID sessionID);

        void onLogon(SessionID sessionID);

        void onLogout(SessionID sessionID);

        void toAdmin(Message message, SessionID sessionID);

        void toApp(Message message, SessionID sessionID);

        void fromAdmin(Message message, SessionID sessionID);

        void fromApp(Message message, SessionID sessionID);
    }

    public class SessionID
    {
        private readonly string beginString;
        private readonly string senderCompID;
        private readonly string targetCompID;

        public SessionID(string beginString, string senderCompID, string targetCompID)
        {
            this.beginString = beginString;
            this.senderCompID = senderCompID;
            this.targetCompID = targetCompID;
        }

        public string getBeginString()
        {
            return beginString;
        }

        public string getSenderCompID()
        {
            return senderCompID;
        }

        public string getTargetCompID()
        {
            return targetCompID;
        }

        public override bool Equals(object obj)
        {
            return obj is SessionID && obj.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return beginString + ":" + senderCompID + "->" + targetCompID;
        }
    }

    /// <summary>
    /// Settings by name; a session's settings fall back to the defaults.
    /// </summary>
    public class Dictionary
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void setString(string key, string value)
        {
            values[key] = value;
        }

        public void setLong(string key, long value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public void setBool(string key, bool value)
        {
            values[key] = value ? "Y" : "N";
        }

        public bool has(string key)
        {
            // In this stub an empty value counts as absent, and keys are matched case-sensitively.
            // QuickFix's Dictionary upper-cases keys and reports any stored key as present, even
            // when its value is empty.
            return values.ContainsKey(key) && values[key] != "";
        }

        public string getString(string key)
        {
            if (!has(key))
                throw new ConfigError(key + " not defined");
            return values[key];
        }

        public long getLong(string key)
        {
            long value;
            if (!long.TryParse(getString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                throw new ConfigError(key + " is not a number: " + values[key]);
            return value;
        }

        public bool getBool(string key)
        {
            // A missing key or any value other than "Y" gives false here. QuickFix's getBool
            // throws ConfigError for a key that is not defined and for a value that is not a
            // boolean.
            return has(key) && values[key] == "Y";
        }

        internal void merge(Dictionary defaults)
        {
            foreach (KeyValuePair<string, string> pair in defaults.values)
                if (!values.ContainsKey(pair.Key))
                    values.Add(pair.Key, pair.Value);
        }
    }

    public class SessionSettings
    {
        private Dictionary defaults = new Dictionary();
        private readonly List<KeyValuePair<SessionID, Dictionary>> sessions = new List<KeyValuePair<SessionID, Dictionary>>();

        public void set(Dictionary defaults)
        {
            this.defaults = defaults;
        }

        public void set(SessionID sessionID, Dictionary settings)
        {
            // A second entry for the same SessionID is appended here, and get returns the first
            // one. QuickFix's SessionSettings throws ConfigError for a duplicate session.
            sessions.Add(new KeyValuePair<SessionID, Dictionary>(sessionID, settings));
        }

        public Dictionary get(SessionID sessionID)
        {
            foreach (KeyValuePair<SessionID, Dictionary> session in sessions)
                if (session.Key.Equals(sessionID))
                {
                    Dictionary settings = new Dictionary();
                    settings.merge(session.Value);
                    settings.merge(defaults);
                    return settings;
                }
            throw new ConfigError("Session not found: " + sessionID);
        }

        public List<SessionID> getSessions()
        {
            return sessions.ConvertAll(session => session.Key);
        }
    }

    public interface MessageFactory
    {
        Message create(string beginString, string msgType);
    }

    public class DefaultMessageFactory : MessageFactory
    {
        public Message create(string beginString, string msgType)
        {
            // Only these three versions are handled, and any other BeginString throws. QuickFix's
            // factory also makes FIX 4.0 and 4.1 messages.
            switch (beginString)
            {
                case "FIX.4.2": return new QuickFix42.MessageFactory().create(beginString, msgType);
                case "FIX.4.3": return new QuickFix43.MessageFactory().create(beginString, msgType);
                case "FIX.4.4": return new QuickFix44.MessageFactory().create(beginString, msgType);
                default: throw new UnsupportedMessageType();
            }
        }
    }

    public interface MessageStoreFactory
    {
        FileStore create(SessionID sessionID);
    }

    public class FileStoreFactory : MessageStoreFactory
    {
        private readonly SessionSettings settings;

        public FileStoreFactory(SessionSettings settings)
        {
            this.settings = settings;
        }

        public FileStore create(SessionID sessionID)
        {
            return new FileStore(settings.get(sessionID).getString("FileStorePath"), sessionID);
        }
    }

    /// <summary>
    /// The session's next sequence numbers, kept in FileStorePath/BeginString-Sender-Target.seqnums.
    /// </summary>
    public class FileStore
    {
        /// <summary>
        /// Only the two sequence numbers are kept. QuickFix's FileStore also keeps each sent
        /// message, in .body and .header files, so that it can resend them.
        /// </summary>
        private readonly string file;
        private int nextSender = 1;
        private int nextTarget = 1;

        internal FileStore(string path, SessionID sessionID)
        {
            Directory.CreateDirectory(path);
            file = Path.Combine(path, sessionID.getBeginString() + "-" + sessionID.getSenderCompID() + "-" + sessionID.getTargetCompID() + ".seqnums");
            if (File.Exists(file))
            {
                string[] numbers = File.ReadAllText(file).Split(':');
                nextSender = int.Parse(numbers[0].Trim(), CultureInfo.InvariantCulture);
                nextTarget = int.Parse(numbers[1].Trim(), CultureInfo.InvariantCulture);
            }
        }

        internal int NextSender
        {
            get { return nextSender; }
            set { nextSender = value; Save(); }
        }

        internal int NextTarget
        {
            get { return nextTarget; }
            set { nextTarget = value; Save(); }
        }

        private void Save()
        {
            // The sending thread and the reading thread both count.
            lock (this)
                File.WriteAllText(file, nextSender + " : " + nextTarget);
        }
    }

    public interface LogFactory
    {
        FileLog create(SessionID sessionID);
    }

    public class FileLogFactory : LogFactory
    {
        private readonly SessionSettings settings;

        public FileLogFactory(SessionSettings settings)
        {
            this.settings = settings;
        }

        public FileLog create(SessionID sessionID)
        {
            return new FileLog(settings.get(sessionID).getString("FileLogPath"), sessionID);
        }
    }

    /// <summary>
    /// The messages in and out (FileLogPath/BeginString-Sender-Target.messages.log) and the
    /// session's events (.event.log), one line each with the time.
    /// </summary>
    public class FileLog
    {
        private readonly string prefix;

        internal FileLog(string path, SessionID sessionID)
        {
            Directory.CreateDirectory(path);
            prefix = Path.Combine(path, sessionID.getBeginString() + "-" + sessionID.getSenderCompID() + "-" + sessionID.getTargetCompID());
        }

        internal void onIncoming(string text)
        {
            Write(".messages.log", "<- " + text);
        }

        internal void onOutgoing(string text)
        {
            Write(".messages.log", "-> " + text);
        }

        internal void onEvent(string text)
        {
            Write(".event.log", text);
        }

        private void Write(string suffix, string text)
        {
            // Each line gets a direction mark ("<-" or "->") and has SOH replaced by '|'.
            // QuickFix's FileLog writes the time and the message as it went over the wire, with
            // its SOH separators and no direction mark.
            lock (this)
                File.AppendAllText(prefix + suffix, DateTime.UtcNow.ToString(UtcTimeStampField.Format, CultureInfo.InvariantCulture) + " " + text.Replace(Message.SOH, '|') + Environment.NewLine);
        }
    }

    /// <summary>
    /// One initiator session: connects to SocketConnectHost:SocketConnectPort, logs on, and
    /// reconnects every ReconnectInterval seconds until stopped.
    /// </summary>
    public class Session
    {
        private static readonly Dictionary<SessionID, Session> sessions = new Dictionary<SessionID, Session>();
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly string[] AdminTypes = { "0", "1", "2", "3", "4", "5", "A" };

        private readonly SessionID id;
        private readonly Application application;
        private readonly FileStore store;
        private readonly FileLog log;
        private readonly MessageFactory factory;
        private readonly string host;
        private readonly int port;
        private readonly int heartBtInt;
        private readonly int reconnectInterval;
        private readonly bool resetOnLogon;
        private readonly object sendLock = new object();
        private readonly ManualResetEvent stopped = new ManualResetEvent(false);
        private readonly ManualResetEvent loggedOut = new ManualResetEvent(false);
        private TcpClient client;
        private Stream stream;
        private volatile bool loggedOn;
        private bool testRequestSent;
        private DateTime lastSent;
        private DateTime lastReceived;
        private Thread thread;
        private Timer timer;

        internal Session(SessionID id, Dictionary settings, Application application, FileStore store, FileLog log, MessageFactory factory)
        {
            this.id = id;
            this.application = application;
            this.store = store;
            this.log = log;
            this.factory = factory;
            host = settings.getString("SocketConnectHost");
            port = (int)settings.getLong("SocketConnectPort");
            heartBtInt = settings.has("HeartBtInt") ? (int)settings.getLong("HeartBtInt") : 30;
            reconnectInterval = settings.has("ReconnectInterval") ? (int)settings.getLong("ReconnectInterval") : 30;
            resetOnLogon = settings.getBool("ResetOnLogon");
        }

        /// <summary>
        /// Sends the message on the session; false when the session is not logged on.
        /// </summary>
        public static bool sendToTarget(Message message, SessionID sessionID)
        {
            Session session = null;
            lock (sessions)
                if (sessionID != null)
                    sessions.TryGetValue(sessionID, out session);
            if (session == null)
                throw new SessionNotFound(sessionID);
            return session.send(message);
        }

        internal void start()
        {
            lock (sessions)
                sessions[id] = this;
            application.onCreate(id);
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "FIX " + id;
            thread.Start();
            timer = new Timer(OnTimer, null, 1000, 1000);
        }

        /// <summary>
        /// Logs out (waiting a few seconds for the answer), disconnects and stops reconnecting.
        /// </summary>
        internal void stop()
        {
            stopped.Set();
            timer.Dispose();
            if (loggedOn && send(factory.create(id.getBeginString(), "5")))
                loggedOut.WaitOne(TimeSpan.FromSeconds(3));
            Disconnect();
            thread.Join(TimeSpan.FromSeconds(3));
            lock (sessions)
                sessions.Remove(id);
        }

        private void Run()
        {
            do
            {
                try
                {
                    loggedOut.Reset();
                    client = new TcpClient(host, port);
                    stream = client.GetStream();
                    log.onEvent("Connected to " + host + ":" + port);
                    Message logon = factory.create(id.getBeginString(), "A");
                    logon.setInt(98, 0);
                    logon.setInt(108, heartBtInt);
                    if (resetOnLogon)
                    {
                        logon.setString(141, "Y");
                        store.NextSender = 1;
                        store.NextTarget = 1;
                    }
                    send(logon);
                    Read();
                }
                catch (Exception ex)
                {
                    log.onEvent(ex.Message);
                }
                Disconnect();
            }
            while (!stopped.WaitOne(TimeSpan.FromSeconds(reconnectInterval)));
        }

        private void Read()
        {
            StringBuilder buffer = new StringBuilder();
            byte[] chunk = new byte[4096];
            int count;
            while ((count = stream.Read(chunk, 0, chunk.Length)) > 0)
            {
                buffer.Append(Latin1.GetString(chunk, 0, count));
                string text;
                while ((text = NextMessage(buffer)) != null)
                    if (!Receive(text))
                        return;
            }
        }

        /// <summary>
        /// Takes the first whole message (up to the checksum field's end) from the buffer.
        /// </summary>
        internal static string NextMessage(StringBuilder buffer)
        {
            string text = buffer.ToString();
            // Messages are framed by the checksum field alone. QuickFix's parser reads BodyLength
            // (tag 9) to find where a message ends.
            int checkSum = text.IndexOf(Message.SOH + "10=", StringComparison.Ordinal);
            int end = checkSum < 0 ? -1 : text.IndexOf(Message.SOH, checkSum + 1);
            if (end < 0)
                return null;
            buffer.Remove(0, end + 1);
            return text.Substring(0, end + 1);
        }

        /// <summary>
        /// Handles one received message; false ends the connection.
        /// </summary>
        private bool Receive(string text)
        {
            lastReceived = DateTime.UtcNow;
            testRequestSent = false;
            log.onIncoming(text);
            int checkSum = text.LastIndexOf(Message.SOH + "10=", StringComparison.Ordinal);
            if (text.Substring(checkSum + 4, 3) != Message.checkSum(text.Substring(0, checkSum + 1)).ToString("000"))
            {
                log.onEvent("Message dropped: wrong checksum");
                return true;
            }
            string msgType = new Message(text).getHeader().getString(35);
            Message message = factory.create(id.getBeginString(), msgType);
            message.setString(text);
            int seqNum = message.getHeader().getInt(34);
            if (msgType == "A" && message.isSetField(141) && message.getString(141) == "Y")
                store.NextTarget = seqNum;
            if (seqNum < store.NextTarget && !(message.getHeader().isSetField(43) && message.getHeader().getString(43) == "Y"))
            {
                Logout("MsgSeqNum too low, expecting " + store.NextTarget + " but received " + seqNum);
                return false;
            }
            // A MsgSeqNum above the expected one is accepted as it is, and NextTarget jumps past
            // the gap. QuickFix's Session first sends a ResendRequest for the missing numbers.
            store.NextTarget = seqNum + 1;
            switch (msgType)
            {
                case "A":
                    application.fromAdmin(message, id);
                    loggedOn = true;
                    application.onLogon(id);
                    return true;
                case "5":
                    application.fromAdmin(message, id);
                    if (!stopped.WaitOne(0))
                        Logout(null);
                    return false;
                case "1":
                    Message heartbeat = factory.create(id.getBeginString(), "0");
                    heartbeat.setString(112, message.getString(112));
                    send(heartbeat);
                    return true;
                // ResendRequest ("2") and SequenceReset ("4") are only handed to fromAdmin:
                // nothing is resent, and NextTarget is not set to NewSeqNo. QuickFix's Session
                // resends or gap-fills, and it applies the new sequence number.
                case "0":
                case "2":
                case "3":
                case "4":
                    application.fromAdmin(message, id);
                    return true;
                default:
                    try
                    {
                        application.fromApp(message, id);
                    }
                    catch (Exception ex)
                    {
                        log.onEvent("fromApp " + msgType + ": " + ex);
                    }
                    return true;
            }
        }

        private void Logout(string text)
        {
            Message logout = factory.create(id.getBeginString(), "5");
            if (text != null)
                logout.setString(58, text);
            send(logout);
        }

        private bool send(Message message)
        {
            string msgType = message.getHeader().getString(35);
            bool admin = Array.IndexOf(AdminTypes, msgType) >= 0;
            lock (sendLock)
            {
                if (stream == null || !loggedOn && !admin)
                    return false;
                Header header = message.getHeader();
                header.setString(8, id.getBeginString());
                header.setString(49, id.getSenderCompID());
                header.setString(56, id.getTargetCompID());
                header.setInt(34, store.NextSender);
                header.setString(52, DateTime.UtcNow.ToString(UtcTimeStampField.Format, CultureInfo.InvariantCulture));
                if (admin)
                    application.toAdmin(message, id);
                else
                    application.toApp(message, id);
                string text = message.ToString();
                try
                {
                    byte[] bytes = Latin1.GetBytes(text);
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex)
                {
                    log.onEvent("Send failed: " + ex.Message);
                    return false;
                }
                store.NextSender = store.NextSender + 1;
                lastSent = DateTime.UtcNow;
                log.onOutgoing(text);
                return true;
            }
        }

        /// <summary>
        /// Once a second: a heartbeat after HeartBtInt seconds without sending, a test request
        /// after 1.2 intervals without receiving, and the connection closed after 2.4.
        /// </summary>
        private void OnTimer(object state)
        {
            if (!loggedOn)
                return;
            double silence = (DateTime.UtcNow - lastReceived).TotalSeconds;
            if (silence >= 2.4 * heartBtInt)
            {
                log.onEvent("Timed out waiting for heartbeat");
                Disconnect();
                return;
            }
            if (silence >= 1.2 * heartBtInt && !testRequestSent)
            {
                Message testRequest = factory.create(id.getBeginString(), "1");
                testRequest.setString(112, "TEST");
                // Set before sending, as the answer may come (and clear it) before send returns.
                testRequestSent = true;
                send(testRequest);
            }
            if ((DateTime.UtcNow - lastSent).TotalSeconds >= heartBtInt)
                send(factory.create(id.getBeginString(), "0"));
        }

        private void Disconnect()
        {
            bool wasLoggedOn;
            lock (sendLock)
            {
                if (client != null)
                {
                    client.Close();
                    log.onEvent("Disconnected");
                }
                client = null;
                stream = null;
                wasLoggedOn = loggedOn;
                loggedOn = false;
            }
            if (wasLoggedOn)
                application.onLogout(id);
            loggedOut.Set();
        }
    }

    /// <summary>
    /// Starts a session for each session of the settings; each needs a BeginString of the FIX
    /// versions the messages are written for, SocketConnectHost, SocketConnectPort, FileStorePath
    /// and FileLogPath.
    /// </summary>
    public class SocketInitiator
    {
        private static readonly string[] BeginStrings = { "FIX.4.2", "FIX.4.3", "FIX.4.4" };

        private readonly List<Session> sessions = new List<Session>();

        public SocketInitiator(Application application, MessageStoreFactory storeFactory, SessionSettings settings, LogFactory logFactory, MessageFactory messageFactory)
        {
            foreach (SessionID sessionID in settings.getSessions())
            {
                if (Array.IndexOf(BeginStrings, sessionID.getBeginString()) < 0)
                    throw new ConfigError("BeginString must be one of " + string.Join(", ", BeginStrings) + ": " + sessionID.getBeginString());
                Dictionary dictionary = settings.get(sessionID);
                if (dictionary.getLong("SocketConnectPort") <= 0)
                    throw new ConfigError("SocketConnectPort not defined for " + sessionID);
                sessions.Add(new Session(sessionID, dictionary, application, storeFactory.create(sessionID), logFactory.create(sessionID), messageFactory));
            }
        }

        public void start()
        {
            foreach (Session session in sessions)
                session.start();
        }

        public void stop()
        {
            foreach (Session session in sessions)
                session.stop();
        }
    }
}

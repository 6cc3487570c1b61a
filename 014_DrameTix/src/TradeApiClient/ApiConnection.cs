/*
 * Runs one client session with a trading server. An HTTP request sent with the user's credentials
 * returns session data. A TCP socket is then opened, an auth command is sent, and replies are read
 * asynchronously in a loop. Until the server accepts the login, incoming bytes are parsed as plain
 * text; after that they are buffered, decoded with the key from the auth reply plus the session
 * key, and parsed into table replies. Login must run first, because its call to Init creates the
 * buffers, permissions and filter that every other method uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;

using DrameTix.AD.API;
using Native.Adapi;
using Buffering;
using Parsing;
using Permissions;
using Responses;
using Authentication;
using OutgoingMessages;
using TableReplies;
using Commands;
using Reporting;
using OutgoingArgs;
using ErrorDetails;
using Messages;

namespace TradeApiClient
{
    /// <summary>
    /// Holds all per-session state in fields that Init resets. Callers observe the session only
    /// through the events, which are raised on the caller's thread for Login and sends, and on the
    /// socket callback thread for received data.
    /// </summary>
    class ApiConnection
    {
        ///<summary>Info about session. Contains session id, server address, certificate data...</summary>
        private SessionInfo m_sessionInfo;
        ///<summary>Client socket.</summary>
        private Socket m_socket;
        ///<summary>Certificate handle.</summary>
        private IntPtr m_cert;
        ///<summary>Certificate context id.</summary>
        private uint m_certFlags;
        ///<summary>Encoding key.</summary>
        private byte[] m_key;
        ///<summary>Flag, showing that the login is successful.</summary>
        private bool m_logonReceived;
        /// <summary>
        /// Collects raw bytes after logon so that an encoded block split across several reads can
        /// be decoded once it is complete.
        /// </summary>
        private ByteBuffer m_response;
        /// <summary>
        /// Collects decoded text and yields complete table replies from it.
        /// </summary>
        private MessageReader m_request;
        /// <summary>
        /// Global permission flags; they are sent only by SetDataSubscriptions.
        /// </summary>
        private AccountPermissions m_permissions;
        /// <summary>
        /// Paper codes for market data; this filter is sent with every filter command.
        /// </summary>
        private MarketDataFilter m_filter;
        ///<summary>Triggered when the server accepts the login.</summary>
        public event EventHandler Authenticated;
        ///<summary>Triggered on disconnect.</summary>
        public event EventHandler Disconnected;
        ///<summary>Triggered when got message from server.</summary>
        public event MessageReceivedEventHandler MessageReceived;
        ///<summary>Triggered on connection error or on login error.</summary>
        public event ErrorArgs.ErrorEventHandler ErrorRaised;
        ///<summary>Triggered for every command sent and every message received.</summary>
        public event OutgoingMessageEventHandler OutgoingMessageSent;

        public ApiConnection()
        {
        }
        ///<summary>
        ///Connect to the server.
        ///</summary>
        ///<param name="login">Login name.</param>
        ///<param name="password">Password.</param>
        public void Login(string login, string password)
        {
            // Resets every field, so a repeated Login starts with an empty key, empty buffers,
            // fresh permissions and an empty filter.
            Init();
            // The URI comes from formatting resource 5086 with the protocol version read from the
            // native library.
            string uri = String.Format(ResourceStrings.StringTable.GetResource(5086), AdapiNative.ReadProtocolVersion());
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Credentials = new NetworkCredential(login, password);
            // GetResponse throws a WebException for error status codes. That exception is not
            // caught here and reaches the caller of Login.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            //
            StreamReader sr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
            string content = sr.ReadToEnd();
            sr.Close();
            //
            m_sessionInfo = new SessionInfo();
            // The session id, server address, certificate data and session key used below and by
            // SendCommand all come from this response text.
            m_sessionInfo.SetContent(content);
            // Reports the session info itself through OutgoingMessageSent, as it does for commands
            // and replies.
            OnOutgoingMessageSent(m_sessionInfo);
            // A positive id means a session was granted. Otherwise the server's message is raised
            // as an error and no socket is opened.
            if (m_sessionInfo.Id > 0)
            {
                if (!String.IsNullOrEmpty(m_sessionInfo.CertData))
                {
                    // A certificate is loaded only when the session supplies certificate data;
                    // otherwise m_cert stays zero from Init.
                    m_cert = AdapiNative.LoadCertificateHandle(m_sessionInfo.CertData);
                    if (m_cert != IntPtr.Zero)
                    {
                        m_certFlags = AdapiNative.ReadContextId(m_cert);
                        // A zero context id makes the handle unusable, so it is released at once.
                        // Orders are then signed with zero flags and a zero handle.
                        if (m_certFlags == 0)
                        {
                            AdapiNative.UnloadCertificateHandle(m_cert);
                            m_cert = IntPtr.Zero;
                        }
                    }
                }
                //
                m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                String[] xx = m_sessionInfo.ServerAddress.Split(new char[] { ':' });
                m_socket.Connect(xx[0], Int32.Parse(xx[1]));
                // The receive loop starts before the auth command goes out, so the server's reply
                // is handled by HandleReceive while m_logonReceived is still false.
                BeginReceive();
                //
                AuthCommand ac = new AuthCommand();                
                ac.ConnectionType = AdapiNative.ReadConnectionType();
                ac.DateTime = DateTime.Now;
                ac.Username = login;
                ac.Id = m_sessionInfo.Id;
                // Sent while m_key is still the empty array set by Init.
                SendCommand(ac);
            }
            else
            {
                OnError(null, m_sessionInfo.Message);
            }
        }
        ///<summary>
        ///Disconnect from the server.
        ///</summary>
        public void Disconnect()
        {
            // The null check lets Disconnect run more than once while raising Disconnected only
            // once per connection.
            if (m_socket != null)
            {
                m_socket.Close();
                m_socket = null;
                if (m_certFlags != 0)
                {
                    AdapiNative.ReleaseContext(m_certFlags);
                }
                if (m_cert != IntPtr.Zero)
                {
                    AdapiNative.UnloadCertificateHandle(m_cert);
                }
                OnDisconnected();
            }
        }

        /// <summary>
        /// Some flags are fixed and others follow read. Sending with all set to true includes these
        /// global permissions together with the current paper filter.
        /// </summary>
        public void SetDataSubscriptions(bool read)
        {
            m_permissions.SubAccounts = true;
            m_permissions.Accounts = true;
            m_permissions.Actives = read;
            m_permissions.SetDrafts(true);
            m_permissions.SetReports(false);
            m_permissions.Emitents = read;
            m_permissions.SetTransfers(read);
            m_permissions.SetOrders(false);
            m_permissions.Papers = read;
            m_permissions.SetStatements(false);
            m_permissions.SetInvoices(true);
            m_permissions.DocTemplates = true;
            m_permissions.SetAlerts(read);
            m_permissions.SetExports(true);
            m_permissions.SetLimits(false);
            OnSetFilter(true);
        }
        /// <summary>
        /// Sends only the market-data filter, with Global left null; a duplicate code is added
        /// again if the Papers collection allows it.
        /// </summary>
        public void AddPaperFilter(int code)
        {
            m_filter.Papers.Add(code);
            OnSetFilter(false);
        }
        public void RemovePaperFilter(int code)
        {
            m_filter.Papers.Remove(code);
            OnSetFilter(false);
        }

        /// <summary>
        /// Each order command is prepared before it is signed, then goes through SendCommand like
        /// any other command; the cancel and change methods below follow the same order.
        /// </summary>
        public void SendNewOrder(int listenerId, NewOrder order)
        {
            NewOrderCommand ah = new NewOrderCommand(listenerId, order);
            ah.Prepare();
            ah.Sign(m_certFlags, m_cert);
            SendCommand(ah);
        }
        public void SendCancelOrder(int listenerId, DrameTix.AD.API.DelOrder order)
        {
            DelOrderCommand ah = new DelOrderCommand(listenerId, order);
            ah.Prepare();
            ah.Sign(m_certFlags, m_cert);
            SendCommand(ah);
        }
        public void SendChangeOrder(int listenerId, DrameTix.AD.API.ChangeOrder order)
        {
            ChangeOrderCommand ah = new ChangeOrderCommand(listenerId, order);
            ah.Prepare();
            ah.Sign(m_certFlags, m_cert);
            SendCommand(ah);
        }

        private void OnSetFilter(bool all)
        {            
            SetFilterCommand ac = new SetFilterCommand();
            ac.Global = all ? this.m_permissions : null;
            ac.MarketData = this.m_filter;
            SendCommand(ac);
        }

        private void SendCommand(Command command)
        {
            OnOutgoingMessageSent(command);
            // The command is reported first, then its summary text is encoded with m_key and the
            // session key and sent as Encoding.Default bytes. Calling this before Login throws
            // because m_sessionInfo is null.
            string encodedRequest = AdapiNative.EncodeText(m_key, m_sessionInfo.SessionKey, new ItemSummary(command).BuildSummary());
            try
            {
                m_socket.Send(System.Text.Encoding.Default.GetBytes(encodedRequest));
            }
            catch (Exception e)
            {
                // A send after Disconnect is reported too, so no command is taken as sent. If
                // m_socket is null, Disconnect already ran and raises no second Disconnected.
                OnError(e, "An error occurred while sending a message");
                if (m_socket != null)
                {
                    Disconnect();
                }
            }
        }
        private void Init()
        {
            m_sessionInfo = null;
            m_socket = null;
            m_cert = IntPtr.Zero;
            m_certFlags = 0;
            m_key = new byte[0];
            m_logonReceived = false;
            m_response = new ByteBuffer();
            m_request = new MessageReader();
            m_permissions = new AccountPermissions();
            m_filter = new MarketDataFilter();
        }

        ///<summary>
        ///Begin assinkhrounous read.
        ///</summary>
        private void BeginReceive()
        {
            if (m_socket != null)
            {
                // Allocates a new 16384-byte buffer for each read and passes it as the async
                // state, so EndReceive reads from the same array the socket filled.
                byte[] buffer = new byte[0x4000];
                m_socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(this.EndReceive), buffer);
            }
        }
        ///<summary>
        ///Assinkhrounous receive handler.
        ///</summary>
        ///<param name="ar">Result.</param>
        private void EndReceive(IAsyncResult ar)
        {
            try
            {
                byte[] buffer = (byte[])ar.AsyncState;
                int bytesRead = m_socket.EndReceive(ar);
                if (bytesRead > 0)
                {
                    HandleReceive(buffer, bytesRead);
                }
                else
                {
                    // A read of zero bytes means the server closed the connection.
                    Disconnect();
                    return;
                }
                // The read is started again after every completion. The chain ends when the
                // server closes the connection (zero bytes), when m_socket is null or when an
                // exception is caught.
                BeginReceive();
            }
            catch (Exception e)
            {
                // Once Disconnect has set m_socket to null, exceptions from the finished read are
                // dropped without an error event.
                if (m_socket != null)
                {
                    OnError(e, "An error occurred while reading a message from server");
                    Disconnect();
                }
            }
        }

        ///<summary>
        ///Handle data, received from server.
        ///</summary>
        ///<param name="buffer">Buffer.</param>
        ///<param name="bytesRead">Data size.</param>
        private void HandleReceive(byte[] buffer, int bytesRead)
        {
            if (m_logonReceived)
            {
                m_response.Write(buffer, bytesRead);
                // DecodeData works on all bytes buffered so far. The buffer is advanced by the
                // length of the returned segment, and any remainder waits for the next read. An
                // empty segment leaves the buffer untouched.
                ByteSegment encodedResponse = AdapiNative.DecodeData(m_key, m_sessionInfo.SessionKey, m_response.Data);
                if (encodedResponse.Length > 0)
                {
                    m_response.Skip(encodedResponse.Length);
                    m_request.Append(AdapiNative.BytesToString(encodedResponse.Data));
                }
            }
            else
            {
                // Before logon no key is known, so only this read's bytes are converted to text
                // directly.
                m_request.Append(AdapiNative.BytesToStringRange(buffer, bytesRead));
            }
            TableReply adResponse;
            // Reads replies until ReadMessage returns null, so one network read can raise several
            // events.
            while ((adResponse = m_request.ReadMessage()) != null)
            {
                OnOutgoingMessageSent(adResponse);
                if (m_logonReceived)
                {
                    this.OnMessageReceived(adResponse);
                }
                else
                {
                    ServerResponse authResponse = adResponse as ServerResponse;
                    // Only a ServerResponse whose status equals resource 1006 counts as
                    // acceptance. Any other reply before logon raises an error built from resource
                    // 5260 and disconnects.
                    if (authResponse != null && authResponse.Status == ResourceStrings.StringTable.GetResource(1006))
                    {
                        // The key for all later encoding and decoding is taken from the reply's
                        // EncodingType.
                        m_key = AdapiNative.StringToBytes(authResponse.EncodingType);
                        m_logonReceived = true;
                        OnAuthenticated();
                        // Returns at once after acceptance. Replies already appended are read on
                        // the next call, after bytes arrive, and by then they go through the
                        // decoding path.
                        return;
                    }
                    OnError(null, String.Format(ResourceStrings.StringTable.GetResource(5260), adResponse.GetLabel(), adResponse.GetContent()));
                    Disconnect();
                }
            }
        }

        private void OnAuthenticated()
        {
            if (Authenticated != null)
            {
                Authenticated(this, EventArgs.Empty);
            }
        }

        private void OnDisconnected()
        {
            if (Disconnected != null)
            {
                Disconnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised for the session info, each outgoing command and each incoming reply, so listeners
        /// see traffic in both directions.
        /// </summary>
        private void OnOutgoingMessageSent(ReplyBase message)
        {
            if (OutgoingMessageSent != null)
            {
                OutgoingMessageSent(this, new ResultEventArgs(message));
            }
        }

        /// <summary>
        /// The exception is null for server-side failures such as a refused session or a rejected
        /// login.
        /// </summary>
        private void OnError(Exception e, string message)
        {
            if (ErrorRaised != null)
            {
                ErrorRaised(this, new ErrorArgs.ErrorEventArgs(new ErrorInfo(e, message)));
            }
        }

        private void OnMessageReceived(TableReply message)
        {
            if (MessageReceived != null)
            {
                MessageReceived(this, new MessageEventArgs(message));
            }
        }
    }
}

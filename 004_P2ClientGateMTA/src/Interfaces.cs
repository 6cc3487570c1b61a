using System;

namespace P2ClientGateMTA
{
    /// <summary>
    /// The interfaces of the gateway's coclasses, with the members the classes above declare and
    /// those the Plaza2 provider (017) calls. The type library is not in the repository, so their
    /// IIDs are not known: they carry none and follow the classes' members in DispId order.
    /// </summary>
    public interface IP2Application
    {
        void StartUp(string iniFileName);
        void CleanUp();
        CP2Connection CreateP2Connection();
        CP2BLMessage CreateP2BLMessage();
        CP2BLMessageFactory CreateP2BLMessageFactory();
        CP2DataBuffer CreateP2DataBuffer();
        CP2DataStream CreateP2DataStream();
        CP2TableSet CreateP2TableSet();
    }

    public interface CP2Application : IP2Application { }

    public interface IP2Connection
    {
        string Host { get; set; }
        uint Port { get; set; }
        string AppName { get; set; }
        uint Connect();
        void Disconnect();
        void Login();
        void Logout();
        void ProcessMessage(out uint cookie, uint pollTimeout);
        uint RegisterReceiver(IP2MessageReceiver newReceiver);
        void UnRegisterReceiver(uint cookie);
        string ResolveService(string service);
        uint ProcessMessage2(uint pollTimeout);
        uint Connect2(string connStr);
        uint ProcessMessage3(uint pollTimeout);
        ulong GetObjID();
    }

    public interface CP2Connection : IP2Connection, IP2ConnectionEvent_Event { }

    public interface IP2BLMessage
    {
        string DestAddr { get; set; }
        object get_Field(string Name);
        void set_Field(string Name, object pVal);
        CP2BLMessage Send(CP2Connection conn, uint Timeout);
        void Post(CP2Connection conn);
        void SendAsync(CP2Connection conn, uint Timeout, object @event);
        void SendAsync2(CP2Connection conn, uint Timeout, object @event, long eventParam);
        long get_FieldAsLONGLONG(string Name);
    }

    public interface CP2BLMessage : IP2BLMessage { }

    public interface IP2BLMessageFactory
    {
        void Init(string structFile, string signFile);
        CP2BLMessage CreateMessageByName(string msgName);
        CP2BLMessage CreateMessageById(uint msgId);
    }

    public interface CP2BLMessageFactory : IP2BLMessageFactory { }

    /// <summary>
    /// A replication stream: it is named, given a type and opened on a connection, and raises
    /// the IP2DataStreamEvents for the records of its tables.
    /// </summary>
    public interface CP2DataStream : IP2DataStreamEvents_Event
    {
        string StreamName { get; set; }
        TRequestType Type { get; set; }
        CP2TableSet TableSet { get; }
        void Open(CP2Connection conn);
        void Close();
    }

    public interface CP2TableSet
    {
        /// <summary>
        /// The names of a table's fields, separated by commas.
        /// </summary>
        string get_FieldList(string tableName);
    }

    public interface CP2Record
    {
        object GetValAsVariant(string fieldName);
    }

    public interface CP2DataBuffer { }

    public interface IP2MessageReceiver { }

    /// <summary>
    /// Implemented by the caller of SendAsync2: the reply comes back with the eventParam sent.
    /// </summary>
    public interface IP2AsyncSendEvent2
    {
        void SendAsync2Reply(CP2BLMessage reply, uint errCode, long eventParam);
    }

    /// <summary>
    /// The gateway's connection and stream states and its stream types, with the values of its
    /// documentation.
    /// </summary>
    [Flags]
    public enum TConnectionStatus
    {
        CS_CONNECTION_CONNECTED = 0x2,
        CS_ROUTER_CONNECTED = 0x40000,
    }

    public enum TDataStreamState
    {
        DS_STATE_CLOSE_COMPLETE = 4,
    }

    public enum TRequestType
    {
        RT_COMBINED_SNAPSHOT = 1,
        RT_COMBINED_DYNAMIC = 9,
    }
}

/*
 * COM interop for the gateway's outgoing callbacks, in three layers: dispatch source interfaces
 * that declare the callbacks by DispId, event interfaces whose add_/remove_ methods take handlers,
 * and one delegate type per callback whose parameters copy that callback's. A caller creates a
 * delegate, passes it to the add_ method of the event interface that a CP2Connection or
 * CP2DataStream inherits, and later passes it to the matching remove_ method. The two data stream
 * source interfaces declare the same nine callbacks and differ only in their IIDs, so each needs
 * its own sink and its own set of handler types.
 */
using System.Runtime.InteropServices;

namespace P2ClientGateMTA
{
    /// <summary>
    /// The source interfaces of the connection and the data streams, with the callbacks their
    /// sinks implement. Their IIDs are the ones the event providers look their connection points
    /// up by; the type library is not in the repository, so the DispIds follow the sinks' order.
    /// </summary>
    [ComImport, Guid("4EF00151-3499-46D3-BC33-9A1763827D89"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IP2ConnectionEvent
    {
        /// <summary>
        /// TConnectionStatus is a flags enum, so p2 can combine CS_CONNECTION_CONNECTED and
        /// CS_ROUTER_CONNECTED; test it with a bitwise AND, not with equality.
        /// </summary>
        [DispId(1)] void ConnectionStatusChanged(CP2Connection p1, TConnectionStatus p2);
    }

    /// <summary>
    /// Only the Guid tells this source apart from IP2DataStreamEvents; an IID that matches no
    /// connection point of the object makes subscription fail at run time, not at compile time.
    /// </summary>
    [ComImport, Guid("7F23A734-2F90-4DC6-9007-E5DC27FDC613"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IP2DataStreamEvents
    {
        /// <summary>
        /// TDataStreamState names only DS_STATE_CLOSE_COMPLETE (4); other states still arrive in
        /// p2, as unnamed enum values.
        /// </summary>
        [DispId(1)] void StreamStateChanged(CP2DataStream p1, TDataStreamState p2);
        [DispId(2)] void StreamDataInserted(CP2DataStream p1, string p2, CP2Record p3);
        [DispId(3)] void StreamDataUpdated(CP2DataStream p1, string p2, long p3, CP2Record p4);
        [DispId(4)] void StreamDataDeleted(CP2DataStream p1, string p2, long p3, CP2Record p4);
        /// <summary>
        /// Unlike StreamDataDeleted above it, this deletion callback carries no CP2Record.
        /// </summary>
        [DispId(5)] void StreamDatumDeleted(CP2DataStream p1, string p2, long p3);
        [DispId(6)] void StreamDBWillBeDeleted(CP2DataStream p1);
        /// <summary>
        /// p2 is a 32-bit int here, while the long arguments of the data callbacks are 64-bit.
        /// </summary>
        [DispId(7)] void StreamLifeNumChanged(CP2DataStream p1, int p2);
        [DispId(8)] void StreamDataBegin(CP2DataStream p1);
        [DispId(9)] void StreamDataEnd(CP2DataStream p1);
    }

    /// <summary>
    /// Dispatch calls arrive by these numbers, and they repeat the first set's one for one.
    /// Renumbering or swapping a DispId in either set sends a call to the wrong method, or its
    /// arguments to the wrong parameters, so a change must be made in both sets.
    /// </summary>
    [ComImport, Guid("C0027852-2CDC-41FB-A68F-97DD0F9EE368"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IP2DataStreamEvents2
    {
        [DispId(1)] void StreamStateChanged(CP2DataStream p1, TDataStreamState p2);
        [DispId(2)] void StreamDataInserted(CP2DataStream p1, string p2, CP2Record p3);
        [DispId(3)] void StreamDataUpdated(CP2DataStream p1, string p2, long p3, CP2Record p4);
        [DispId(4)] void StreamDataDeleted(CP2DataStream p1, string p2, long p3, CP2Record p4);
        [DispId(5)] void StreamDatumDeleted(CP2DataStream p1, string p2, long p3);
        [DispId(6)] void StreamDBWillBeDeleted(CP2DataStream p1);
        [DispId(7)] void StreamLifeNumChanged(CP2DataStream p1, int p2);
        [DispId(8)] void StreamDataBegin(CP2DataStream p1);
        [DispId(9)] void StreamDataEnd(CP2DataStream p1);
    }

    /// <summary>
    /// The events interfaces. A call on a COM object goes to the event provider named in
    /// ComEventInterface, whose add_/remove_ methods advise and unadvise a sink per handler.
    /// </summary>
    [ComEventInterface(typeof(IP2ConnectionEvent), typeof(IP2ConnectionEvent_EventProvider)), ComVisible(false)]
    public interface IP2ConnectionEvent_Event
    {
        /// <summary>
        /// The interface declares these as plain methods, not C# events, so callers call
        /// add_ConnectionStatusChanged and remove_ConnectionStatusChanged directly rather than
        /// using += and -=.
        /// </summary>
        void add_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler);
        void remove_ConnectionStatusChanged(IP2ConnectionEvent_ConnectionStatusChangedEventHandler handler);
    }

    /// <summary>
    /// CP2DataStream inherits this interface, so a stream's handlers are added through the add_
    /// methods here.
    /// </summary>
    [ComEventInterface(typeof(IP2DataStreamEvents), typeof(IP2DataStreamEvents_EventProvider)), ComVisible(false)]
    public interface IP2DataStreamEvents_Event
    {
        /// <summary>
        /// Each add_ takes the delegate type named after the same callback of IP2DataStreamEvents;
        /// a delegate built for the IP2DataStreamEvents2 set does not compile here.
        /// </summary>
        void add_StreamStateChanged(IP2DataStreamEvents_StreamStateChangedEventHandler handler);
        void remove_StreamStateChanged(IP2DataStreamEvents_StreamStateChangedEventHandler handler);
        void add_StreamDataInserted(IP2DataStreamEvents_StreamDataInsertedEventHandler handler);
        void remove_StreamDataInserted(IP2DataStreamEvents_StreamDataInsertedEventHandler handler);
        void add_StreamDataUpdated(IP2DataStreamEvents_StreamDataUpdatedEventHandler handler);
        void remove_StreamDataUpdated(IP2DataStreamEvents_StreamDataUpdatedEventHandler handler);
        void add_StreamDataDeleted(IP2DataStreamEvents_StreamDataDeletedEventHandler handler);
        void remove_StreamDataDeleted(IP2DataStreamEvents_StreamDataDeletedEventHandler handler);
        void add_StreamDatumDeleted(IP2DataStreamEvents_StreamDatumDeletedEventHandler handler);
        void remove_StreamDatumDeleted(IP2DataStreamEvents_StreamDatumDeletedEventHandler handler);
        void add_StreamDBWillBeDeleted(IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler handler);
        void remove_StreamDBWillBeDeleted(IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler handler);
        void add_StreamLifeNumChanged(IP2DataStreamEvents_StreamLifeNumChangedEventHandler handler);
        void remove_StreamLifeNumChanged(IP2DataStreamEvents_StreamLifeNumChangedEventHandler handler);
        void add_StreamDataBegin(IP2DataStreamEvents_StreamDataBeginEventHandler handler);
        void remove_StreamDataBegin(IP2DataStreamEvents_StreamDataBeginEventHandler handler);
        void add_StreamDataEnd(IP2DataStreamEvents_StreamDataEndEventHandler handler);
        void remove_StreamDataEnd(IP2DataStreamEvents_StreamDataEndEventHandler handler);
    }

    /// <summary>
    /// CP2DataStream does not inherit this interface, so handlers for the second source are added
    /// only after casting a stream to it.
    /// </summary>
    [ComEventInterface(typeof(IP2DataStreamEvents2), typeof(IP2DataStreamEvents2_EventProvider)), ComVisible(false)]
    public interface IP2DataStreamEvents2_Event
    {
        /// <summary>
        /// These add_/remove_ methods mirror the first stream interface's; only the delegate types
        /// and the provider named in the attribute differ.
        /// </summary>
        void add_StreamStateChanged(IP2DataStreamEvents2_StreamStateChangedEventHandler handler);
        void remove_StreamStateChanged(IP2DataStreamEvents2_StreamStateChangedEventHandler handler);
        void add_StreamDataInserted(IP2DataStreamEvents2_StreamDataInsertedEventHandler handler);
        void remove_StreamDataInserted(IP2DataStreamEvents2_StreamDataInsertedEventHandler handler);
        void add_StreamDataUpdated(IP2DataStreamEvents2_StreamDataUpdatedEventHandler handler);
        void remove_StreamDataUpdated(IP2DataStreamEvents2_StreamDataUpdatedEventHandler handler);
        void add_StreamDataDeleted(IP2DataStreamEvents2_StreamDataDeletedEventHandler handler);
        void remove_StreamDataDeleted(IP2DataStreamEvents2_StreamDataDeletedEventHandler handler);
        void add_StreamDatumDeleted(IP2DataStreamEvents2_StreamDatumDeletedEventHandler handler);
        void remove_StreamDatumDeleted(IP2DataStreamEvents2_StreamDatumDeletedEventHandler handler);
        void add_StreamDBWillBeDeleted(IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler handler);
        void remove_StreamDBWillBeDeleted(IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler handler);
        void add_StreamLifeNumChanged(IP2DataStreamEvents2_StreamLifeNumChangedEventHandler handler);
        void remove_StreamLifeNumChanged(IP2DataStreamEvents2_StreamLifeNumChangedEventHandler handler);
        void add_StreamDataBegin(IP2DataStreamEvents2_StreamDataBeginEventHandler handler);
        void remove_StreamDataBegin(IP2DataStreamEvents2_StreamDataBeginEventHandler handler);
        void add_StreamDataEnd(IP2DataStreamEvents2_StreamDataEndEventHandler handler);
        void remove_StreamDataEnd(IP2DataStreamEvents2_StreamDataEndEventHandler handler);
    }

    /// <summary>
    /// The handlers of the events.
    /// </summary>
    [ComVisible(false)]
    public delegate void IP2ConnectionEvent_ConnectionStatusChangedEventHandler(CP2Connection p1, TConnectionStatus p2);

    /// <summary>
    /// Each delegate's parameter list copies its source method's, so a method with that signature
    /// converts to it directly; ComVisible(false) keeps these delegate types hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamStateChangedEventHandler(CP2DataStream p1, TDataStreamState p2);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDataInsertedEventHandler(CP2DataStream p1, string p2, CP2Record p3);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDataUpdatedEventHandler(CP2DataStream p1, string p2, long p3, CP2Record p4);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDataDeletedEventHandler(CP2DataStream p1, string p2, long p3, CP2Record p4);

    /// <summary>
    /// No record is passed with this deletion, so a handler gets only the stream, the string and
    /// the long.
    /// </summary>
    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDatumDeletedEventHandler(CP2DataStream p1, string p2, long p3);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDBWillBeDeletedEventHandler(CP2DataStream p1);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamLifeNumChangedEventHandler(CP2DataStream p1, int p2);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDataBeginEventHandler(CP2DataStream p1);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents_StreamDataEndEventHandler(CP2DataStream p1);

    /// <summary>
    /// These are separate types from the IP2DataStreamEvents_ delegates with identical signatures,
    /// and C# does not convert one delegate type to another. A handler meant for both sources is
    /// therefore created once per type from the same method.
    /// </summary>
    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamStateChangedEventHandler(CP2DataStream p1, TDataStreamState p2);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDataInsertedEventHandler(CP2DataStream p1, string p2, CP2Record p3);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDataUpdatedEventHandler(CP2DataStream p1, string p2, long p3, CP2Record p4);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDataDeletedEventHandler(CP2DataStream p1, string p2, long p3, CP2Record p4);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDatumDeletedEventHandler(CP2DataStream p1, string p2, long p3);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDBWillBeDeletedEventHandler(CP2DataStream p1);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamLifeNumChangedEventHandler(CP2DataStream p1, int p2);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDataBeginEventHandler(CP2DataStream p1);

    [ComVisible(false)]
    public delegate void IP2DataStreamEvents2_StreamDataEndEventHandler(CP2DataStream p1);
}

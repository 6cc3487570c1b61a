/*
 * Forwards native feedback callbacks to events on a managed Connection, and provides the raw
 * pointer helpers (range copies, fills and checked iterators) that the surrounding code uses. Each
 * callback takes a feedback object whose 32-bit word at offset 4 holds a GCHandle. It rebuilds
 * that handle, casts its Target to Connection, converts the native arguments through the API
 * marshalling helpers, and calls the matching raise_ method. cee, cef and ceg keep a similar
 * handle slot at offset 0 of another block: cee must allocate it before the other two can set or
 * read the Connection. The iterator helpers expect a container whose begin and end pointers sit at
 * offsets 4 and 8, and they call _invalid_parameter_noinfo when a position falls outside that
 * range or two iterators belong to different containers. Every address is handled as a 32-bit int.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FeedOSManaged;

internal unsafe partial class Module1
{
    /// <summary>
    /// Ignores its argument and returns a default tag value.
    /// </summary>
    internal static unsafe std._Undefined_move_tag cct(ushort** c)
    {
        std._Undefined_move_tag _Undefined_move_tag = default(std._Undefined_move_tag);
        return _Undefined_move_tag;
    }

    /// <summary>
    /// Copies the ushort range [_First, _Last) so that it ends at _Dest, and returns the start of
    /// the copied block. The three tag parameters only choose this overload and are not read.
    /// </summary>
    internal static unsafe ushort* ccu(ushort* _First, ushort* _Last, ushort* _Dest, std.random_access_iterator_tag _First_dest_cat, std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        int num;
        ushort* ptr;
        // Turns the byte distance into an element count. An odd byte remainder is dropped, so only
        // whole ushorts are copied.
        int num2 = (int)((int)_Last - (int)_First >> 1);
        num = num2 * 2;
        // Example: _First=0x2000, _Last=0x2008 gives 4 elements (8 bytes); with _Dest=0x3010 the
        // copy starts at 0x3008, and 0x3008 is returned.
        ptr = (ushort*)((int)_Dest - num);

        // An empty range copies nothing, but the start address is still computed and returned,
        // which equals _Dest.
        if (num2 > 0)
        {
            // memmove_s allows the source and destination to overlap. The destination size passed
            // is exactly the byte count, so no extra room is claimed.
            memmove_s((void*)ptr, (uint)num, (void*)_First, (uint)num);
        }

        return ptr;
    }

    /// <summary>
    /// Assigns *_Val to every 60-byte record in [_First, _Last). The loop stops only when _First
    /// lands exactly on _Last, so the range length must be a whole multiple of 60 bytes.
    /// </summary>
    internal static unsafe void ccw(FeedOS.Types.MarketBranchId* _First, FeedOS.Types.MarketBranchId* _Last, FeedOS.Types.MarketBranchId* _Val)
    {
        if (_First != _Last)
        {
            FeedOS.Types.MarketBranchId* ptr;
            FeedOS.Types.MarketBranchId* ptr2;
            // The addresses of the two source fields handed to cki stay the same on every
            // iteration, so they are computed once, before the loop.
            ptr = (FeedOS.Types.MarketBranchId*)((int)_Val + 4);
            ptr2 = (FeedOS.Types.MarketBranchId*)((int)_Val + 32);

            do
            {
                *(ushort*)_First = *(ushort*)_Val;
                cki((std.bm*)((int)_First + 4), (std.bm*)ptr);
                cki((std.bm*)((int)_First + 32), (std.bm*)ptr2);
                // Steps to the next record. Example: a 180-byte range runs three iterations.
                _First = (FeedOS.Types.MarketBranchId*)((int)_First + 60);
            } while (_First != _Last);
        }
    }

    /// <summary>
    /// Like cct, this ignores the pointer and returns a default tag.
    /// </summary>
    internal static unsafe std._Undefined_move_tag ccx(FeedOS.Types.MarketBranchId** c)
    {
        std._Undefined_move_tag _Undefined_move_tag = default(std._Undefined_move_tag);
        return _Undefined_move_tag;
    }

    /// <summary>
    /// Passes _Ptr and _Val straight to cdn. The first argument is not used.
    /// </summary>
    internal static unsafe void ccz(std.jq* c, FeedOS.Types.MarketBranchId* _Ptr, FeedOS.Types.MarketBranchId* _Val)
    {
        cdn(_Ptr, _Val);
    }

    /// <summary>
    /// Reads the 32-bit address stored at _It and returns it as an element pointer. The tag
    /// argument only selects the overload.
    /// </summary>
    internal static unsafe FeedOS.Types.TagNumAndValue* cbt(FeedOS.Types.TagNumAndValue** _It,
        std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (FeedOS.Types.TagNumAndValue*)(int)(*(int*)_It);
    }

    internal static unsafe FeedOS.PolymorphicInstrumentCode* cbw(FeedOS.PolymorphicInstrumentCode** _It,
        std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (FeedOS.PolymorphicInstrumentCode*)(int)(*(int*)_It);
    }

    /// <summary>
    /// Same unwrap as cbt for a ushort iterator: the first 32-bit word at _It is taken to be the
    /// element address.
    /// </summary>
    internal static unsafe ushort* cbz(ushort** _It, std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (ushort*)(int)(*(int*)_It);
    }

    /// <summary>
    /// Copies [_First, _Last) forward to start at _Dest and returns the address just past the last
    /// ushort written. Example: 3 elements (6 bytes) with _Dest=0x4000 returns 0x4006.
    /// </summary>
    internal static unsafe ushort* cdd(ushort* _First, ushort* _Last, ushort* _Dest, std.je* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        int num;
        uint num2 = (uint)((int)_Last - (int)_First >> 1);
        num = (int)num2 * 2;
        // The end pointer is computed before the copy, so an empty range returns _Dest unchanged.
        var ptr = (ushort*)((int)(num + (int)_Dest));

        if (num2 > 0u)
        {
            memmove_s((void*)_Dest, (uint)num, (void*)_First, (uint)num);
        }

        return ptr;
    }

    /// <summary>
    /// Fills _Count ushorts starting at _First with the value at _Val. A count of zero writes
    /// nothing, because the guard keeps the do-while from running once.
    /// </summary>
    internal static unsafe void cde(ushort* _First, uint _Count, ushort* _Val)
    {
        ushort* ptr;
        uint num = _Count;
        ptr = _First;

        // Without this guard the do-while would run once for a zero count, and num would wrap
        // around to the largest uint.
        if (0 < _Count)
        {
            do
            {
                *(ushort*)ptr = *(ushort*)_Val;
                num--;
                ptr++;
            } while (num > 0);
        }
    }

    /// <summary>
    /// Returns the record address stored in the first 32-bit word of the iterator at _It.
    /// </summary>
    internal static unsafe FeedOS.Types.MarketBranchId* ccf(FeedOS.Types.MarketBranchId** _It,
        std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (FeedOS.Types.MarketBranchId*)(int)(*(int*)_It);
    }

    /// <summary>
    /// Copies 32-byte records from [_First, _Last) backward so that they end at _Dest, going from
    /// the last record to the first. This order keeps the copy correct when the destination
    /// overlaps the source at a higher address.
    /// </summary>
    internal static unsafe FeedOS.Types.TagNumAndValue* cdg(FeedOS.Types.TagNumAndValue* _First, FeedOS.Types.TagNumAndValue* _Last, FeedOS.Types.TagNumAndValue* _Dest,
        std.random_access_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        FeedOS.Types.TagNumAndValue* ptr;
        FeedOS.Types.TagNumAndValue* ptr2;
        FeedOS.Types.TagNumAndValue* ptr3;
        // The returned start is computed up front. Example: _First=0x1000, _Last=0x1040 (two
        // records) and _Dest=0x2080 give 0x2040.
        ptr3 = (FeedOS.Types.TagNumAndValue*)((int)_Dest - (((int)_Last - (int)_First >> 5) * 32));
        ptr2 = (FeedOS.Types.TagNumAndValue*)_Last;

        if ((FeedOS.Types.TagNumAndValue*)_Last != (FeedOS.Types.TagNumAndValue*)_First)
        {
            // num is the fixed distance from each source record to its destination. Adding it to a
            // source address gives the matching target, which lets the loop advance a single
            // pointer.
            int num = (int)_Dest - (int)_Last;

            do
            {
                // On the first pass of the example, ptr2 becomes 0x1020 and its ushort is written
                // to 0x1020+0x1040=0x2060.
                ptr2 = (FeedOS.Types.TagNumAndValue*)((int)ptr2 - 32);
                *(ushort*)(num + (int)ptr2) = *(ushort*)(int)ptr2;
                ptr = (FeedOS.Types.TagNumAndValue*)((int)ptr2 + 8);
                // Hands the field at offset 8 of the destination and source records to clc, after
                // the leading ushort has been copied.
                clc((FeedOS.Any*)(num + (int)ptr), (FeedOS.Any*)(int)ptr);
            } while ((FeedOS.Types.TagNumAndValue*)ptr2 != (FeedOS.Types.TagNumAndValue*)_First);
        }

        return (FeedOS.Types.TagNumAndValue*)ptr3;
    }

    /// <summary>
    /// Backward copy of 36-byte records ending at _Dest. Each record moves as an int at offset 0, a
    /// ushort at offset 4, and a cki call on offset 8, matching the field layout used by cdt.
    /// </summary>
    internal static unsafe FeedOS.PolymorphicInstrumentCode* cdi(FeedOS.PolymorphicInstrumentCode* _First,
        FeedOS.PolymorphicInstrumentCode* _Last, FeedOS.PolymorphicInstrumentCode* _Dest,
        std.random_access_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        FeedOS.PolymorphicInstrumentCode* ptr;
        FeedOS.PolymorphicInstrumentCode* ptr2;
        int num;
        FeedOS.PolymorphicInstrumentCode* ptr3;
        // Dividing and then multiplying by 36 drops any partial record, so the returned start
        // lines up with whole records.
        ptr3 = (FeedOS.PolymorphicInstrumentCode*)((int)_Dest -
                                                   ((int)_Last - (int)_First) / 36 *
                                                   36);

        ptr = _Last;

        if (_First != _Last)
        {
            // ptr2 runs 4 bytes ahead of each destination record, so ptr2-4 addresses the record's
            // int and ptr2 its ushort.
            ptr2 = (FeedOS.PolymorphicInstrumentCode*)((int)_Dest + 4L);
            // Adding num to a destination field address gives the same field in the matching
            // source record.
            num = (int)_Last - (int)_Dest;

            do
            {
                ptr = (FeedOS.PolymorphicInstrumentCode*)((int)ptr - 36);
                ptr2 = (FeedOS.PolymorphicInstrumentCode*)((int)ptr2 - 36);
                *(int*)((int)ptr2 - 4L) = *(int*)(int)ptr;
                *(ushort*)(int)ptr2 = *(ushort*)(num + (int)ptr2);

                // ptr2+4 is destination offset 8, which pairs with source offset 8 at ptr+8.
                cki((std.bm*)((int)ptr2 + 4L), (std.bm*)((int)ptr + 8L));
            } while (ptr != _First);
        }

        return ptr3;
    }

    /// <summary>
    /// Same forward ushort copy as cdd, with an extra, unused pointer parameter. It returns _Dest
    /// advanced by the copied byte count.
    /// </summary>
    internal static unsafe ushort* cdj(ushort* _First, ushort* _Last, ushort* _Dest, std.je* _Al,
        std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        int num;
        uint num2 = (uint)((int)_Last - (int)_First >> 1);
        num = (int)num2 * 2;
        var ptr = (ushort*)((int)(num + (int)_Dest));

        if (num2 > 0u)
        {
            memmove_s((void*)_Dest, (uint)num, (void*)_First, (uint)num);
        }

        return ptr;
    }

    /// <summary>
    /// Same backward ushort copy as ccu. It returns _Dest minus the copied byte count, and that is
    /// also where the copy begins.
    /// </summary>
    internal static unsafe ushort* cdk(ushort* _First, ushort* _Last, ushort* _Dest,
        std.random_access_iterator_tag __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        int num;
        ushort* ptr;
        int num2 = (int)((int)_Last - (int)_First >> 1);
        num = num2 * 2;
        ptr = (ushort*)((int)_Dest - num);

        if (num2 > 0)
        {
            memmove_s((void*)ptr, (uint)num, (void*)_First, (uint)num);
        }

        return ptr;
    }

    /// <summary>
    /// Backward copy of 60-byte records ending at _Dest. It moves the ushort at offset 0 and passes
    /// offsets 4 and 32 to cki, as ccw and cdv do for the same record type.
    /// </summary>
    internal static unsafe FeedOS.Types.MarketBranchId* cdm(FeedOS.Types.MarketBranchId* _First, FeedOS.Types.MarketBranchId* _Last, FeedOS.Types.MarketBranchId* _Dest,
        std.random_access_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        FeedOS.Types.MarketBranchId* ptr;
        FeedOS.Types.MarketBranchId* ptr2;
        int num;
        FeedOS.Types.MarketBranchId* ptr3;
        // Example: a 120-byte source range with _Dest=0x5000 returns 0x5000-120.
        ptr3 = (FeedOS.Types.MarketBranchId*)((int)_Dest - ((int)_Last - (int)_First) / 60 * 60);
        ptr = _Last;

        if ((FeedOS.Types.MarketBranchId*)_First != _Last)
        {
            // ptr2 tracks offset 32 of the current destination record, so ptr2-32 is its start and
            // ptr2-28 is its offset 4.
            ptr2 = (FeedOS.Types.MarketBranchId*)((int)_Dest + 32L);
            num = (int)_Last - (int)_Dest;

            do
            {
                ptr = (FeedOS.Types.MarketBranchId*)((int)ptr - 60);
                ptr2 = (FeedOS.Types.MarketBranchId*)((int)ptr2 - 60);
                *(ushort*)((int)ptr2 - 32) = *(ushort*)(int)ptr;

                cki((std.bm*)((int)ptr2 - 28), (std.bm*)((int)ptr + 4L));
                // num+ptr2 is offset 32 of the matching source record.
                cki((std.bm*)(int)ptr2, (std.bm*)(num + (int)ptr2));
            } while (ptr != (FeedOS.Types.MarketBranchId*)_First);
        }

        return ptr3;
    }

    /// <summary>
    /// Returns c unchanged. The second argument is not used.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* cdq(std.random_access_iterator_tag* c, ushort** d)
    {
        return c;
    }

    /// <summary>
    /// Fill overload with the same behaviour as cde. The extra tag arguments are ignored.
    /// </summary>
    internal static unsafe void cdr(ushort* _First, uint _Count, ushort* _Val,
        std.random_access_iterator_tag __unnamed003, std._Range_checked_iterator_tag __unnamed004)
    {
        ushort* ptr;
        uint num = _Count;
        ptr = _First;

        if (0 < _Count)
        {
            do
            {
                *(ushort*)ptr = *(ushort*)_Val;
                num--;
                ptr++;
            } while (num > 0);
        }
    }

    /// <summary>
    /// Copies 32-byte records backward from [_First, _Last) so that they end at _Dest, stepping
    /// both pointers down together. It returns the lowest destination address it wrote.
    /// </summary>
    internal static unsafe FeedOS.Types.TagNumAndValue* cds(FeedOS.Types.TagNumAndValue* _First, FeedOS.Types.TagNumAndValue* _Last, FeedOS.Types.TagNumAndValue* _Dest,
        std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        if ((FeedOS.Types.TagNumAndValue*)_First != (FeedOS.Types.TagNumAndValue*)_Last)
        {
            do
            {
                // Both pointers move down before each copy, because _Last and _Dest are
                // one-past-the-end addresses.
                _Last = (FeedOS.Types.TagNumAndValue*)((int)_Last - 32);
                _Dest = (FeedOS.Types.TagNumAndValue*)((int)_Dest - 32);
                *(ushort*)(int)_Dest = *(ushort*)(int)_Last;
                clc((FeedOS.Any*)((int)_Dest + 8L), (FeedOS.Any*)((int)_Last + 8L));
            } while (_Last != (FeedOS.Types.TagNumAndValue*)_First);
        }

        // For an empty range this returns _Dest unchanged.
        return (FeedOS.Types.TagNumAndValue*)_Dest;
    }

    /// <summary>
    /// Copies 36-byte records backward. Each record moves as an int, a ushort at offset 4, and a
    /// cki call on offset 8. It returns the new start of the destination.
    /// </summary>
    internal static unsafe FeedOS.PolymorphicInstrumentCode* cdt(FeedOS.PolymorphicInstrumentCode* _First,
        FeedOS.PolymorphicInstrumentCode* _Last, FeedOS.PolymorphicInstrumentCode* _Dest,
        std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (FeedOS.PolymorphicInstrumentCode*)((int)_Last - 36);
                _Dest = (FeedOS.PolymorphicInstrumentCode*)((int)_Dest - 36);
                *(int*)(int)_Dest = *(int*)(int)_Last;
                *(ushort*)((int)_Dest + 4) = *(ushort*)((int)_Last + 4);
                cki((std.bm*)((int)_Dest + 8), (std.bm*)((int)_Last + 8));
            } while (_Last != _First);
        }

        return _Dest;
    }

    /// <summary>
    /// Copies 60-byte records backward: a ushort at offset 0, then cki on offsets 4 and 32. It
    /// returns the start of the written range.
    /// </summary>
    internal static unsafe FeedOS.Types.MarketBranchId* cdv(FeedOS.Types.MarketBranchId* _First, FeedOS.Types.MarketBranchId* _Last, FeedOS.Types.MarketBranchId* _Dest,
        std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004,
        std._Range_checked_iterator_tag __unnamed005)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (FeedOS.Types.MarketBranchId*)((int)_Last - 60);
                _Dest = (FeedOS.Types.MarketBranchId*)((int)_Dest - 60);
                *(ushort*)(int)_Dest = *(ushort*)(int)_Last;
                cki((std.bm*)((int)_Dest + 4), (std.bm*)((int)_Last + 4));
                cki((std.bm*)((int)_Dest + 32), (std.bm*)((int)_Last + 32));
            } while (_Last != _First);
        }

        return (FeedOS.Types.MarketBranchId*)_Dest;
    }

    /// <summary>
    /// Fills _Count ushorts with *_Val, changing the parameters in place. A zero count leaves
    /// memory untouched.
    /// </summary>
    internal static unsafe void cdr(ushort* _First, uint _Count, ushort* _Val,
        std._Range_checked_iterator_tag __unnamed003)
    {
        if (0 < _Count)
        {
            do
            {
                *_First = *_Val;
                _Count--;
                _First++;
            } while (_Count > 0);
        }
    }

    /// <summary>
    /// Converts the return-code enum to its unsigned numeric value without any mapping.
    /// </summary>
    internal static unsafe uint cdx(FeedOS.ReturnCode_enum rc)
    {
        return (uint)rc;
    }

    /// <summary>
    /// Reports a disconnection to the Connection held by the feedback object's handle, passing the
    /// return code as a uint.
    /// </summary>
    internal static unsafe void cdz(ConnectionFeedback* c, FeedOS.ReturnCode_enum returnCode)
    {
        // The handle value is stored as a 32-bit word at offset 4 of the feedback object. It is
        // rebuilt here, not kept between calls.
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_Disconnected((uint)returnCode);
    }

    /// <summary>
    /// Raises AdminMessage with a flag taken from the first byte of the message (nonzero means
    /// true), followed by three strings marshalled from offsets 4, 32 and 60.
    /// </summary>
    internal static unsafe void cea(ConnectionFeedback* c, FeedOS.ProxyServer.AdminMessage* adminMessage)
    {
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));

        ((Connection)gCHandle.Target).raise_AdminMessage(*(byte*)adminMessage != 0, API.MarshalStdToNetString(
            (std.bm*)((int)adminMessage + 4)), API.MarshalStdToNetString(
            (std.bm*)((int)adminMessage + 32)), API.MarshalStdToNetString(
            (std.bm*)((int)adminMessage + 60)));
    }

    /// <summary>
    /// Forwards a heartbeat: the server timestamp is converted to a managed date and passed on with
    /// the period in seconds.
    /// </summary>
    internal static unsafe void ceb(ConnectionFeedback* c, FeedOS.Timestamp* serverUTCTimestamp, uint heartbeatPeriodSec)
    {
        // The conversion result is held as a ValueType, so it is passed to raise_HeartBeat boxed.
        ValueType value1 = API.MarshalFeedOSTimestampToNetDateTime(serverUTCTimestamp);
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_HeartBeat(value1, heartbeatPeriodSec);
    }

    /// <summary>
    /// Signals the start of a dispatch batch, along with the number of pending messages.
    /// </summary>
    internal static unsafe void cec(ConnectionFeedback* c, uint nbPendingMsg)
    {
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_MsgDispatchingHookBegin(nbPendingMsg);
    }

    /// <summary>
    /// Signals the end of a dispatch batch. No data is passed.
    /// </summary>
    internal static unsafe void ced(ConnectionFeedback* c)
    {
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_MsgDispatchingHookEnd();
    }

    /// <summary>
    /// Allocates a GCHandle with no target and stores its value as a 32-bit word at offset 0 of c.
    /// This must run before cef or ceg, because both rebuild the handle from that word.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe uz* cee(uz* c)
    {
        // GCHandle.Alloc(null) creates a normal handle, so a target can be attached later through
        // cef.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)c = (int)handle.ToPointer();
        return c;
    }

    /// <summary>
    /// Attaches t as the target of the handle stored at c. Later calls to ceg return this same
    /// Connection.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe uz* cef(uz* c, Connection t)
    {
        var gCHandle = (GCHandle)new IntPtr(*(int*)c);
        gCHandle.Target = t;
        return c;
    }

    /// <summary>
    /// Reads back the Connection set by cef. It returns null if cef was never called after cee.
    /// </summary>
    internal static unsafe Connection ceg(uz* c)
    {
        var gCHandle = (GCHandle)new IntPtr(*(int*)c);
        return (Connection)gCHandle.Target;
    }

    /// <summary>
    /// Converts the timestamp, the feed status event and the sender name, then raises
    /// FeedStatusModified with the request id, sender, time and event, in that order.
    /// </summary>
    internal static unsafe void cej(FeedStatusFeedback* c, uint requestId, std.bm* inSender,
        FeedOS.Timestamp* inSenderUTCTimestamp, FeedOS.Types.FeedStatusEvent* inEvent)
    {
        ValueType value1 = API.MarshalFeedOSTimestampToNetDateTime(inSenderUTCTimestamp);

        FeedOSAPI.Types.FeedStatusEvent value2 =
            API.MarshalFeedOSToNetFeedStatusEvent(inEvent);

        string value3 = API.MarshalStdToNetString(inSender);
        var gCHandle =
            (GCHandle)new IntPtr(*(int*)((int)c + 4));

        ((Connection)gCHandle.Target).raise_FeedStatusModified(requestId, value3, value1, value2);
    }

    /// <summary>
    /// Same pattern as cej for a full status: the converted values go to FeedStatusUpdate in the
    /// order request id, sender, time, status.
    /// </summary>
    internal static unsafe void cek(FeedStatusFeedback* c, uint requestId, std.bm* inSender,
        FeedOS.Timestamp* inSenderUTCTimestamp, FeedOS.Types.FeedStatus* inStatus)
    {
        ValueType value1 = API.MarshalFeedOSTimestampToNetDateTime(inSenderUTCTimestamp);

        FeedOSAPI.Types.FeedStatus value2 =
            API.MarshalFeedOSToNetFeedStatus(inStatus);

        string value3 = API.MarshalStdToNetString(inSender);
        var gCHandle =
            (GCHandle)new IntPtr(*(int*)((int)c + 4));

        ((Connection)gCHandle.Target).raise_FeedStatusUpdate(requestId, value3, value1, value2);
    }

    /// <summary>
    /// Builds a checked iterator at d that points to the container's first element. Word 0 of d
    /// becomes the container address, and word 4 becomes the begin pointer read from offset 4.
    /// </summary>
    internal static unsafe std.hr* cel(std.fr* c, std.hr* d)
    {
        FeedOS.Types.FeedStatus* begin = (FeedOS.Types.FeedStatus*)(*(int*)((int)c + 4));
        *(int*)d = 0;

        // The range is valid only if begin is not above end (offset 8). When it is,
        // _invalid_parameter_noinfo is called before d is filled in.
        if (!((uint)begin <= (uint)(*(int*)((int)c + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)begin;
        return d;
    }

    /// <summary>
    /// Builds the end iterator: same layout as cel, with word 4 set to the end pointer from offset
    /// 8.
    /// </summary>
    internal static unsafe std.hr* cem(std.fr* c, std.hr* d)
    {
        FeedOS.Types.FeedStatus* end = (FeedOS.Types.FeedStatus*)(*(int*)((int)c + 8));
        *(int*)d = 0;

        if (!((uint)(*(int*)((int)c + 4)) <= (uint)end))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)end;
        return d;
    }

    /// <summary>
    /// Returns the element count: (end - begin) / 68. A null begin pointer means an empty container
    /// and returns 0.
    /// </summary>
    internal static unsafe uint cen(std.fr* c)
    {
        uint num = (uint)(*(int*)((int)c + 4));
        int num2;

        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            // Example: begin=0x1000 and end=0x10CC differ by 204 bytes, which gives 3 elements.
            num2 = (*(int*)((int)c + 8) - (int)num) / 68;
        }

        return (uint)num2;
    }

    /// <summary>
    /// Inequality test for two iterators. Both must carry the same non-null container word, or
    /// _invalid_parameter_noinfo is called.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ceq(std.hr* c, std.hr* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        // The doubled comparison flips the equality result, so this returns true only when the two
        // element pointers differ.
        return ((byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Builds an iterator from an element pointer and its container. The pointer must lie in
    /// [begin, end], with end itself allowed, and the container must not be null.
    /// </summary>
    internal static unsafe std.hr* cer(std.hr* c, FeedOS.Types.FeedStatus* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;

        // Word 0 of c is cleared first, so the iterator is already zeroed when the check fails.
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr ||
            !((uint)_Ptr <= (uint)(*(int*)((int)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)c = (int)_Pvector;
        *(int*)((int)c + 4) = (int)_Ptr;
        return c;
    }

    /// <summary>
    /// Equality test for two iterators over the same container. It returns true when their element
    /// pointers match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ces(std.hr* c, std.hr* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Clears the first word of c, which leaves an iterator with no container set.
    /// </summary>
    internal static unsafe std.ni* cet(std.ni* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Begin iterator for the container at c, built like cel but for QuotationIntradayBar elements.
    /// </summary>
    internal static unsafe std.gu* cew(std.fe* c, std.gu* d)
    {
        FeedOS.Types.QuotationIntradayBar* begin = (FeedOS.Types.QuotationIntradayBar*)(*(int*)((int)c + 4));
        *(int*)d = 0;

        if (!((uint)begin <= (uint)(*(int*)((int)c + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)begin;
        return d;
    }

    internal static unsafe std.gu* cex(std.fe* c, std.gu* d)
    {
        FeedOS.Types.QuotationIntradayBar* end = (FeedOS.Types.QuotationIntradayBar*)(*(int*)((int)c + 8));
        *(int*)d = 0;

        if (!((uint)(*(int*)((int)c + 4)) <= (uint)end))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)end;
        return d;
    }

    /// <summary>
    /// Element count for this container: the distance between the pointers at offsets 4 and 8,
    /// divided by 0x68 (104) bytes. It is zero when the begin pointer is null.
    /// </summary>
    internal static unsafe uint cey(std.fe* c)
    {
        uint num = (uint)(*(int*)((int)c + 4));
        int num2;

        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            // Example: a 208-byte span gives 2 elements. Any partial remainder is dropped by
            // integer division.
            num2 = (*(int*)((int)c + 8) - (int)num) / 0x68;
        }

        return (uint)num2;
    }

    /// <summary>
    /// Inequality for QuotationIntradayBar iterators. It applies the same container check as ceq.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfb(std.gu* c, std.gu* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return ((byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Builds a QuotationIntradayBar iterator. It checks the container and the pointer range
    /// exactly as cer does.
    /// </summary>
    internal static unsafe std.gu* cfc(std.gu* c, FeedOS.Types.QuotationIntradayBar* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;

        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr ||
            !((uint)_Ptr <= (uint)(*(int*)((int)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)c = (int)_Pvector;
        *(int*)((int)c + 4) = (int)_Ptr;
        return c;
    }

    /// <summary>
    /// Equality for QuotationIntradayBar iterators. It checks the same container before comparing
    /// positions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfd(std.gu* c, std.gu* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Zeroes the container word of the iterator at c.
    /// </summary>
    internal static unsafe std.mj* cfe(std.mj* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Begin iterator over InstrumentCharacteristics elements. It applies the same
    /// begin-not-above-end check as cel.
    /// </summary>
    internal static unsafe std.gz* cfi(std.fj* c, std.gz* d)
    {
        FeedOS.Types.InstrumentCharacteristics* begin = (FeedOS.Types.InstrumentCharacteristics*)(*(int*)((int)c + 4));
        *(int*)d = 0;

        if (!((uint)begin <= (uint)(*(int*)((int)c + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)begin;
        return d;
    }

    internal static unsafe std.gz* cfj(std.fj* c, std.gz* d)
    {
        FeedOS.Types.InstrumentCharacteristics* end =
            (FeedOS.Types.InstrumentCharacteristics*)(*(int*)((int)c + 8));

        *(int*)d = 0;

        if (!((uint)(*(int*)((int)c + 4)) <= (uint)end))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)end;
        return d;
    }

    /// <summary>
    /// Counts InstrumentCharacteristics elements using a 20-byte step. It returns 0 when the begin
    /// pointer is null.
    /// </summary>
    internal static unsafe uint cfk(std.fj* c)
    {
        uint num = (uint)(*(int*)((int)c + 4));
        int num2;

        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            // Example: a 100-byte span gives 5 elements.
            num2 = (*(int*)((int)c + 8) - (int)num) / 20;
        }

        return (uint)num2;
    }

    /// <summary>
    /// Returns true when two iterators over the same container point to different elements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfn(std.gz* c, std.gz* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return ((byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Builds an InstrumentCharacteristics iterator from a pointer that must lie within [begin,
    /// end] of a non-null container.
    /// </summary>
    internal static unsafe std.gz* cfo(std.gz* c, FeedOS.Types.InstrumentCharacteristics* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;

        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr ||
            !((uint)_Ptr <= (uint)(*(int*)((int)_Pvector + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)c = (int)_Pvector;
        *(int*)((int)c + 4) = (int)_Ptr;
        return c;
    }

    /// <summary>
    /// Returns true when two iterators over the same container point to the same element.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfp(std.gz* c, std.gz* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        return (byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Resets the iterator at c by clearing its first word.
    /// </summary>
    internal static unsafe std.mq* cfq(std.mq* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Raises SnapshotHandler with the request id, the first 32-bit word of the instrument code
    /// read as a uint, and the converted L1 status.
    /// </summary>
    internal static unsafe void cfs(L1Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* code,
        FeedOS.Types.InstrumentStatusL1* instrumentStatusL1)
    {
        FeedOSAPI.Types.InstrumentStatusL1 value2 =
            API.MarshalFeedOSToNetInstrumentStatusL1(instrumentStatusL1);

        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_SnapshotHandler(requestID, (uint)(*(int*)code), value2);
    }

    /// <summary>
    /// Converts the server and market timestamps and the extended trade event, then raises
    /// TradeEventExtHandler with the instrument code's first word.
    /// </summary>
    internal static unsafe void cfu(L1Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* code,
        FeedOS.Timestamp* serverUTCTimestamp, FeedOS.Timestamp* marketUTCTimestamp, FeedOS.Types.QuotationTradeEventExt* quotationTradeEventExt)
    {
        ValueType value1 = API.MarshalFeedOSTimestampToNetDateTime(serverUTCTimestamp);
        ValueType value2 = API.MarshalFeedOSTimestampToNetDateTime(marketUTCTimestamp);

        FeedOSAPI.Types.QuotationTradeEventExt value3 =
            API.MarshalFeedOSToNetQuotationTradeEventExt(quotationTradeEventExt);

        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));

        ((Connection)gCHandle.Target).raise_TradeEventExtHandler(requestID, (uint)(*(int*)code), value1, value2,
            value3);
    }

    /// <summary>
    /// Forwards a values update: the market time and the converted update go out with the request
    /// id and the instrument code's first word.
    /// </summary>
    internal static unsafe void cfv(L1Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* instrumentCode,
        FeedOS.Timestamp* marketUTCTimestamp, FeedOS.Types.QuotationValuesUpdate* quotationValuesUpdate)
    {
        ValueType value1 = API.MarshalFeedOSTimestampToNetDateTime(marketUTCTimestamp);

        FeedOSAPI.Types.QuotationValuesUpdate value2 =
            API.MarshalFeedOSToNetQuotationValuesUpdate(quotationValuesUpdate);

        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));

        ((Connection)gCHandle.Target).raise_ValuesUpdateHandler(requestID, (uint)(*(int*)instrumentCode), value1,
            value2);
    }

    /// <summary>
    /// Converts market news and raises MarketNewsHandler with the request id. No instrument code is
    /// involved.
    /// </summary>
    internal static unsafe void cfw(L1Feedback* c, uint requestID, FeedOS.Types.MarketNews* marketNews)
    {
        FeedOSAPI.Types.MarketNews value2 = API.MarshalFeedOSToNetMarketNews(marketNews);
        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_MarketNewsHandler(requestID, value2);
    }

    /// <summary>
    /// Converts a market status and raises MarketStatusHandler with the request id.
    /// </summary>
    internal static unsafe void cfx(L1Feedback* c, uint requestID, FeedOS.Types.MarketStatus* inStatus)
    {
        FeedOSAPI.Types.MarketStatus value2 =
            API.MarshalFeedOSToNetMarketStatus(inStatus);

        var gCHandle = (GCHandle)new IntPtr(*(int*)((int)c + 4));
        ((Connection)gCHandle.Target).raise_MarketStatusHandler(requestID, value2);
    }

    /// <summary>
    /// Begin iterator over InstrumentStatusL1 elements, built the same way as cel.
    /// </summary>
    internal static unsafe std.hb* cfy(std.fl* c, std.hb* d)
    {
        FeedOS.Types.InstrumentStatusL1* begin = (FeedOS.Types.InstrumentStatusL1*)(*(int*)((int)c + 4));
        *(int*)d = 0;

        if (!((uint)begin <= (uint)(*(int*)((int)c + 8))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)begin;
        return d;
    }

    /// <summary>
    /// End iterator over InstrumentStatusL1 elements. It calls _invalid_parameter_noinfo if begin
    /// is above end.
    /// </summary>
    internal static unsafe std.hb* cfz(std.fl* c, std.hb* d)
    {
        FeedOS.Types.InstrumentStatusL1* end = (FeedOS.Types.InstrumentStatusL1*)(*(int*)((int)c + 8));
        *(int*)d = 0;

        if (!((uint)(*(int*)((int)c + 4)) <= (uint)end))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)d = (int)c;
        *(int*)((int)d + 4) = (int)end;
        return d;
    }

    /// <summary>
    /// Counts InstrumentStatusL1 elements using a 72-byte step, returning 0 for a null begin
    /// pointer.
    /// </summary>
    internal static unsafe uint cga(std.fl* c)
    {
        uint num = (uint)(*(int*)((int)c + 4));
        int num2;

        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            // Example: begin=0x2000 and end=0x2090 differ by 144 bytes, which gives 2 elements.
            num2 = (*(int*)((int)c + 8) - (int)num) / 72;
        }

        return (uint)num2;
    }

    /// <summary>
    /// Inequality for InstrumentStatusL1 iterators. A null or mismatched container word calls
    /// _invalid_parameter_noinfo first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cgd(std.hb* c, std.hb* _Right)
    {
        uint num = (uint)(*(int*)c);

        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }

        // Returns true only when the element pointers at offset 4 of the two iterators differ.
        return ((byte)((*(int*)((int)c + 4) == *(int*)((int)_Right + 4)) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
}

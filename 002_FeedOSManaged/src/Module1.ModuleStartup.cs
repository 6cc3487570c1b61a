/*
 * Static state and helpers that connect native vector storage and FeedOS feedback objects to
 * managed code, and that run module startup and teardown bookkeeping. Iterator helpers build
 * two-word records: the owning container pointer sits at offset 0 and the element pointer at
 * offset 4. They call _invalid_parameter_noinfo when a pointer falls outside the container's begin
 * and end (read at offsets 4 and 8), or when two compared records belong to different containers.
 * Feedback helpers read a GCHandle stored at offset 4 of the native feedback object, convert
 * FeedOS values to .NET types, and raise the matching event on the Connection it targets. The
 * remaining methods reset progress fields, keep error text in a GCHandle slot, set up 128-byte
 * exit lists of 32 slots, and count down the shared aok counter, calling cjf when it reaches zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by cjg through Interlocked.Exchange so that only the first caller runs the unload
    /// body; ciq puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int ano;

    [FixedAddressValueType]
    internal static Progress.State anr;

    [FixedAddressValueType]
    internal static bool ant;

    [FixedAddressValueType]
    internal static Progress.State anw;

    /// <summary>
    /// cjg does nothing while this is zero; cip clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int anz;

    [FixedAddressValueType]
    internal static Progress.State aoc;

    [FixedAddressValueType]
    internal static Progress.State aof;

    /// <summary>
    /// Capacity in slots of the app-domain exit list. 128 bytes split into 32 slots gives 4 bytes
    /// each, the pointer width this code assumes when it stores addresses as int.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list, stored in the form returned by _encode_pointer.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the list; it starts equal to the start pointer, which means the list
    /// is empty.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Called by every iterator helper below when a range or ownership check fails.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void _invalid_parameter_noinfo();

    /// <summary>
    /// cji passes the text last stored by cjn together with the caught exception, or null when the
    /// thrown object was not an Exception.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void cms(string p0, Exception p1);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void cms(string p0);

    /// <summary>
    /// cjh passes the original failure and the exception raised during cleanup, or null for the
    /// second when that was a RuntimeWrappedException.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void cmu(Exception p0, Exception p1);

    /// <summary>
    /// cjb passes cjg wrapped in an EventHandler.
    /// </summary>
    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void cmv(EventHandler p0);

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public extern static void _cexit();

    [DllImport("", EntryPoint = "", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    public unsafe extern static void* _encode_pointer(void* p0);

    /// <summary>
    /// The owner word is zeroed first, so a failed check never leaves the old owner in place. _Ptr
    /// must lie in [begin, end], and end is included so a past-the-end position is valid. Example:
    /// begin 0x1000, end 0x1038; _Ptr 0x1038 passes, 0x1040 fails.
    /// </summary>
    internal unsafe static std.hb* cge(std.hb* c, FeedOS.Types.InstrumentStatusL1* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;
        // A null container also fails, before any field of it is read.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4u)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)c = (int)_Pvector;
        *(int*)((nint)c + 4u) = (int)_Ptr;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cgf(std.hb* c, std.hb* _Right)
    {
        // Both records must name the same nonzero container; comparing positions from different
        // vectors is rejected.
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Equal exactly when both records hold the same element address.
        return *(int*)((nint)c + 4u) == *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// A zero owner word marks the record as unattached; the compare helpers reject it.
    /// </summary>
    internal unsafe static std.ms* cgg(std.ms* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal unsafe static void cgi(FeedOSManaged.L2Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* instrumentCode, FeedOS.Types.OrderBook* orderBook)
    {
        // The book is converted before the Connection is looked up, so a conversion failure raises
        // no event.
        FeedOSAPI.Types.OrderBook orderBook2 = FeedOSManaged.API.MarshalFeedOSToNetOrderbook(orderBook);
        // The int at offset 4 is turned back into a GCHandle. Its target must still be a
        // Connection; any other object makes the cast throw.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_OrderBookSnapshotHandler(requestID, (uint)(*(int*)instrumentCode), orderBook2);
    }

    /// <summary>
    /// Level-2 refresh: the server timestamp is converted first, then both change indicators and
    /// the bid and ask limit lists are converted together.
    /// </summary>
    internal unsafe static void cgk(FeedOSManaged.L2Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* instrumentCode, FeedOS.Timestamp* serverUTCTimestamp, sbyte inBidChangeIndicator, sbyte inAskChangeIndicator, std.bn* inBidLimits, std.bn* inAskLimits)
    {
        // The date comes back boxed as ValueType and is passed on unchanged.
        ValueType dateTime = FeedOSManaged.API.MarshalFeedOSTimestampToNetDateTime(serverUTCTimestamp);
        FeedOSAPI.Types.OrderBookRefresh orderBookRefresh = FeedOSManaged.API.MarshalFeedOSToNetOrderbookRefresh(inBidChangeIndicator, inAskChangeIndicator, inBidLimits, inAskLimits);
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_OrderBookRefreshHandler(requestID, (uint)(*(int*)instrumentCode), dateTime, orderBookRefresh);
    }

    internal unsafe static void cgl(FeedOSManaged.L2Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* instrumentCode, FeedOS.Timestamp* serverUTCTimestamp, FeedOS.Types.OrderBookDeltaRefresh* inDelta)
    {
        ValueType dateTime = FeedOSManaged.API.MarshalFeedOSTimestampToNetDateTime(serverUTCTimestamp);
        // The delta is converted in one call. The request ID and the first 32-bit word of the
        // instrument code are forwarded as they are.
        FeedOSAPI.Types.OrderBookDeltaRefresh orderBookDeltaRefresh = FeedOSManaged.API.MarshalFeedOSToNetOrderbookDeltaRefresh(inDelta);
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_OrderBookDeltaRefreshHandler(requestID, (uint)(*(int*)instrumentCode), dateTime, orderBookDeltaRefresh);
    }

    internal unsafe static void cgm(FeedOSManaged.L2Feedback* c, uint requestID, FeedOS.FOSInstrumentCode* instrumentCode, sbyte inMaxVisibleDepth)
    {
        // The depth arrives as sbyte and is cast to byte, so a negative value such as -1 reaches
        // the handler as 255.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_OrderBookMaxVisibleDepthHandler(requestID, (uint)(*(int*)instrumentCode), (byte)inMaxVisibleDepth);
    }

    /// <summary>
    /// Builds a begin iterator for container c. The element pointer comes from offset 4 and is
    /// checked against the end at offset 8.
    /// </summary>
    internal unsafe static std.hc* cgn(std.fm* c, std.hc* d)
    {
        FeedOS.Types.InstrumentStatusL2* ptr = (FeedOS.Types.InstrumentStatusL2*)(*(int*)((nint)c + 4u));
        *(int*)d = 0;
        if (!((nuint)(nint)ptr <= (uint)(*(int*)((nint)c + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    /// <summary>
    /// Builds an end iterator. The end pointer from offset 8 must not be below the begin pointer at
    /// offset 4.
    /// </summary>
    internal unsafe static std.hc* cgo(std.fm* c, std.hc* d)
    {
        FeedOS.Types.InstrumentStatusL2* ptr = (FeedOS.Types.InstrumentStatusL2*)(*(int*)((nint)c + 8u));
        *(int*)d = 0;
        if (!((uint)(*(int*)((nint)c + 4u)) <= (nuint)(nint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    /// <summary>
    /// Element count is (end - begin) / 56, the stride of InstrumentStatusL2, and is 0 when begin
    /// is null. Example: begin 0x2000, end 0x20A8 gives 168 / 56 = 3.
    /// </summary>
    internal unsafe static uint cgp(std.fm* c)
    {
        return (uint)((int)(*(int*)((nint)c + 4u)) == 0 ? 0 : (*(int*)((nint)c + 8u) - (*(int*)((nint)c + 4u))) / 56);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cgs(std.hc* c, std.hc* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Inequality form of the compare, after the same owner check as cgu.
        return *(int*)((nint)c + 4u) != *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// Same range and owner rules as cge, applied to InstrumentStatusL2 elements.
    /// </summary>
    internal unsafe static std.hc* cgt(std.hc* c, FeedOS.Types.InstrumentStatusL2* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4u)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)c = (int)_Pvector;
        *(int*)((nint)c + 4u) = (int)_Ptr;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cgu(std.hc* c, std.hc* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) == *(int*)((nint)_Right + 4u);
    }

    internal unsafe static std.mt* cgv(std.mt* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Begin iterator over MarketCharacteristics elements, with the same end check as cgn.
    /// </summary>
    internal unsafe static std.gv* cgy(std.ff* c, std.gv* d)
    {
        FeedOS.Types.MarketCharacteristics* ptr = (FeedOS.Types.MarketCharacteristics*)(*(int*)((nint)c + 4u));
        *(int*)d = 0;
        if (!((nuint)(nint)ptr <= (uint)(*(int*)((nint)c + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    /// <summary>
    /// End iterator over MarketCharacteristics elements, with the same begin check as cgo.
    /// </summary>
    internal unsafe static std.gv* cgz(std.ff* c, std.gv* d)
    {
        FeedOS.Types.MarketCharacteristics* ptr = (FeedOS.Types.MarketCharacteristics*)(*(int*)((nint)c + 8u));
        *(int*)d = 0;
        if (!((uint)(*(int*)((nint)c + 4u)) <= (nuint)(nint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    internal unsafe static uint cha(std.ff* c)
    {
        // The stride here is 124 bytes: a 248-byte span gives 2 elements.
        return (uint)((int)(*(int*)((nint)c + 4u)) == 0 ? 0 : (*(int*)((nint)c + 8u) - (*(int*)((nint)c + 4u))) / 124);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chd(std.gv* c, std.gv* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) != *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// Begin iterator over MarketContent elements.
    /// </summary>
    internal unsafe static std.gy* che(std.fi* c, std.gy* d)
    {
        FeedOS.Types.MarketContent* ptr = (FeedOS.Types.MarketContent*)(*(int*)((nint)c + 4u));
        *(int*)d = 0;
        if (!((nuint)(nint)ptr <= (uint)(*(int*)((nint)c + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    /// <summary>
    /// End iterator over MarketContent elements.
    /// </summary>
    internal unsafe static std.gy* chf(std.fi* c, std.gy* d)
    {
        FeedOS.Types.MarketContent* ptr = (FeedOS.Types.MarketContent*)(*(int*)((nint)c + 8u));
        *(int*)d = 0;
        if (!((uint)(*(int*)((nint)c + 4u)) <= (nuint)(nint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)d = (int)c;
        *(int*)((nint)d + 4u) = (int)ptr;
        return d;
    }

    internal unsafe static uint chg(std.fi* c)
    {
        // The stride here is 20 bytes: a 100-byte span gives 5 elements.
        return (uint)((int)(*(int*)((nint)c + 4u)) == 0 ? 0 : (*(int*)((nint)c + 8u) - (*(int*)((nint)c + 4u))) / 20);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chj(std.gy* c, std.gy* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) != *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// Range-checked construction for MarketCharacteristics, following the same rules as cge.
    /// </summary>
    internal unsafe static std.gv* chk(std.gv* c, FeedOS.Types.MarketCharacteristics* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4u)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)c = (int)_Pvector;
        *(int*)((nint)c + 4u) = (int)_Ptr;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chl(std.gv* c, std.gv* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) == *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// Range-checked construction for MarketContent, following the same rules as cge.
    /// </summary>
    internal unsafe static std.gy* chm(std.gy* c, FeedOS.Types.MarketContent* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)c = 0;
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4u)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8u))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)c = (int)_Pvector;
        *(int*)((nint)c + 4u) = (int)_Ptr;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chn(std.gy* c, std.gy* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) == *(int*)((nint)_Right + 4u);
    }

    internal unsafe static std.ml* cho(std.ml* c)
    {
        *(int*)c = 0;
        return c;
    }

    internal unsafe static std.mp* chp(std.mp* c)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// The branch ID is converted; the four quantities go to the handler unchanged.
    /// </summary>
    internal unsafe static void chr(FeedOSManaged.ReferentialFeedback* c, uint requestID, FeedOS.Types.MarketBranchId* marketBranchId, uint currentQuantity, uint deletedQuantity, uint createdQuantity, uint modifiedQuantity)
    {
        FeedOSAPI.Types.MarketBranchId marketBranchId2 = FeedOSManaged.API.MarshalFeedOSToNetMarketBranchId(marketBranchId);
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_BranchBeginHandler(requestID, marketBranchId2, currentQuantity, deletedQuantity, createdQuantity, modifiedQuantity);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chx(std.co* c, std.co* _Right)
    {
        // Same container rule as the other compare helpers; returns true when the positions
        // differ.
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) != *(int*)((nint)_Right + 4u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool chy(std.co* c, std.co* _Right)
    {
        uint num = (uint)(*(int*)c);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)c + 4u) == *(int*)((nint)_Right + 4u);
    }

    /// <summary>
    /// The request lifecycle callbacks below differ only in the event raised. Failed and aborted
    /// cast the return code enum to uint.
    /// </summary>
    internal unsafe static void cia(FeedOSManaged.RequestFeedback* c, uint requestID)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_RequestStarted(requestID);
    }

    internal unsafe static void cib(FeedOSManaged.RequestFeedback* c, uint requestID)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_RequestSucceeded(requestID);
    }

    internal unsafe static void cic(FeedOSManaged.RequestFeedback* c, uint requestID, FeedOS.ReturnCode_enum returnCode)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_RequestFailed(requestID, (uint)returnCode);
    }

    internal unsafe static void cid(FeedOSManaged.RequestFeedback* c, uint requestID, FeedOS.ReturnCode_enum returnCode)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)((nint)c + 4u));
        ((FeedOSManaged.Connection)gCHandle.Target).raise_RequestAborted(requestID, (uint)returnCode);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cie()
    {
        // True once the dllmain reason holds anything other than uint.MaxValue.
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cif()
    {
        return __native_dllmain_reason == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cig()
    {
        return __native_dllmain_reason == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cih()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cii()
    {
        // True if the dllmain reason is unset, the vcclrit reason is set, or the dllmain reason is
        // neither 0 nor 1.
        return __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1 && __native_dllmain_reason != 0);
    }

    /// <summary>
    /// Ignores the cookie and always returns 0.
    /// </summary>
    internal unsafe static int cij(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cim()
    {
        // Combines cik and cil with the aoh and aoj flags and the startup state; the second branch
        // also requires an uninitialized startup state.
        return (cik() && !aoh) || (cil() && !aoj && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cin()
    {
        return aoi;
    }

    /// <summary>
    /// This and the next six methods each return one field to 0, false or Uninitialized.
    /// </summary>
    internal static void cip()
    {
        anz = 0;
    }

    internal static void ciq()
    {
        ano = 0;
    }

    internal static void cir()
    {
        ant = false;
    }

    internal static void cis()
    {
        aoc = Progress.State.Uninitialized;
    }

    internal static void cit()
    {
        anw = Progress.State.Uninitialized;
    }

    internal static void ciu()
    {
        aof = Progress.State.Uninitialized;
    }

    internal static void civ()
    {
        anr = Progress.State.Uninitialized;
    }

    internal unsafe static void cix(LanguageSupport* c)
    {
        // The message is stored before cio runs, so a failure inside it is reported with this text
        // when cjo reads the slot.
        cjn((zf*)c, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        cio();
    }

    [DebuggerStepThrough]
    internal unsafe static void cjb(LanguageSupport* c)
    {
        cjn((zf*)c, "The C++ module failed to load during registration for the unload events.\n");
        // The text is set before registering cjg, so a failure during registration is reported
        // with this stage.
        cmv(new EventHandler(cjg));
    }

    internal static void cjd()
    {
        _app_exit_callback();
    }

    internal unsafe static int cje(void* cookie)
    {
        // Runs the exit callback and clears aoh. When aos is set, it also calls _cexit and returns
        // the startup state to uninitialized. aoj is cleared in every case, and 0 is always
        // returned.
        _exit_callback();
        aoh = false;
        if (aos)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            aos = false;
        }
        aoj = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void cjg(object source, EventArgs arguments)
    {
        // Does nothing unless anz is nonzero; Exchange makes repeated or concurrent calls skip the
        // body after the first.
        if (anz != 0 && Interlocked.Exchange(ref ano, 1) == 0)
        {
            // The result of the decrement is captured before the callback runs, so cjf runs only
            // when this call took aok to zero.
            bool flag = Interlocked.Decrement(ref aok) == 0;
            _app_exit_callback();
            if (flag)
            {
                cjf();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void cjh(LanguageSupport* c, Exception innerException)
    {
        try
        {
            // Undoes the increment made in cji. cjf runs only when the counter reaches zero, in
            // which case cleanup errors are forwarded with the original exception.
            bool flag = Interlocked.Decrement(ref aok) == 0;
            cjd();
            if (flag)
            {
                cjf();
            }
        }
        catch (Exception ex) when (ex is not System.Runtime.CompilerServices.RuntimeWrappedException)
        {
            cmu(innerException, ex);
        }
        catch (System.Runtime.CompilerServices.RuntimeWrappedException)
        {
            cmu(innerException, null);
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void cji(LanguageSupport* c)
    {
        // Records whether aok was incremented, so the catch blocks call cjh to undo it only in
        // that case.
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            cjn((zf*)c, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and the flag update sit in a finally block of a constrained region, so
            // they are not split by an asynchronous interruption.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref aok);
                flag = true;
            }
            cjc(c);
        }
        catch (Exception ex) when (ex is not System.Runtime.CompilerServices.RuntimeWrappedException)
        {
            if (flag)
            {
                cjh(c, ex);
            }
            // Reports the message last stored by cjn, which names the stage that was reached.
            cms(cjo((zf*)c), ex);
        }
        catch (System.Runtime.CompilerServices.RuntimeWrappedException)
        {
            if (flag)
            {
                cjh(c, null);
            }
            cms(cjo((zf*)c), (Exception)null);
        }
    }

    internal unsafe static LanguageSupport* cjj(LanguageSupport* c)
    {
        cjl((zf*)c);
        return c;
    }

    internal unsafe static void cjk(LanguageSupport* c)
    {
        cjm((zf*)c);
    }

    [DebuggerStepThrough]
    internal unsafe static zf* cjl(zf* c)
    {
        // Allocates a normal handle with no target. Its address is stored as a 32-bit int in the
        // first word of c.
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)c = (int)intPtr.ToPointer();
        return c;
    }

    [DebuggerStepThrough]
    internal unsafe static void cjm(zf* c)
    {
        // Frees the handle and zeroes the word, so later reads see no handle. cjl must have
        // allocated it.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)c);
        gCHandle.Free();
        *(int*)c = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static zf* cjn(zf* c, string t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)c);
        // Replaces the handle's target in place; the handle word itself does not change.
        gCHandle.Target = t;
        return c;
    }

    internal unsafe static string cjo(zf* c)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)c);
        // Returns whatever string cjn last stored, or null if none has been stored.
        return (string)gCHandle.Target;
    }

    internal unsafe static void cju()
    {
        _atexit_m_appdomain(&cjv);
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cjy()
    {
        // Calls cjq only when cjr is false, then asks cjr again and returns that answer.
        if (!cjr())
        {
            cjq();
        }
        return cjr();
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        // Returns 1 only when cjy succeeds. In that case it sets up a 128-byte block with 32
        // slots, begin and end equal, and the begin pointer encoded.
        bool flag = true;
        int num = 0;
        if (cjy() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            aoz = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            apa = aoz;
            aoy = 32u;
            num = 1;
        }
        return num;
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        // Same setup as _initatexit_m but for the app-domain list. The result is 1 even when cjy
        // fails and nothing is allocated.
        if (cjy() == (bool)true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal unsafe static void cjz(__mbctype_initializer_teardown_mapping* c, object value)
    {
        *(int*)c = 0;
        // The word is zeroed before ckd stores anything, so a failure in ckd leaves it empty.
        ckd(c, value);
    }

    [DebuggerStepThrough]
    internal unsafe static ValueType ckc(__mbctype_initializer_teardown_mapping* c)
    {
        // A nonzero word is read as a GCHandle address and returned boxed; zero returns null.
        uint num = (uint)(*(int*)c);
        if (num != 0)
        {
            nint intPtr = (nint)new IntPtr(num);
            return GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle cke()
    {
        // Module handle of the module that defines ThisModule, used by ckf to resolve tokens.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ckf(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = cke();
        // The pointer value is treated as a metadata method token, resolved in this module, and
        // the method's entry point is returned.
        return (delegate*<void*>)moduleHandle.ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }
}

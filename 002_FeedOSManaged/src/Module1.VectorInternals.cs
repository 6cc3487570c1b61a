/*
 * These are low-level helpers that work directly on native memory laid out at fixed byte offsets,
 * with pointers held as 32-bit values. Several feedback objects keep a GCHandle at offset 4, which
 * they free and zero, and some of them also delete themselves. Vector-like blocks hold three
 * pointers at offsets 4, 8 and 12: first element, end of the used elements, and end of storage.
 * Size, capacity and iterator distance are all found by dividing a byte difference by the element
 * stride: 32 for TagNumAndValue, 36 for PolymorphicInstrumentCode, 60 for MarketBranchId and 2 for
 * ushort. Iterators are two words, the owning container followed by the element pointer, and any
 * bad range goes to _invalid_parameter_noinfo.
 */
using System;
using System.Runtime.InteropServices;
using FeedOS;
using FeedOS.Network;
using FeedOS.Types;
using FeedOSManaged;

internal partial class Module1 {
    /// <summary>
    /// Passes the Socket embedded at byte 592 of the server to cmh together with the buffer. Only a
    /// zero result from cmh maps to return code 0; every other result maps to 1.
    /// </summary>
    internal static unsafe ReturnCode_enum bxw(TCPProxyServer* server, void* buffer, uint length) {
        ReturnCode_enum code = (ReturnCode_enum)(cmh((Socket*)((nint)server + 592L), buffer, length) == 0u ? 0 : 1L);
        return code;
    }
    /// <summary>
    /// Frees the GCHandle whose value sits at offset 4 and zeroes that slot so it is not freed a
    /// second time. Bit 0 of flags decides whether self is also released with delete, and self is
    /// returned in both cases. If the memory is deleted, the caller must not use the returned
    /// pointer.
    /// </summary>
    internal static unsafe void* bya(ConnectionFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num  = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for a RequestFeedback: free and zero the handle at offset 4, then
    /// delete self only when flags bit 0 is set.
    /// </summary>
    internal static unsafe void* byb(RequestFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for a FeedStatusFeedback. For example, flags 0 only releases the
    /// handle, while flags 1 also deletes the object.
    /// </summary>
    internal static unsafe void* byc(FeedStatusFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for a ReferentialFeedback. The handle slot is zeroed before a possible
    /// delete, so memory that is kept never holds a stale handle.
    /// </summary>
    internal static unsafe void* byd(ReferentialFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for an InstrumentsFeedback. Only bit 0 of flags is tested, so any other
    /// bits have no effect.
    /// </summary>
    internal static unsafe void* bye(InstrumentsFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for a MarketsFeedback: free and clear the handle, and delete self only
    /// when flags bit 0 is set.
    /// </summary>
    internal static unsafe void* byf(MarketsFeedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for an L1Feedback.
    /// </summary>
    internal static unsafe void* byg(L1Feedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Same sequence as bya for an L2Feedback.
    /// </summary>
    internal static unsafe void* byh(L2Feedback* self, uint flags) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
        if((flags & 1U) != (uint)0) {
            delete(self);
        }
        return self;
    }
    /// <summary>
    /// Frees and zeroes the GCHandle at offset 4 but never deletes the object, so the memory stays
    /// owned by the caller. The slot must hold a live handle, because casting zero back to a
    /// GCHandle and freeing it is not a valid release.
    /// </summary>
    internal static unsafe void byi(ConnectionFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for a RequestFeedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byj(RequestFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for a FeedStatusFeedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byk(FeedStatusFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for a ReferentialFeedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byl(ReferentialFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for an InstrumentsFeedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void bym(InstrumentsFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for a MarketsFeedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byn(MarketsFeedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for an L1Feedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byo(L1Feedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Handle-only release for an L2Feedback, with the same rule as byi.
    /// </summary>
    internal static unsafe void byp(L2Feedback* self) {
        uint* num = (uint*)((nint)self + 4L);
        IntPtr intPtr = new IntPtr(*(int*)num);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)num = 0;
    }
    /// <summary>
    /// Sets the first, last and end pointers to zero, which leaves an empty vector with no storage.
    /// Nothing is freed, so calling this on a vector that owns a buffer loses that buffer.
    /// </summary>
    internal static unsafe std.bp* azm(std.bp* vector) {
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
        return vector;
    }
    /// <summary>
    /// Zeroes the three pointers of a std.er vector, the same way azm does.
    /// </summary>
    internal static unsafe std.er* bai(std.er* vector) {
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
        return vector;
    }
    /// <summary>
    /// Zeroes the three pointers of a std.fb vector, the same way azm does.
    /// </summary>
    internal static unsafe std.fb* bch(std.fb* vector) {
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
        return vector;
    }
    /// <summary>
    /// Zeroes the three pointers of a std.fh vector, the same way azm does.
    /// </summary>
    internal static unsafe std.fh* byt(std.fh* vector) {
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
        return vector;
    }
    /// <summary>
    /// Empties a MarketBranchId vector that has storage. It first passes [first, last) to cbo, then
    /// deletes the buffer, then zeroes all three pointers. A vector whose first pointer is already
    /// zero is only reset.
    /// </summary>
    internal static unsafe void byu(std.fh* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        if(num != (uint)0) {
            cbo((MarketBranchId*)num, (MarketBranchId*)*(int*)((nint)vector + 8L), (std.jq*)vector);
            delete((void*)*(int*)((nint)vector + 4L));
        }
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
    }
    /// <summary>
    /// Returns the element count as (last - first) / 60. For example, first 1000 and last 1120 give
    /// 2. A vector with no buffer returns 0.
    /// </summary>
    internal static unsafe uint byv(std.fh* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        int result;
        if(num == (uint)0) {
            result = 0;
        } else {
            result = (*(int*)((nint)vector + 8L) - (int)num) / 60;
        }
        return (uint)result;
    }
    /// <summary>
    /// Frees the GCHandle stored in the first word of root and zeroes that word, so the handle
    /// cannot be freed twice through this slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void byx(uz* root) {
        IntPtr intPtr = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)intPtr;
        gcHandle.Free();
        *(int*)root = 0;
    }
    /// <summary>
    /// Returns the capacity of a TagNumAndValue vector, computed from the end pointer: (end -
    /// first) &gt;&gt; 5, which is a division by the 32-byte stride. For example, 128 bytes of
    /// storage give 4.
    /// </summary>
    internal static unsafe uint byy(std.bp* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        int result;
        if(num == (uint)0) {
            result = 0;
        } else {
            result = (*(int*)((nint)vector + 12L) - (int)num) >> 5;
        }
        return (uint)result;
    }
    /// <summary>
    /// Builds a begin iterator of the form {vector, first}. The iterator is cleared first, and
    /// first must not lie past last, or _invalid_parameter_noinfo is called.
    /// </summary>
    internal static unsafe std.bz* azo(std.bp* vector, std.bz* iterator) {
        TagNumAndValue* value = (TagNumAndValue*)*(int*)((nint)vector + 4L);
        *(int*)iterator = 0;
        if(!((nuint)value <= (uint)(*(int*)((nint)vector + 8L)))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// Builds an end iterator of the form {vector, last}, using the same first &lt;= last check as
    /// azo.
    /// </summary>
    internal static unsafe std.bz* azp(std.bp* vector, std.bz* iterator) {
        TagNumAndValue* value = (TagNumAndValue*)*(int*)((nint)vector + 8L);
        *(int*)iterator = 0;
        if((uint)(*(int*)((nint)vector + 4L)) > (nuint)value) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// Returns self unchanged; there is nothing to initialise.
    /// </summary>
    internal static unsafe std.hv* bfb(std.hv* self) {
        return self;
    }
    /// <summary>
    /// Returns the capacity of a PolymorphicInstrumentCode vector as (end - first) / 36. For
    /// example, 72 bytes of storage give 2.
    /// </summary>
    internal static unsafe uint bzb(std.er* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        int result;
        if(num == (uint)0) {
            result = 0;
        } else {
            result = (*(int*)((nint)vector + 12L) - (int)num) / 0x24;
        }
        return (uint)result;
    }
    /// <summary>
    /// Begin iterator for the PolymorphicInstrumentCode vector, built with the same check and
    /// layout as azo.
    /// </summary>
    internal static unsafe std.ch* bak(std.er* vector, std.ch* iterator) {
        PolymorphicInstrumentCode* value = (PolymorphicInstrumentCode*)*(int*)((nint)vector + 4L);
        *(int*)iterator = 0;
        if(!((nuint)value <= (uint)(*(int*)((nint)vector + 8L)))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// End iterator for the PolymorphicInstrumentCode vector, built with the same check and layout
    /// as azp.
    /// </summary>
    internal static unsafe std.ch* bal(std.er* vector, std.ch* iterator) {
        PolymorphicInstrumentCode* value = (PolymorphicInstrumentCode*)*(int*)((nint)vector + 8L);
        *(int*)iterator = 0;
        if((uint)(*(int*)((nint)vector + 4L)) > (nuint)value) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.ie* bfz(std.ie* self) {
        return self;
    }
    /// <summary>
    /// Returns the capacity of a ushort vector as (end - first) &gt;&gt; 1. For example, 10 bytes
    /// of storage give 5.
    /// </summary>
    internal static unsafe uint bze(std.fb* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        int result;
        if(num == (uint)0) {
            result = 0;
        } else {
            result = (*(int*)((nint)vector + 12L) - (int)num) >> 1;
        }
        return (uint)result;
    }
    /// <summary>
    /// Writes *_Val into _Count consecutive ushorts starting at _Ptr and returns the pointer just
    /// past them. For example, _Count 3 returns _Ptr plus 6 bytes. A zero _Count writes nothing and
    /// returns _Ptr.
    /// </summary>
    internal static unsafe ushort* bzg(std.fb* vector, ushort* _Ptr, uint _Count, ushort* _Val) {
        uint num = _Count;
        ushort* ptr = _Ptr;
        if((uint)0 < _Count) {
            do {
                *ptr = *_Val;
                num--;
                ptr = (ushort*)((nint)ptr + 2L);
            }while(num > (uint)0);
        }
        return (ushort*)((int)(_Count * 2U) + (nint)_Ptr);
    }
    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.je* bih(std.je* self) {
        return self;
    }
    /// <summary>
    /// Returns self and ignores other, so no data is copied from other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.nn* bzh(std.nn* self, std.nn* other) {
        return self;
    }
    /// <summary>
    /// Returns the capacity of a MarketBranchId vector, computed from the end pointer: (end -
    /// first) / 60. By contrast, byv uses the last pointer and so gives the element count.
    /// </summary>
    internal static unsafe uint bzi(std.fh* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        int result;
        if(num == (uint)0) {
            result = 0;
        } else {
            result = (*(int*)((nint)vector + 12L) - (int)num) / 60;
        }
        return (uint)result;
    }
    /// <summary>
    /// Begin iterator {vector, first} for the MarketBranchId vector, checked the same way as azo.
    /// </summary>
    internal static unsafe std.dl* bzj(std.fh* vector, std.dl* iterator) {
        MarketBranchId* value = (MarketBranchId*)*(int*)((nint)vector + 4L);
        *(int*)iterator = 0;
        if(!((nuint)value <= (uint)(*(int*)((nint)vector + 8L)))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// End iterator {vector, last} for the MarketBranchId vector, checked the same way as azp.
    /// </summary>
    internal static unsafe std.dl* bzk(std.fh* vector, std.dl* iterator) {
        MarketBranchId* value = (MarketBranchId*)*(int*)((nint)vector + 8L);
        *(int*)iterator = 0;
        if((uint)(*(int*)((nint)vector + 4L)) > (nuint)value) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4L) = (int)value;
        return iterator;
    }
    /// <summary>
    /// Resets the vector and then allocates room for _Capacity elements through caa. It sets first
    /// and last to the new buffer and end to buffer + _Capacity * 60. For example, a capacity of 2
    /// puts end 120 bytes past first. A capacity of 0 allocates nothing and returns false. A
    /// capacity above the limit that bzv reports calls bzy before allocating. Any existing buffer
    /// is overwritten without being freed.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool bzm(std.fh* vector, uint _Capacity) {
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
        if(_Capacity == (uint)0) {
            return false;
        }
        if(_Capacity > 71582788U) {
            bzy();
        }
        MarketBranchId* intPtr = caa((std.jq*)vector, _Capacity);
        *(int*)((nint)vector + 4L) = (int)intPtr;
        *(int*)((nint)vector + 8L) = (int)intPtr;
        *(int*)((nint)vector + 12L) = (int)((int)_Capacity * 60 + (nint)intPtr);
        return true;
    }
    /// <summary>
    /// Same teardown as byu: cbo over the used elements, delete the buffer, then zero the pointers.
    /// </summary>
    internal static unsafe void bzn(std.fh* vector) {
        uint num = (uint)(*(int*)((nint)vector + 4L));
        if(num != (uint)0) {
            cbo((MarketBranchId*)num, (MarketBranchId*)*(int*)((nint)vector + 8L), (std.jq*)vector);
            delete((void*)*(int*)((nint)vector + 4L));
        }
        *(int*)((nint)vector + 4L) = 0;
        *(int*)((nint)vector + 8L) = 0;
        *(int*)((nint)vector + 12L) = 0;
    }
    /// <summary>
    /// Returns self and ignores the allocator argument.
    /// </summary>
    internal static unsafe std.ll* bzp(std.ll* self, std.jq* _Al) {
        return self;
    }
    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.jq* bjp(std.jq* self) {
        return self;
    }
    /// <summary>
    /// Builds an iterator {_Pvector, _Ptr} after checking that the container is non-null and that
    /// first &lt;= _Ptr &lt;= last. Any failure calls _invalid_parameter_noinfo. The bounds allow
    /// _Ptr to equal last, which is the end position.
    /// </summary>
    internal static unsafe std.gx* bzq(std.gx* iterator, MarketBranchId* _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if(_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4L)) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 8L))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// Clears the first word of self and returns it.
    /// </summary>
    internal static unsafe std.mn* bzr(std.mn* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Maximum MarketBranchId count, matching the limit in bzm. At this count, count * 60 is
    /// 4,294,967,280, which is just below 2^32.
    /// </summary>
    internal static unsafe uint bzv(std.fh* vector) {
        return 71582788U;
    }
    /// <summary>
    /// Forwards the range [_First, _Last) to cbo, using the vector as the allocator argument.
    /// </summary>
    internal static unsafe void bzw(std.fh* vector, MarketBranchId* _First, MarketBranchId* _Last) {
        cbo(_First, _Last, (std.jq*)vector);
    }
    /// <summary>
    /// Releases _Ptr with delete. The element count is ignored.
    /// </summary>
    internal unsafe static void bzz(std.jq* allocator, MarketBranchId* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Checked iterator construction for TagNumAndValue, using the same null and bounds rules as
    /// bzq.
    /// </summary>
    internal static unsafe std.bz* cab(std.bz* iterator, TagNumAndValue* _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if(_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4L)) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 8L))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// Returns the distance in elements between two iterators as a byte difference &gt;&gt; 5. Both
    /// iterators must name the same non-null container. For example, pointers 64 bytes apart give
    /// 2.
    /// </summary>
    internal static unsafe int cad(std.bz* iterator, std.bx* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) >> 5;
    }
    /// <summary>
    /// Checked iterator construction for PolymorphicInstrumentCode, using the same rules as bzq.
    /// </summary>
    internal static  unsafe std.ch* cae(std.ch* iterator, PolymorphicInstrumentCode* _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if(_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4L)) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 8L))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// Distance in PolymorphicInstrumentCode elements: the byte difference divided by 36, after the
    /// same-container check.
    /// </summary>
    internal static unsafe int cag(std.ch* iterator, std.cg* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 36;
    }
    /// <summary>
    /// Distance in ushort elements: the byte difference &gt;&gt; 1, after the same-container check.
    /// </summary>
    internal static unsafe int cai(std.db* iterator, std.da* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) >> 1;
    }
    /// <summary>
    /// Checked iterator construction for MarketBranchId, using the same rules as bzq.
    /// </summary>
    internal static unsafe std.dl* caj(std.dl* iterator, MarketBranchId* _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;
        if(_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4L)) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(int*)((nint)_Pvector + 8L))) {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((nint)iterator + 4L) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// Distance in MarketBranchId elements: the byte difference divided by 60. For example, 180
    /// bytes give 3.
    /// </summary>
    internal static unsafe int cal(std.dl* iterator, std.gx* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 60;
    }
    /// <summary>
    /// Same check and 36-byte division as cag, applied to two std.cg iterators.
    /// </summary>
    internal static unsafe int cam(std.cg* iterator, std.cg* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 36;
    }
    /// <summary>
    /// Same check and 2-byte division as cai, applied to two std.da iterators.
    /// </summary>
    internal static unsafe int can(std.da* iterator, std.da* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) >> 1;
    }
    /// <summary>
    /// Same check and 32-byte division as cad, applied to two std.bx iterators.
    /// </summary>
    internal static unsafe int cao(std.bx* iterator, std.bx* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) >> 5;
    }
    /// <summary>
    /// Allocator limit for MarketBranchId, equal to the value bzv returns.
    /// </summary>
    internal static unsafe uint cap(std.jq* allocator) {
        return 71582788U;
    }
    /// <summary>
    /// Same check and 60-byte division as cal, applied to two std.gx iterators.
    /// </summary>
    internal static unsafe int caq(std.gx* iterator, std.gx* _Right) {
        uint num = (uint)(*(int*)iterator);
        if(num == (uint)0 || (int)num != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)iterator + 4L) - *(int*)((nint)_Right + 4L)) / 60;
    }
    /// <summary>
    /// Zeroes the short at offset 0, the double at offset 16 and the int at offset 24 of one
    /// TagNumAndValue. Other bytes are not written.
    /// </summary>
    internal static unsafe void caz(TagNumAndValue* value) {
        *(short*)value = 0;
        *(double*)((nint)value + 8L + 8L) = 0.0;
        *(int*)((nint)value + 8L + 16L) = 0;
    }
    /// <summary>
    /// Zeroes the leading short and runs clj on the std.bm members at offsets 4 and 32.
    /// </summary>
    internal static unsafe void cba(MarketBranchId* value) {
        *(short*)value = 0;
        clj((std.bm*)((nint)value + 4L));
        clj((std.bm*)((nint)value + 32L));
    }
    /// <summary>
    /// Writes *_Val into _Count ushorts starting at _First. Unlike bzg, nothing is returned. The
    /// count is tested before the do-while loop, so a count of 0 touches no memory.
    /// </summary>
    internal static unsafe void cbd(ushort* _First, uint _Count, ushort* _Val, std.je* _Al) {
        uint num = _Count;
        ushort* ptr = _First;
        if((uint)0 < _Count) {
            do {
                *ptr = *_Val;
                num--;
                ptr = (ushort*)((nint)ptr + 2L);
            }while(num > (uint)0);
        }
    }
    /// <summary>
    /// Fills [_First, _Last) with copies of _Val using a 32-byte stride. The short is copied
    /// directly and the Any at offset 8 goes through clc. The range must be a whole number of
    /// elements, because the loop stops only when ptr equals _Last exactly.
    /// </summary>
    internal static unsafe void cbg(TagNumAndValue* _First, TagNumAndValue* _Last, TagNumAndValue* _Val) {
        TagNumAndValue* ptr = _First;
        if(_First != _Last) {
            Any* intPtr = (Any*)((nint)_Val + 8L);
            do {
                *(short*)ptr = *(short*)_Val;
                clc((Any*)((nint)ptr + 8L), intPtr);
                ptr = (TagNumAndValue*)((nint)ptr + 32L);
            }while(ptr != _Last);
        }
    }
    /// <summary>
    /// Copies [_First, _Last) backward so that the copy ends at _Dest, and returns the new start,
    /// which is _Dest minus the count * 32. Going from the last element down lets the target
    /// overlap the source at a higher address without overwriting elements not yet read. num is the
    /// fixed byte shift added to each source pointer. For example, two elements give a return value
    /// 64 bytes below _Dest.
    /// </summary>
    internal static unsafe TagNumAndValue* cbh(TagNumAndValue *_First, TagNumAndValue *_Last, TagNumAndValue* _Dest) {
        TagNumAndValue* intPtr = (TagNumAndValue*)((nint)_Dest - ((nint)_Last - (nint)_First >> 5) * 32L);
        TagNumAndValue* ptr = _Last;
        if(_First != _Last) {
            int num = (int)((nint)_Dest - (nint)_Last);
            do {
                ptr = (TagNumAndValue*)((nint)ptr - 32L);
                *(short*)(num + (nint)ptr) = *(short*)ptr;
                Any* intPtr2 = (Any*)((nint)ptr + 8L);
                clc((Any*)(num + (nint)intPtr2), intPtr2);
            }while(ptr != _First);
        }
        return intPtr;
    }
    /// <summary>
    /// Fills [_First, _Last) with copies of _Val using a 36-byte stride. The int at 0 and the short
    /// at 4 are copied directly, and the std.bm at 8 is copied through cki.
    /// </summary>
    internal static unsafe void cbj(PolymorphicInstrumentCode* _First, PolymorphicInstrumentCode* _Last, PolymorphicInstrumentCode* _Val) {
        PolymorphicInstrumentCode* ptr = _First;
        if(_First != _Last) {
            LocalInstrumentCode* intPtr = (LocalInstrumentCode*)((nint)_Val + 4L);
            std.bm* intPtr2 = (std.bm*)((nint)intPtr + 4L);
            do {
                *(int*)ptr = *(int*)_Val;
                PolymorphicInstrumentCode* intPtr3 = (PolymorphicInstrumentCode*)((nint)ptr + 4L);
                *(short*)intPtr3 = *(short*)intPtr;
                cki((std.bm*)((nint)intPtr3 + 4L), intPtr2);
                ptr = (PolymorphicInstrumentCode*)((nint)ptr + 36L);
            }while(ptr != _Last);
        }
    }
    /// <summary>
    /// Copies the ushorts in [_First, _Last) to _Ptr with memmove_s, which handles overlap. It
    /// returns _Ptr plus the count. For example, 4 elements make an 8-byte copy, and the result is
    /// _Ptr + 8 bytes. An empty range skips the call.
    /// </summary>
    internal static unsafe ushort* cbl(std.fb *vector, ushort *_First, ushort *_Last, ushort *_Ptr) {
        int num;
        uint num2 = (uint)(int)((nint)_Last - (nint)_First >> 1);
        num = (int)num2 * 2;
        nint result = num + (nint)_Ptr;
        if(num2 > (uint)0) {
            memmove_s((void*)_Ptr, (uint)num, (void*)_First, (uint)num);
        }
        return (ushort*)result;
    }
    /// <summary>
    /// Writes *_Val into each ushort from _First up to, but not including, _Last.
    /// </summary>
    internal static unsafe void cbm(ushort* _First, ushort* _Last, ushort* _Val) {
        ushort* ptr = _First;
        if(_First != _Last) {
            do {
                *ptr = *_Val;
                ptr = (ushort*)((nint)ptr + 2L);
            }while(ptr != _Last);
        }
    }
    /// <summary>
    /// Moves the ushorts in [_First, _Last) so that they end at _Dest, and returns the start of the
    /// copy. For example, 3 elements give _Dest minus 6 bytes. memmove_s makes an overlapping
    /// source safe.
    /// </summary>
    internal static unsafe ushort* cbn(ushort* _First, ushort* _Last, ushort* _Dest) {
        int num;
        ushort* result;
        int num2 = (int)((nint)_Last - (nint)_First >> 1);
        num = num2 * 2;
        result = (ushort*)((nint)_Dest - num);
        if(num2 > 0) {
            memmove_s(result, (uint)num, _First, (uint)num);
        }
        return result;
    }
    /// <summary>
    /// Fills [_First, _Last) with copies of _Val using a 60-byte stride. The short at 0 is copied
    /// directly, and the std.bm members at 4 and at 32 go through cki. intPtr3 - 28 is offset 4.
    /// </summary>
    internal static unsafe void cbq(MarketBranchId *_First, MarketBranchId *_Last, MarketBranchId* _Val) {
        MarketBranchId* ptr = _First;
        if(_First != _Last) {
            std.bm* intPtr = (std.bm*)((nint)_Val + 4L);
            std.bm* intPtr2 = (std.bm*)((nint)_Val + 32L);
            do {
                *(short*)ptr = *(short*)_Val;
                MarketBranchId* intPtr3 = (MarketBranchId*)((nint)ptr + 32L);
                cki((std.bm*)((nint)intPtr3 - 28L), intPtr);
                cki((std.bm*)intPtr3, intPtr2);
                ptr = (MarketBranchId*)((nint)ptr + 60L);
            }while(ptr != _Last);
        }
    }
    /// <summary>
    /// Reads the pointer stored at _It as a 32-bit value.
    /// </summary>
    internal static unsafe TagNumAndValue* cbt(TagNumAndValue** _It) {
        return (TagNumAndValue*)*(int*)_It;
    }
    /// <summary>
    /// Returns tag unchanged; the two range pointers are not read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* cbu(std.random_access_iterator_tag* tag, TagNumAndValue** first, TagNumAndValue** last) {
        return tag;
    }
    /// <summary>
    /// Reads the pointer stored at _It, the same way cbt does.
    /// </summary>
    internal static unsafe PolymorphicInstrumentCode* cbw(PolymorphicInstrumentCode** _It) {
        return (PolymorphicInstrumentCode*)*(int*)_It;
    }
    /// <summary>
    /// Returns tag unchanged.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* cbx(std.random_access_iterator_tag* tag, PolymorphicInstrumentCode** first, PolymorphicInstrumentCode** last) {
        return tag;
    }
    /// <summary>
    /// Reads the pointer stored at _It, the same way cbt does.
    /// </summary>
    internal static unsafe ushort* cbz(ushort** _It) {
        return (ushort*)*(int*)_It;
    }
    /// <summary>
    /// Returns tag unchanged.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* cca(std.random_access_iterator_tag* tag, ushort** first, ushort** last) {
        return tag;
    }
    /// <summary>
    /// Same memmove_s copy as cbl: the ushort range is written to _Dest and the return value is
    /// _Dest plus the count. _Al is not used.
    /// </summary>
    internal static unsafe ushort* ccb(ushort* _First, ushort *_Last, ushort* _Dest, std.je* _Al) {
        int num;
        uint num2 = (uint)(int)((nint)_Last - (nint)_First >> 1);
        num = (int)num2 * 2;
        nint result = num + (nint)_Dest;
        if(num2 > (uint)0) {
            memmove_s((void*)_Dest, (uint)num, (void*)_First, (uint)num);
        }
        return (ushort*)result;
    }
    /// <summary>
    /// Same count-driven ushort fill as cbd. The trailing tag arguments are not read.
    /// </summary>
    internal static unsafe void cce(ushort* _First, uint _Count, ushort* _Val, std.je* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        uint num = _Count;
        ushort* ptr = _First;
        if((uint)0 < _Count) {
            do {
                *ptr = *_Val;
                num--;
                ptr = (ushort*)((nint)ptr + 2L);
            }while(num > (uint)0);
        }
    }
    /// <summary>
    /// Reads the pointer stored at _It, the same way cbt does.
    /// </summary>
    internal static unsafe MarketBranchId* ccf(MarketBranchId** _It) {
        return (MarketBranchId*)*(int*)_It;
    }
    /// <summary>
    /// Returns tag unchanged.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* ccg(std.random_access_iterator_tag* tag, MarketBranchId** first, MarketBranchId** last) {
        return tag;
    }
    /// <summary>
    /// Returns a default-initialised tag; first and last are not read.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag cch(MarketBranchId **first, MarketBranchId** last) {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }
    /// <summary>
    /// Same fill as cbg, but it advances _First itself instead of using a copy of it.
    /// </summary>
    internal static unsafe void cck(TagNumAndValue* _First, TagNumAndValue* _Last, TagNumAndValue* _Val) {
        if(_First != _Last) {
            Any* intPtr = (Any*)((nint)_Val + 8L);
            do {
                *(short*)_First = *(short*)_Val;
                clc((Any*)((nint)_First + 8L), intPtr);
                _First = (TagNumAndValue*)((nint)_First + 32L);
            }while(_First != _Last);
        }
    }
    /// <summary>
    /// Returns a default-initialised tag without reading the iterator.
    /// </summary>
    internal static unsafe std._Undefined_move_tag ccl(TagNumAndValue** iterator) {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }
    /// <summary>
    /// Same backward copy as cbh: the result is _Dest minus the count * 32. The tag parameters do
    /// not affect the work.
    /// </summary>
    internal static unsafe TagNumAndValue* ccm(TagNumAndValue *_First, TagNumAndValue *_Last, TagNumAndValue* _Dest, std.random_access_iterator_tag _First_dest_cat, std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
        TagNumAndValue *intPtr = (TagNumAndValue*)((nint)_Dest - ((nint)_Last - (nint)_First >> 5) * 32L);
        TagNumAndValue* ptr = _Last;
        if(_First != _Last) {
            int num = (int)((nint)_Dest - (nint)_Last);
            do {
                ptr = (TagNumAndValue*)((nint)ptr - 32L);
                *(short*)(num + (nint)ptr) = *(short*)ptr;
                Any* intPtr2 = (Any*)((nint)ptr + 8L);
                clc((Any*)(num + (nint)intPtr2), intPtr2);
            }while(ptr != _First);
        }
        return intPtr;
    }
    /// <summary>
    /// Same 36-byte fill as cbj, advancing _First directly.
    /// </summary>
    internal static unsafe void cco(PolymorphicInstrumentCode *_First, PolymorphicInstrumentCode *_Last, PolymorphicInstrumentCode* _Val) {
        if(_First != _Last) {
            LocalInstrumentCode* intPtr = (LocalInstrumentCode*)((nint)_Val + 4L);
            std.bm* intPtr2 = (std.bm*)((nint)intPtr + 4L);
            do {
                *(int*)_First = *(int*)_Val;
                *(short*)((nint)_First + 4L) = *(short*)intPtr;
                cki((std.bm*)((nint)_First + 8L), intPtr2);
                _First = (PolymorphicInstrumentCode*)((nint)_First + 36L);
            }while(_First != _Last);
        }
    }
    /// <summary>
    /// Returns a default-initialised tag.
    /// </summary>
    internal static unsafe std._Undefined_move_tag ccp(PolymorphicInstrumentCode** iterator) {
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }
    /// <summary>
    /// Same as ccb: memmove_s of the ushort range to _Dest, returning _Dest plus the count.
    /// </summary>
    internal static unsafe ushort* ccr(ushort* _First, ushort *_Last, ushort* _Dest, std.je* _Al) {
        int num;
        uint num2 = (uint)(int)((nint)_Last - (nint)_First >> 1);
        num = (int)num2 * 2;
        nint result = num + (nint)_Dest;
        if(num2 > (uint)0) {
            memmove_s((void*)_Dest, (uint)num, (void*)_First, (uint)num);
        }
        return (ushort*)result;
    }
    /// <summary>
    /// Same ushort fill as cbm, advancing _First until it equals _Last. A range of odd byte length
    /// would never stop.
    /// </summary>
    internal static unsafe void ccs(ushort* _First, ushort* _Last, ushort* _Val) {
        if(_First != _Last) {
            do {
                *_First = *_Val;
                _First = (ushort*)((nint)_First + 2L);
            }while(_First != _Last);
        }
    }
}

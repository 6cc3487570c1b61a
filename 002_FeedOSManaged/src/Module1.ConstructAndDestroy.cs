/*
 * Provides low-level construct, copy, teardown and element-access helpers for FeedOS value types,
 * working on raw pointers and fixed byte offsets. Copy-construct helpers take a destination and a
 * source, copy fields by offset or hand nested parts to other helpers, and wrap the work in a
 * try/finally so that a throw passes the target to delete before the exception propagates.
 * Teardown helpers reach the nested parts that need releasing, and the flag-taking variants then
 * free the whole block when bit 0 is set. Iterator helpers read the element pointer kept at byte
 * offset 4 of an iterator. The tag helpers return a scalar tag for uint and ushort ranges,
 * matching the memmove copies bts and buc, and a nonscalar tag for every other element type.
 */
using std;
using FeedOS;
using FeedOS.Network;
using FeedOS.Types;

internal partial class Module1
{
    /// <summary>
    /// Copy-constructs a 4-byte FOSInstrumentCode at _Ptr from _Val; the allocator argument is not
    /// read.
    /// </summary>
    unsafe internal static void bru(std.io* allocator, FOSInstrumentCode* _Ptr, FOSInstrumentCode* _Val)
    {
        // place keeps the target address so the failure path in finally can hand it to delete.
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            // A null target skips the copy but still counts as constructed, so nothing is deleted.
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            // Set only after the copy has finished; if anything above throws, it stays false and
            // the finally block runs the cleanup.
            constructed = true;
        }
        finally
        {
            // constructed is false only when the copy threw; delete then receives _Ptr and place,
            // and the exception keeps going up.
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Teardown for FOSInstrumentCode does nothing, because the value is a plain 4-byte field that
    /// bru copies bitwise.
    /// </summary>
    unsafe internal static void brv(std.io* allocator, FOSInstrumentCode* _Ptr)
    {
    }

    /// <summary>
    /// Forwards to buz with no null check and no try/finally, unlike bry; the allocator is not
    /// read.
    /// </summary>
    unsafe internal static void brw(std.iw* allocator, MarketAccessFeature* _Ptr, MarketAccessFeature* _Val)
    {
        buz(_Ptr, _Val);
    }

    /// <summary>
    /// Teardown forwards to bed; bva and bvq make the same call, so the three must stay in step.
    /// </summary>
    unsafe internal static void brx(std.iw* allocator, MarketAccessFeature* _Ptr)
    {
        bed(_Ptr);
    }

    /// <summary>
    /// Same guarded pattern as bru, but the copy is handed to axj; bvb repeats this body without
    /// the allocator argument.
    /// </summary>
    unsafe internal static void bry(std.iy* allocator, MarketAccessPermissions* _Ptr, MarketAccessPermissions* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                axj(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Teardown paired with bry; it calls bee, as bvc and bvr also do.
    /// </summary>
    unsafe internal static void brz(std.iy* allocator, MarketAccessPermissions* _Ptr)
    {
        bee(_Ptr);
    }

    /// <summary>
    /// Guarded copy that passes the pair to axn; bvd has the same body without the allocator.
    /// </summary>
    unsafe internal static void bsa(std.ja* allocator, MarketSheetEntryAndContext* _Ptr, MarketSheetEntryAndContext* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                axn(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Copies FOSMarketId as a single 16-bit value; the matching teardown bsd is empty.
    /// </summary>
    unsafe internal static void bsc(std.jc* allocator, FOSMarketId* _Ptr, FOSMarketId* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(ushort*)_Ptr = *(ushort*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void bsd(std.jc* allocator, FOSMarketId* _Ptr)
    {
    }

    /// <summary>
    /// Passes the pair straight to bvh, with no null guard or try/finally around it.
    /// </summary>
    unsafe internal static void bse(std.jg* allocator, FeedServiceStatus* _Ptr, FeedServiceStatus* _Val)
    {
        bvh(_Ptr, _Val);
    }

    /// <summary>
    /// Teardown reinterprets the FeedServiceStatus address as std.bm* and passes it to ckh. The
    /// code therefore relies on that layout starting at offset 0. bvi and bvt do the same.
    /// </summary>
    unsafe internal static void bsf(std.jg* allocator, FeedServiceStatus* _Ptr)
    {
        ckh((std.bm*)_Ptr);
    }

    /// <summary>
    /// Same reinterpretation for FeedHandlerDataRate; bvk and bvu repeat it.
    /// </summary>
    unsafe internal static void bsh(std.ji* allocator, FeedHandlerDataRate* _Ptr)
    {
        ckh((std.bm*)_Ptr);
    }

    /// <summary>
    /// Reads the element pointer stored 4 bytes into the iterator object. Every iterator accessor
    /// in this file uses that same offset, so a change to the iterator layout must be applied to
    /// all of them.
    /// </summary>
    unsafe internal static TagNumAndValue* bsi(std.bx* _It)
    {
        return *(TagNumAndValue**)((byte*)_It + 4);
    }

    unsafe internal static OrderBookEntry* bsj(std.ca* _It)
    {
        return *(OrderBookEntry**)((byte*)_It + 4);
    }

    unsafe internal static TradingSessionCharacteristics* bsk(std.cc* _It)
    {
        return *(TradingSessionCharacteristics**)((byte*)_It + 4);
    }

    unsafe internal static YMD_Date_packed* bsl(std.ce* _It)
    {
        return *(YMD_Date_packed**)((byte*)_It + 4);
    }

    unsafe internal static PolymorphicInstrumentCode* bsm(std.cg* _It)
    {
        return *(PolymorphicInstrumentCode**)((byte*)_It + 4);
    }

    unsafe internal static MarketBranchContent* bsn(std.ci* _It)
    {
        return *(MarketBranchContent**)((byte*)_It + 4);
    }

    unsafe internal static VariableIncrementPriceBand* bso(std.ck* _It)
    {
        return *(VariableIncrementPriceBand**)((byte*)_It + 4);
    }

    unsafe internal static std.bm* bsp(std.cm* _It)
    {
        return *(std.bm**)((byte*)_It + 4);
    }

    unsafe internal static FOSInstrumentCode* bsq(std.co* _It)
    {
        return *(FOSInstrumentCode**)((byte*)_It + 4);
    }

    unsafe internal static uint* bsr(std.cq* _It)
    {
        return *(uint**)((byte*)_It + 4);
    }

    unsafe internal static MarketAccessFeature* bss(std.cs* _It)
    {
        return *(MarketAccessFeature**)((byte*)_It + 4);
    }

    unsafe internal static MarketAccessPermissions* bst(std.cu* _It)
    {
        return *(MarketAccessPermissions**)((byte*)_It + 4);
    }

    unsafe internal static MarketSheetEntryAndContext* bsu(std.cw* _It)
    {
        return *(MarketSheetEntryAndContext**)((byte*)_It + 4);
    }

    unsafe internal static FOSMarketId* bsv(std.cy* _It)
    {
        return *(FOSMarketId**)((byte*)_It + 4);
    }

    unsafe internal static ushort* bsw(std.da* _It)
    {
        return *(ushort**)((byte*)_It + 4);
    }

    unsafe internal static FeedServiceStatus* bsx(std.dc* _It)
    {
        return *(FeedServiceStatus**)((byte*)_It + 4);
    }

    unsafe internal static FeedHandlerDataRate* bsy(std.de* _It)
    {
        return *(FeedHandlerDataRate**)((byte*)_It + 4);
    }

    /// <summary>
    /// Only the return type carries information; neither argument is read and the tag is an empty
    /// default value.
    /// </summary>
    unsafe internal static std._Nonscalar_ptr_iterator_tag bsz(std.bx* iterator, TagNumAndValue** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btb(std.ca* iterator, OrderBookEntry** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btd(std.cc* iterator, TradingSessionCharacteristics** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btf(std.ce* iterator, YMD_Date_packed** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag bth(std.cg* iterator, PolymorphicInstrumentCode** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btj(std.ci* iterator, MarketBranchContent** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btl(std.ck* iterator, VariableIncrementPriceBand** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btn(std.cm* iterator, std.bm** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btp(std.co* iterator, FOSInstrumentCode** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    /// <summary>
    /// Returns a scalar tag for uint pointers; bts takes this tag type.
    /// </summary>
    unsafe internal static std._Scalar_ptr_iterator_tag btr(std.cq* iterator, uint** pointer)
    {
        std._Scalar_ptr_iterator_tag tag = new std._Scalar_ptr_iterator_tag();
        return tag;
    }

    /// <summary>
    /// Copies the uint range from _First up to _Last into _Dest as one block and returns the end of
    /// the written range. Example: _First at 0x1000 and _Last at 0x100C are 12 bytes apart, which
    /// gives count 3, byteCount 12 and a return value of _Dest plus 12 bytes. memmove_s handles
    /// overlapping ranges. The allocator and both tags are not read.
    /// </summary>
    unsafe internal static uint* bts(uint* _First, uint* _Last, uint* _Dest, std.iq* allocator, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag)
    {
        // The byte difference shifted right by 2 is the element count; _Last must not come before
        // _First, or the uint cast turns the negative difference into a huge count.
        uint count = (uint)(int)((byte*)_Last - (byte*)_First >> 2);
        int byteCount = (int)count * 4;
        byte* end = (byte*)_Dest + byteCount;
        // For an empty range, no copy is made and _Dest itself is returned.
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (uint*)end;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btt(std.cs* iterator, MarketAccessFeature** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btv(std.cu* iterator, MarketAccessPermissions** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btx(std.cw* iterator, MarketSheetEntryAndContext** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag btz(std.cy* iterator, FOSMarketId** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Scalar_ptr_iterator_tag bub(std.da* iterator, ushort** pointer)
    {
        std._Scalar_ptr_iterator_tag tag = new std._Scalar_ptr_iterator_tag();
        return tag;
    }

    /// <summary>
    /// Same block copy for ushort. For example, pointers 6 bytes apart give count 3 after the shift
    /// by 1, byteCount 6, and a return value of _Dest plus 6 bytes.
    /// </summary>
    unsafe internal static ushort* buc(ushort* _First, ushort* _Last, ushort* _Dest, std.je* allocator, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((byte*)_Last - (byte*)_First >> 1);
        int byteCount = (int)count * 2;
        byte* end = (byte*)_Dest + byteCount;
        if (count > 0)
        {
            memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
        }
        return (ushort*)end;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag bud(std.dc* iterator, FeedServiceStatus** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    unsafe internal static std._Nonscalar_ptr_iterator_tag buf(std.de* iterator, FeedHandlerDataRate** pointer)
    {
        std._Nonscalar_ptr_iterator_tag tag = new std._Nonscalar_ptr_iterator_tag();
        return tag;
    }

    /// <summary>
    /// Teardown of TagNumAndValue through ayt; bvl makes the same call and then may free the block.
    /// </summary>
    unsafe internal static void bui(TagNumAndValue* _Ptr)
    {
        ayt(_Ptr);
    }

    /// <summary>
    /// Copies the 16-byte OrderBookEntry as two doubles, at offsets 0 and 8; its teardown buk is
    /// empty.
    /// </summary>
    unsafe internal static void buj(OrderBookEntry* _Ptr, OrderBookEntry* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(double*)_Ptr = *(double*)_Val;
                *(double*)((byte*)_Ptr + 8) = *(double*)((byte*)_Val + 8);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void buk(OrderBookEntry* _Ptr)
    {
    }

    /// <summary>
    /// Guarded copy that delegates the field work to atr.
    /// </summary>
    unsafe internal static void bul(TradingSessionCharacteristics* _Ptr, TradingSessionCharacteristics* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                atr(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// YMD_Date_packed is copied as one 16-bit value; buo, its teardown, is empty.
    /// </summary>
    unsafe internal static void bun(YMD_Date_packed* _Ptr, YMD_Date_packed* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(ushort*)_Ptr = *(ushort*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void buo(YMD_Date_packed* _Ptr)
    {
    }

    /// <summary>
    /// Copies PolymorphicInstrumentCode field by field. The int at offset 0 comes first, then the
    /// embedded LocalInstrumentCode at offset 4. Its 16-bit field is copied directly, and its
    /// member at byte 8 of the whole object goes to ckg together with the matching source member.
    /// </summary>
    unsafe internal static void bup(PolymorphicInstrumentCode* _Ptr, PolymorphicInstrumentCode* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
                LocalInstrumentCode* source = (LocalInstrumentCode*)((byte*)_Val + 4);
                LocalInstrumentCode* target = (LocalInstrumentCode*)((byte*)_Ptr + 4);
                *(ushort*)target = *(ushort*)source;
                // Uses two-argument ckg here, whereas the assignment in bxl passes the same pair
                // to cki.
                ckg((std.bm*)((byte*)target + 4), (std.bm*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Only the member at byte 8 (offset 4 inside the embedded LocalInstrumentCode) is passed to
    /// ckh; the int and the 16-bit field get no teardown. bvn repeats this before its optional
    /// free.
    /// </summary>
    unsafe internal static void buq(PolymorphicInstrumentCode* _Ptr)
    {
        LocalInstrumentCode* localCode = (LocalInstrumentCode*)((byte*)_Ptr + 4);
        ckh((std.bm*)((byte*)localCode + 4));
    }

    /// <summary>
    /// Guarded copy that delegates to awf.
    /// </summary>
    unsafe internal static void bur(MarketBranchContent* _Ptr, MarketBranchContent* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                awf(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Copies VariableIncrementPriceBand as one byte at offset 0 and doubles at offsets 8 and 16.
    /// Bytes 1 to 7 are not written and keep whatever the destination held.
    /// </summary>
    unsafe internal static void but(VariableIncrementPriceBand* _Ptr, VariableIncrementPriceBand* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(byte*)_Ptr = *(byte*)_Val;
                *(double*)((byte*)_Ptr + 8) = *(double*)((byte*)_Val + 8);
                *(double*)((byte*)_Ptr + 16) = *(double*)((byte*)_Val + 16);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void buu(VariableIncrementPriceBand* _Ptr)
    {
    }

    /// <summary>
    /// Guarded copy of a std.bm through two-argument ckg; buw is the matching teardown through ckh.
    /// </summary>
    unsafe internal static void buv(std.bm* _Ptr, std.bm* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                ckg(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void buw(std.bm* _Ptr)
    {
        ckh(_Ptr);
    }

    /// <summary>
    /// Same 4-byte copy as bru, without the allocator argument.
    /// </summary>
    unsafe internal static void bux(FOSInstrumentCode* _Ptr, FOSInstrumentCode* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void buy(FOSInstrumentCode* _Ptr)
    {
    }

    /// <summary>
    /// Makes the same bed call as brx.
    /// </summary>
    unsafe internal static void bva(MarketAccessFeature* _Ptr)
    {
        bed(_Ptr);
    }

    unsafe internal static void bvb(MarketAccessPermissions* _Ptr, MarketAccessPermissions* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                axj(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void bvc(MarketAccessPermissions* _Ptr)
    {
        bee(_Ptr);
    }

    unsafe internal static void bvd(MarketSheetEntryAndContext* _Ptr, MarketSheetEntryAndContext* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                axn(_Ptr, _Val);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    /// <summary>
    /// Same 16-bit copy as bsc, without the allocator argument.
    /// </summary>
    unsafe internal static void bvf(FOSMarketId* _Ptr, FOSMarketId* _Val)
    {
        void* place = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(ushort*)_Ptr = *(ushort*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, place);
            }
        }
    }

    unsafe internal static void bvg(FOSMarketId* _Ptr)
    {
    }

    unsafe internal static void bvi(FeedServiceStatus* _Ptr)
    {
        ckh((std.bm*)_Ptr);
    }

    unsafe internal static void bvk(FeedHandlerDataRate* _Ptr)
    {
        ckh((std.bm*)_Ptr);
    }

    /// <summary>
    /// Runs the TagNumAndValue teardown, then frees the block only when bit 0 of _Flags is set. For
    /// example, _Flags 1 or 3 free it, while 0 or 2 do not. The pointer is returned in both cases,
    /// so after a free it may only be compared, not dereferenced.
    /// </summary>
    unsafe internal static void* bvl(TagNumAndValue* _Ptr, uint _Flags)
    {
        ayt(_Ptr);
        // Only bit 0 is tested; all other bits are ignored.
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Performs the same member teardown as buq before the optional free.
    /// </summary>
    unsafe internal static void* bvn(PolymorphicInstrumentCode* _Ptr, uint _Flags)
    {
        LocalInstrumentCode* localCode = (LocalInstrumentCode*)((byte*)_Ptr + 4);
        ckh((std.bm*)((byte*)localCode + 4));
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Teardown through ckh, then a free when bit 0 of _Flags is set.
    /// </summary>
    unsafe internal static void* bvp(std.bm* _Ptr, uint _Flags)
    {
        ckh(_Ptr);
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    unsafe internal static void* bvq(MarketAccessFeature* _Ptr, uint _Flags)
    {
        bed(_Ptr);
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    unsafe internal static void* bvr(MarketAccessPermissions* _Ptr, uint _Flags)
    {
        bee(_Ptr);
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Treats the status object as std.bm at offset 0, as bsf does, before the optional free.
    /// </summary>
    unsafe internal static void* bvt(FeedServiceStatus* _Ptr, uint _Flags)
    {
        ckh((std.bm*)_Ptr);
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    unsafe internal static void* bvu(FeedHandlerDataRate* _Ptr, uint _Flags)
    {
        ckh((std.bm*)_Ptr);
        if ((_Flags & 1) != 0)
        {
            delete((void*)_Ptr);
        }
        return (void*)_Ptr;
    }

    /// <summary>
    /// Same offset-4 read as bsi; the tag argument is not read and only tells this overload apart.
    /// </summary>
    unsafe internal static TagNumAndValue* bvv(std.bx* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(TagNumAndValue**)((byte*)_It + 4);
    }

    unsafe internal static OrderBookEntry* bvw(std.ca* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(OrderBookEntry**)((byte*)_It + 4);
    }

    unsafe internal static TradingSessionCharacteristics* bvx(std.cc* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(TradingSessionCharacteristics**)((byte*)_It + 4);
    }

    unsafe internal static YMD_Date_packed* bvy(std.ce* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(YMD_Date_packed**)((byte*)_It + 4);
    }

    unsafe internal static PolymorphicInstrumentCode* bvz(std.cg* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(PolymorphicInstrumentCode**)((byte*)_It + 4);
    }

    unsafe internal static MarketBranchContent* bwa(std.ci* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(MarketBranchContent**)((byte*)_It + 4);
    }

    unsafe internal static VariableIncrementPriceBand* bwb(std.ck* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(VariableIncrementPriceBand**)((byte*)_It + 4);
    }

    unsafe internal static std.bm* bwc(std.cm* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(std.bm**)((byte*)_It + 4);
    }

    unsafe internal static FOSInstrumentCode* bwd(std.co* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(FOSInstrumentCode**)((byte*)_It + 4);
    }

    unsafe internal static uint* bwe(std.cq* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(uint**)((byte*)_It + 4);
    }

    unsafe internal static MarketAccessFeature* bwf(std.cs* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(MarketAccessFeature**)((byte*)_It + 4);
    }

    unsafe internal static MarketAccessPermissions* bwg(std.cu* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(MarketAccessPermissions**)((byte*)_It + 4);
    }

    unsafe internal static MarketSheetEntryAndContext* bwh(std.cw* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(MarketSheetEntryAndContext**)((byte*)_It + 4);
    }

    unsafe internal static FOSMarketId* bwi(std.cy* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(FOSMarketId**)((byte*)_It + 4);
    }

    unsafe internal static ushort* bwj(std.da* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(ushort**)((byte*)_It + 4);
    }

    unsafe internal static FeedServiceStatus* bwk(std.dc* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(FeedServiceStatus**)((byte*)_It + 4);
    }

    unsafe internal static FeedHandlerDataRate* bwl(std.de* _It, std._Different_checked_iterator_base_type_tag baseTypeTag)
    {
        return *(FeedHandlerDataRate**)((byte*)_It + 4);
    }

    /// <summary>
    /// Another offset-4 read. These _Iter variants return the same pointer as the matching _It
    /// accessors above, for example bwm and bsm for std.cg.
    /// </summary>
    unsafe internal static PolymorphicInstrumentCode* bwm(std.cg* _Iter)
    {
        return *(PolymorphicInstrumentCode**)((byte*)_Iter + 4);
    }

    unsafe internal static FOSInstrumentCode* bwn(std.co* _Iter)
    {
        return *(FOSInstrumentCode**)((byte*)_Iter + 4);
    }

    unsafe internal static std.bm* bwo(std.cm* _Iter)
    {
        return *(std.bm**)((byte*)_Iter + 4);
    }

    unsafe internal static FOSMarketId* bwp(std.cy* _Iter)
    {
        return *(FOSMarketId**)((byte*)_Iter + 4);
    }

    unsafe internal static ushort* bwq(std.da* _Iter)
    {
        return *(ushort**)((byte*)_Iter + 4);
    }

    unsafe internal static TagNumAndValue* bwr(std.bx* _Iter)
    {
        return *(TagNumAndValue**)((byte*)_Iter + 4);
    }

    unsafe internal static uint* bws(std.cq* _Iter)
    {
        return *(uint**)((byte*)_Iter + 4);
    }

    unsafe internal static OrderBookEntry* bwt(std.ca* _Iter)
    {
        return *(OrderBookEntry**)((byte*)_Iter + 4);
    }

    unsafe internal static TradingSessionCharacteristics* bwu(std.cc* _Iter)
    {
        return *(TradingSessionCharacteristics**)((byte*)_Iter + 4);
    }

    unsafe internal static YMD_Date_packed* bwv(std.ce* _Iter)
    {
        return *(YMD_Date_packed**)((byte*)_Iter + 4);
    }

    unsafe internal static MarketBranchContent* bww(std.ci* _Iter)
    {
        return *(MarketBranchContent**)((byte*)_Iter + 4);
    }

    unsafe internal static VariableIncrementPriceBand* bwx(std.ck* _Iter)
    {
        return *(VariableIncrementPriceBand**)((byte*)_Iter + 4);
    }

    unsafe internal static MarketAccessFeature* bwy(std.cs* _Iter)
    {
        return *(MarketAccessFeature**)((byte*)_Iter + 4);
    }

    unsafe internal static MarketAccessPermissions* bwz(std.cu* _Iter)
    {
        return *(MarketAccessPermissions**)((byte*)_Iter + 4);
    }

    unsafe internal static MarketSheetEntryAndContext* bxa(std.cw* _Iter)
    {
        return *(MarketSheetEntryAndContext**)((byte*)_Iter + 4);
    }

    unsafe internal static FeedServiceStatus* bxb(std.dc* _Iter)
    {
        return *(FeedServiceStatus**)((byte*)_Iter + 4);
    }

    unsafe internal static FeedHandlerDataRate* bxc(std.de* _Iter)
    {
        return *(FeedHandlerDataRate**)((byte*)_Iter + 4);
    }

    /// <summary>
    /// Fills a Day as three consecutive ints: year at offset 0, month at 4 and day at 8. There is
    /// no range check, so month 13 is stored as given. Returns _This for chaining.
    /// </summary>
    unsafe internal static Day* bxd(Day* _This, int year, int month, int day)
    {
        *(int*)_This = year;
        *(int*)((byte*)_This + 4) = month;
        *(int*)((byte*)_This + 8) = day;
        return _This;
    }

    /// <summary>
    /// Returns the year, the int at offset 0.
    /// </summary>
    unsafe internal static int bxe(Day* _This)
    {
        return *(int*)_This;
    }

    /// <summary>
    /// Returns the month, the int at offset 4.
    /// </summary>
    unsafe internal static int bxf(Day* _This)
    {
        return *(int*)((byte*)_This + 4);
    }

    /// <summary>
    /// Returns the day, the int at offset 8.
    /// </summary>
    unsafe internal static int bxg(Day* _This)
    {
        return *(int*)((byte*)_This + 8);
    }

    /// <summary>
    /// Builds a Timestamp from a Day plus a time of day. The date ints are read from offsets 8, 4
    /// and 0 and passed with hour, minute and sec to cla, and the 64-bit result is stored at offset
    /// 0. millisec is cast to 16 bits at offset 8, so 250 stays 250 but values above 32767 wrap;
    /// for example, 70000 becomes 4464.
    /// </summary>
    unsafe internal static Timestamp* apz(Timestamp* _This, Day* _Date, int hour, int minute, int sec, int millisec)
    {
        int day = *(int*)((byte*)_Date + 8);
        int month = *(int*)((byte*)_Date + 4);
        int year = *(int*)_Date;
        *(long*)_This = cla(year, month, day, hour, minute, sec);
        *(short*)((byte*)_This + 8) = (short)millisec;
        return _This;
    }

    /// <summary>
    /// Copies a Timestamp as its 64-bit value at offset 0 plus the 16-bit millisecond field at
    /// offset 8.
    /// </summary>
    unsafe internal static Timestamp* bxh(Timestamp* _This, Timestamp* _Val)
    {
        *(long*)_This = *(long*)_Val;
        *(ushort*)((byte*)_This + 8) = *(ushort*)((byte*)_Val + 8);
        return _This;
    }

    /// <summary>
    /// Default-constructs FOSMarketId as a 16-bit zero; bxi does the same without returning the
    /// pointer.
    /// </summary>
    unsafe internal static FOSMarketId* aqf(FOSMarketId* _This)
    {
        *(short*)_This = 0;
        return _This;
    }

    unsafe internal static void bxi(FOSMarketId* _This)
    {
        *(short*)_This = 0;
    }

    /// <summary>
    /// Default-constructs FOSInstrumentCode as a 4-byte zero; bxj is the matching assignment.
    /// </summary>
    unsafe internal static FOSInstrumentCode* aqi(FOSInstrumentCode* _This)
    {
        *(int*)_This = 0;
        return _This;
    }

    unsafe internal static FOSInstrumentCode* bxj(FOSInstrumentCode* _This, FOSInstrumentCode* other)
    {
        *(int*)_This = *(int*)other;
        return _This;
    }

    /// <summary>
    /// Clears the 16-bit field and hands the member at offset 4 to single-argument ckg.
    /// </summary>
    unsafe internal static LocalInstrumentCode* aqo(LocalInstrumentCode* _This)
    {
        *(short*)_This = 0;
        ckg((std.bm*)((byte*)_This + 4));
        return _This;
    }

    /// <summary>
    /// Assignment counterpart of aqo: copies the 16-bit field and passes both offset-4 members to
    /// cki.
    /// </summary>
    unsafe internal static LocalInstrumentCode* bxk(LocalInstrumentCode* _This, LocalInstrumentCode* _Val)
    {
        *(ushort*)_This = *(ushort*)_Val;
        cki((std.bm*)((byte*)_This + 4), (std.bm*)((byte*)_Val + 4));
        return _This;
    }

    /// <summary>
    /// Default-constructs PolymorphicInstrumentCode by zeroing the int at 0 and the embedded 16-bit
    /// field at 4, then passing the member at 8 to ckg. These are the same steps as aqo, shifted by
    /// 4 bytes.
    /// </summary>
    unsafe internal static PolymorphicInstrumentCode* bew(PolymorphicInstrumentCode* _This)
    {
        *(int*)_This = 0;
        LocalInstrumentCode* localCode = (LocalInstrumentCode*)((byte*)_This + 4);
        *(short*)localCode = 0;
        ckg((std.bm*)((byte*)localCode + 4));
        return _This;
    }

    /// <summary>
    /// Assignment that follows the same field order as bup's copy but uses cki instead of ckg for
    /// the member at offset 8.
    /// </summary>
    unsafe internal static PolymorphicInstrumentCode* bxl(PolymorphicInstrumentCode* _This, PolymorphicInstrumentCode* _Val)
    {
        *(int*)_This = *(int*)_Val;
        LocalInstrumentCode* source = (LocalInstrumentCode*)((byte*)_Val + 4);
        LocalInstrumentCode* target = (LocalInstrumentCode*)((byte*)_This + 4);
        *(ushort*)target = *(ushort*)source;
        cki((std.bm*)((byte*)target + 4), (std.bm*)((byte*)source + 4));
        return _This;
    }

    /// <summary>
    /// Zeroes the double at offset 8 and the int at offset 16 of an Any, leaving bytes 0 to 7 as
    /// they were; bxn(Any*) is identical.
    /// </summary>
    unsafe internal static void bxm(Any* _This)
    {
        *(double*)((byte*)_This + 8) = 0.0;
        *(int*)((byte*)_This + 16) = 0;
    }

    /// <summary>
    /// The bxn overloads reset a value of their type. A ushort or FOSMarketId becomes a 16-bit
    /// zero, a std.bm is passed to clj, and an Any gets the same two zero writes as bxm.
    /// </summary>
    unsafe internal static void bxn(ushort* v)
    {
        *(short*)v = 0;
    }

    unsafe internal static void bxn(std.bm* v)
    {
        clj(v);
    }

    unsafe internal static void bxn(Any* v)
    {
        *(double*)((byte*)v + 8) = 0.0;
        *(int*)((byte*)v + 16) = 0;
    }

    unsafe internal static void bxn(FOSMarketId* v)
    {
        *(short*)v = 0;
    }

    /// <summary>
    /// Zeroes the 16-bit field at 0 and then clears bytes 16 and 24. Those are the offsets bxm
    /// clears in an Any (8 and 16), shifted by 8. bxp is identical.
    /// </summary>
    unsafe internal static void bxo(TagNumAndValue* _This)
    {
        *(short*)_This = 0;
        *(double*)((byte*)_This + 8 + 8) = 0.0;
        *(int*)((byte*)_This + 8 + 16) = 0;
    }

    unsafe internal static void bxp(TagNumAndValue* _This)
    {
        *(short*)_This = 0;
        *(double*)((byte*)_This + 8 + 8) = 0.0;
        *(int*)((byte*)_This + 8 + 16) = 0;
    }

    /// <summary>
    /// Zeroes the 16-bit field at 0 and passes the std.bm members at offsets 4 and 32 to clj; the
    /// first member therefore spans at most 28 bytes. bxr is identical.
    /// </summary>
    unsafe internal static void bxq(MarketBranchId* _This)
    {
        *(short*)_This = 0;
        clj((std.bm*)((byte*)_This + 4));
        clj((std.bm*)((byte*)_This + 32));
    }

    unsafe internal static void bxr(MarketBranchId* _This)
    {
        *(short*)_This = 0;
        clj((std.bm*)((byte*)_This + 4));
        clj((std.bm*)((byte*)_This + 32));
    }

    /// <summary>
    /// Assigns member by member from _Right, in the same order and at the same offsets as the reset
    /// above, and returns _This.
    /// </summary>
    unsafe internal static MarketBranchId* bxs(MarketBranchId* _This, MarketBranchId* _Right)
    {
        *(ushort*)_This = *(ushort*)_Right;
        cki((std.bm*)((byte*)_This + 4), (std.bm*)((byte*)_Right + 4));
        cki((std.bm*)((byte*)_This + 32), (std.bm*)((byte*)_Right + 32));
        return _This;
    }

    /// <summary>
    /// Returns false whatever socket is passed; MarshalAs U1 makes the bool cross to native code as
    /// one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    unsafe internal static bool bxt(InitiatorSocket* socket)
    {
        return false;
    }

    /// <summary>
    /// Moves _This back 592 bytes to reach the enclosing Proxy and forwards _P and _N to cmi. _This
    /// must therefore point at the TCPProxyServer part of a Proxy, 592 bytes from its start.
    /// </summary>
    unsafe internal static void bxv(TCPProxyServer* _This, void* _P, uint _N)
    {
        cmi((Proxy*)((byte*)_This - 592), _P, _N);
    }
}

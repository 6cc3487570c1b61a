internal partial class Module1 {

    /// <summary>
    /// Placement form: it allocates nothing and returns the caller's storage unchanged, so the
    /// object is then built in memory the caller already owns. The size argument is ignored.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void *_Where) { return _Where; }

    /// <summary>
    /// Matching release for the placement form above. It does nothing, because placement storage
    /// belongs to the caller.
    /// </summary>
    internal static unsafe void delete(void* c, void* d) { }

    /// <summary>
    /// Sets the first 32-bit slot of the iterator base to zero and returns the same pointer, so it
    /// can be used in an initialising expression.
    /// </summary>
    internal static unsafe std._Iterator_base* apg(std._Iterator_base* c)
    {
        *(int*)c = (int)0;
        return c;
    }

    /// <summary>
    /// Hands the std.bm held 12 bytes into the error object to ckj and returns the sbyte pointer
    /// that ckj gives back. Nothing in the error object is copied or changed.
    /// </summary>
    internal static unsafe sbyte* apk(std.logic_error* c)
    {
        return ckj((std.bm*)((long)c + 12));
    }

    /// <summary>
    /// Same pattern as apk, applied to the runtime error layout, with the std.bm also at offset 12.
    /// </summary>
    internal static unsafe sbyte* aps(std.runtime_error* c)
    {
        return ckj((std.bm*)((long)c + 12));
    }

    /// <summary>
    /// Default form: both parts are zeroed. The 64-bit seconds field is at offset 0 and the 16-bit
    /// milliseconds field at offset 8.
    /// </summary>
    internal static unsafe FeedOS.Timestamp* apz(FeedOS.Timestamp* c)
    {
        *(long*)c = (long)0;
        *(short*)((long)c + 8) = (short)0;
        return c;
    }

    /// <summary>
    /// Copies seconds and milliseconds separately rather than as one block, so padding bytes after
    /// offset 10 are not written.
    /// </summary>
    internal static unsafe FeedOS.Timestamp* apz(FeedOS.Timestamp* c, FeedOS.Timestamp* v)
    {
        *(long*)c = *(long*)v;
        *(ushort*)((long)c + 8) = *(ushort*)((long)v + 8);
        return c;
    }

    /// <summary>
    /// The 32-bit seconds value is zero-extended into the 64-bit field, so the upper half is always
    /// cleared. Milliseconds are stored as given and are not range-checked.
    /// </summary>
    internal static unsafe FeedOS.Timestamp* apz(FeedOS.Timestamp* c, uint sec, ushort millisec)
    {
        *(ulong*)c = (ulong)sec;
        *(ushort*)((long)c + 8) = millisec;
        return c;
    }

    /// <summary>
    /// Seconds come from cla on the calendar fields. Milliseconds are cast straight to 16 bits with
    /// no carry into seconds, so 1500 is stored as 1500 and 70000 wraps to 4464.
    /// </summary>
    internal static unsafe void aqa(FeedOS.Timestamp* c, int year, int month, int day, int hour, int minute, int sec, int millisec)
    {
        *(long*)c = cla(year, month, day, hour, minute, sec);
        *(short*)((long)c + 8) = (short)millisec;
    }

    /// <summary>
    /// Reads back only the low 32 bits of the stored seconds. A stored value of 0x1_0000_0005 comes
    /// out as 5, and the high part is dropped.
    /// </summary>
    internal static unsafe void aqc(FeedOS.Timestamp* c, uint* sec, ushort* millisec)
    {
        *(int*)sec = (int)*(long*)c;
        *millisec = *(ushort*)((long)c + 8);
    }

    /// <summary>
    /// Plain cast from uint to the enum. Values with no matching member pass through unchanged.
    /// </summary>
    internal static FeedOS.ReturnCode_enum aqd(uint rc)
    {
        return (FeedOS.ReturnCode_enum)rc;
    }

    /// <summary>
    /// The compound code is a single 32-bit value, so copying that value copies the whole object.
    /// </summary>
    internal static unsafe FeedOS.CompoundReturnCode* aqe(FeedOS.CompoundReturnCode* c, FeedOS.CompoundReturnCode* other)
    {
        *(int*)c = (int)*(int*)other;
        return c;
    }

    /// <summary>
    /// Market identifiers are one 16-bit value at offset 0. Each constructor and assignment below
    /// copies only that value.
    /// </summary>
    internal static unsafe FeedOS.FOSMarketId* aqf(FeedOS.FOSMarketId* c, ushort *v)
    {
        *(ushort*)c = *v;
        return c;
    }

    internal static unsafe FeedOS.FOSMarketId* aqf(FeedOS.FOSMarketId* c, FeedOS.FOSMarketId* v)
    {
        *(ushort*)c = *(ushort*)v;
        return c;
    }

    internal static unsafe FeedOS.FOSMarketId* aqg(FeedOS.FOSMarketId* c, FeedOS.FOSMarketId* v)
    {
        *(ushort*)c = *(ushort*)v;
        return c;
    }

    /// <summary>
    /// Returns the raw 16-bit value that aqf and aqg store.
    /// </summary>
    internal static unsafe ushort aqh(FeedOS.FOSMarketId* c)
    {
        return *(ushort*)c;
    }

    /// <summary>
    /// Instrument codes are a single 32-bit word. Copying that word copies the whole code, and aqj
    /// exposes the same word for reading.
    /// </summary>
    internal static unsafe FeedOS.FOSInstrumentCode* aqi(FeedOS.FOSInstrumentCode* d, FeedOS.FOSInstrumentCode* c)
    {
        *(int*)d = (int)*(int*)c;
        return d;
    }

    /// <summary>
    /// Returns a pointer into the object itself, not a copy, so writes through it change the code
    /// in place.
    /// </summary>
    internal static unsafe uint* aqj(FeedOS.FOSInstrumentCode* c)
    {
        return (uint*)c;
    }

    /// <summary>
    /// Extracts bits 21 to 29 of the packed code. For example, 0x00A00005 shifted right by 21 gives
    /// 5, and the 9-bit mask keeps 5. Bits 30 and 31 are always discarded.
    /// </summary>
    internal static uint aqk(uint c)
    {
        return (c >> 21) & 0x1FFU;
    }

    /// <summary>
    /// Keeps the low 21 bits. For 0x00A00005 this gives 5, so aqk and aql together recover both
    /// parts packed as (5 &lt;&lt; 21) | 5.
    /// </summary>
    internal static uint aql(uint c)
    {
        return c & (uint)((int)0x1FFFFFU);
    }

    /// <summary>
    /// Reinterprets the polymorphic code at the same address. The 32-bit code must sit at offset 0
    /// of the polymorphic object for this to read correctly.
    /// </summary>
    internal static unsafe FeedOS.FOSInstrumentCode* aqm(FeedOS.PolymorphicInstrumentCode* c)
    {
        return (FeedOS.FOSInstrumentCode*)c;
    }

    /// <summary>
    /// Releases a local code by passing its std.bm at offset 4 to ckh. The 16-bit value at offset 0
    /// needs no cleanup.
    /// </summary>
    internal static unsafe void aqn(FeedOS.LocalInstrumentCode* c)
    {
        ckh((std.bm*)((long)c + 4));
    }

    /// <summary>
    /// Copies the 16-bit prefix directly and hands the std.bm at offset 4 to ckg, so the two parts
    /// are copied by different means.
    /// </summary>
    internal static unsafe FeedOS.LocalInstrumentCode* aqo(FeedOS.LocalInstrumentCode* c, FeedOS.LocalInstrumentCode* d)
    {
        *(ushort*)c = *(ushort*)d;
        ckg((std.bm*)((long)c + 4), (std.bm*)((long)d + 4));
        return c;
    }

    /// <summary>
    /// Copy form: it returns c without reading d, so no lock state is ever shared between two lock
    /// objects.
    /// </summary>
    internal static unsafe FeedOS.ExclusiveLock* aqp(FeedOS.ExclusiveLock* c, FeedOS.ExclusiveLock* d)
    {
        return c;
    }

    /// <summary>
    /// Initialises the Win32 critical section stored at the start of the object. aqq must run
    /// exactly once on the same object after this.
    /// </summary>
    internal static unsafe FeedOS.ExclusiveLock* aqp(FeedOS.ExclusiveLock* c)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)c);
        return c;
    }

    /// <summary>
    /// Counterpart to the initialising aqp. After this call the critical section must not be
    /// entered again.
    /// </summary>
    internal static unsafe void aqq(FeedOS.ExclusiveLock* c)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)c);
    }

    /// <summary>
    /// Stores the start value. Values above int.MaxValue are kept bit-for-bit and come back
    /// unchanged when read as uint.
    /// </summary>
    internal static unsafe FeedOS.LockedCounter* aqr(FeedOS.LockedCounter* c, uint v)
    {
        *(int*)c = (int)v;
        return c;
    }

    /// <summary>
    /// Reads the source with an atomic add of zero, which gives a consistent snapshot even while
    /// other threads change the source.
    /// </summary>
    internal static unsafe FeedOS.LockedCounter* aqr(FeedOS.LockedCounter* d, FeedOS.LockedCounter* c)
    {
        *(int*)d = (int)InterlockedExchangeAdd((int*)c, (int)0);
        return d;
    }

    /// <summary>
    /// Teardown has nothing to do, because the counter owns no resources.
    /// </summary>
    internal static unsafe void aqs(FeedOS.LockedCounter* c) { }

    /// <summary>
    /// Returns the value after the increment, so the first increment from 0 returns 1. aqu likewise
    /// returns the value after its decrement.
    /// </summary>
    internal static unsafe uint aqt(FeedOS.LockedCounter* c)
    {
        return (uint)InterlockedIncrement((int*)c);
    }

    internal static unsafe uint aqu(FeedOS.LockedCounter* c)
    {
        return (uint)InterlockedDecrement((int*)c);
    }

    /// <summary>
    /// Atomic read, done the same way as the copy form of aqr, by adding zero.
    /// </summary>
    internal static unsafe uint aqv(FeedOS.LockedCounter* c)
    {
        return (uint)InterlockedExchangeAdd((int*)c, (int)0);
    }

    /// <summary>
    /// Shared buffer layout: a reference count at offset 0, a size at 4, and further 32-bit fields
    /// at 8 and 12. When the size is nonzero, the size is passed to cko and the three fields are
    /// zeroed. An empty buffer (size 0) is left untouched.
    /// </summary>
    internal static unsafe void aqz(FeedOS.refcount_buffer.shared_buffer* c)
    {
        uint sz = (uint)*(int*)((long)c + 4);

        if (0U != sz)
        {
            cko(sz);
            *(int*)((long)c + 4) = 0;
            *(int*)((long)c + 12) = 0;
            *(int*)((long)c + 8) = 0;
        }
    }

    /// <summary>
    /// Adds one holder. It must be matched by an arb so the block is released.
    /// </summary>
    internal static unsafe void ara(FeedOS.refcount_buffer.shared_buffer* c)
    {
        InterlockedIncrement((int*)c);
    }

    /// <summary>
    /// Drops one holder. Only the caller whose decrement reaches 0 clears the payload fields and
    /// frees the block, so each remaining holder can keep using it until then.
    /// </summary>
    internal static unsafe void arb(FeedOS.refcount_buffer.shared_buffer* c)
    {
        if (InterlockedDecrement((int*)c) == (int)0 && c != null)
        {
            uint sz = (uint)*(int*)((long)c + 4);

            if (0U != sz)
            {
                cko(sz);
                *(int*)((long)c + 4) = 0;
                *(int*)((long)c + 12) = 0;
                *(int*)((long)c + 8) = 0;
            }

            delete(c);
        }
    }

    /// <summary>
    /// Same payload clearing as aqz. The reference count and the block itself are left alone.
    /// </summary>
    internal static unsafe void arc(FeedOS.refcount_buffer.shared_buffer* c)
    {
        uint sz = (uint)*(int*)((long)c + 4);

        if (0U != sz)
        {
            cko(sz);
            *(int*)((long)c + 4) = 0;
            *(int*)((long)c + 12) = 0;
            *(int*)((long)c + 8) = 0;
        }
    }

    /// <summary>
    /// Releases the handle's hold on its shared block. If this was the last holder, it clears the
    /// payload and frees the block.
    /// </summary>
    internal static unsafe void ard(FeedOS.refcount_buffer* c)
    {
        FeedOS.refcount_buffer.shared_buffer* _Ptr;
        uint sz;

        // The handle stores the block address as a 32-bit value at offset 0. Zero means the handle
        // holds nothing, and the release is then skipped.
        uint _Ptr_tmp = (uint)*(int*)c;
        _Ptr = (FeedOS.refcount_buffer.shared_buffer*)_Ptr_tmp;
        if (_Ptr_tmp != 0U)
        {
            // The last holder is the one whose decrement returns 0, and only that caller frees the
            // block.
            if (InterlockedDecrement((int*)_Ptr) == (int)0 && _Ptr != null)
            {
                sz = (uint)*(int*)((long)_Ptr + 4);

                if (0U != sz)
                {
                    cko(sz);
                    *(int*)((long)_Ptr + 4) = 0;
                    *(int*)((long)_Ptr + 12) = 0;
                    *(int*)((long)_Ptr + 8) = 0;
                }

                // The slot is reset to zero afterwards, so calling ard again on the same handle
                // does nothing.
                delete(_Ptr);
            }

            *(int*)c = (int)0;
        }
    }

    /// <summary>
    /// Handle teardown goes through ard, so a destroyed handle also ends with a zeroed slot.
    /// </summary>
    internal static unsafe void are(FeedOS.refcount_buffer* c)
    {
        ard(c);
    }

    /// <summary>
    /// Copy-construction shares the source's block instead of duplicating it. One shared block with
    /// two handles has a count of 2 after this.
    /// </summary>
    internal static unsafe FeedOS.refcount_buffer* arf(FeedOS.refcount_buffer* c, FeedOS.refcount_buffer* s)
    {
        int _Tmp = *(int*)s;
        *(int*)c = _Tmp;
        if (_Tmp != 0) { InterlockedIncrement((int*)_Tmp); }
        return c;
    }

    /// <summary>
    /// Clears the payload as aqz does. Bit 0 of d decides whether the block's own memory is also
    /// released. The original pointer is returned either way.
    /// </summary>
    internal static unsafe void* arg(FeedOS.refcount_buffer.shared_buffer* c, uint d)
    {
        uint sz = (uint)*(int*)((long)c + 4);

        if (0U != sz)
        {
            cko(sz);
            *(int*)((long)c + 4) = 0;
            *(int*)((long)c + 12) = 0;
            *(int*)((long)c + 8) = 0;
        }

        if ((d & 1U) != 0U)
        {
            delete(c);
        }

        return c;
    }

    internal static unsafe FeedOS.Enum* arh(FeedOS.Enum* c, FeedOS.Enum* v)
    {
        *(int*)c = *(int*)v;
        return c;
    }

    /// <summary>
    /// Builds a shared string with one holder. Its std.bm at offset 4 is filled by ckg from s,
    /// starting at pos, with n as the length argument.
    /// </summary>
    internal static unsafe FeedOS.refcount_string.shared_string* ari(FeedOS.refcount_string.shared_string* c, std.bm* s, uint pos, uint n)
    {
        *(int*)c = (int)1;
        ckg((std.bm*)((long)c + 4), s, pos, n);
        return c;
    }

    /// <summary>
    /// Tears down only the embedded std.bm. The count at offset 0 and the block's memory are
    /// untouched.
    /// </summary>
    internal static unsafe void arj(FeedOS.refcount_string.shared_string* c)
    {
        ckh((std.bm*)((long)c + 4));
    }

    /// <summary>
    /// Adds one holder to a shared string. arl undoes it.
    /// </summary>
    internal static unsafe void ark(FeedOS.refcount_string.shared_string* c)
    {
        InterlockedIncrement((int*)c);
    }

    /// <summary>
    /// Last-holder release: when the count reaches 0, the embedded std.bm goes through ckh before
    /// the block is freed.
    /// </summary>
    internal static unsafe void arl(FeedOS.refcount_string.shared_string* c)
    {
        if (InterlockedDecrement((int*)c) == (int)0)
        {
            FeedOS.refcount_string.shared_string* ci = c;

            if (c != null)
            {
                ckh((std.bm*)((long)c + 4));
                delete(ci);
            }
        }
    }

    /// <summary>
    /// Gives direct access to the string stored inside the shared block. Every handle sharing the
    /// block sees changes made through it.
    /// </summary>
    internal static unsafe std.bm* arm(FeedOS.refcount_string.shared_string* c)
    {
        return (std.bm*)((long)c + 4);
    }

    /// <summary>
    /// Release for a string handle. Unlike ard, the slot in c is not reset, so c must not be
    /// released or read again without being reassigned.
    /// </summary>
    internal static unsafe void arn(FeedOS.refcount_string* c)
    {
        FeedOS.refcount_string.shared_string* _Ptr;

        uint _Ptr_tmp = (uint)*(int*)c;
        _Ptr = (FeedOS.refcount_string.shared_string*)_Ptr_tmp;
        if (_Ptr_tmp != 0U)
        {
            if (InterlockedDecrement((int*)_Ptr) == (int)0)
            {
                FeedOS.refcount_string.shared_string* ci = _Ptr;

                if (_Ptr != null)
                {
                    ckh((std.bm*)((long)_Ptr + 4));
                    delete(ci);
                }
            }
        }
    }

    /// <summary>
    /// Same release steps as arn, also leaving the slot in c as it was.
    /// </summary>
    internal static unsafe void arp(FeedOS.refcount_string* c)
    {
        FeedOS.refcount_string.shared_string* _Ptr;

        uint _Ptr_tmp = (uint)*(int*)c;
        _Ptr = (FeedOS.refcount_string.shared_string*)_Ptr_tmp;
        if (_Ptr_tmp != 0U)
        {
            if (InterlockedDecrement((int*)_Ptr) == (int)0)
            {
                FeedOS.refcount_string.shared_string* ci = _Ptr;

                if (_Ptr != null)
                {
                    ckh((std.bm*)((long)_Ptr + 4));
                    delete(ci);
                }
            }
        }
    }

    /// <summary>
    /// Like the buffer copy, this shares the same block and bumps its count; a null source gives a
    /// null copy with no count change.
    /// </summary>
    internal static unsafe FeedOS.refcount_string* arq(FeedOS.refcount_string* c, FeedOS.refcount_string* s)
    {
        int _Tmp = *(int*)s;
        *(int*)c = _Tmp;
        if (_Tmp != 0) { InterlockedIncrement((int*)_Tmp); }
        return c;
    }

    /// <summary>
    /// An empty handle is a zero slot. Each release routine treats zero as holding nothing.
    /// </summary>
    internal static unsafe FeedOS.refcount_string* arq(FeedOS.refcount_string* c)
    {
        *(int*)c = (int)0;
        return c;
    }

    /// <summary>
    /// Assigns new text: it drops the hold on the current block, then builds a fresh block with one
    /// holder from s. It never writes into a block other handles may share.
    /// </summary>
    internal static unsafe FeedOS.refcount_string* ars(FeedOS.refcount_string* c, std.bm* s)
    {
        FeedOS.refcount_string.shared_string* _Old_Ptr, _Ptr, _Result_Ptr;
        uint _Ptr_tmp;
        bool _Done;

        // The old block is released before the new one is built, so a last holder frees its string
        // first.
        uint _Old_Ptr_tmp = (uint)*(int*)c;
        _Old_Ptr = (FeedOS.refcount_string.shared_string*)_Old_Ptr_tmp;
        if (_Old_Ptr_tmp != 0U)
        {
            if (InterlockedDecrement((int*)_Old_Ptr) == (int)0)
            {
                FeedOS.refcount_string.shared_string* ci = _Old_Ptr;

                if (_Old_Ptr != null)
                {
                    ckh((std.bm*)((long)_Old_Ptr + 4));
                    delete(ci);
                }
            }
        }

        // A new 32-byte block holds the 4-byte count followed by the std.bm at offset 4.
        _Ptr = (FeedOS.refcount_string.shared_string*)@new(32U);
        _Ptr_tmp = (uint)_Ptr;
        _Done = false;
        try
        {
            // A failed allocation is not an error here: the handle ends up empty (zero) instead of
            // throwing.
            if (_Ptr_tmp != 0U)
            {
                *(int*)_Ptr = (int)1;
                // Copies s from position 0 with uint.MaxValue as the length, the same argument
                // form ari receives as pos and n.
                ckg((std.bm*)((long)_Ptr + 4), s, (uint)0U, uint.MaxValue);
                _Result_Ptr = _Ptr;
            }
            else
            {
                _Result_Ptr = (FeedOS.refcount_string.shared_string*)0;
            }

            _Done = true;
        }
        finally
        {
            // _Done stays false only when ckg throws. In that case the new block is freed before
            // the exception leaves, and c is not updated.
            if (!_Done)
            {
                delete(_Ptr);
            }
        }
        *(int*)c = (int)_Result_Ptr;

        return c;
    }

    /// <summary>
    /// Destroys the embedded string. Bit 0 of d then decides whether the block is freed too, as in
    /// arg.
    /// </summary>
    internal static unsafe void* art(FeedOS.refcount_string.shared_string* c, uint d)
    {
        ckh((std.bm*)((long)c + 4));
        if ((d & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// The value kind tag is a 32-bit value at offset 16. The payload sits at offset 8, and string
    /// values use offset 0.
    /// </summary>
    internal static unsafe FeedOS.AnySyntax aru(FeedOS.Any* c)
    {
        return (FeedOS.AnySyntax)*(int*)((long)c + 16);
    }

    /// <summary>
    /// Each typed setter writes its own tag and then the payload at offset 8. This one records tag
    /// 2 for a byte, and ast later checks against these tags.
    /// </summary>
    internal static unsafe void arx(FeedOS.Any* c, byte *value)
    {
        *(int*)((long)c + 16) = (int)2;
        *(byte*)((long)c + 8) = *value;
    }

    internal static unsafe void arz(FeedOS.Any* c, ushort *value)
    {
        *(int*)((long)c + 16) = (int)3;
        *(ushort*)((long)c + 8) = *value;
    }

    internal static unsafe void asb(FeedOS.Any* c, uint *value)
    {
        *(int*)((long)c + 16) = (int)4;
        *(int*)((long)c + 8) = (int)*(int*)value;
    }

    internal static unsafe void ase(FeedOS.Any* c, short *value)
    {
        *(int*)((long)c + 16) = (int)6;
        *(short*)((long)c + 8) = *value;
    }

    internal static unsafe void asg(FeedOS.Any* c, int *value)
    {
        *(int*)((long)c + 16) = (int)7;
        *(int*)((long)c + 8) = (int)*(int*)value;
    }

    internal static unsafe void asi(FeedOS.Any* c, double *value)
    {
        *(int*)((long)c + 16) = (int)8;
        *(double*)((long)c + 8) = *value;
    }

    /// <summary>
    /// The bool is copied as its single raw byte under tag 11.
    /// </summary>
    internal static unsafe void ask(FeedOS.Any* c, bool *value)
    {
        *(int*)((long)c + 16) = (int)11;
        *(byte*)((long)c + 8) = *(byte*)value;
    }

    internal static unsafe void asm(FeedOS.Any* c, sbyte *value)
    {
        *(int*)((long)c + 16) = (int)12;
        *(sbyte*)((long)c + 8) = *value;
    }

    /// <summary>
    /// Tag 9. Only the low 32 bits of the timestamp's seconds are kept, at offset 8, with the
    /// milliseconds at offset 12, so the payload fits in 8 bytes.
    /// </summary>
    internal static unsafe void asp(FeedOS.Any* c, FeedOS.Timestamp *value)
    {
        *(int*)((long)c + 16) = (int)9;
        *(int*)((long)c + 8) = (int)*(long*)value;
        *(ushort*)((long)c + 12) = *(ushort*)((long)value + 8);
    }

    /// <summary>
    /// Tag 1. The string goes through ars on offset 0, which drops any string handle already held
    /// there before the new one is stored.
    /// </summary>
    internal static unsafe void asr(FeedOS.Any* c, std.bm* value)
    {
        *(int*)((long)c + 16) = (int)1;
        ars((FeedOS.refcount_string*)c, value);
    }

    /// <summary>
    /// Changes only the tag and leaves the payload as it was, so the two can disagree afterwards.
    /// </summary>
    internal static unsafe void ass(FeedOS.Any* c, FeedOS.AnySyntax s)
    {
        *(int*)((long)c + 16) = (int)s;
    }

    /// <summary>
    /// Type check: when the stored tag differs from the expected one, cld receives the caller's
    /// location text, the expected tag and the actual tag. Nothing happens when they match.
    /// </summary>
    internal static unsafe void ast(FeedOS.Any* c, sbyte* where, FeedOS.AnySyntax s)
    {
        int _Current_type;

        _Current_type = (int)(*(int*)((long)c + 16));
        if (s != (FeedOS.AnySyntax)_Current_type)
        {
            cld(where, s, (FeedOS.AnySyntax)_Current_type);
        }
    }

    /// <summary>
    /// The 16-bit tag number sits at offset 0 and the value at offset 8. The value is copied
    /// through clc rather than byte by byte.
    /// </summary>
    internal static unsafe FeedOS.Types.TagNumAndValue* asv(FeedOS.Types.TagNumAndValue* d, FeedOS.Types.TagNumAndValue* c)
    {
        *(ushort*)d = *(ushort*)c;
        clc((FeedOS.Any*)((long)d + 8), (FeedOS.Any*)((long)c + 8));
        return d;
    }

    internal static unsafe ushort asw(FeedOS.Types.TagNumAndValue* c)
    {
        return (ushort)*(ushort*)c;
    }

    /// <summary>
    /// Returns the embedded value in place, not a copy.
    /// </summary>
    internal static unsafe FeedOS.Any* asx(FeedOS.Types.TagNumAndValue* c)
    {
        return (FeedOS.Any*)((long)c + 8);
    }

    /// <summary>
    /// Releases any shared string whose address is held at offset 0, with the same last-holder rule
    /// as arn. The tag is not consulted and the slot is not cleared.
    /// </summary>
    internal static unsafe void asy(FeedOS.Any* c)
    {
        FeedOS.refcount_string.shared_string* _Ptr;

        uint _Ptr_tmp = (uint)*(int*)c;
        _Ptr = (FeedOS.refcount_string.shared_string*)_Ptr_tmp;
        if (_Ptr_tmp != 0U)
        {
            if (InterlockedDecrement((int*)_Ptr) == (int)0)
            {
                FeedOS.refcount_string.shared_string* ci = _Ptr;

                if (_Ptr != null)
                {
                    ckh((std.bm*)((long)_Ptr + 4));
                    delete(ci);
                }
            }
        }
    }

    /// <summary>
    /// A 24-byte entry: two doubles at 0 and 8 and an int at 16. Padding after offset 20 is not
    /// copied.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookEntryExt* asz(FeedOS.Types.OrderBookEntryExt* d, FeedOS.Types.OrderBookEntryExt* c)
    {
        *(double*)d = *(double*)c;
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(int*)((long)d + 16) = *(int*)((long)c + 16);
        return d;
    }

    internal static unsafe double ata(FeedOS.Types.OrderBookEntryExt* c)
    {
        return *(double*)c;
    }

    internal static unsafe double atb(FeedOS.Types.OrderBookEntryExt* c)
    {
        return *(double*)((long)c + 8);
    }

    internal static unsafe int atc(FeedOS.Types.OrderBookEntryExt* c)
    {
        return *(int*)((long)c + 16);
    }

    /// <summary>
    /// The plain entry is just the two doubles, without the trailing int of the extended form.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookEntry* atd(FeedOS.Types.OrderBookEntry* d, FeedOS.Types.OrderBookEntry* c)
    {
        *(double*)d = *(double*)c;
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        return d;
    }

    internal static unsafe double ate(FeedOS.Types.OrderBookEntry* c)
    {
        return *(double*)c;
    }

    internal static unsafe double atf(FeedOS.Types.OrderBookEntry* c)
    {
        return *(double*)((long)c + 8);
    }

    /// <summary>
    /// Copies two 32-bit fields at 0 and 4, then six consecutive doubles from offset 8 to 48.
    /// </summary>
    internal static unsafe FeedOS.Types.QuotationTradeEvent* atg(FeedOS.Types.QuotationTradeEvent* d, FeedOS.Types.QuotationTradeEvent* c)
    {
        *(int*)d = *(int*)c;
        *(int*)((long)d + 4) = *(int*)((long)c + 4);
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(double*)((long)d + 8 + 8) = *(double*)((long)c + 8 + 8);
        *(double*)((long)d + 24) = *(double*)((long)c + 24);
        *(double*)((long)d + 24 + 8) = *(double*)((long)c + 24 + 8);
        *(double*)((long)d + 40) = *(double*)((long)c + 40);
        *(double*)((long)d + 48) = *(double*)((long)c + 48);
        return d;
    }

    /// <summary>
    /// Extended trade event layout: a uint at 0, two 24-byte extended entries at 8 and 32, doubles
    /// at 56 and 64, and std.bp members at 72 and 88.
    /// </summary>
    internal static unsafe uint ati(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return (uint)*(int*)c;
    }

    /// <summary>
    /// The accessors from here on return pointers into the event, so callers read and write the
    /// stored entries directly.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookEntryExt* atj(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return (FeedOS.Types.OrderBookEntryExt*)((long)c + 8);
    }

    internal static unsafe FeedOS.Types.OrderBookEntryExt* atk(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return (FeedOS.Types.OrderBookEntryExt*)((long)c + 32);
    }

    internal static unsafe double atl(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return *(double*)((long)c + 56);
    }

    internal static unsafe double atm(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return *(double*)((long)c + 64);
    }

    internal static unsafe std.bp* atn(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return (std.bp*)((long)c + 72);
    }

    internal static unsafe std.bp* ato(FeedOS.Types.QuotationTradeEventExt* c)
    {
        return (std.bp*)((long)c + 88);
    }

    /// <summary>
    /// The leading int is copied directly, while the std.bp at offset 4 is copied through azm.
    /// </summary>
    internal static unsafe FeedOS.Types.QuotationValuesUpdate* atp(FeedOS.Types.QuotationValuesUpdate* d, FeedOS.Types.QuotationValuesUpdate* c)
    {
        *(int*)d = *(int*)c;
        azm((std.bp *)((long)d + 4), (std.bp *)((long)c + 4));
        return d;
    }

    internal static unsafe std.bp* atq(FeedOS.Types.QuotationValuesUpdate* c)
    {
        return (std.bp*)((long)c + 4);
    }

    /// <summary>
    /// Copied field by field: an sbyte at 0, an int at 4, five timestamps at 8, 24, 40, 56 and 72
    /// (16 bytes apart), a double at 88 and a final timestamp at 96. Only each timestamp's 8-byte
    /// seconds and 2-byte milliseconds are written.
    /// </summary>
    internal static unsafe FeedOS.Types.TradingSessionStatus* ats(FeedOS.Types.TradingSessionStatus* d, FeedOS.Types.TradingSessionStatus* c)
    {
        *(sbyte*)d = *(sbyte*)c;
        *(int*)((long)d + 4) = *(int*)((long)c + 4);
        *(long*)((long)d + 8) = *(long*)((long)c + 8);
        *(ushort*)((long)d + 8 + 8) = *(ushort*)((long)c + 8 + 8);
        *(long*)((long)d + 24) = *(long*)((long)c + 24);
        *(ushort*)((long)d + 24 + 8) = *(ushort*)((long)c + 24 + 8);
        *(long*)((long)d + 40) = *(long*)((long)c + 40);
        *(ushort*)((long)d + 40 + 8) = *(ushort*)((long)c + 40 + 8);
        *(long*)((long)d + 56) = *(long*)((long)c + 56);
        *(ushort*)((long)d + 56 + 8) = *(ushort*)((long)c + 56 + 8);
        *(long*)((long)d + 72) = *(long*)((long)c + 72);
        *(ushort*)((long)d + 72 + 8) = *(ushort*)((long)c + 72 + 8);
        *(double*)((long)d + 88) = *(double*)((long)c + 88);
        *(long*)((long)d + 96) = *(long*)((long)c + 96);
        *(ushort*)((long)d + 96 + 8) = *(ushort*)((long)c + 96 + 8);
        return d;
    }

    internal static unsafe sbyte att(FeedOS.Types.TradingSessionStatus* c)
    {
        return *(sbyte*)c;
    }

    internal static unsafe FeedOS.Types.FIXTradSesStatus atu(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Types.FIXTradSesStatus)*(int*)((long)c + 4);
    }

    /// <summary>
    /// Each of these accessors returns a pointer to one of the embedded timestamps, at the offsets
    /// listed for ats.
    /// </summary>
    internal static unsafe FeedOS.Timestamp* atv(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 8);
    }

    internal static unsafe FeedOS.Timestamp* atw(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 24);
    }

    internal static unsafe FeedOS.Timestamp* atx(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 40);
    }

    internal static unsafe FeedOS.Timestamp* aty(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 56);
    }

    internal static unsafe FeedOS.Timestamp* atz(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 72);
    }

    internal static unsafe double aua(FeedOS.Types.TradingSessionStatus* c)
    {
        return *(double*)((long)c + 88);
    }

    internal static unsafe FeedOS.Timestamp* aub(FeedOS.Types.TradingSessionStatus* c)
    {
        return (FeedOS.Timestamp*)((long)c + 96);
    }

    /// <summary>
    /// The book's timestamp sits at offset 0, followed by std.bn members at 16 and 32.
    /// </summary>
    internal static unsafe FeedOS.Timestamp* aud(FeedOS.Types.OrderBook* c)
    {
        return (FeedOS.Timestamp*)c;
    }

    internal static unsafe std.bn* aue(FeedOS.Types.OrderBook* c)
    {
        return (std.bn*)((long)c + 16);
    }

    internal static unsafe std.bn* auf(FeedOS.Types.OrderBook* c)
    {
        return (std.bn*)((long)c + 32);
    }

    /// <summary>
    /// Four doubles: the first pair at 0 and 8, the second pair at 16 and 24.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookBestLimits* aug(FeedOS.Types.OrderBookBestLimits* d, FeedOS.Types.OrderBookBestLimits* c)
    {
        *(double*)d = *(double*)c;
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(double*)((long)d + 16) = *(double*)((long)c + 16);
        *(double*)((long)d + 16 + 8) = *(double*)((long)c + 16 + 8);
        return d;
    }

    /// <summary>
    /// Two 24-byte extended entries at offsets 0 and 24. Each is copied as two doubles and an int,
    /// so padding is skipped.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookBestLimitsExt* auh(FeedOS.Types.OrderBookBestLimitsExt* d, FeedOS.Types.OrderBookBestLimitsExt* c)
    {
        *(double*)d = *(double*)c;
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(int*)((long)d + 16) = *(int*)((long)c + 16);
        *(double*)((long)d + 24) = *(double*)((long)c + 24);
        *(double*)((long)d + 24 + 8) = *(double*)((long)c + 24 + 8);
        *(int*)((long)d + 24 + 16) = *(int*)((long)c + 24 + 16);
        return d;
    }

    internal static unsafe FeedOS.Types.OrderBookEntryExt* aui(FeedOS.Types.OrderBookBestLimitsExt* c)
    {
        return (FeedOS.Types.OrderBookEntryExt*)c;
    }

    /// <summary>
    /// Returns the second extended entry, starting at offset 24.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookEntryExt* auj(FeedOS.Types.OrderBookBestLimitsExt* c)
    {
        return (FeedOS.Types.OrderBookEntryExt*)((long)c + 24);
    }

    /// <summary>
    /// The action code is at 0, an sbyte at 4, and doubles at 8 and 16. The accessors below read
    /// these same offsets.
    /// </summary>
    internal static unsafe FeedOS.Types.OrderBookDeltaRefresh* auk(FeedOS.Types.OrderBookDeltaRefresh* d, FeedOS.Types.OrderBookDeltaRefresh* c)
    {
        *(int*)d = *(int*)c;
        *(sbyte*)((long)d + 4) = *(sbyte*)((long)c + 4);
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(double*)((long)d + 16) = *(double*)((long)c + 16);
        return d;
    }

    internal static unsafe FeedOS.Types.OrderBookDeltaAction aul(FeedOS.Types.OrderBookDeltaRefresh* c)
    {
        return (FeedOS.Types.OrderBookDeltaAction)*(int*)c;
    }

    internal static unsafe sbyte aum(FeedOS.Types.OrderBookDeltaRefresh* c)
    {
        return *(sbyte*)((long)c + 4);
    }

    internal static unsafe double aun(FeedOS.Types.OrderBookDeltaRefresh* c)
    {
        return *(double*)((long)c + 8);
    }

    internal static unsafe double auo(FeedOS.Types.OrderBookDeltaRefresh* c)
    {
        return *(double*)((long)c + 16);
    }

    /// <summary>
    /// A timestamp at 0, copied as seconds and milliseconds, then doubles at 16 and 24.
    /// </summary>
    internal static unsafe FeedOS.Types.TransactionOrPrice* aup(FeedOS.Types.TransactionOrPrice* d, FeedOS.Types.TransactionOrPrice* c)
    {
        *(long*)d = *(long*)c;
        *(ushort*)((long)d + 8) = *(ushort*)((long)c + 8);
        *(double*)((long)d + 16) = *(double*)((long)c + 16);
        *(double*)((long)d + 24) = *(double*)((long)c + 24);
        return d;
    }

    /// <summary>
    /// Six consecutive doubles, offsets 0 to 40.
    /// </summary>
    internal static unsafe FeedOS.Types.OHLCTA* auq(FeedOS.Types.OHLCTA* d, FeedOS.Types.OHLCTA* c)
    {
        *(double*)d = *(double*)c;
        *(double*)((long)d + 8) = *(double*)((long)c + 8);
        *(double*)((long)d + 16) = *(double*)((long)c + 16);
        *(double*)((long)d + 24) = *(double*)((long)c + 24);
        *(double*)((long)d + 32) = *(double*)((long)c + 32);
        *(double*)((long)d + 40) = *(double*)((long)c + 40);
        return d;
    }

    /// <summary>
    /// Bar layout: a timestamp at 0, a ushort at 16, an instrument code at 20, five doubles from 24
    /// to 56, a uint at 64, a second timestamp at 72 and a std.bp at 88.
    /// </summary>
    internal static unsafe FeedOS.Types.QuotationIntradayBar* aur(FeedOS.Types.QuotationIntradayBar* d, FeedOS.Types.QuotationIntradayBar* c)
    {
        *(long*)d = *(long*)c;
        *(ushort*)((long)d + 8) = *(ushort*)((long)c + 8);
        *(ushort*)((long)d + 16) = *(ushort*)((long)c + 16);
        *(int*)((long)d + 20) = *(int*)((long)c + 20);
        *(double*)((long)d + 24) = *(double*)((long)c + 24);
        *(double*)((long)d + 32) = *(double*)((long)c + 32);
        *(double*)((long)d + 40) = *(double*)((long)c + 40);
        *(double*)((long)d + 48) = *(double*)((long)c + 48);
        *(double*)((long)d + 56) = *(double*)((long)c + 56);
        *(int*)((long)d + 64) = *(int*)((long)c + 64);
        // The second timestamp is copied in two parts, the same way as the first.
        FeedOS.Timestamp* _Dest = (FeedOS.Timestamp*)((long)d + 72);
        *(long*)_Dest = *(long*)((long)c + 72);
        *(ushort*)((long)_Dest + 8) = *(ushort*)((long)c + 72 + 8);
        // The std.bp is copied through azm, as in atp, not by a raw word copy.
        azm((std.bp*)((long)d + 88), (std.bp*)((long)c + 88));
        return d;
    }

    internal static unsafe FeedOS.Timestamp* aus(FeedOS.Types.QuotationIntradayBar* c)
    {
        return (FeedOS.Timestamp*)c;
    }

    internal static unsafe ushort aut(FeedOS.Types.QuotationIntradayBar* c)
    {
        return (ushort)*(ushort*)((long)c + 16);
    }

    /// <summary>
    /// Writes the 32-bit code found at offset 20 into the caller's d and returns d. The bar itself
    /// is not changed.
    /// </summary>
    internal static unsafe FeedOS.FOSInstrumentCode* auu(FeedOS.Types.QuotationIntradayBar* c, FeedOS.FOSInstrumentCode* d)
    {
        *(int*)d = (int)*(int*)((long)c + 20);
        return d;
    }

    internal static unsafe double auv(FeedOS.Types.QuotationIntradayBar* c)
    {
        return *(double*)((long)c + 24);
    }

    internal static unsafe double auw(FeedOS.Types.QuotationIntradayBar* c)
    {
        return *(double*)((long)c + 32);
    }

    internal static unsafe double aux(FeedOS.Types.QuotationIntradayBar* c)
    {
        return *(double*)((long)c + 40);
    }

    internal static unsafe double auy(FeedOS.Types.QuotationIntradayBar* c)
    {
        return *(double*)((long)c + 48);
    }

    internal static unsafe double auz(FeedOS.Types.QuotationIntradayBar* c)
    {
        return *(double*)((long)c + 56);
    }

    internal static unsafe uint ava(FeedOS.Types.QuotationIntradayBar* c)
    {
        return (uint)*(int*)((long)c + 64);
    }

    internal static unsafe FeedOS.Timestamp* avb(FeedOS.Types.QuotationIntradayBar* c)
    {
        return (FeedOS.Timestamp*)((long)c + 72);
    }

    internal static unsafe std.bp* avc(FeedOS.Types.QuotationIntradayBar* c)
    {
        return (std.bp*)((long)c + 88);
    }

    /// <summary>
    /// Three single-byte fields, each copied separately.
    /// </summary>
    internal static unsafe FeedOS.Types.HMS_Time* avd(FeedOS.Types.HMS_Time* d, FeedOS.Types.HMS_Time* c)
    {
        *(byte*)d = *(byte*)c;
        *(byte*)((long)d + 1) = *(byte*)((long)c + 1);
        *(byte*)((long)d + 2) = *(byte*)((long)c + 2);
        return d;
    }

    /// <summary>
    /// A 16-bit field at 0 followed by two bytes at 2 and 3.
    /// </summary>
    internal static unsafe FeedOS.Types.YMD_Date* ave(FeedOS.Types.YMD_Date* d, FeedOS.Types.YMD_Date* c)
    {
        *(ushort*)d = *(ushort*)c;
        *(byte*)((long)d + 2) = *(byte*)((long)c + 2);
        *(byte*)((long)d + 3) = *(byte*)((long)c + 3);
        return d;
    }

    /// <summary>
    /// The packed date is a single 16-bit value, so one copy moves all of it.
    /// </summary>
    internal static unsafe FeedOS.Types.YMD_Date_packed* avf(FeedOS.Types.YMD_Date_packed* d, FeedOS.Types.YMD_Date_packed* c)
    {
        *(ushort*)d = *(ushort*)c;
        return d;
    }

    /// <summary>
    /// Reads the market id from the first 16 bits of the characteristics into d and returns d.
    /// </summary>
    internal static unsafe FeedOS.FOSMarketId* avh(FeedOS.Types.MarketCharacteristics* c, FeedOS.FOSMarketId* d)
    {
        *(ushort*)d = *(ushort*)c;
        return d;
    }
}

/*
 * Provides raw-memory helpers over element ranges of FeedOS types: checked position records,
 * equality checks on them, placement copies, teardown walks over [first, last) ranges, fixed
 * constants and iterator-tag getters. The position builders check that a pointer lies between the
 * two bounds stored at offsets 4 and 8 of a container record, then store the container and the
 * pointer as two 32-bit words. The equality checks compare those two words. The range walkers step
 * a raw pointer by each type's fixed byte size and pass every element to a per-type routine such
 * as ayt, ckh or bed. The tag getters return _Scalar_ptr_iterator_tag for uint and ushort and
 * _Nonscalar_ptr_iterator_tag for the other types, and that tag type decides which four-argument
 * walker overload a caller reaches.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Builds a checked position for a YMD_Date_packed element. The record at _Pvector holds a
    /// lower bound at offset 4 and an upper bound at offset 8, and _Ptr must lie within them, both
    /// ends included, so the one-past-the-end position is accepted. With bounds 0x1000 and 0x1010,
    /// a _Ptr of 0x1010 passes, but 0x1012 reaches _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.ce* bjm(std.ce* _This, FeedOS.Types.YMD_Date_packed* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        // The null test comes first, so no bound is read through a null container. The bounds are
        // compared as unsigned 32-bit values, so high addresses are not treated as negative.
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        // The result holds two 32-bit words: the container at offset 0 and the element pointer at
        // offset 4. Equality checks such as bjr and bkg read these words back for their own
        // position types.
        return _This;
    }

    /// <summary>
    /// An assignment-shaped member that returns _This without reading _Right, so the target keeps
    /// its current contents and the call can still be chained. The same no-op shape repeats below
    /// for the other std types marked SpecialName.
    /// </summary>
    [SpecialName]
    internal static unsafe std.jm* bjn(std.jm* _This, std.jm* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.jo* bjo(std.jo* _This, std.jo* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.jq* bjp(std.jq* _This, std.jq* _Right)
    {
        return _This;
    }

    /// <summary>
    /// Performs the same bounds check and two-word store as bjm for MarketBranchContent elements.
    /// bjr compares the std.ci records this produces.
    /// </summary>
    internal static unsafe std.ci* bjq(std.ci* _This, FeedOS.Types.MarketBranchContent* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Compares two std.ci positions. The first word of _This must be nonzero and must equal the
    /// first word of _Right, otherwise _invalid_parameter_noinfo is called. A record whose first
    /// word is still 0, such as one bjq cleared before storing its container, fails this check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bjr(std.ci* _This, std.ci* _Right)
    {
        uint container = *(uint*)_This;
        if (container == 0 || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Once the containers match, only the pointer words at offset 4 decide the result. Two
        // positions that bjq built over the same container and the same element compare true.
        return (*(int*)((nint)_This + 4) == *(int*)((nint)_Right + 4)) ? true : false;
    }

    [SpecialName]
    internal static unsafe std.js* bjs(std.js* _This, std.js* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.ju* bjt(std.ju* _This, std.ju* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.jw* bju(std.jw* _This, std.jw* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.jy* bjv(std.jy* _This, std.jy* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.ka* bjw(std.ka* _This, std.ka* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.kc* bjx(std.kc* _This, std.kc* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.ke* bjy(std.ke* _This, std.ke* _Right)
    {
        return _This;
    }

    [SpecialName]
    internal static unsafe std.kg* bjz(std.kg* _This, std.kg* _Right)
    {
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction as bjm for VariableIncrementPriceBand elements,
    /// producing a std.ck record.
    /// </summary>
    internal static unsafe std.ck* bka(std.ck* _This, FeedOS.Types.VariableIncrementPriceBand* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    [SpecialName]
    internal static unsafe std.ki* bkb(std.ki* _This, std.ki* _Right)
    {
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for MarketAccessFeature elements. The bounds check
    /// and the two-word layout are unchanged.
    /// </summary>
    internal static unsafe std.cs* bkc(std.cs* _This, FeedOS.Types.MarketAccessFeature* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for MarketAccessPermissions elements, producing a
    /// std.cu record.
    /// </summary>
    internal static unsafe std.cu* bkd(std.cu* _This, FeedOS.Types.MarketAccessPermissions* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for MarketSheetEntryAndContext elements, producing a
    /// std.cw record.
    /// </summary>
    internal static unsafe std.cw* bke(std.cw* _This, FeedOS.Types.MarketSheetEntryAndContext* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for FeedServiceStatus elements, producing the std.dc
    /// record that bkg compares. bkj takes the same element type but produces a std.dd record
    /// instead.
    /// </summary>
    internal static unsafe std.dc* bkf(std.dc* _This, FeedOS.Types.FeedServiceStatus* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Applies the same rule as bjr to std.dc positions. A zero or mismatched container word
    /// triggers _invalid_parameter_noinfo, and the offset-4 pointer words give the result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bkg(std.dc* _This, std.dc* _Right)
    {
        uint container = *(uint*)_This;
        if (container == 0 || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)_This + 4) == *(int*)((nint)_Right + 4)) ? true : false;
    }

    [SpecialName]
    internal static unsafe std.kk* bkh(std.kk* _This, std.kk* _Right)
    {
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for FeedHandlerDataRate elements, producing a std.de
    /// record.
    /// </summary>
    internal static unsafe std.de* bki(std.de* _This, FeedOS.Types.FeedHandlerDataRate* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checks and layout as bkf for FeedServiceStatus pointers, but writes a
    /// std.dd record.
    /// </summary>
    internal static unsafe std.dd* bkj(std.dd* _This, FeedOS.Types.FeedServiceStatus* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for std.bm elements, producing a std.cn record.
    /// </summary>
    internal static unsafe std.cn* bkk(std.cn* _This, std.bm* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Performs the same checked construction for ushort elements. The bounds comparison uses the
    /// raw pointer value, so element size plays no part in it.
    /// </summary>
    internal static unsafe std.db* bkl(std.db* _This, ushort* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)_This = (int)0;
        if (_Pvector == null || *(uint*)((nint)_Pvector + 4) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > *(uint*)((nint)_Pvector + 8))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)_This = (int)_Pvector;
        *(int*)((nint)_This + 4) = (int)_Ptr;
        return _This;
    }

    /// <summary>
    /// Clears the first 32-bit word of the object and returns the same pointer, so the call can be
    /// chained. Each method from here through bld repeats this for its own std type and touches no
    /// other bytes.
    /// </summary>
    internal static unsafe std.ly* bkm(std.ly* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.lz* bkn(std.lz* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.ma* bko(std.ma* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mb* bkp(std.mb* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.md* bkq(std.md* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.me* bkr(std.me* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mf* bks(std.mf* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mg* bkt(std.mg* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mh* bku(std.mh* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mi* bkv(std.mi* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mk* bkw(std.mk* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mo* bkx(std.mo* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.mx* bky(std.mx* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.nc* bkz(std.nc* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.nd* bla(std.nd* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.nf* blb(std.nf* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.nh* blc(std.nh* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    internal static unsafe std.nj* bld(std.nj* _This)
    {
        *(int*)_This = (int)0;
        return _This;
    }

    /// <summary>
    /// Returns a fixed constant and never reads _This, so the result is the same for any argument,
    /// including null.
    /// </summary>
    internal static unsafe uint ble(std.bp* _This)
    {
        return 134217727u;
    }

    internal static unsafe uint blh(std.bn* _This)
    {
        return 268435455u;
    }

    /// <summary>
    /// Returns a fixed constant like ble, and again _This is not read. Each of these getters maps
    /// one parameter type to one value.
    /// </summary>
    internal static unsafe uint blk(std.ep* _This)
    {
        return 63161283u;
    }

    internal static unsafe uint bln(std.eq* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint blq(std.er* _This)
    {
        return 119304647u;
    }

    internal static unsafe uint blt(std.es* _This)
    {
        return 67108863u;
    }

    internal static unsafe uint blw(std.et* _This)
    {
        return 178956970u;
    }

    internal static unsafe uint blz(std.eu* _This)
    {
        return 153391689u;
    }

    internal static unsafe uint bmc(std.ev* _This)
    {
        return 1073741823u;
    }

    internal static unsafe uint bmf(std.ew* _This)
    {
        return 1073741823u;
    }

    internal static unsafe uint bmi(std.ex* _This)
    {
        return 76695844u;
    }

    internal static unsafe uint bml(std.ey* _This)
    {
        return 53687091u;
    }

    internal static unsafe uint bmo(std.ez* _This)
    {
        return 67108863u;
    }

    internal static unsafe uint bmr(std.fa* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint bmu(std.fb* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint bmx(std.fc* _This)
    {
        return 119304647u;
    }

    internal static unsafe uint bna(std.fd* _This)
    {
        return 107374182u;
    }

    /// <summary>
    /// These getters mirror the ble to bna set in order: bnd returns the same value as ble, bne the
    /// same as blh, and so on through bnt, which matches bna.
    /// </summary>
    internal static unsafe uint bnd(std.hv* _This)
    {
        return 134217727u;
    }

    internal static unsafe uint bne(std.hx* _This)
    {
        return 268435455u;
    }

    internal static unsafe uint bnf(std.hz* _This)
    {
        return 63161283u;
    }

    internal static unsafe uint bng(std.ib* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint bnh(std.ie* _This)
    {
        return 119304647u;
    }

    internal static unsafe uint bni(std.ih* _This)
    {
        return 67108863u;
    }

    internal static unsafe uint bnj(std.ij* _This)
    {
        return 178956970u;
    }

    internal static unsafe uint bnk(std.il* _This)
    {
        return 153391689u;
    }

    internal static unsafe uint bnl(std.io* _This)
    {
        return 1073741823u;
    }

    internal static unsafe uint bnm(std.iq* _This)
    {
        return 1073741823u;
    }

    internal static unsafe uint bnn(std.iw* _This)
    {
        return 76695844u;
    }

    internal static unsafe uint bno(std.iy* _This)
    {
        return 53687091u;
    }

    internal static unsafe uint bnp(std.ja* _This)
    {
        return 67108863u;
    }

    internal static unsafe uint bnq(std.jc* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint bnr(std.je* _This)
    {
        return 2147483647u;
    }

    internal static unsafe uint bns(std.jg* _This)
    {
        return 119304647u;
    }

    internal static unsafe uint bnt(std.ji* _This)
    {
        return 107374182u;
    }

    /// <summary>
    /// Returns u unchanged when it is a string and null otherwise, including when u itself is null.
    /// No ToString conversion is attempted.
    /// </summary>
    internal static string bnv(object u)
    {
        return u as string;
    }

    /// <summary>
    /// Walks the TagNumAndValue elements from _First up to _Last and passes each one to ayt. Equal
    /// pointers mean an empty range, and nothing is called.
    /// </summary>
    internal static unsafe void boo(FeedOS.Types.TagNumAndValue* _First, FeedOS.Types.TagNumAndValue* _Last, std.hv* _Al)
    {
        FeedOS.Types.TagNumAndValue* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                ayt(ptr);
                // Each element is 32 bytes. For _First 0x100 and _Last 0x160, ayt sees 0x100,
                // 0x120 and 0x140. The loop stops only on exact equality, so _Last must sit a
                // whole number of strides past _First.
                ptr = (FeedOS.Types.TagNumAndValue*)((nint)ptr + 32);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// The body is empty, so the OrderBookEntry range is left untouched for any pair of pointers.
    /// </summary>
    internal static unsafe void bop(FeedOS.Types.OrderBookEntry* _First, FeedOS.Types.OrderBookEntry* _Last, std.hx* _Al)
    {
    }

    /// <summary>
    /// The body is empty, so YMD_Date_packed elements get no per-element call.
    /// </summary>
    internal static unsafe void bor(FeedOS.Types.YMD_Date_packed* _First, FeedOS.Types.YMD_Date_packed* _Last, std.ib* _Al)
    {
    }

    /// <summary>
    /// Walks PolymorphicInstrumentCode elements and calls ckh on a field inside each one. An empty
    /// range calls nothing.
    /// </summary>
    internal static unsafe void bos(FeedOS.PolymorphicInstrumentCode* _First, FeedOS.PolymorphicInstrumentCode* _Last, std.ie* _Al)
    {
        FeedOS.PolymorphicInstrumentCode* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                // The LocalInstrumentCode part starts 4 bytes into the element, and ckh receives
                // the address 4 bytes further in. An element at 0x200 therefore passes 0x208.
                FeedOS.LocalInstrumentCode* localCode = (FeedOS.LocalInstrumentCode*)((nint)ptr + 4);
                ckh((std.bm*)((nint)localCode + 4));
                // Elements are 36 bytes apart, so the element after 0x200 is handled at 0x224.
                ptr = (FeedOS.PolymorphicInstrumentCode*)((nint)ptr + 36);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Forwards to the bot overload that takes a _Nonscalar_ptr_iterator_tag. The default tag value
    /// carries no data and only selects that overload.
    /// </summary>
    internal static unsafe void bot(FeedOS.Types.MarketBranchContent* _First, FeedOS.Types.MarketBranchContent* _Last, std.ih* _Al)
    {
        std._Nonscalar_ptr_iterator_tag _Unique_tag = default(std._Nonscalar_ptr_iterator_tag);
        bot(_First, _Last, _Al, _Unique_tag);
    }

    /// <summary>
    /// The body is empty, so VariableIncrementPriceBand ranges get no per-element call.
    /// </summary>
    internal static unsafe void bou(FeedOS.Types.VariableIncrementPriceBand* _First, FeedOS.Types.VariableIncrementPriceBand* _Last, std.ij* _Al)
    {
    }

    /// <summary>
    /// Calls ckh on every std.bm element between _First and _Last, stepping 28 bytes each time.
    /// </summary>
    internal static unsafe void bov(std.bm* _First, std.bm* _Last, std.il* _Al)
    {
        std.bm* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                ckh(ptr);
                // For _First 0x300 and _Last 0x338, ckh receives 0x300 and 0x31C, and the loop
                // then meets _Last.
                ptr = (std.bm*)((nint)ptr + 28);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Both this and box have empty bodies, so FOSInstrumentCode and uint ranges are left as they
    /// are.
    /// </summary>
    internal static unsafe void bow(FeedOS.FOSInstrumentCode* _First, FeedOS.FOSInstrumentCode* _Last, std.io* _Al)
    {
    }

    internal static unsafe void box(uint* _First, uint* _Last, std.iq* _Al)
    {
    }

    /// <summary>
    /// Passes every MarketAccessFeature element to bed. Elements are 56 bytes apart, so two
    /// elements starting at 0x400 are visited at 0x400 and 0x438.
    /// </summary>
    internal static unsafe void boy(FeedOS.Types.MarketAccessFeature* _First, FeedOS.Types.MarketAccessFeature* _Last, std.iw* _Al)
    {
        FeedOS.Types.MarketAccessFeature* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                bed(ptr);
                ptr = (FeedOS.Types.MarketAccessFeature*)((nint)ptr + 56);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Forwards to the tagged boz overload with a default _Nonscalar_ptr_iterator_tag, passing the
    /// range and _Al through unchanged.
    /// </summary>
    internal static unsafe void boz(FeedOS.Types.MarketAccessPermissions* _First, FeedOS.Types.MarketAccessPermissions* _Last, std.iy* _Al)
    {
        std._Nonscalar_ptr_iterator_tag _Unique_tag = default(std._Nonscalar_ptr_iterator_tag);
        boz(_First, _Last, _Al, _Unique_tag);
    }

    /// <summary>
    /// Forwards to the tagged bpa overload in the same way for MarketSheetEntryAndContext ranges.
    /// </summary>
    internal static unsafe void bpa(FeedOS.Types.MarketSheetEntryAndContext* _First, FeedOS.Types.MarketSheetEntryAndContext* _Last, std.ja* _Al)
    {
        std._Nonscalar_ptr_iterator_tag _Unique_tag = default(std._Nonscalar_ptr_iterator_tag);
        bpa(_First, _Last, _Al, _Unique_tag);
    }

    /// <summary>
    /// The bodies of bpb and bpc are empty, so FOSMarketId and ushort ranges get no per-element
    /// work.
    /// </summary>
    internal static unsafe void bpb(FeedOS.FOSMarketId* _First, FeedOS.FOSMarketId* _Last, std.jc* _Al)
    {
    }

    internal static unsafe void bpc(ushort* _First, ushort* _Last, std.je* _Al)
    {
    }

    /// <summary>
    /// Hands each FeedServiceStatus element to ckh by casting its start address to std.bm*, so ckh
    /// sees the bytes at offset 0 of each element.
    /// </summary>
    internal static unsafe void bpd(FeedOS.Types.FeedServiceStatus* _First, FeedOS.Types.FeedServiceStatus* _Last, std.jg* _Al)
    {
        FeedOS.Types.FeedServiceStatus* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                ckh((std.bm*)ptr);
                // The stride is 36 bytes, the same as PolymorphicInstrumentCode in bos, although
                // here ckh gets the element start rather than offset 8.
                ptr = (FeedOS.Types.FeedServiceStatus*)((nint)ptr + 36);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Treats each FeedHandlerDataRate element the same way as bpd, passing its start to ckh, but
    /// with a 40-byte stride.
    /// </summary>
    internal static unsafe void bpe(FeedOS.Types.FeedHandlerDataRate* _First, FeedOS.Types.FeedHandlerDataRate* _Last, std.ji* _Al)
    {
        FeedOS.Types.FeedHandlerDataRate* ptr = _First;
        if (ptr != _Last)
        {
            do
            {
                ckh((std.bm*)ptr);
                ptr = (FeedOS.Types.FeedHandlerDataRate*)((nint)ptr + 40);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Returns a default _Nonscalar_ptr_iterator_tag and never dereferences either pointer. Only
    /// the pointer types decide which getter applies and which tag type comes back.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag bpx(FeedOS.Types.TagNumAndValue** _First, FeedOS.Types.TagNumAndValue** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bpz(FeedOS.Types.OrderBookEntry** _First, FeedOS.Types.OrderBookEntry** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqb(FeedOS.Types.TradingSessionCharacteristics** _First, FeedOS.Types.TradingSessionCharacteristics** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqd(FeedOS.Types.YMD_Date_packed** _First, FeedOS.Types.YMD_Date_packed** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqf(FeedOS.PolymorphicInstrumentCode** _First, FeedOS.PolymorphicInstrumentCode** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqh(FeedOS.Types.MarketBranchContent** _First, FeedOS.Types.MarketBranchContent** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqj(FeedOS.Types.VariableIncrementPriceBand** _First, FeedOS.Types.VariableIncrementPriceBand** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bql(std.bm** _First, std.bm** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqn(FeedOS.FOSInstrumentCode** _First, FeedOS.FOSInstrumentCode** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// The uint getter returns a _Scalar_ptr_iterator_tag instead. That matches the tag parameter
    /// of the four-argument box overload.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag bqp(uint** _First, uint** _Dest)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqr(FeedOS.Types.MarketAccessFeature** _First, FeedOS.Types.MarketAccessFeature** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqt(FeedOS.Types.MarketAccessPermissions** _First, FeedOS.Types.MarketAccessPermissions** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqv(FeedOS.Types.MarketSheetEntryAndContext** _First, FeedOS.Types.MarketSheetEntryAndContext** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag bqx(FeedOS.FOSMarketId** _First, FeedOS.FOSMarketId** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// The ushort getter also returns a _Scalar_ptr_iterator_tag, matching the four-argument bpc
    /// overload.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag bqz(ushort** _First, ushort** _Dest)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag brb(FeedOS.Types.FeedServiceStatus** _First, FeedOS.Types.FeedServiceStatus** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag brd(FeedOS.Types.FeedHandlerDataRate** _First, FeedOS.Types.FeedHandlerDataRate** _Dest)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Performs the same walk as the three-argument boo, but advances the _First parameter itself
    /// instead of a local copy. The tag argument is never read and only keeps this overload
    /// distinct.
    /// </summary>
    internal static unsafe void boo(FeedOS.Types.TagNumAndValue* _First, FeedOS.Types.TagNumAndValue* _Last, std.hv* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                ayt(_First);
                _First = (FeedOS.Types.TagNumAndValue*)((nint)_First + 32);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe void bop(FeedOS.Types.OrderBookEntry* _First, FeedOS.Types.OrderBookEntry* _Last, std.hx* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
    }

    internal static unsafe void bor(FeedOS.Types.YMD_Date_packed* _First, FeedOS.Types.YMD_Date_packed* _Last, std.ib* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
    }

    /// <summary>
    /// Performs the same offset-8 ckh call per 36-byte element as the untagged bos, selected by a
    /// nonscalar tag.
    /// </summary>
    internal static unsafe void bos(FeedOS.PolymorphicInstrumentCode* _First, FeedOS.PolymorphicInstrumentCode* _Last, std.ie* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                FeedOS.LocalInstrumentCode* ptr = (FeedOS.LocalInstrumentCode*)((nint)_First + 4);
                ckh((std.bm*)((nint)ptr + 4));
                _First = (FeedOS.PolymorphicInstrumentCode*)((nint)_First + 36);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe void bou(FeedOS.Types.VariableIncrementPriceBand* _First, FeedOS.Types.VariableIncrementPriceBand* _Last, std.ij* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
    }

    /// <summary>
    /// Performs the same 28-byte ckh walk as the untagged bov, reached with a
    /// _Nonscalar_ptr_iterator_tag.
    /// </summary>
    internal static unsafe void bov(std.bm* _First, std.bm* _Last, std.il* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                ckh(_First);
                _First = (std.bm*)((nint)_First + 28);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe void bow(FeedOS.FOSInstrumentCode* _First, FeedOS.FOSInstrumentCode* _Last, std.io* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
    }

    /// <summary>
    /// Takes a _Scalar_ptr_iterator_tag, the type bqp returns for uint pointers, and does nothing
    /// with the range.
    /// </summary>
    internal static unsafe void box(uint* _First, uint* _Last, std.iq* _Al, std._Scalar_ptr_iterator_tag _Unnamed)
    {
    }

    /// <summary>
    /// Performs the same 56-byte bed walk as the untagged boy. An empty range returns at once.
    /// </summary>
    internal static unsafe void boy(FeedOS.Types.MarketAccessFeature* _First, FeedOS.Types.MarketAccessFeature* _Last, std.iw* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                bed(_First);
                _First = (FeedOS.Types.MarketAccessFeature*)((nint)_First + 56);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe void bpb(FeedOS.FOSMarketId* _First, FeedOS.FOSMarketId* _Last, std.jc* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
    }

    internal static unsafe void bpc(ushort* _First, ushort* _Last, std.je* _Al, std._Scalar_ptr_iterator_tag _Unnamed)
    {
    }

    /// <summary>
    /// Performs the same 36-byte ckh walk as the untagged bpd, with the element start cast to
    /// std.bm*.
    /// </summary>
    internal static unsafe void bpd(FeedOS.Types.FeedServiceStatus* _First, FeedOS.Types.FeedServiceStatus* _Last, std.jg* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                ckh((std.bm*)_First);
                _First = (FeedOS.Types.FeedServiceStatus*)((nint)_First + 36);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Performs the same 40-byte ckh walk as the untagged bpe.
    /// </summary>
    internal static unsafe void bpe(FeedOS.Types.FeedHandlerDataRate* _First, FeedOS.Types.FeedHandlerDataRate* _Last, std.ji* _Al, std._Nonscalar_ptr_iterator_tag _Unnamed)
    {
        if (_First != _Last)
        {
            do
            {
                ckh((std.bm*)_First);
                _First = (FeedOS.Types.FeedHandlerDataRate*)((nint)_First + 40);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Performs the single-element form of the boo walk: ayt receives _Ptr, and _This is not read.
    /// </summary>
    internal static unsafe void brf(std.hv* _This, FeedOS.Types.TagNumAndValue* _Ptr)
    {
        ayt(_Ptr);
    }

    /// <summary>
    /// Copy-constructs an OrderBookEntry in place at _Ptr from _Val, writing the two doubles at
    /// offsets 0 and 8.
    /// </summary>
    internal static unsafe void brg(std.hx* _This, FeedOS.Types.OrderBookEntry* _Ptr, FeedOS.Types.OrderBookEntry* _Val)
    {
        bool hasTarget = false;
        // hasTarget is assigned inside the condition. It records whether _Ptr is non-null, and ptr
        // ends up as either _Ptr or null.
        FeedOS.Types.OrderBookEntry* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                // A null target counts as done, so the finally block skips delete and nothing is
                // written.
                constructed = true;
                return;
            }
            *(double*)_Ptr = *(double*)_Val;
            *(double*)((nint)_Ptr + 8) = *(double*)((nint)_Val + 8);
            // The flag is set only after both doubles are written. If anything above throws, it
            // stays false and the finally block calls delete with ptr and place.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    internal static unsafe void brh(std.hx* _This, FeedOS.Types.OrderBookEntry* _Ptr)
    {
    }

    /// <summary>
    /// Uses the same guarded placement pattern, with the copy itself delegated to atr.
    /// </summary>
    internal static unsafe void bri(std.hz* _This, FeedOS.Types.TradingSessionCharacteristics* _Ptr, FeedOS.Types.TradingSessionCharacteristics* _Val)
    {
        bool hasTarget = false;
        FeedOS.Types.TradingSessionCharacteristics* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                constructed = true;
                return;
            }
            atr(_Ptr, _Val);
            // This line is reached only if atr returns normally. An exception escaping atr leaves
            // the flag false and triggers delete.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    /// <summary>
    /// Uses the same guarded pattern, copying a single 16-bit value from _Val to _Ptr.
    /// </summary>
    internal static unsafe void brk(std.ib* _This, FeedOS.Types.YMD_Date_packed* _Ptr, FeedOS.Types.YMD_Date_packed* _Val)
    {
        bool hasTarget = false;
        FeedOS.Types.YMD_Date_packed* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                constructed = true;
                return;
            }
            *(ushort*)_Ptr = *(ushort*)_Val;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    internal static unsafe void brl(std.ib* _This, FeedOS.Types.YMD_Date_packed* _Ptr)
    {
    }

    /// <summary>
    /// Forwards the copy to bup. Unlike the neighbouring methods, it has no null or try/finally
    /// guard of its own.
    /// </summary>
    internal static unsafe void brm(std.ie* _This, FeedOS.PolymorphicInstrumentCode* _Ptr, FeedOS.PolymorphicInstrumentCode* _Val)
    {
        bup(_Ptr, _Val);
    }

    /// <summary>
    /// Performs the single-element form of bos: ckh receives the address 8 bytes into the element,
    /// computed as 4 bytes into its LocalInstrumentCode part.
    /// </summary>
    internal static unsafe void brn(std.ie* _This, FeedOS.PolymorphicInstrumentCode* _Ptr)
    {
        FeedOS.LocalInstrumentCode* ptr = (FeedOS.LocalInstrumentCode*)((nint)_Ptr + 4);
        ckh((std.bm*)((nint)ptr + 4));
    }

    /// <summary>
    /// Uses the same guarded placement pattern, delegating the MarketBranchContent copy to awf.
    /// delete runs only if awf throws.
    /// </summary>
    internal static unsafe void bro(std.ih* _This, FeedOS.Types.MarketBranchContent* _Ptr, FeedOS.Types.MarketBranchContent* _Val)
    {
        bool hasTarget = false;
        FeedOS.Types.MarketBranchContent* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                constructed = true;
                return;
            }
            awf(_Ptr, _Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    /// <summary>
    /// Copies the byte at offset 0 and the doubles at offsets 8 and 16 from _Val to _Ptr. Bytes 1
    /// through 7 of the target are not written.
    /// </summary>
    internal static unsafe void brq(std.ij* _This, FeedOS.Types.VariableIncrementPriceBand* _Ptr, FeedOS.Types.VariableIncrementPriceBand* _Val)
    {
        bool hasTarget = false;
        FeedOS.Types.VariableIncrementPriceBand* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                constructed = true;
                return;
            }
            *(byte*)_Ptr = *(byte*)_Val;
            *(double*)((nint)_Ptr + 8) = *(double*)((nint)_Val + 8);
            *(double*)((nint)_Ptr + 16) = *(double*)((nint)_Val + 16);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    internal static unsafe void brr(std.ij* _This, FeedOS.Types.VariableIncrementPriceBand* _Ptr)
    {
    }

    /// <summary>
    /// Uses the same guarded pattern for std.bm, delegating the copy to ckg. A null _Ptr returns
    /// without calling ckg.
    /// </summary>
    internal static unsafe void brs(std.il* _This, std.bm* _Ptr, std.bm* _Val)
    {
        bool hasTarget = false;
        std.bm* ptr = (hasTarget = _Ptr != null) ? _Ptr : null;
        void* place = (void*)_Ptr;
        bool constructed = false;
        try
        {
            if (!hasTarget)
            {
                constructed = true;
                return;
            }
            ckg(_Ptr, _Val);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, place);
            }
        }
    }

    /// <summary>
    /// Performs the single-element form of the bov walk: ckh receives _Ptr directly, and _This is
    /// ignored.
    /// </summary>
    internal static unsafe void brt(std.il* _This, std.bm* _Ptr)
    {
        ckh(_Ptr);
    }
}

/*
 * Reads, writes and copies fields of native structures at fixed byte offsets, so that managed code
 * can work with market, instrument, feed and request data held in unmanaged memory. The accessors
 * return pointers into the caller's structure, so the results live only as long as that structure.
 * The Assign methods copy field by field and return the target, so calls can be chained. The
 * vector helpers treat each container as a 16-byte block whose words at offsets 4, 8 and 12 hold
 * the first-element, last-element and capacity-end pointers. Begin, End, Size and Empty read those
 * words, and Tidy frees the buffer and clears them. Pointers are stored in 4-byte int slots
 * throughout, so every offset here assumes a 32-bit process.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using std;

using FeedOS;
using FeedOS.Types;
using FeedOS.refcount_string;

internal partial class Module1
{
    /// <summary>
    /// The three strings sit 28 bytes apart, at offsets 4, 32 and 60, which matches the 28-byte
    /// element stride used by StringVector_Size. The returned pointer aliases self and is not a
    /// copy.
    /// </summary>
    internal static unsafe bm* MarketCharacteristics_FirstString(MarketCharacteristics* self)
    {
        return (bm*)((nint)self + 4);
    }
    internal static unsafe bm* MarketCharacteristics_SecondString(MarketCharacteristics* self)
    {
        return (bm*)((nint)self + 32);
    }
    internal static unsafe bm* MarketCharacteristics_ThirdString(MarketCharacteristics* self)
    {
        return (bm*)((nint)self + 60);
    }
    /// <summary>
    /// Reads the 32-bit word at offset 88, just past the third 28-byte string (60 + 28), and
    /// returns it as unsigned.
    /// </summary>
    internal static unsafe uint MarketCharacteristics_Number(MarketCharacteristics* self)
    {
        return (uint)(*(int*)((nint)self + 88));
    }
    /// <summary>
    /// Copies both 32-bit words of the 8-byte structure and returns target, so an assignment result
    /// can be used directly.
    /// </summary>
    [SpecialName]
    internal static unsafe MarketTimesAndDates* AssignMarketTimesAndDates(MarketTimesAndDates* target, MarketTimesAndDates* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        return target;
    }
    /// <summary>
    /// Copies the 16-bit market id at offset 0, then the embedded trading session status at offset
    /// 8 through ats, then the two 32-bit words at offsets 120 and 124. Bytes 2 to 7 are not
    /// copied.
    /// </summary>
    [SpecialName]
    internal static unsafe MarketStatus* AssignMarketStatus(MarketStatus* target, MarketStatus* source)
    {
        *(ushort*)target = *(ushort*)source;
        ats((TradingSessionStatus*)((nint)target + 8), (TradingSessionStatus*)((nint)source + 8));
        *(int*)((nint)target + 120) = *(int*)((nint)source + 120);
        *(int*)((nint)target + 120 + 4) = *(int*)((nint)source + 120 + 4);
        return target;
    }
    /// <summary>
    /// Writes the 16-bit market id into the caller-supplied result and returns result. The same
    /// pattern is used for MarketNews, MarketBranchId and MarketContent, which all keep their id in
    /// the first two bytes.
    /// </summary>
    internal static unsafe FOSMarketId* MarketStatus_MarketId(MarketStatus* self, FOSMarketId* result)
    {
        *(ushort*)result = *(ushort*)self;
        return result;
    }
    /// <summary>
    /// Returns a pointer into self at offset 8, the same block that AssignMarketStatus copies
    /// through ats.
    /// </summary>
    internal static unsafe TradingSessionStatus* MarketStatus_TradingSessionStatus(MarketStatus* self)
    {
        return (TradingSessionStatus*)((nint)self + 8);
    }
    internal static unsafe FOSMarketId* MarketNews_MarketId(MarketNews* self, FOSMarketId* result)
    {
        *(ushort*)result = *(ushort*)self;
        return result;
    }
    /// <summary>
    /// The timestamp begins at offset 8 and the urgency follows at offset 24, so the timestamp
    /// spans at most 16 bytes.
    /// </summary>
    internal static unsafe Timestamp* MarketNews_Timestamp(MarketNews* self)
    {
        return (Timestamp*)((nint)self + 8);
    }
    /// <summary>
    /// The raw 32-bit value is cast to the enum without any range check, so an unknown value comes
    /// back as an undefined enum member.
    /// </summary>
    internal static unsafe FIXMarketNewsUrgency MarketNews_Urgency(MarketNews* self)
    {
        return (FIXMarketNewsUrgency)(*(int*)((nint)self + 24));
    }
    /// <summary>
    /// News strings follow the urgency at offsets 28, 56 and 84, again 28 bytes apart.
    /// </summary>
    internal static unsafe bm* MarketNews_FirstString(MarketNews* self)
    {
        return (bm*)((nint)self + 28);
    }
    internal static unsafe bm* MarketNews_SecondString(MarketNews* self)
    {
        return (bm*)((nint)self + 56);
    }
    internal static unsafe bm* MarketNews_ThirdString(MarketNews* self)
    {
        return (bm*)((nint)self + 84);
    }
    /// <summary>
    /// The instrument code vector starts at 112, right after the third string (84 + 28). Use the
    /// InstrumentCodeVector helpers below on the result.
    /// </summary>
    internal static unsafe er* MarketNews_InstrumentCodes(MarketNews* self)
    {
        return (er*)((nint)self + 112);
    }
    internal static unsafe FOSMarketId* MarketBranchId_MarketId(MarketBranchId* self, FOSMarketId* result)
    {
        *(ushort*)result = *(ushort*)self;
        return result;
    }
    /// <summary>
    /// Security type at offset 4 and CFI code at offset 32 are two 28-byte strings. Together with
    /// the 2-byte id they end at offset 60, where MarketBranchContent keeps its number.
    /// </summary>
    internal static unsafe bm* MarketBranchId_SecurityType(MarketBranchId* self)
    {
        return (bm*)((nint)self + 4);
    }
    internal static unsafe bm* MarketBranchId_CFICode(MarketBranchId* self)
    {
        return (bm*)((nint)self + 32);
    }
    /// <summary>
    /// Copies only the 16-bit id and leaves the two strings unchanged.
    /// </summary>
    internal static unsafe void MarketBranchId_SetMarketId(MarketBranchId* self, FOSMarketId* marketid)
    {
        *(ushort*)self = *(ushort*)marketid;
    }
    /// <summary>
    /// Passes the embedded string at offset 4 and the caller's string to cki. The CFI code setter
    /// does the same at offset 32.
    /// </summary>
    internal static unsafe void MarketBranchId_SetSecurityType(MarketBranchId* self, bm* securitytype)
    {
        cki((bm*)((nint)self + 4), securitytype);
    }
    internal static unsafe void MarketBranchId_SetCFICode(MarketBranchId* self, bm* cficode)
    {
        cki((bm*)((nint)self + 32), cficode);
    }
    /// <summary>
    /// The branch id is the first member of a branch content entry, so the entry pointer itself
    /// serves as the id pointer.
    /// </summary>
    internal static unsafe MarketBranchId* MarketBranchContent_BranchId(MarketBranchContent* self)
    {
        return (MarketBranchId*)self;
    }
    /// <summary>
    /// The number lives at offset 60, after the 60-byte branch id. Each branch content entry is 64
    /// bytes, which matches the &gt;&gt; 6 in BranchContentVector_Size.
    /// </summary>
    internal static unsafe uint MarketBranchContent_Number(MarketBranchContent* self)
    {
        return (uint)(*(int*)((nint)self + 60));
    }
    /// <summary>
    /// Copies the 16-bit market id, then passes the branch vector at offset 4 to ban for both
    /// sides.
    /// </summary>
    [SpecialName]
    internal static unsafe MarketContent* AssignMarketContent(MarketContent* target, MarketContent* source)
    {
        *(ushort*)target = *(ushort*)source;
        ban((es*)((nint)target + 4), (es*)((nint)source + 4));
        return target;
    }
    /// <summary>
    /// MarketContent_Branches returns the same offset-4 vector that AssignMarketContent hands to
    /// ban.
    /// </summary>
    internal static unsafe FOSMarketId* MarketContent_MarketId(MarketContent* self, FOSMarketId* result)
    {
        *(ushort*)result = *(ushort*)self;
        return result;
    }
    internal static unsafe es* MarketContent_Branches(MarketContent* self)
    {
        return (es*)((nint)self + 4);
    }
    /// <summary>
    /// Copies the 4-byte instrument code, then passes the tag/value vector at offset 4 to azm.
    /// </summary>
    [SpecialName]
    internal static unsafe InstrumentCharacteristics* AssignInstrumentCharacteristics(
      InstrumentCharacteristics* target,
      InstrumentCharacteristics* source)
    {
        *(int*)target = *(int*)source;
        azm((bp*)((nint)target + 4), (bp*)((nint)source + 4));
        return target;
    }
    /// <summary>
    /// The instrument code is a single 32-bit word at offset 0. InstrumentStatusL1 and
    /// InstrumentStatusL2 lay it out the same way.
    /// </summary>
    internal static unsafe FOSInstrumentCode* InstrumentCharacteristics_Code(
      InstrumentCharacteristics* self,
      FOSInstrumentCode* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// Returns the tag/value vector at offset 4. Read it with the TagValueVector helpers.
    /// </summary>
    internal static unsafe bp* InstrumentCharacteristics_Values(InstrumentCharacteristics* self)
    {
        return (bp*)((nint)self + 4);
    }
    internal static unsafe FOSInstrumentCode* InstrumentStatusL1_Code(InstrumentStatusL1* self, FOSInstrumentCode* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// The values vector occupies offsets 4 to 19 (16 bytes), and the best limits begin at 24.
    /// </summary>
    internal static unsafe bp* InstrumentStatusL1_Values(InstrumentStatusL1* self)
    {
        return (bp*)((nint)self + 4);
    }
    /// <summary>
    /// Returns a pointer into self, so it is valid only as long as the status object is.
    /// </summary>
    internal static unsafe OrderBookBestLimitsExt* InstrumentStatusL1_BestLimits(InstrumentStatusL1* self)
    {
        return (OrderBookBestLimitsExt*)((nint)self + 24);
    }
    internal static unsafe FOSInstrumentCode* InstrumentStatusL2_Code(InstrumentStatusL2* self, FOSInstrumentCode* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// For L2 the order book starts at offset 8, so bytes 4 to 7 after the code are not read by
    /// these accessors.
    /// </summary>
    internal static unsafe OrderBook* InstrumentStatusL2_OrderBook(InstrumentStatusL2* self)
    {
        return (OrderBook*)((nint)self + 8);
    }

    /// <summary>
    /// Copies the signed byte at 0, the 64-bit value at 8, the 16-bit value at 16 and the doubles
    /// at 24 and 32. The bytes from 1 to 7 and from 18 to 23 are skipped.
    /// </summary>
    [SpecialName]
    internal static unsafe IntradayHistoryPoint* AssignIntradayHistoryPoint(IntradayHistoryPoint* target,
      IntradayHistoryPoint* source)
    {
        *(sbyte*)target = *(sbyte*)source;
        *(long*)((nint)target + 8) = *(long*)((nint)source + 8);
        *(ushort*)((nint)target + 8 + 8) = *(ushort*)((nint)source + 8 + 8);
        *(double*)((nint)target + 8 + 16) = *(double*)((nint)source + 8 + 16);
        *(double*)((nint)target + 8 + 24) = *(double*)((nint)source + 8 + 24);
        return target;
    }

    /// <summary>
    /// Copies the 16-bit value at 0 and six consecutive doubles at offsets 8 through 48, so 56
    /// bytes are covered.
    /// </summary>
    [SpecialName]
    internal static unsafe DailyHistoryPoint* AssignDailyHistoryPoint(DailyHistoryPoint* target, DailyHistoryPoint* source)
    {
        *(ushort*)target = *(ushort*)source;
        *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)target + 8 + 8) = *(double*)((nint)source + 8 + 8);
        *(double*)((nint)target + 8 + 16) = *(double*)((nint)source + 8 + 16);
        *(double*)((nint)target + 8 + 24) = *(double*)((nint)source + 8 + 24);
        *(double*)((nint)target + 8 + 32) = *(double*)((nint)source + 8 + 32);
        *(double*)((nint)target + 8 + 40) = *(double*)((nint)source + 8 + 40);
        return target;
    }

    /// <summary>
    /// Copies one byte at offset 0 and the doubles at 8 and 16. This 24-byte size matches the
    /// divisor in PriceBandVector_Size.
    /// </summary>
    [SpecialName]
    internal static unsafe VariableIncrementPriceBand* AssignVariableIncrementPriceBand(VariableIncrementPriceBand* target,
      VariableIncrementPriceBand* source)
    {
        *(byte*)target = *(byte*)source;
        *(double*)((nint)target + 8) = *(double*)((nint)source + 8);
        *(double*)((nint)target + 16) = *(double*)((nint)source + 16);
        return target;
    }

    /// <summary>
    /// Copies the 32-bit word at 0, then passes the content block at offset 8 to axd.
    /// </summary>
    [SpecialName]
    internal static unsafe News* AssignNews(News* target, News* source)
    {
        *(int*)target = *(int*)source;
        axd((NewsContent*)((nint)target + 8), (NewsContent*)((nint)source + 8));
        return target;
    }

    /// <summary>
    /// The entry starts with a string, and only that string is passed to ckh. No other part of the
    /// entry is touched.
    /// </summary>
    internal static unsafe void DestroyMarketSheetEntry(MarketSheetEntry* self)
    {
        ckh((bm*)self);
    }

    /// <summary>
    /// Copies six fields in order: two 32-bit words at 0 and 4, two 16-bit values at 8 and 10, a
    /// 32-bit word at 12 and a 16-bit value at 16.
    /// </summary>
    [SpecialName]
    internal static unsafe MulticastFrameHeaderStruct* AssignMulticastFrameHeader(MulticastFrameHeaderStruct* target,
      MulticastFrameHeaderStruct* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(ushort*)((nint)target + 8) = *(ushort*)((nint)source + 8);
        *(ushort*)((nint)target + 10) = *(ushort*)((nint)source + 10);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        *(ushort*)((nint)target + 16) = *(ushort*)((nint)source + 16);
        return target;
    }

    /// <summary>
    /// The filter is a single signed byte, and only that byte is copied.
    /// </summary>
    [SpecialName]
    internal static unsafe QuotationReplayL2Filter* AssignQuotationReplayL2Filter(QuotationReplayL2Filter* target,
      QuotationReplayL2Filter* source)
    {
        *(sbyte*)target = *(sbyte*)source;
        return target;
    }

    /// <summary>
    /// Copies the 32-bit state and the three flag bytes at 4, 5 and 6. The byte at offset 7 is not
    /// copied.
    /// </summary>
    [SpecialName]
    internal static unsafe FeedUsability* AssignFeedUsability(FeedUsability* target, FeedUsability* source)
    {
        *(int*)target = *(int*)source;
        *(byte*)((nint)target + 4) = *(byte*)((nint)source + 4);
        *(byte*)((nint)target + 5) = *(byte*)((nint)source + 5);
        *(byte*)((nint)target + 6) = *(byte*)((nint)source + 6);
        return target;
    }
    /// <summary>
    /// The raw 32-bit state word is cast to FeedState without validation.
    /// </summary>
    internal static unsafe FeedState FeedUsability_State(FeedUsability* self)
    {
        return (FeedState)(*(int*)self);
    }
    /// <summary>
    /// Each flag is true for any nonzero byte, not only for 1. It is returned as a one-byte
    /// boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FeedUsability_FirstFlag(FeedUsability* self)
    {
        return *(byte*)((nint)self + 4) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FeedUsability_SecondFlag(FeedUsability* self)
    {
        return *(byte*)((nint)self + 5) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FeedUsability_ThirdFlag(FeedUsability* self)
    {
        return *(byte*)((nint)self + 6) != 0;
    }
    /// <summary>
    /// The description begins with its text string at offset 0 (28 bytes) and has its list at 28.
    /// That makes 44 bytes, the offset where FeedStatus places its usability.
    /// </summary>
    internal static unsafe bm* FeedDescription_Text(FeedDescription* self)
    {
        return (bm*)self;
    }
    /// <summary>
    /// The returned fb pointer aliases the description at offset 28.
    /// </summary>
    internal static unsafe fb* FeedDescription_List(FeedDescription* self)
    {
        return (fb*)((nint)self + 28);
    }
    internal static unsafe bm* FeedServiceStatus_Text(FeedServiceStatus* self)
    {
        return (bm*)self;
    }
    /// <summary>
    /// The usability follows the 28-byte text directly, at offset 28.
    /// </summary>
    internal static unsafe FeedUsability* FeedServiceStatus_Usability(FeedServiceStatus* self)
    {
        return (FeedUsability*)((nint)self + 28);
    }
    /// <summary>
    /// FeedStatus layout: the description at 0 to 43, the usability at 44 (7 bytes of data plus one
    /// unread byte), then the list at 52.
    /// </summary>
    internal static unsafe FeedDescription* FeedStatus_Description(FeedStatus* self)
    {
        return (FeedDescription*)self;
    }
    /// <summary>
    /// Read the result with the FeedUsability_* accessors above.
    /// </summary>
    internal static unsafe FeedUsability* FeedStatus_Usability(FeedStatus* self)
    {
        return (FeedUsability*)((nint)self + 44);
    }
    /// <summary>
    /// Returns the fc pointer at offset 52, right after the 8-byte usability.
    /// </summary>
    internal static unsafe fc* FeedStatus_List(FeedStatus* self)
    {
        return (fc*)((nint)self + 52);
    }
    /// <summary>
    /// FeedStatusEvent shares the FeedStatus prefix: the 44-byte description comes first, then text
    /// at 44 and a string list at 72 (44 + 28).
    /// </summary>
    internal static unsafe FeedDescription* FeedStatusEvent_Description(FeedStatusEvent* self)
    {
        return (FeedDescription*)self;
    }
    internal static unsafe bm* FeedStatusEvent_Text(FeedStatusEvent* self)
    {
        // The text string follows the description at offset 44.
        return (bm*)((nint)self + 44);
    }
    internal static unsafe eu* FeedStatusEvent_StringList(FeedStatusEvent* self)
    {
        // Read the returned list with the StringVector helpers.
        return (eu*)((nint)self + 72);
    }
    /// <summary>
    /// Splits one signed indicator into a completeness flag and a start level. For example, -1
    /// gives complete with level 0, -4 gives complete with level 3, and 5 gives incomplete with
    /// level 5. Both outputs are written through the caller's pointers and must not be null.
    /// </summary>
    internal static unsafe void DecodeSourceIndicator(int source_Indicator, bool* is_complete, uint* start_level)
    {
        // Because -1 - x maps -1, -2, ... onto 0, 1, ..., negative values stay distinct from the
        // non-negative levels used when not complete.
        if (source_Indicator < 0)
        {
            *(sbyte*)is_complete = 1;
            *(int*)start_level = -1 - source_Indicator;
        }
        else
        {
            *(sbyte*)is_complete = 0;
            *(int*)start_level = source_Indicator;
        }
    }
    /// <summary>
    /// Releases one reference to the shared string held in the value at offset 8. A zero pointer
    /// word means no string is attached, and nothing is done.
    /// </summary>
    internal static unsafe void DestroyTagNumAndValue(TagNumAndValue* self)
    {
        shared_string* sharedString;
        uint rawValue;
        Any* value;

        // The first word of the value is treated as a pointer to a shared_string whose reference
        // count is at offset 0.
        value = (Any*)((nint)self + 8);
        rawValue = (uint)(*(int*)value);
        if (rawValue != 0U)
        {
            sharedString = (shared_string*)rawValue;
            // The decrement is atomic, so several owners can release at once. Only the caller that
            // brings the count to zero frees the block.
            if (InterlockedDecrement((int*)sharedString) == 0)
            {
                shared_string* toDelete;
                toDelete = sharedString;
                if (sharedString != null)
                {
                    // The embedded string at offset 4 is passed to ckh before the whole shared
                    // block is deleted. The order matters because the string lives inside that
                    // block.
                    ckh((bm*)((nint)sharedString + 4));
                    delete(toDelete);
                }
            }
        }
    }
    /// <summary>
    /// Atomically increments the count at offset 4 and returns the new value, so the first
    /// reference returns 1.
    /// </summary>
    internal static unsafe uint AddReference(reference_counter* self)
    {
        return (uint)InterlockedIncrement((int*)((nint)self + 4));
    }
    /// <summary>
    /// Passes the stream and the two values from ckj and ckk, taken from the string at offset 4, to
    /// clf.
    /// </summary>
    internal static unsafe void WriteEncodedBuffer(EncodedBuffer* self, eo* os)
    {
        EncodedBuffer* content = (EncodedBuffer*)((nint)self + 4);
        clf(os, (void*)ckj((bm*)content), ckk((bm*)content));
    }
    /// <summary>
    /// Copies only the first 32-bit word.
    /// </summary>
    [SpecialName]
    internal static unsafe DataEncoder* AssignDataEncoder(DataEncoder* target, DataEncoder* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }
    [SpecialName]
    internal static unsafe DataDecoder* AssignDataDecoder(DataDecoder* target, DataDecoder* source)
    {
        *(int*)target = 0;
        *(int*)((nint)target + 8) = 0;
        return target;
    }
    /// <summary>
    /// The id is a single 32-bit word.
    /// </summary>
    [SpecialName]
    internal static unsafe PDU_Id* AssignPduId(PDU_Id* target, PDU_Id* source)
    {
        *(int*)target = *(int*)source;
        return target;
    }
    /// <summary>
    /// Copies two 32-bit words. AssignAuthInfo has the same shape.
    /// </summary>
    [SpecialName]
    internal static unsafe UniqueRequestId* AssignUniqueRequestId(UniqueRequestId* target, UniqueRequestId* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        return target;
    }
    [SpecialName]
    internal static unsafe AuthInfo* AssignAuthInfo(AuthInfo* target, AuthInfo* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        return target;
    }
    /// <summary>
    /// Copies four consecutive 32-bit words, 16 bytes in all.
    /// </summary>
    [SpecialName]
    internal static unsafe RequestContext* AssignRequestContext(RequestContext* target, RequestContext* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)target + 8 + 4) = *(int*)((nint)source + 8 + 4);
        return target;
    }
    /// <summary>
    /// Copies three consecutive 32-bit words, 12 bytes in all.
    /// </summary>
    [SpecialName]
    internal static unsafe ResponseContext* AssignResponseContext(ResponseContext* target, ResponseContext* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        return target;
    }
    /// <summary>
    /// The local code starts at offset 4 and its string at 4 more, which is offset 8 of self. Only
    /// that string is passed to ckh.
    /// </summary>
    internal static unsafe void DestroyPolymorphicInstrumentCode(PolymorphicInstrumentCode* self)
    {
        LocalInstrumentCode* localCode = (LocalInstrumentCode*)((nint)self + 4);
        ckh((bm*)((nint)localCode + 4));
    }
    /// <summary>
    /// The whole vector is handed to bez; the words at 4, 8 and 12 are not cleared here.
    /// </summary>
    internal static unsafe void TagValueVector_Destroy(bp* vector)
    {
        bez(vector);
    }
    /// <summary>
    /// Begin iterators hold two words: the owning vector at offset 0 and the element pointer at
    /// offset 4. The first word is zeroed before the check, so an iterator is never left holding a
    /// stale owner.
    /// </summary>
    internal static unsafe bx* TagValueVector_Begin(bp* vector, bx* iterator)
    {
        // Offset 4 holds the first-element pointer and offset 8 holds the last pointer, one past
        // the final element.
        TagNumAndValue* first = (TagNumAndValue*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        // The vector is valid only if first is not past last. Otherwise the C runtime
        // invalid-parameter routine is called, and if it returns, the iterator is filled in
        // anyway.
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    /// <summary>
    /// Builds the end iterator from the last pointer at offset 8, using the same
    /// first-not-past-last check as Begin.
    /// </summary>
    internal static unsafe bx* TagValueVector_End(bp* vector, bx* iterator)
    {
        TagNumAndValue* last = (TagNumAndValue*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// The count is the byte distance divided by the element size. TagNumAndValue entries are 32
    /// bytes, hence &gt;&gt; 5.
    /// </summary>
    internal static unsafe uint TagValueVector_Size(bp* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        // A zero first pointer means no buffer was ever allocated. It returns 0 without reading
        // the last pointer.
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            // Example: first 0x1000 and last 0x1060 give 0x60 = 96 bytes, and 96 >> 5 is 3
            // entries.
            count = *(int*)((nint)vector + 8) - (int)first >> 5;
        }
        return (uint)count;
    }
    /// <summary>
    /// Empty is true for an unallocated vector or when first equals last, using the same formula as
    /// Size.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TagValueVector_Empty(bp* vector)
    {
        int result;
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first == 0U || *(int*)((nint)vector + 8) - (int)first >> 5 == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }
    /// <summary>
    /// Frees the buffer and zeroes first, last and end. A second call sees a zero buffer and only
    /// re-clears the words.
    /// </summary>
    internal static unsafe void OrderBookEntryVector_Tidy(bn* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            // No per-element step runs before the free, unlike the TradingSession, InstrumentCode
            // and BranchContent variants below.
            delete(buffer);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Same iterator layout and check as the tag/value vector. OrderBookEntry elements are 16
    /// bytes.
    /// </summary>
    internal static unsafe ca* OrderBookEntryVector_Begin(bn* vector, ca* iterator)
    {
        OrderBookEntry* first = (OrderBookEntry*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe ca* OrderBookEntryVector_End(bn* vector, ca* iterator)
    {
        OrderBookEntry* last = (OrderBookEntry*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// The size is the byte span &gt;&gt; 4, so a 48-byte span holds 3 entries.
    /// </summary>
    internal static unsafe uint OrderBookEntryVector_Size(bn* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)vector + 8) - (int)first >> 4;
        }
        return (uint)count;
    }
    /// <summary>
    /// Empty follows the same rule as TagValueVector_Empty, with a 16-byte stride.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool OrderBookEntryVector_Empty(bn* vector)
    {
        int result;
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first == 0U || *(int*)((nint)vector + 8) - (int)first >> 4 == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }
    /// <summary>
    /// Before the buffer is freed, the range from first to last and the vector are passed to boq.
    /// The three pointer words are then cleared so the vector reads as empty.
    /// </summary>
    internal static unsafe void TradingSessionVector_Tidy(ep* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            boq(buffer, *(int*)((nint)vector + 8), (hz*)vector);
            delete(*(int*)((nint)vector + 4));
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// TradingSessionCharacteristics elements are 68 bytes, so this vector uses division instead of
    /// a shift.
    /// </summary>
    internal static unsafe cc* TradingSessionVector_Begin(ep* vector, cc* iterator)
    {
        TradingSessionCharacteristics* first = (TradingSessionCharacteristics*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe cc* TradingSessionVector_End(ep* vector, cc* iterator)
    {
        TradingSessionCharacteristics* last = (TradingSessionCharacteristics*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// Example: a 204-byte span divided by 68 gives 3 sessions.
    /// </summary>
    internal static unsafe uint TradingSessionVector_Size(ep* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)vector + 8) - (int)first) / 68;
        }
        return (uint)count;
    }
    /// <summary>
    /// Packed dates need no per-element step, so the buffer is freed directly.
    /// </summary>
    internal static unsafe void DateVector_Tidy(eq* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            delete(buffer);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Date elements are 2 bytes wide.
    /// </summary>
    internal static unsafe ce* DateVector_Begin(eq* vector, ce* iterator)
    {
        YMD_Date_packed* first = (YMD_Date_packed*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe ce* DateVector_End(eq* vector, ce* iterator)
    {
        YMD_Date_packed* last = (YMD_Date_packed*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// The count is the span &gt;&gt; 1. For example, 10 bytes give 5 dates.
    /// </summary>
    internal static unsafe uint DateVector_Size(eq* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)vector + 8) - (int)first >> 1;
        }
        return (uint)count;
    }
    /// <summary>
    /// Passes the vector and the range from first to last to bfw, then frees the buffer and clears
    /// the words.
    /// </summary>
    internal static unsafe void InstrumentCodeVector_Tidy(er* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            bfw(vector, buffer, *(int*)((nint)vector + 8));
            delete(*(int*)((nint)vector + 4));
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// PolymorphicInstrumentCode elements are 36 bytes, and the local code string inside each is
    /// the one DestroyPolymorphicInstrumentCode passes to ckh.
    /// </summary>
    internal static unsafe cg* InstrumentCodeVector_Begin(er* vector, cg* iterator)
    {
        PolymorphicInstrumentCode* first = (PolymorphicInstrumentCode*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe cg* InstrumentCodeVector_End(er* vector, cg* iterator)
    {
        PolymorphicInstrumentCode* last = (PolymorphicInstrumentCode*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// Example: a 72-byte span divided by 36 gives 2 codes.
    /// </summary>
    internal static unsafe uint InstrumentCodeVector_Size(er* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)vector + 8) - (int)first) / 36;
        }
        return (uint)count;
    }
    /// <summary>
    /// Passes the range from first to last, the vector and a default iterator tag to bot, then
    /// frees and clears the buffer.
    /// </summary>
    internal static unsafe void BranchContentVector_Tidy(es* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            _Nonscalar_ptr_iterator_tag tag = default(_Nonscalar_ptr_iterator_tag);
            bot(buffer, *(int*)((nint)vector + 8), (ih*)vector, tag);
            delete(*(int*)((nint)vector + 4));
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Elements are 64-byte MarketBranchContent entries. Use MarketBranchContent_BranchId and
    /// MarketBranchContent_Number on each element.
    /// </summary>
    internal static unsafe ci* BranchContentVector_Begin(es* vector, ci* iterator)
    {
        MarketBranchContent* first = (MarketBranchContent*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe ci* BranchContentVector_End(es* vector, ci* iterator)
    {
        MarketBranchContent* last = (MarketBranchContent*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// The count is the span &gt;&gt; 6. For example, 128 bytes give 2 branches.
    /// </summary>
    internal static unsafe uint BranchContentVector_Size(es* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = *(int*)((nint)vector + 8) - (int)first >> 6;
        }
        return (uint)count;
    }
    /// <summary>
    /// Price bands are plain 24-byte records, so the buffer is freed without a per-element step.
    /// </summary>
    internal static unsafe void PriceBandVector_Tidy(et* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            delete(buffer);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Same begin check as the other vectors, with VariableIncrementPriceBand elements.
    /// </summary>
    internal static unsafe ck* PriceBandVector_Begin(et* vector, ck* iterator)
    {
        VariableIncrementPriceBand* first = (VariableIncrementPriceBand*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    internal static unsafe ck* PriceBandVector_End(et* vector, ck* iterator)
    {
        VariableIncrementPriceBand* last = (VariableIncrementPriceBand*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// Example: a 72-byte span divided by 24 gives 3 bands.
    /// </summary>
    internal static unsafe uint PriceBandVector_Size(et* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)vector + 8) - (int)first) / 24;
        }
        return (uint)count;
    }
    /// <summary>
    /// Hands the whole string vector to bgp; the pointer words are not cleared here.
    /// </summary>
    internal static unsafe void StringVector_Destroy(eu* vector)
    {
        bgp(vector);
    }
    /// <summary>
    /// There are two overloads that differ only in the iterator type (cn or cm). Both store the
    /// vector and its first 28-byte string element.
    /// </summary>
    internal static unsafe cn* StringVector_Begin(eu* vector, cn* iterator)
    {
        bm* first = (bm*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    /// <summary>
    /// The body is identical to the cn overload, so both iterator kinds start at the same element.
    /// </summary>
    internal static unsafe cm* StringVector_Begin(eu* vector, cm* iterator)
    {
        bm* first = (bm*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
    /// <summary>
    /// The end iterators for cn and cm both point at the last pointer from offset 8.
    /// </summary>
    internal static unsafe cn* StringVector_End(eu* vector, cn* iterator)
    {
        bm* last = (bm*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    internal static unsafe cm* StringVector_End(eu* vector, cm* iterator)
    {
        bm* last = (bm*)*(int*)((nint)vector + 8);
        *(int*)iterator = 0;
        if (!((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)last;
        return iterator;
    }
    /// <summary>
    /// Strings are 28 bytes each. For example, an 84-byte span gives 3 strings.
    /// </summary>
    internal static unsafe uint StringVector_Size(eu* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int count;
        if (first == 0U)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)vector + 8) - (int)first) / 28;
        }
        return (uint)count;
    }
    /// <summary>
    /// True when no buffer exists or the span divided by 28 is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringVector_Empty(eu* vector)
    {
        int result;
        uint first = (uint)(*(int*)((nint)vector + 4));
        if (first == 0U || (*(int*)((nint)vector + 8) - (int)first) / 28 == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }
    /// <summary>
    /// Instrument codes are plain 32-bit words, so Tidy only frees the buffer and clears the three
    /// pointers.
    /// </summary>
    internal static unsafe void FOSInstrumentCodeVector_Tidy(ev* vector)
    {
        uint buffer = (uint)(*(int*)((nint)vector + 4));
        if (buffer != 0U)
        {
            delete(buffer);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }
    /// <summary>
    /// Builds a begin iterator over the 4-byte FOSInstrumentCode elements, with the same
    /// first-not-past-last check.
    /// </summary>
    internal static unsafe co* FOSInstrumentCodeVector_Begin(ev* vector, co* iterator)
    {
        FOSInstrumentCode* first = (FOSInstrumentCode*)*(int*)((nint)vector + 4);
        *(int*)iterator = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)vector;
        *(int*)((nint)iterator + 4) = (int)first;
        return iterator;
    }
}

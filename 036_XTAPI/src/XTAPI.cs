/*
 * Lets .NET code create and call a group of COM classes; every member is extern and runs inside
 * the COM object, reached through the interfaces each class lists. TTOrderProfile objects are
 * filled through Set and passed to TTOrderSet's get_SendOrder, UpdateOrder, UpdateXTOrder and
 * OpenQuoting. TTOrderSelector objects, built with AddTest and AddSelector, are passed to
 * get_DeleteOrders, get_DeleteContracts and HoldOrders. TTOrderObj values come back from
 * GetLastOrder and from the tracker's NewOrder and OldOrder, and HoldOrder takes one. TTOrderSet
 * and TTRiskManager also raise events through add_/remove_ pairs, and a TTOrderSet can be walked
 * with foreach.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace XTAPI
{

	/// <summary>
	/// COM class whose Guid is its CLSID, so constructing it with new asks COM to create the
	/// object. ClassInterface None means no class interface is generated, so calls go through
	/// ITTOrderProfile or TTOrderProfile. Its instances are the profiles handed to
	/// TTOrderSetClass's order-sending and order-update members.
	/// </summary>
	[ComImport, Guid("5BEC3C59-6BF6-11D6-A28B-00B0D0F3CCA6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class TTOrderProfileClass : ITTOrderProfile, TTOrderProfile
	{
		/// <summary>
		/// Both arguments travel as VARIANTs (MarshalAs Struct), so vKey and newVal can hold any
		/// COM-compatible value. The DispId identifies the member for late-bound IDispatch calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
		public virtual extern void Set([In, MarshalAs(UnmanagedType.Struct)] object vKey, [In, MarshalAs(UnmanagedType.Struct)] object newVal);
		/// <summary>
		/// The optional key goes as a BSTR, and a C# caller that leaves it out passes null. The
		/// result comes back as a VARIANT unboxed into object, so callers cast it to the type they
		/// expect.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_ReadProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_WriteProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		/// <summary>
		/// Uses the same VARIANT-key convention as Set and get_IsValidGet, and returns a boxed
		/// VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_GetLast([In, MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// Returns a COM interface pointer wrapped in a runtime callable wrapper.
		/// TTOrderSetClass.HoldOrder takes this same TTOrderObj type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern TTOrderObj GetLastOrder();
		/// <summary>
		/// set_RoundOption and get_RoundOption share DispId 11, which is how COM pairs the put and
		/// get halves of one property. pVal is passed by reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
		public virtual extern void set_RoundOption([In] ref int pVal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
		public virtual extern int get_RoundOption();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_IsValidGet([In, MarshalAs(UnmanagedType.Struct)] object vKey);
	}

	/// <summary>
	/// Creatable COM selector class. Its instances are passed as pSelector to TTOrderSetClass's
	/// get_DeleteOrders, get_DeleteContracts and HoldOrders, and to AddSelector on another
	/// selector.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("0A35CFA5-60F4-11D6-A286-00B0D0F3CCA6"), ClassInterface(ClassInterfaceType.None)]
	public class TTOrderSelectorClass : ITTOrderSelector, TTOrderSelector
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
		public virtual extern void Reset();
		/// <summary>
		/// lpProperty is marshalled as an ANSI, null-terminated char pointer (LPStr), so characters
		/// outside the system code page may not survive the conversion. AddTestEx takes the same
		/// pair with a BSTR name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
		public virtual extern void AddTest([In, MarshalAs(UnmanagedType.LPStr)] string lpProperty, [In, MarshalAs(UnmanagedType.Struct)] object vValue);
		/// <summary>
		/// Takes another TTOrderSelector as an interface pointer, so one selector can receive
		/// another, for example a second TTOrderSelectorClass instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
		public virtual extern void AddSelector([In, MarshalAs(UnmanagedType.Interface)] TTOrderSelector pSelector);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
		public virtual extern void InvertTest();
		/// <summary>
		/// Takes the same arguments as AddTest, but the property name goes as a BSTR
		/// (length-prefixed UTF-16) instead of an ANSI string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
		public virtual extern void AddTestEx([In, MarshalAs(UnmanagedType.BStr)] string lpProperty, [In, MarshalAs(UnmanagedType.Struct)] object vValue);
	}

	/// <summary>
	/// ComSourceInterfaces names _ITTOrderSetEvents as the outgoing interface this COM object
	/// fires, and that interface backs the add_/remove_ methods below. IEnumerable is served by
	/// GetEnumerator.
	/// </summary>
	[ComSourceInterfaces(typeof(_ITTOrderSetEvents)), Guid("53EF4248-66B4-11D6-A287-00B0D0F3CCA6"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComImport]
	public class TTOrderSetClass : ITTOrderSet, TTOrderSet, _ITTOrderSetEvents_Event, IEnumerable
	{
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM, the standard COM enumerator member. The custom marshaler
		/// wraps the returned IEnumVARIANT as an IEnumerator, which is what lets foreach work over
		/// the set. TypeLibFunc 1 is FRestricted, which hides the member from type-library
		/// browsers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// The argument is an optional VARIANT. A C# caller that omits it sends Type.Missing, which
		/// COM receives as an argument not supplied.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
		public virtual extern void Open([In, Optional, MarshalAs(UnmanagedType.Struct)] object bEnableOrderSend);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
		public virtual extern void Close();
		/// <summary>
		/// A get_ method with an argument is a parameterized property getter in COM terms. It is
		/// keyed by a VARIANT and returns one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Get([In, MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// Takes an order profile, such as a TTOrderProfileClass instance, as an interface pointer.
		/// It returns the int from the COM call as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
		public virtual extern int get_SendOrder([In, MarshalAs(UnmanagedType.Interface)] TTOrderProfile pOrderProfile);
		/// <summary>
		/// Follows the same VARIANT key/value convention as TTOrderProfileClass.Set, but uses
		/// DispId 9 here, since dispatch ids are set per interface and differ between the classes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
		public virtual extern void Set([In, MarshalAs(UnmanagedType.Struct)] object vKey, [In, MarshalAs(UnmanagedType.Struct)] object newVal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_ReadProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_WriteProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		/// <summary>
		/// Every argument is optional. Omitted object arguments go as not-supplied VARIANTs,
		/// bInclusiveRange becomes 1 through DefaultParameterValue, and an omitted pSelector goes
		/// as null. Example: get_DeleteOrders() sends three missing VARIANTs, then 1, then null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
		public virtual extern int get_DeleteOrders([In, Optional, MarshalAs(UnmanagedType.Struct)] object bBuySell, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vLowTicks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vHighTicks, [In, Optional, DefaultParameterValue(1)] int bInclusiveRange, [In, Optional, MarshalAs(UnmanagedType.Interface)] TTOrderSelector pSelector);
		/// <summary>
		/// bBuySell and lMinDeleteQty are required. The tick bounds and selector are optional, and
		/// bInsideOut defaults to 0. Example: get_DeleteContracts(1, 5) passes two missing tick
		/// VARIANTs, a null selector and 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
		public virtual extern int get_DeleteContracts([In] int bBuySell, [In] int lMinDeleteQty, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vLowTicks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vHighTicks, [In, Optional, MarshalAs(UnmanagedType.Interface)] TTOrderSelector pSelector, [In] int bInsideOut = 0);
		/// <summary>
		/// sExchangeList goes as a BSTR. bOrders and bFills each default to 1 when left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
		public virtual extern void SetValidExchanges([In, MarshalAs(UnmanagedType.BStr)] string sExchangeList, [In] int bOrders = 1, [In] int bFills = 1);
		/// <summary>
		/// bCancelReplace defaults to 0, so passing any other value needs the two-argument call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
		public virtual extern void UpdateOrder([In, MarshalAs(UnmanagedType.Interface)] TTOrderProfile pOrderProfile, [In] int bCancelReplace = 0);
		/// <summary>
		/// Acts on a TTOrderObj, such as one from GetLastOrder or a tracker's NewOrder. bHoldOrder
		/// defaults to 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
		public virtual extern void HoldOrder([In, MarshalAs(UnmanagedType.Interface)] TTOrderObj pOrderObj, [In] int bHoldOrder = 1);
		/// <summary>
		/// Takes a TTOrderProfile like get_SendOrder does. bEnableOrderAutoDelete defaults to 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
		public virtual extern void OpenQuoting([In, MarshalAs(UnmanagedType.Interface)] TTOrderProfile pOrderProfile, [In] int bEnableOrderAutoDelete = 1);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
		public virtual extern void UpdateQuote();
		/// <summary>
		/// All three int arguments default to 1, so ClearQuotePosition() sends 1, 1, 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
		public virtual extern void ClearQuotePosition([In] int bNet = 1, [In] int bBuys = 1, [In] int bSells = 1);
		/// <summary>
		/// The site key goes as an ANSI LPStr. get_SiteKeyLookupEx takes the same key as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1c)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_SiteKeyLookup([In, MarshalAs(UnmanagedType.LPStr)] string sSiteKey);
		/// <summary>
		/// Takes the same optional range and selector arguments as get_DeleteOrders, after a
		/// leading bHold. Example: HoldOrders() sends 1, three missing VARIANTs, 1 and a null
		/// selector.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
		public virtual extern int HoldOrders([In, Optional, DefaultParameterValue(1)] int bHold, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bBuySell, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vLowTicks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vHighTicks, [In, Optional, DefaultParameterValue(1)] int bInclusiveRange, [In, Optional, MarshalAs(UnmanagedType.Interface)] TTOrderSelector pSelector);
		/// <summary>
		/// Uses DispId 0x66 here, while the member of the same name on TTOrderProfileClass uses
		/// 0x65, because ids belong to each interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_IsValidGet([In, MarshalAs(UnmanagedType.Struct)] object vKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_IsVolatile([In, MarshalAs(UnmanagedType.Struct)] object vKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_SiteKeyLookupEx([In, MarshalAs(UnmanagedType.BStr)] string sSiteKey);
		/// <summary>
		/// Takes only the profile. Unlike UpdateOrder, it has no bCancelReplace argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c)]
		public virtual extern void UpdateXTOrder([In, MarshalAs(UnmanagedType.Interface)] TTOrderProfile pOrderProfile);
		/// <summary>
		/// The _ITTOrderSetEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler handler);
		/// <summary>
		/// Each remove_ mirrors the add_ just above it, with the same delegate type.
		/// </summary>
		public virtual extern void remove_OnOrderSetUpdate(_ITTOrderSetEvents_OnOrderSetUpdateEventHandler handler);
		public virtual extern void add_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler handler);
		public virtual extern void remove_OnOrderFillData(_ITTOrderSetEvents_OnOrderFillDataEventHandler handler);
		public virtual extern void add_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler handler);
		public virtual extern void remove_OnOrderFillBlockStart(_ITTOrderSetEvents_OnOrderFillBlockStartEventHandler handler);
		public virtual extern void add_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler handler);
		public virtual extern void remove_OnOrderFillBlockEnd(_ITTOrderSetEvents_OnOrderFillBlockEndEventHandler handler);
		public virtual extern void add_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler handler);
		public virtual extern void remove_OnOrderRejected(_ITTOrderSetEvents_OnOrderRejectedEventHandler handler);
		public virtual extern void add_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler handler);
		public virtual extern void remove_OnOrderSubmitted(_ITTOrderSetEvents_OnOrderSubmittedEventHandler handler);
		public virtual extern void add_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler handler);
		public virtual extern void remove_OnOrderHeld(_ITTOrderSetEvents_OnOrderHeldEventHandler handler);
		public virtual extern void add_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler handler);
		public virtual extern void remove_OnOrderUpdated(_ITTOrderSetEvents_OnOrderUpdatedEventHandler handler);
		public virtual extern void add_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler handler);
		public virtual extern void remove_OnOrderDeleted(_ITTOrderSetEvents_OnOrderDeletedEventHandler handler);
		public virtual extern void add_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler handler);
		public virtual extern void remove_OnOrderActionRejected(_ITTOrderSetEvents_OnOrderActionRejectedEventHandler handler);
		public virtual extern void add_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler handler);
		public virtual extern void remove_OnOrderFilled(_ITTOrderSetEvents_OnOrderFilledEventHandler handler);
		public virtual extern void add_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler handler);
		public virtual extern void remove_OnOrderInstrumentChanged(_ITTOrderSetEvents_OnOrderInstrumentChangedEventHandler handler);
		/// <summary>
		/// The members the XTAPI provider calls, as on the interface.
		/// </summary>
		public virtual extern TTOrderTrackerObj NextOrderTracker { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// Creatable COM tracker class. Objects of its TTOrderTrackerObj interface are what
	/// TTOrderSetClass.NextOrderTracker returns.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("5490F5C3-E404-4B1C-9B96-293560F0EA88")]
	public class TTOrderTrackerObjClass : ITTOrderTrackerObj, TTOrderTrackerObj
	{
		/// <summary>
		/// Takes a VARIANT key in and returns a VARIANT, like the profile and order-set getters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_GetIsChanged([In, MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// The members the XTAPI provider calls, as on the interface.
		/// </summary>
		public virtual extern int HasNewOrder { get; }
		/// <summary>
		/// NewOrder and OldOrder each return a TTOrderObj interface pointer, the same type that
		/// GetLastOrder returns and HoldOrder accepts.
		/// </summary>
		public virtual extern TTOrderObj NewOrder { [return: MarshalAs(UnmanagedType.Interface)] get; }
		public virtual extern TTOrderObj OldOrder { [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	/// <summary>
	/// Creatable risk-manager COM class. Its outgoing interface _ITTRiskManagerEvents backs the
	/// add_/remove_ pairs below.
	/// </summary>
	[ComImport, ComSourceInterfaces(typeof(_ITTRiskManagerEvents)), Guid("AED2BB81-2475-11D9-9669-0800200C9A66"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class TTRiskManagerClass : ITTRiskManager, TTRiskManager, _ITTRiskManagerEvents_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
		public virtual extern void Publish();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
		public virtual extern void Reset();
		/// <summary>
		/// All five strings are marshalled as BSTRs in the order listed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
		public virtual extern void SetAdminLogon([In, MarshalAs(UnmanagedType.BStr)] string sAdminExchange, [In, MarshalAs(UnmanagedType.BStr)] string sAdminMember, [In, MarshalAs(UnmanagedType.BStr)] string sAdminGroup, [In, MarshalAs(UnmanagedType.BStr)] string sAdminTrader, [In, MarshalAs(UnmanagedType.BStr)] string sPassword);
		/// <summary>
		/// Takes a TTManualFill as a COM interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
		public virtual extern void PublishManualFill([In, MarshalAs(UnmanagedType.Interface)] TTManualFill pManualFill);
		/// <summary>
		/// The _ITTRiskManagerEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler);
		/// <summary>
		/// Each remove_ mirrors the add_ above it with the same delegate type.
		/// </summary>
		public virtual extern void remove_OnDataLoaded(_ITTRiskManagerEvents_OnDataLoadedEventHandler handler);
		public virtual extern void add_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler);
		public virtual extern void remove_OnDataChanged(_ITTRiskManagerEvents_OnDataChangedEventHandler handler);
		public virtual extern void add_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler);
		public virtual extern void remove_OnPublishComplete(_ITTRiskManagerEvents_OnPublishCompleteEventHandler handler);
		public virtual extern void add_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler);
		public virtual extern void remove_OnLoginFailed(_ITTRiskManagerEvents_OnLoginFailedEventHandler handler);
		public virtual extern void add_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler);
		public virtual extern void remove_OnSODDataDownloaded(_ITTRiskManagerEvents_OnSODDataDownloadedEventHandler handler);
	}

	/// <summary>
	/// Creatable COM class reached through ITTSODObj or TTSODObj. Its property methods follow the
	/// same VARIANT conventions as TTOrderProfileClass.
	/// </summary>
	[Guid("9F9E6631-268E-11D9-9669-0800200C9A66"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class TTSODObjClass : ITTSODObj, TTSODObj
	{
		/// <summary>
		/// The optional key goes as a BSTR, and the result returns as a VARIANT unboxed into
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_ReadProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] [return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_WriteProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
		public virtual extern void Reset();
		/// <summary>
		/// Both arguments are VARIANTs, so any COM-compatible key and value can be passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
		public virtual extern void Set([In, MarshalAs(UnmanagedType.Struct)] object vKey, [In, MarshalAs(UnmanagedType.Struct)] object newVal);
		/// <summary>
		/// get_SODType and set_SODType share DispId 0x65 as the get and put halves of one COM
		/// property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
		public virtual extern int get_SODType();
		/// <summary>
		/// pVal is passed by reference, as a pointer to the caller's int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65)]
		public virtual extern void set_SODType([In] ref int pVal);
	}
}

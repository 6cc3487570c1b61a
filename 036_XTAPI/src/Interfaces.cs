/*
 * Declares the managed views of a set of XTAPI COM interfaces so that .NET code can call them
 * through runtime-generated interop stubs; no method here has a managed body. The interfaces cover
 * order profiles, order selectors, order sets and their trackers, price entries, lists and
 * updates, a risk manager and an SOD object. They refer to each other: profiles go into the order
 * set's SendOrder, UpdateOrder, UpdateXTOrder and OpenQuoting, and selectors go into DeleteOrders,
 * DeleteContracts, HoldOrders and AddSelector. The order set also hands out an order tracker,
 * whose NewOrder and OldOrder return order objects. Values typed Object travel as COM VARIANTs, so
 * keys and values are checked by the COM server, not by the compiler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace XTAPI {

/// <summary>
/// Dual interface: callers bind early through the vtable, and DispIds serve only late-bound
/// IDispatch calls. For a ComImport interface, the order of members in the declaration sets the
/// vtable slots, so reordering, inserting or removing members sends calls to the wrong native
/// method.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("5BEC3C58-6BF6-11D6-A28B-00B0D0F3CCA6")]
public interface ITTOrderProfile {
  /// <summary>
  /// Both key and value are marshalled as VARIANTs, so any boxed primitive or string can be passed,
  /// and the server decides whether the key or value type is accepted.
  /// </summary>
  [DispId(0x00000004)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Set([MarshalAs(UnmanagedType.Struct), In] Object vKey, [MarshalAs(UnmanagedType.Struct), In] Object newVal);
  
  /// <summary>
  /// With the optional BSTR key left out, the call still goes through; what comes back in that case
  /// is up to the server.
  /// </summary>
  [DispId(0x00000006)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_ReadProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  [DispId(0x00000007)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_WriteProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  /// <summary>
  /// Declared as a property getter that takes a parameter, the COM style of an indexed property; C#
  /// sees it only as a plain method.
  /// </summary>
  [DispId(0x00000009)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_GetLast([MarshalAs(UnmanagedType.Struct), In] Object vKey);
  
  /// <summary>
  /// Returns a COM interface pointer wrapped in a runtime callable wrapper, unlike get_GetLast,
  /// which returns a VARIANT.
  /// </summary>
  [DispId(0x0000000A)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Interface)]
  TTOrderObj GetLastOrder();
  
  /// <summary>
  /// This setter and get_RoundOption below share DispId 0x0B because they are the put and get
  /// accessors of one COM property. The setter comes first, matching its vtable slot. ref passes
  /// the Int32 by pointer.
  /// </summary>
  [DispId(0x0000000B)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void set_RoundOption([In] ref Int32 pVal);
  
  [DispId(0x0000000B)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 get_RoundOption();
  
  /// <summary>
  /// Uses DispId 0x65, which is also used in ITTOrderSelector and ITTSODObj; DispIds only need to
  /// be unique within one interface.
  /// </summary>
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_IsValidGet([MarshalAs(UnmanagedType.Struct), In] Object vKey);
}

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("0A35CFA4-60F4-11D6-A286-00B0D0F3CCA6")]
public interface ITTOrderSelector {
  /// <summary>
  /// Only the name suggests this clears the tests added by AddTest, AddTestEx and AddSelector; the
  /// declaration itself says nothing more.
  /// </summary>
  [DispId(0x00000003)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Reset();
  
  /// <summary>
  /// lpProperty is marshalled as an ANSI char pointer, so characters outside the system ANSI code
  /// page may not survive. AddTestEx takes the same arguments as a BSTR.
  /// </summary>
  [DispId(0x00000004)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void AddTest([MarshalAs(UnmanagedType.LPStr), In] string lpProperty, [MarshalAs(UnmanagedType.Struct), In] Object vValue);
  
  /// <summary>
  /// Takes another selector as a COM interface pointer, so selectors can be nested inside each
  /// other.
  /// </summary>
  [DispId(0x00000005)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void AddSelector([MarshalAs(UnmanagedType.Interface), In] TTOrderSelector pSelector);
  
  [DispId(0x00000006)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void InvertTest();
  
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void AddTestEx([MarshalAs(UnmanagedType.BStr), In] string lpProperty, [MarshalAs(UnmanagedType.Struct), In] Object vValue);
}

/// <summary>
/// Extends IEnumerable so that foreach works over the COM collection.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("53EF4247-66B4-11D6-A287-00B0D0F3CCA6")]
public interface ITTOrderSet : IEnumerable {
  /// <summary>
  /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the server's IEnumVARIANT in a managed
  /// IEnumerator. The method is marked new to hide IEnumerable.GetEnumerator, and FRestricted keeps
  /// it out of late-bound scripting lists.
  /// </summary>
  [DispId(-4)]
  [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
  new IEnumerator GetEnumerator();
  
  /// <summary>
  /// The optional VARIANT flag may be omitted; C# then passes Type.Missing, which reaches COM as a
  /// missing parameter.
  /// </summary>
  [DispId(0x00000002)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Open([MarshalAs(UnmanagedType.Struct), Optional, In] Object bEnableOrderSend);
  
  [DispId(0x00000004)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Close();
  
  [DispId(0x00000005)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_Get([MarshalAs(UnmanagedType.Struct), In] Object vKey);
  
  /// <summary>
  /// Sends the profile as a COM interface pointer and returns an Int32 produced by the server.
  /// </summary>
  [DispId(0x00000007)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 get_SendOrder([MarshalAs(UnmanagedType.Interface), In] TTOrderProfile pOrderProfile);
  
  [DispId(0x00000009)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Set([MarshalAs(UnmanagedType.Struct), In] Object vKey, [MarshalAs(UnmanagedType.Struct), In] Object newVal);
  [DispId(0x0000000A)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_ReadProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  [DispId(0x0000000B)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_WriteProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  /// <summary>
  /// Every filter is optional: the Object arguments travel as VARIANTs, and when omitted they
  /// arrive as missing values. bInclusiveRange is an Int32 flag that defaults to 1, and pSelector
  /// can add a selector-based filter.
  /// </summary>
  [DispId(0x0000000F)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 get_DeleteOrders([Optional, MarshalAs(UnmanagedType.Struct), In] Object bBuySell, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vLowTicks, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vHighTicks, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bInclusiveRange, [MarshalAs(UnmanagedType.Interface), Optional, In] TTOrderSelector pSelector);
  
  /// <summary>
  /// Unlike DeleteOrders, bBuySell and lMinDeleteQty are required Int32 values here. bInsideOut
  /// defaults to 0.
  /// </summary>
  [DispId(0x00000010)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 get_DeleteContracts([In] Int32 bBuySell, [In] Int32 lMinDeleteQty, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vLowTicks, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vHighTicks, [MarshalAs(UnmanagedType.Interface), Optional, In] TTOrderSelector pSelector, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(0)] Int32 bInsideOut);
  
  /// <summary>
  /// sExchangeList is a single BSTR. bOrders and bFills are Int32 flags that both default to 1 when
  /// omitted.
  /// </summary>
  [DispId(0x00000011)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void SetValidExchanges([MarshalAs(UnmanagedType.BStr), In] string sExchangeList, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bOrders, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bFills);
  
  /// <summary>
  /// bCancelReplace defaults to 0, so leaving it out sends 0 to the server.
  /// </summary>
  [DispId(0x00000012)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void UpdateOrder([MarshalAs(UnmanagedType.Interface), In] TTOrderProfile pOrderProfile, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(0)] Int32 bCancelReplace);
  
  /// <summary>
  /// bHoldOrder defaults to 1; passing 0 sends the opposite value for the same order object.
  /// </summary>
  [DispId(0x00000013)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void HoldOrder([MarshalAs(UnmanagedType.Interface), In] TTOrderObj pOrderObj, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bHoldOrder);
  
  /// <summary>
  /// Takes a profile and an auto-delete flag that defaults to 1. UpdateQuote and ClearQuotePosition
  /// below take no profile.
  /// </summary>
  [DispId(0x00000015)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void OpenQuoting([MarshalAs(UnmanagedType.Interface), In] TTOrderProfile pOrderProfile, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bEnableOrderAutoDelete);
  
  [DispId(0x00000017)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void UpdateQuote();
  
  /// <summary>
  /// All three Int32 flags default to 1, so calling with no arguments passes 1 for net, buys and
  /// sells.
  /// </summary>
  [DispId(0x00000019)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void ClearQuotePosition([MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bNet, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bBuys, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bSells);
  
  /// <summary>
  /// The site key is marshalled as ANSI, while get_SiteKeyLookupEx takes the same key as a BSTR.
  /// </summary>
  [DispId(0x0000001C)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_SiteKeyLookup([MarshalAs(UnmanagedType.LPStr), In] string sSiteKey);
  
  /// <summary>
  /// Takes the same filter arguments as DeleteOrders, in the same order, after a leading bHold flag
  /// that defaults to 1.
  /// </summary>
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 HoldOrders([MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bHold, [Optional, MarshalAs(UnmanagedType.Struct), In] Object bBuySell, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vLowTicks, [Optional, MarshalAs(UnmanagedType.Struct), In] Object vHighTicks, [MarshalAs(UnmanagedType.I4), Optional, In, DefaultParameterValue(1)] Int32 bInclusiveRange, [MarshalAs(UnmanagedType.Interface), Optional, In] TTOrderSelector pSelector);
  
  /// <summary>
  /// Takes a VARIANT key and returns a VARIANT. ITTOrderProfile declares the same signature under
  /// DispId 0x65.
  /// </summary>
  [DispId(0x00000066)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_IsValidGet([MarshalAs(UnmanagedType.Struct), In] Object vKey);
  
  [DispId(0x00000067)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_IsVolatile([MarshalAs(UnmanagedType.Struct), In] Object vKey);
  
  [DispId(0x00000068)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_SiteKeyLookupEx([MarshalAs(UnmanagedType.BStr), In] string sSiteKey);
  
  /// <summary>
  /// Takes a profile like UpdateOrder but has no cancel-replace flag.
  /// </summary>
  [DispId(0x0000006C)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void UpdateXTOrder([MarshalAs(UnmanagedType.Interface), In] TTOrderProfile pOrderProfile);
  /// <summary>
  /// The members the XTAPI provider calls beyond the ones above. The type library is not in the
  /// repository, so they follow the declared members and carry no DispId.
  /// </summary>
  TTOrderTrackerObj NextOrderTracker { [return: MarshalAs(UnmanagedType.Interface)] get; }
}

/// <summary>
/// Reached through ITTOrderSet.NextOrderTracker. It exposes a pair of order objects and per-key
/// change queries.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("32A5188B-4D43-49E2-884E-D93D37842B18")]
public interface ITTOrderTrackerObj {
  /// <summary>
  /// Asks, for one property key passed as a VARIANT, whether it changed; the answer also comes back
  /// as a VARIANT.
  /// </summary>
  [DispId(0x00000006)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_GetIsChanged([MarshalAs(UnmanagedType.Struct), In] Object vKey);
  /// <summary>
  /// The members the XTAPI provider calls beyond the ones above. The type library is not in the
  /// repository, so they follow the declared members and carry no DispId.
  /// </summary>
  Int32 HasNewOrder { get; }
  /// <summary>
  /// Read-only and returned as a COM interface pointer. Nothing in these declarations keeps
  /// NewOrder from being read when HasNewOrder is 0.
  /// </summary>
  TTOrderObj NewOrder { [return: MarshalAs(UnmanagedType.Interface)] get; }
  /// <summary>
  /// Returned the same way as NewOrder.
  /// </summary>
  TTOrderObj OldOrder { [return: MarshalAs(UnmanagedType.Interface)] get; }
}

/// <summary>
/// FNonExtensible means the server's IDispatch exposes only the members in its type library, so
/// names not declared there fail on late-bound calls.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
[Guid("8A1DC07A-3FA5-4DB7-A761-6C7E35B13ED8")]
public interface ITTPriceEntry {
  /// <summary>
  /// ComAliasName records the type-library alias of the enum type for both the property and its
  /// return value.
  /// </summary>
  [DispId(1)]
  [ComAliasName("XTAPI.enumPriceID")]
  enumPriceID PriceID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: ComAliasName("XTAPI.enumPriceID")] get; }
  [DispId(2)]
  string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  [DispId(3)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Double toDouble();
  
  [DispId(4)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.BStr)]
  String toString();
  
  /// <summary>
  /// Returns the entry as a 32-bit tick count.
  /// </summary>
  [DispId(5)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 toTicks();
}

/// <summary>
/// A bare enumerable collection: foreach is the only way in, because there is no indexer or Count.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
[Guid("4207BC04-C8DC-4B78-9F32-92F4980659D2")]
public interface ITTPriceList : IEnumerable {
  /// <summary>
  /// Not marked FRestricted, unlike the order-set enumerator, so late-bound clients can see it too.
  /// </summary>
  [DispId(-4)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
  new IEnumerator GetEnumerator();
}

/// <summary>
/// An enumerable collection that also carries the instrument and the timestamps of the update.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
[Guid("0570259C-B219-4953-920B-93A1807BFA17")]
public interface ITTPriceUpdate : IEnumerable {
  [DispId(-4)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
  new IEnumerator GetEnumerator();
  /// <summary>
  /// DispIds 1 to 3 number the properties, while enumeration keeps DISPID_NEWENUM.
  /// </summary>
  [DispId(1)]
  TTInstrObj Instrument { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]  get; }
  [DispId(2)]
  string TimeStamp { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  /// <summary>
  /// A C# long is 64 bits, so the COM property must return a 64-bit integer for this declaration to
  /// match.
  /// </summary>
  [DispId(3)]
  long PriceTimeStamp { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
  
}

/// <summary>
/// Publish and Reset take no arguments. SetAdminLogon passes its credentials as five separate
/// BSTRs.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("AED2BB80-2475-11D9-9669-0800200C9A66")]
public interface ITTRiskManager {
  [DispId(0x00000005)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Publish();
  
  [DispId(0x00000006)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Reset();
  
  /// <summary>
  /// All five strings are required BSTRs, and the password travels to the server as plain text in
  /// the call.
  /// </summary>
  [DispId(0x00000007)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void SetAdminLogon([MarshalAs(UnmanagedType.BStr), In] string sAdminExchange, [MarshalAs(UnmanagedType.BStr), In] string sAdminMember, [MarshalAs(UnmanagedType.BStr), In] string sAdminGroup, [MarshalAs(UnmanagedType.BStr), In] string sAdminTrader, [MarshalAs(UnmanagedType.BStr), In] string sPassword);
  
  /// <summary>
  /// Takes a manual fill object as a COM interface pointer.
  /// </summary>
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void PublishManualFill([MarshalAs(UnmanagedType.Interface), In] TTManualFill pManualFill);
}

/// <summary>
/// Uses the same Set, ReadProperties and WriteProperties VARIANT pattern as ITTOrderProfile, plus a
/// typed SODType property.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("9F9E6630-268E-11D9-9669-0800200C9A66")]
public interface ITTSODObj {
  /// <summary>
  /// The optional BSTR key may be omitted, as on the other property readers.
  /// </summary>
  [DispId(0x00000004)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_ReadProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  [DispId(0x00000005)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  [return: MarshalAs(UnmanagedType.Struct)]
  Object get_WriteProperties([Optional, MarshalAs(UnmanagedType.BStr), In] string sKey);
  
  [DispId(0x00000006)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Reset();
  
  [DispId(0x00000007)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void Set([MarshalAs(UnmanagedType.Struct), In] Object vKey, [MarshalAs(UnmanagedType.Struct), In] Object newVal);
  
  /// <summary>
  /// get_SODType and set_SODType share DispId 0x65 as the get and put accessors of one property.
  /// Here the getter is declared first, so the vtable order is the reverse of RoundOption's.
  /// </summary>
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  Int32 get_SODType();
  
  /// <summary>
  /// Passes the new value by reference, so the server receives a pointer to the Int32.
  /// </summary>
  [DispId(0x00000065)]
  [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
  void set_SODType([In] ref Int32 pVal);
}

}

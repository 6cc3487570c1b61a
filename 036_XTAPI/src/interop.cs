/*
 * Declares the managed side of the XTAPI COM type library so .NET code can create and call its
 * objects. ITTSODSet is an imported dual interface, so callers reach its members either by
 * dispatch ID or by vtable slot. Each ...Class type is a ComImport coclass: constructing one
 * creates the COM object registered under its Guid, and the runtime forwards every extern member
 * to that object. Enumerable types expose GetEnumerator at the standard new-enum dispatch ID, so
 * foreach can walk them. The two classes with ComSourceInterfaces get add_/remove_ methods that
 * the runtime's event provider serves.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace XTAPI
{

	/// <summary>
	///   Interface ITTSODSet
	/// </summary>
	[ComImport, Guid("F87CC130-268D-11D9-9669-0800200C9A66")] 
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)] 
	public interface ITTSODSet : IEnumerable
	{
		/// <summary>
		/// Dispatch ID -4 is the COM standard DISPID_NEWENUM. The custom marshaler wraps the
		/// returned IEnumVARIANT as an IEnumerator, so foreach works on the set. The new modifier
		/// hides IEnumerable.GetEnumerator, so calls go through this COM-marshalled slot.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		/// <summary>
		///   Method DeleteAll
		/// </summary>
		[DispId(3)] 
		void DeleteAll([In, Optional, MarshalAs(UnmanagedType.Struct)]  Object vMember,
					   [In, Optional, MarshalAs(UnmanagedType.Struct)]  Object vGroup,
					   [In, Optional, MarshalAs(UnmanagedType.Struct)]  Object vTrader);

		/// <summary>
		///   Method DeleteRecord
		/// </summary>
		[DispId(4)] 
		void DeleteRecord([In, MarshalAs(UnmanagedType.Struct)]  Object vKey);
		/// <summary>
		/// Empty takes no arguments and returns nothing. In a ComImport interface the declaration
		/// order fixes the vtable slots, so this member must keep its place between DeleteRecord
		/// (4) and RetrieveByTrader (6). Moving or removing it would shift every later slot for
		/// early-bound callers.
		/// </summary>
		[DispId(5)] 
		void Empty();

		/// <summary>
		///   Method RetrieveByTrader
		/// </summary>
		[DispId(6)] 
		void RetrieveByTrader([In, MarshalAs(UnmanagedType.BStr)]  String sMember,
								  [In, MarshalAs(UnmanagedType.BStr)]  String sGroup,
								  [In, MarshalAs(UnmanagedType.BStr)]  String sTrader);

		/// <summary>
		///   Method RemoveLocalRecord
		/// </summary>
		[DispId(7)] 
		void RemoveLocalRecord([In, MarshalAs(UnmanagedType.Struct)]  Object vKey);
		/// <summary>
		/// Save sits at dispatch ID 8, between RemoveLocalRecord (7) and SetRecord (9). Its
		/// position in the declaration list matters for the same vtable reason as Empty. The IDs
		/// then jump to 101 for the account members.
		/// </summary>
		[DispId(8)] 
		void Save();

		/// <summary>
		///   Method SetRecord
		/// </summary>
		[DispId(9)] 
		void SetRecord([In, MarshalAs(UnmanagedType.Interface)]  TTSODObj pSODRec);

		/// <summary>
		///   Method RetrieveByAccount
		/// </summary>
		[DispId(101)] 
		void RetrieveByAccount([In, MarshalAs(UnmanagedType.BStr)]  String sAccount);

		/// <summary>
		///   Method DeleteByAccount
		/// </summary>
		[DispId(102)] 
		void DeleteByAccount([In, Optional, MarshalAs(UnmanagedType.Struct)]  Object vAccount);

		/// <summary>
		///   Property RetrieveType
		/// </summary>
		[DispId(103)] 
		int get_RetrieveType();

		/// <summary>
		/// The setter shares dispatch ID 103 with get_RetrieveType, forming a COM property get/put
		/// pair. It is declared as a plain method with a ref int parameter rather than as a C#
		/// property, which keeps the exact parameter shape. It must stay directly after the getter
		/// so the vtable slots line up.
		/// </summary>
		[DispId(103)] 
		void set_RetrieveType([In] ref int pVal);
	};

	/// <summary>
	/// InstrCollectionClass declares no members of its own except GetEnumerator. Its other methods
	/// come from the implemented interfaces, which the runtime routes to the COM object.
	/// ClassInterfaceType.None means no extra class interface is generated for it. FCanCreate marks
	/// it as directly creatable with new.
	/// </summary>
	[ComImport, Guid("63BA2AC1-481C-11D6-A27C-00B0D0F3CCA6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)] 
	public class InstrCollectionClass : IInstrCollection, InstrCollection, IEnumerable

	{
		/// <summary>
		/// The enumerator is extern virtual: there is no managed body, so the runtime dispatches
		/// the call to the COM object's new-enum member. The custom marshaler turns the result into
		/// an IEnumerator.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

	}

	/// <summary>
	///   CoClass OrderAlloc
	/// </summary>
	[ComImport, Guid("9CE07810-FDEE-49B0-90F3-2DED416DD641"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("XTAPI._IOrderAllocEvents\x00\x00"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)] 
	public class OrderAllocClass : IOrderAlloc, OrderAlloc, _IOrderAllocEvents_Event, IEnumerable
	{
		/// <summary>
		/// OrderAllocClass combines an enumerable collection with an event source. The
		/// ComSourceInterfaces string names _IOrderAllocEvents, and its double null terminates the
		/// list that attribute expects. This enumerator works like the others: dispatch ID -4, with
		/// the result wrapped by the custom marshaler.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		///   Method Add
		/// </summary>
		[DispId(2)] 
		public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)]  OrderAllocDest pAllocDestObj, [In, Optional, MarshalAs(UnmanagedType.Struct)]  Object vKey);

		/// <summary>
		///   Method Remove
		/// </summary>
		[DispId(3)] 
		public virtual extern void Remove([In, MarshalAs(UnmanagedType.Struct)]  Object vKey);

		/// <summary>
		///   Method RetrieveProduct
		/// </summary>
		[DispId(6)] 
		public virtual extern void RetrieveProduct([In, MarshalAs(UnmanagedType.BStr)]  String sExchange, [In, MarshalAs(UnmanagedType.BStr)]  String sProduct, [In, MarshalAs(UnmanagedType.BStr)]  String sProdType);

		/// <summary>
		///   Method GetProductData
		/// </summary>
		[DispId(7)] 
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern Object GetProductData();

		/// <summary>
		///   Method toString
		/// </summary>
		[DispId(8)] 
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern String toString([In,ComAliasName("XTAPI.EAllocFormat")]  EAllocFormat iFormat);

		/// <summary>
		///   Method SetExtAllocator
		/// </summary>
		[DispId(11)] 
		public virtual extern void SetExtAllocator([In, MarshalAs(UnmanagedType.Interface)]  IExtOrderAlloc pExtOrderAllocator);

		/// <summary>
		///   Method GetDestKeys
		/// </summary>
		[DispId(14)] 
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern Object GetDestKeys();
		/// <summary>
		/// The _IOrderAllocEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler handler);
		/// <summary>
		/// This is the counterpart of add_OnOrderAllocMessage. The event provider for
		/// _IOrderAllocEvents serves both methods, so a handler is detached through this call to
		/// stop receiving OnOrderAllocMessage callbacks.
		/// </summary>
		public virtual extern void remove_OnOrderAllocMessage(_IOrderAllocEvents_OnOrderAllocMessageEventHandler handler);
	}

	/// <summary>
	///   CoClass OrderAllocDest
	/// </summary>
	[ComImport, Guid("0B8F8B79-F2A0-4D37-9D23-A3AB964281A6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class OrderAllocDestClass : IOrderAllocDest, OrderAllocDest
	{

		/// <summary>
		///   Method SetOverride
		/// </summary>
		[DispId(9)] 
		public virtual extern void SetOverride([In, MarshalAs(UnmanagedType.Struct)]  Object vKey, [In, MarshalAs(UnmanagedType.Struct)]  Object newVal);

		/// <summary>
		///   Method toString
		/// </summary>
		[DispId(13)] 
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern String toString([In,ComAliasName("XTAPI.EAllocDestFormat")]  EAllocDestFormat iFormat);

		/// <summary>
		///   Method ClearOverrides
		/// </summary>
		[DispId(14)] 
		public virtual extern int ClearOverrides();

		/// <summary>
		///   Method RemoveOverride
		/// </summary>
		[DispId(15)] 
		public virtual extern void RemoveOverride([In, MarshalAs(UnmanagedType.BStr)]  String vKey);
	}

	/// <summary>
	///   CoClass OrderProfileCol
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("5BEC3C5F-6BF6-11D6-A28B-00B0D0F3CCA6"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class OrderProfileColClass : IOrderProfileCol, OrderProfileCol, IEnumerable
	{
		/// <summary>
		/// This collection's enumerator also uses new-enum dispatch ID -4 and the same marshaler,
		/// so foreach over an OrderProfileColClass yields the items the COM enumerator returns.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
	}

	/// <summary>
	///   CoClass OrderSetCol
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("5BEC3C4F-6BF6-11D6-A28B-00B0D0F3CCA6"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class OrderSetColClass : IOrderSetCol, OrderSetCol, IEnumerable
	{
		/// <summary>
		/// The same enumerator pattern applies to OrderSetColClass. Any change to the MarshalType
		/// string here must stay consistent with the other GetEnumerator declarations, or
		/// enumeration stops marshalling.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
	}

	/// <summary>
	///   CoClass TTDropHandler
	/// </summary>
	[ComImport, Guid("95D3437C-D62D-11D6-A2C1-00B0D0F3CCA6"), ComSourceInterfaces("XTAPI._ITTDropHandlerEvents\x00\x00"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class TTDropHandlerClass : ITTDropHandler, TTDropHandler, _ITTDropHandlerEvents_Event, IEnumerable
	{

		/// <summary>
		/// TTDropHandlerClass is both enumerable and an event source for _ITTDropHandlerEvents.
		/// This enumerator follows the shared new-enum pattern.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)] 
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		///   Method RegisterDropWindow
		/// </summary>
		[DispId(2)] 
		public virtual extern void RegisterDropWindow(int hWnd);

		/// <summary>
		/// Reset takes no arguments, sits at dispatch ID 3 and returns nothing. The managed code
		/// here shows no link between it and the window handle passed to RegisterDropWindow.
		/// </summary>
		[DispId(3)] 
		public virtual extern void Reset();
		/// <summary>
		/// The _ITTDropHandlerEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler handler);
		/// <summary>
		/// This removes a handler for OnNotifyDrop through the event provider that backs
		/// _ITTDropHandlerEvents_Event. It pairs with add_OnNotifyDrop above.
		/// </summary>
		public virtual extern void remove_OnNotifyDrop(_ITTDropHandlerEvents_OnNotifyDropEventHandler handler);
	}

	/// <summary>
	///   CoClass TTFillObj
	/// </summary>
	[ComImport, Guid("F5AF1C0A-76F4-11D6-A28D-00B0D0F3CCA6"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class TTFillObjClass : ITTFillObj, TTFillObj
	{

		/// <summary>
		///   Property ReadProperties
		/// </summary>
		[DispId(2)] 
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern Object get_ReadProperties([In, Optional, MarshalAs(UnmanagedType.BStr)]  String sKey);

		/// <summary>
		///   Method Confirm
		/// </summary>
		[DispId(4)] 
		public virtual extern void Confirm([In, MarshalAs(UnmanagedType.BStr)]  String sAccount);

		/// <summary>
		///   Property IsValidGet
		/// </summary>
		[DispId(101)] 
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern Object get_IsValidGet([In, MarshalAs(UnmanagedType.Struct)]  Object vKey);
		/// <summary>
		/// The members the XTAPI provider calls, as on the interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern Object get_Get([In, MarshalAs(UnmanagedType.Struct)] Object vKey);
	}
}

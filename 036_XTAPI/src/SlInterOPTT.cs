/*
 * Declares the managed views of COM interfaces exposed by the XTAPI type library, so .NET code can
 * call the native order allocation, profile, drop-handler and fill objects. Every member is a
 * declaration only: the runtime routes calls to the COM object, turning .NET strings into BSTRs
 * and object parameters or returns into VARIANTs as the MarshalAs attributes say. Four of the
 * interfaces derive from IEnumerable and map GetEnumerator to the standard new-enum DispId of -4,
 * so foreach works over them. None of these interfaces declares InterfaceType, so each is treated
 * as dual, and calls bind to vtable slots in declaration order.
 */
namespace XTAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 0x1050 combines the Dispatchable, Dual and Hidden flags of TypeLibTypeFlags.
    /// Because slots follow declaration order, inserting, removing or reordering members here would
    /// send calls to the wrong native method.
    /// </summary>
    [ComImport, Guid("B34162DB-CD36-4AF7-AE0F-224AB6F3E1D4"), TypeLibType((short) 0x1050)]
    public interface IOrderAlloc : System.Collections.IEnumerable
    {
        /// <summary>
        /// The new modifier hides IEnumerable.GetEnumerator so that this slot is used. The custom
        /// marshaler wraps the native IEnumVARIANT as a .NET IEnumerator. TypeLibFunc 1 marks the
        /// member Restricted, and DispId -4 is DISPID_NEWENUM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 1), DispId(-4)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// vKey is marked Optional, so a C# caller can leave it out; the interop layer then passes
        /// Type.Missing as the VARIANT.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] OrderAllocDest pAllocDestObj, [In, Optional, MarshalAs(UnmanagedType.Struct)] object vKey);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object vKey);
        /// <summary>
        /// The three strings cross as BSTRs; the native object decides what counts as a valid
        /// combination.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void RetrieveProduct([In, MarshalAs(UnmanagedType.BStr)] string sExchange, [In, MarshalAs(UnmanagedType.BStr)] string sProduct, [In, MarshalAs(UnmanagedType.BStr)] string sProdType);
        /// <summary>
        /// The result is a VARIANT converted to object, so callers must cast or inspect it at run
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)][return: MarshalAs(UnmanagedType.Struct)]
        object GetProductData();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string toString([ComAliasName("XTAPI.EAllocFormat"), In] EAllocFormat iFormat);
        /// <summary>
        /// The argument crosses as an interface pointer, so any .NET object passed here must itself
        /// be visible to COM as IExtOrderAlloc.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void SetExtAllocator([In, MarshalAs(UnmanagedType.Interface)] IExtOrderAlloc pExtOrderAllocator);
        /// <summary>
        /// The VARIANT result is returned untyped; its shape depends on the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)][return: MarshalAs(UnmanagedType.Struct)]
        object GetDestKeys();
    }

    /// <summary>
    /// Unlike the collection interfaces, this one does not derive from IEnumerable and has no
    /// enumerator slot, so it cannot be iterated with foreach.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("64418AA2-6D08-42FC-AF89-609ADF549555")]
    public interface IOrderAllocDest
    {
        /// <summary>
        /// Both key and value cross as VARIANTs, so any COM-convertible value is accepted at
        /// compile time.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void SetOverride([In, MarshalAs(UnmanagedType.Struct)] object vKey, [In, MarshalAs(UnmanagedType.Struct)] object newVal);

        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string toString([ComAliasName("XTAPI.EAllocDestFormat"), In] EAllocDestFormat iFormat);

        /// <summary>
        /// The returned int comes straight from the native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        int ClearOverrides();

        /// <summary>
        /// Here the key crosses as a BSTR, while SetOverride takes its key as a VARIANT.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveOverride([In, MarshalAs(UnmanagedType.BStr)] string vKey);
    }

    /// <summary>
    /// Exposes only enumeration; items come back as object and need casting.
    /// </summary>
    [Guid("5BEC3C5E-6BF6-11D6-A28B-00B0D0F3CCA6"), ComImport, TypeLibType((short) 0x1050)]
    public interface IOrderProfileCol : System.Collections.IEnumerable
    {
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 1)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Same enumeration-only pattern as the profile collection above.
    /// </summary>
    [Guid("5BEC3C4E-6BF6-11D6-A28B-00B0D0F3CCA6"), ComImport, TypeLibType((short) 0x1050)]
    public interface IOrderSetCol : System.Collections.IEnumerable
    {
        [TypeLibFunc((short) 1), DispId(-4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// TypeLibType 0x1040 is Dispatchable and Dual, without the Hidden flag used on the interfaces
    /// above.
    /// </summary>
    [ComImport, Guid("6E19CBF5-D0C8-46F6-B0C9-EFD35B6229E2"), TypeLibType((short) 0x1040)]
    public interface ITTCustomerProfile
    {
        /// <summary>
        /// Each getter returns a BSTR marshaled to a .NET string; the interface declares no
        /// setters.
        /// </summary>
        [DispId(1)]
        string Customer { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(2)]
        string Market { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(3)]
        string Product { [return: MarshalAs(UnmanagedType.BStr)][DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(4)]
        string ProdType { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(5)]
        string Acct { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(6)]
        string AcctType { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(7)]
        string GiveUp { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(8)]
        string FFT2 { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(9)]
        string FFT3 { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(10)]
        string TIF { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(11)]
        string OrderType { [return: MarshalAs(UnmanagedType.BStr)][DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(12)]
        string OrderRestr { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(13)]
        string OpenClose { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// This getter and MaxOrderQty below return int rather than string.
        /// </summary>
        [DispId(14)]
        int UseMaxQty { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(15)]
        int MaxOrderQty { [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] get; }
    }

    /// <summary>
    /// Combines enumeration with drop-target registration.
    /// </summary>
    [Guid("95D3437B-D62D-11D6-A2C1-00B0D0F3CCA6"), ComImport, TypeLibType((short) 0x1040)]
    public interface ITTDropHandler : System.Collections.IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc((short) 1)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// The window handle is passed as a 32-bit int, not an IntPtr.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void RegisterDropWindow(int hWnd);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Reset();
    }

    /// <summary>
    /// Methods named with a get_ prefix are declared as plain methods, so C# callers invoke them
    /// directly with their key argument.
    /// </summary>
    [ComImport, Guid("F5AF1C09-76F4-11D6-A28D-00B0D0F3CCA6"), TypeLibType((short) 0x1040)]
    public interface ITTFillObj
    {
        /// <summary>
        /// sKey is optional; when it is omitted the interop layer passes a missing value.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
        object get_ReadProperties([In, Optional, MarshalAs(UnmanagedType.BStr)] string sKey);

        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void Confirm([In, MarshalAs(UnmanagedType.BStr)] string sAccount);

        /// <summary>
        /// DispId 0x65 is 101, well outside the 2 and 4 used above.
        /// </summary>
        [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
        object get_IsValidGet([In, MarshalAs(UnmanagedType.Struct)] object vKey);
        /// <summary>
        /// The members the XTAPI provider calls beyond the ones above. The type library is not in the
        /// repository, so they follow the declared members and carry no DispId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Get([In, MarshalAs(UnmanagedType.Struct)] object vKey);
    }
}

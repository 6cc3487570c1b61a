/*
 * Declares a COM-creatable class whose methods have no managed bodies: each extern call is passed
 * by the CLR's COM interop to the native object registered under the Guid attribute and matched by
 * its DispId. The retrieve, delete, set and save methods all return nothing and take BSTR strings,
 * VARIANT keys or a TTSODObj, so any result must be read back from the native object itself.
 * Reading back works through the IEnumerable implementation, which lets the native collection be
 * walked with foreach.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [ComImport]
    [Guid("F87CC131-268D-11D9-9669-0800200C9A66")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class TTSODSetClass : ITTSODSet, TTSODSet, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enumerator id, and the custom marshaler wraps the
        /// native IEnumVARIANT it returns as a managed IEnumerator, which is what lets foreach run
        /// over the set.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public extern virtual IEnumerator GetEnumerator();

        /// <summary>
        /// Each of the three filters is optional and marshaled as a VARIANT, so C# callers may
        /// leave any of them out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public extern virtual void DeleteAll([In][Optional][MarshalAs(UnmanagedType.Struct)] object vMember, [In][Optional][MarshalAs(UnmanagedType.Struct)] object vGroup, [In][Optional][MarshalAs(UnmanagedType.Struct)] object vTrader);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void DeleteRecord([In][MarshalAs(UnmanagedType.Struct)] object vKey);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public extern virtual void Empty();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public extern virtual void RetrieveByTrader([In][MarshalAs(UnmanagedType.BStr)] string sMember, [In][MarshalAs(UnmanagedType.BStr)] string sGroup, [In][MarshalAs(UnmanagedType.BStr)] string sTrader);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public extern virtual void RemoveLocalRecord([In][MarshalAs(UnmanagedType.Struct)] object vKey);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void Save();

        /// <summary>
        /// The record is passed as a TTSODObj interface pointer rather than as a VARIANT key like
        /// the delete methods take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public extern virtual void SetRecord([In][MarshalAs(UnmanagedType.Interface)] TTSODObj pSODRec);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(101)]
        public extern virtual void RetrieveByAccount([In][MarshalAs(UnmanagedType.BStr)] string sAccount);

        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void DeleteByAccount([In][Optional][MarshalAs(UnmanagedType.Struct)] object vAccount);

        /// <summary>
        /// get_RetrieveType and set_RetrieveType share DispId 103, so COM treats them as the get
        /// and put halves of one property; the setter takes its int by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(103)]
        public extern virtual int get_RetrieveType();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(103)]
        public extern virtual void set_RetrieveType([In] ref int pVal);
    }
}

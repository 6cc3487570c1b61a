/*
 * Declares the dispatch-only event interface that the native order-allocation side calls back on,
 * delivering each message as a BSTR string under DispId 1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("9B72BAF3-622F-4D3B-8FD3-7EA8D2CFF69A")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IOrderAllocEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnOrderAllocMessage([In][MarshalAs(UnmanagedType.BStr)] string sText);
    }
}

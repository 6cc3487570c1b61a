/*
 * Declares the dispatch event interface through which the native side reports a hot key, passing
 * its name as a BSTR string under DispId 1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("A614CEC7-9275-11D6-A29E-00B0D0F3CCA6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _ITTHotKeyNotifyEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnHotKey([In][MarshalAs(UnmanagedType.BStr)] string sName);
    }
}

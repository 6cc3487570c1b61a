/*
 * Declares the dispatch event interface that the native instrument-notify object calls, with one
 * method per DispId. Most callbacks pass back both the TTInstrNotify that raised them and the
 * affected TTInstrObj, which lets one handler tell several notify objects apart. OnOrderSetUpdate
 * also passes a TTOrderSet, while OnPriceListUpdate passes only the notify object. A delegate with
 * OnPriceListUpdate's signature is declared alongside for managed handlers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("57CAD267-5076-11D6-A27F-00B0D0F3CCA6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface _ITTInstrNotifyEvents
    {
        /// <summary>
        /// Dispatch calls are matched on these DispIds rather than on method order, so renumbering
        /// one would leave its event unhandled.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnNotifyFound([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnNotifyUpdate([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnNotifyDepthData([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void OnOrderSetUpdate([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr, [In][MarshalAs(UnmanagedType.Interface)] TTOrderSet pOrderSet);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(101)]
        void OnNotifyNotFound([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr);

        /// <summary>
        /// This is the only callback here without a TTInstrObj argument.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnPriceListUpdate([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify);

        [DispId(103)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnInstrumentExpiryChanged([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify, [In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstr);
    }

    /// <summary>
    /// This delegate is hidden from COM, and its single parameter mirrors OnPriceListUpdate so a
    /// handler can be bound to that event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTInstrNotifyEvents_OnPriceListUpdateEventHandler([In][MarshalAs(UnmanagedType.Interface)] TTInstrNotify pNotify);
}

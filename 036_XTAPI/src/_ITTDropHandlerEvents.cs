/*
 * Declares a dispatch event interface with one argument-free drop notification, plus a matching
 * delegate type for managed handlers of that notification.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XTAPI
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("95D3437D-D62D-11D6-A2C1-00B0D0F3CCA6")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ITTDropHandlerEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnNotifyDrop();
    }
    /// <summary>
    /// ComVisible(false) keeps this delegate out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ITTDropHandlerEvents_OnNotifyDropEventHandler();
}

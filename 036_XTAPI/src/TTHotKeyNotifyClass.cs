/*
 * Exposes a COM hot-key class to .NET as a runtime-callable wrapper. Managed calls forward
 * straight to the COM object through extern InternalCall members, and its single event is
 * delivered through the OnHotKey handler pair.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	[Guid("A614CEC6-9275-11D6-A29E-00B0D0F3CCA6"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XTAPI._ITTHotKeyNotifyEvents\0\0")]
	[ComImport]
	public class TTHotKeyNotifyClass : ITTHotKeyNotify, TTHotKeyNotify, _ITTHotKeyNotifyEvents_Event
	{
		/// <summary>
		/// A hot key is registered under sName here and removed by that same name through
		/// DelHotKey. The mode is a raw int passed through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		public extern virtual void AddHotKey([In][MarshalAs(UnmanagedType.BStr)] string sName, [In][MarshalAs(UnmanagedType.BStr)] string sKey, [In] int iMode);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		public extern virtual void DelHotKey([In][MarshalAs(UnmanagedType.BStr)] string sName);
		/// <summary>
		/// The _ITTHotKeyNotifyEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler handler);
		public virtual extern void remove_OnHotKey(_ITTHotKeyNotifyEvents_OnHotKeyEventHandler handler);
	}
}

/*
 * Exposes a COM notifier class to .NET as a runtime-callable wrapper whose members all forward to
 * the COM object. Instrument and order-set objects are attached and detached as interface
 * pointers. Per-object update switching goes through an indexed property pair. Results reach
 * managed code through the seven events on _ITTInstrNotifyEvents, so handlers should be added
 * before objects are attached if early notifications matter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	[Guid("57CAD266-5076-11D6-A27F-00B0D0F3CCA6"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XTAPI._ITTInstrNotifyEvents\0\0")]
	[ComImport]
	public class TTInstrNotifyClass : ITTInstrNotify, TTInstrNotify, _ITTInstrNotifyEvents_Event
	{
		/// <summary>
		/// The TTInstrObj is marshalled as a COM interface pointer, so the same instance passed
		/// here should be passed to DetachInstrument.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void AttachInstrument([In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstrObj);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DetachInstrument([In][MarshalAs(UnmanagedType.Interface)] TTInstrObj pInstrObj);
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void AttachOrderSet([In][MarshalAs(UnmanagedType.Interface)] TTOrderSet pOrderSet);
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void DetachOrderSet([In][MarshalAs(UnmanagedType.Interface)] TTOrderSet pOrderSet);
		/// <summary>
		/// Getter and setter share dispatch id 102 because COM property get and put share one
		/// identifier. The object argument is marshalled as IUnknown, so any COM object can be
		/// passed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
		public extern virtual int get_InstrEnableUpdates([In][MarshalAs(UnmanagedType.IUnknown)] object pInstrOrOS);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
		public extern virtual void set_InstrEnableUpdates([In][MarshalAs(UnmanagedType.IUnknown)] object pInstrOrOS, [In] int pVal);
		/// <summary>
		/// The filter key and the answer both travel as VARIANTs.
		/// </summary>
		[DispId(103), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidUpdateFilter([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// The _ITTInstrNotifyEvents_Event methods, served by its event provider.
		/// </summary>
		public virtual extern void add_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler handler);
		/// <summary>
		/// Every event has a matching add_/remove_ pair. C# += and -= on the
		/// _ITTInstrNotifyEvents_Event interface map onto these calls.
		/// </summary>
		public virtual extern void remove_OnNotifyFound(_ITTInstrNotifyEvents_OnNotifyFoundEventHandler handler);
		public virtual extern void add_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler handler);
		public virtual extern void remove_OnNotifyUpdate(_ITTInstrNotifyEvents_OnNotifyUpdateEventHandler handler);
		public virtual extern void add_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler handler);
		public virtual extern void remove_OnNotifyDepthData(_ITTInstrNotifyEvents_OnNotifyDepthDataEventHandler handler);
		public virtual extern void add_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler handler);
		public virtual extern void remove_OnOrderSetUpdate(_ITTInstrNotifyEvents_OnOrderSetUpdateEventHandler handler);
		public virtual extern void add_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler handler);
		public virtual extern void remove_OnNotifyNotFound(_ITTInstrNotifyEvents_OnNotifyNotFoundEventHandler handler);
		public virtual extern void add_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler handler);
		public virtual extern void remove_OnPriceListUpdate(_ITTInstrNotifyEvents_OnPriceListUpdateEventHandler handler);
		public virtual extern void add_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler handler);
		public virtual extern void remove_OnInstrumentExpiryChanged(_ITTInstrNotifyEvents_OnInstrumentExpiryChangedEventHandler handler);
	}
}

/*
 * Exposes a COM manual-fill class to .NET as a runtime-callable wrapper with no events. Keys and
 * values are passed to the COM object as VARIANTs and written with Set. get_ReadProperties,
 * get_WriteProperties and get_IsValidGet return VARIANTs that the caller must cast.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	[ClassInterface(ClassInterfaceType.None), TypeLibType(2), Guid("3CF093CF-6FD8-4AF9-996C-447E404CCE6E")]
	[ComImport]
	public class TTManualFillClass : ITTManualFill, TTManualFill
	{
		/// <summary>
		/// Both the key and the new value are VARIANTs, so any boxed .NET value is converted by the
		/// marshaller.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Set([In][MarshalAs(UnmanagedType.Struct)] object vKey, [In][MarshalAs(UnmanagedType.Struct)] object newVal);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_ReadProperties([Optional][In][MarshalAs(UnmanagedType.BStr)] string sKey);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_WriteProperties([Optional][In][MarshalAs(UnmanagedType.BStr)] string sKey);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidGet([In][MarshalAs(UnmanagedType.Struct)] object vKey);
	}
}

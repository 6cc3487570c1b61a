/*
 * Exposes a COM order class to .NET as a runtime-callable wrapper with no events. Each member
 * forwards to the COM object. Values are read by VARIANT key through get_Get, get_GetChanged and
 * get_GetIsChanged. HoldOrder and DeleteOrder act on the order directly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	[TypeLibType(2), ClassInterface(ClassInterfaceType.None), Guid("0A35CFA0-60F4-11D6-A286-00B0D0F3CCA6")]
	[ComImport]
	public class TTOrderObjClass : ITTOrderObj, TTOrderObj
	{
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_ReadProperties([Optional][In][MarshalAs(UnmanagedType.BStr)] string sKey);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void HoldOrder();
		/// <summary>
		/// get_GetChanged and get_GetIsChanged take the same VARIANT key; both return object
		/// needing a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_GetChanged([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_GetIsChanged([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidGet([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// The int result comes straight from COM, and this declaration gives it no meaning.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(102)]
		public extern virtual int DeleteOrder();
		/// <summary>
		/// The members the XTAPI provider calls, as on the interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_Get([In][MarshalAs(UnmanagedType.Struct)] object vKey);
	}
}

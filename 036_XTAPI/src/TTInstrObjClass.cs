/*
 * Exposes a COM instrument class to .NET as a runtime-callable wrapper with no event interface.
 * Its members forward to the COM object. Prices and keys travel as VARIANTs in both directions,
 * and an optional output-type string accompanies the price conversions. Exchange, Product,
 * ProdType and Contract can be set before calling Open or Retrieve, while SeriesKey can only be
 * read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
 
namespace XTAPI
{
	[ClassInterface(ClassInterfaceType.None), Guid("98B8AE25-466F-11D6-A27B-00B0D0F3CCA6"), TypeLibType(2), ComImport]
	public class TTInstrObjClass : ITTInstrObj, TTInstrObj
	{
		/// <summary>
		/// bDepth defaults to 0, so Open() sends 0 to the COM method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		public extern virtual void Open([In] int bDepth = 0);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_ReadProperties([Optional][In][MarshalAs(UnmanagedType.BStr)] string sKey);
		/// <summary>
		/// The price goes in as a VARIANT together with an int tick offset. The result comes back
		/// as a VARIANT whose type may depend on sOutType.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_TickPrice([In][MarshalAs(UnmanagedType.Struct)] object vValue, int lTickOffset, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sOutType);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
		public extern virtual void Retrieve();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(101)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidGet([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[DispId(102), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsValidUpdateFilter([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		[DispId(103), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_IsVolatile([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		/// <summary>
		/// The rounding mode is passed as an enumRoundPriceType value, not as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(104)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_RoundPrice([In][MarshalAs(UnmanagedType.Struct)] object vValue, enumRoundPriceType roundPriceType, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sOutType);
		/// <summary>
		/// The answer is a raw int rather than a bool.
		/// </summary>
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int get_IsTradablePrice([In][MarshalAs(UnmanagedType.Struct)] object vPrice);
		/// <summary>
		/// This combines get_TickPrice's tick offset with get_RoundPrice's rounding mode in one
		/// call; the mode comes before the offset.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(108)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_TickPriceEx([In][MarshalAs(UnmanagedType.Struct)] object vValue, enumRoundPriceType roundPriceType, int lTickOffset, [Optional][In][MarshalAs(UnmanagedType.BStr)] string sOutType);
		/// <summary>
		/// The members the XTAPI provider calls, as on the interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object get_Get([In][MarshalAs(UnmanagedType.Struct)] object vKey);
		public extern virtual string SeriesKey { get; }
		public extern virtual string Exchange { get; set; }
		public extern virtual string Product { get; set; }
		public extern virtual string ProdType { get; set; }
		public extern virtual string Contract { get; set; }
	}
}

/*
 * Declares P/Invoke bindings to one native library for tape processing, symbol spinning, date and
 * price conversion, defined-string lookup and state queries. NativeApi binds the same entry names
 * to another library with different record and delegate types, so a caller should keep to one
 * class and its types. Structs passed by ref with In and Out are read and overwritten by the
 * native side, so each managed layout must match the native one byte for byte.
 */
using System.Runtime.InteropServices;
using System.Text;
using Callbacks.Filter;
using Callbacks.Visit;
using Interop.EventRecord;
using Interop.WindowCallbacks;
using Layouts.Pool12292;
using Layouts.State48;
using Layouts.Table488;

namespace LegacyCoreImports;

internal static class LegacyNativeApi
{
	[DllImport("NxCoreAPI.dll")]
	public static extern uint sNxCoreAPIVersion();

	/// <summary>
	/// The file name and memory base are marshaled as ANSI strings. The delegate becomes a native
	/// function pointer, so if the native side keeps it after this call returns, the caller must
	/// hold a reference to stop it being collected.
	/// </summary>
	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreProcessTape([In][MarshalAs(UnmanagedType.LPStr)] string fileName, [In][MarshalAs(UnmanagedType.LPStr)] string memoryBase, uint flags, uint userData, [In] SystemMessageHandler callback);

	[DllImport("NxCoreAPI.dll")]
	public static extern SystemMessageHandler sNxCoreSetCallback([In] SystemMessageHandler callback);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreSpinSymbols(ushort symbolType, uint flags, uint userData, [In] SystemMessageHandler callback, int spinId);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreDateFromNDays([In][Out] ref EventRecord2 date);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreDateFromYMD([In][Out] ref EventRecord2 date);

	[DllImport("NxCoreAPI.dll")]
	public static extern double sNxCorePriceToDouble(int price, byte priceType);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCorePriceConvert(int price, byte priceType, byte targetType);

	/// <summary>
	/// The marshaller hands the StringBuilder over as a writable buffer sized by its capacity, so
	/// set the capacity before the call.
	/// </summary>
	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCorePriceFormat(StringBuilder buffer, int price, byte priceType, int width, uint flags);

	/// <summary>
	/// Returns a raw native pointer, so the call needs an unsafe context and the result must be
	/// converted before it is used as a managed string.
	/// </summary>
	[DllImport("NxCoreAPI.dll")]
	public static extern unsafe sbyte* sNxCoreGetDefinedString(int table, int index);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreGetTapeName([Out] char[] buffer, int bufferSize);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreStateGetLastTrade([In][Out] ref StateBlock state, [In] nint symbolHandle);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreStateGetExgQuotes([In][Out] ref TableHeader quotes, [In] nint symbolHandle);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreStateGetMMQuotes(ushort exchange, [In][Out] ref PoolBlock quotes, [In] nint symbolHandle);

	[DllImport("NxCoreAPI.dll")]
	public static extern int sNxCoreSaveState([In][MarshalAs(UnmanagedType.LPStr)] string fileName, uint flags);

	[DllImport("NxCoreAPI.dll")]
	public static extern unsafe int sNxCoreListTapes(uint flags, [In] FilterCallback callback, [In] void* userData);

	[DllImport("NxCoreAPI.dll")]
	public static extern unsafe int sNxCoreListAPIDLLs(uint flags, [In] VisitCallback callback, [In] void* userData);
}

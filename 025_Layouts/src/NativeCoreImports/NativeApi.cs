/*
 * Binds the same native entry points as LegacyNativeApi, but to another library, with
 * MessageCallback for callbacks and with LastTradeState and ExchangeQuotes for state queries. Each
 * record passed by ref with In and Out is marshaled in, filled or read by the call, and marshaled
 * back, so its explicit layout must match the native size exactly. A delegate passed as a callback
 * becomes a native function pointer, which stays valid only while the delegate object is
 * reachable.
 */
using System.Runtime.InteropServices;
using System.Text;
using Callbacks.Compare;
using Interop.RectRecord;
using Interop.WindowCallbacksB;
using Layouts.Buffer14339;
using NativeCallbacks;
using NativeExchangeRecords;
using NativeStateRecords;

namespace NativeCoreImports;

internal static class NativeApi
{
	[DllImport("NxCoreAPI64.dll")]
	public static extern uint sNxCoreAPIVersion();

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreProcessTape([In][MarshalAs(UnmanagedType.LPStr)] string fileName, [In][MarshalAs(UnmanagedType.LPStr)] string memoryBase, uint flags, uint userData, [In] MessageCallback callback);

	/// <summary>
	/// Takes and returns MessageCallback delegates, and a returned function pointer is marshaled
	/// back into a delegate. The delegate passed in must stay referenced for as long as the native
	/// side may call it.
	/// </summary>
	[DllImport("NxCoreAPI64.dll")]
	public static extern MessageCallback sNxCoreSetCallback([In] MessageCallback callback);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreSpinSymbols(ushort symbolType, uint flags, uint userData, [In] MessageCallback callback, int spinId);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreDateFromNDays([In][Out] ref RectRecord2 date);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreDateFromYMD([In][Out] ref RectRecord2 date);

	[DllImport("NxCoreAPI64.dll")]
	public static extern double sNxCorePriceToDouble(int price, byte priceType);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCorePriceConvert(int price, byte priceType, byte targetType);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCorePriceFormat(StringBuilder buffer, int price, byte priceType, int width, uint flags);

	[DllImport("NxCoreAPI64.dll")]
	public static extern unsafe sbyte* sNxCoreGetDefinedString(int table, int index);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreGetTapeName([Out] char[] buffer, int bufferSize);

	/// <summary>
	/// Fills the 48-byte LastTradeState for the symbol whose native handle is passed as nint. The
	/// native side writes the struct in place.
	/// </summary>
	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreStateGetLastTrade([In][Out] ref LastTradeState state, [In] nint symbolHandle);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreStateGetExgQuotes([In][Out] ref ExchangeQuotes quotes, [In] nint symbolHandle);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreStateGetMMQuotes(ushort exchange, [In][Out] ref LargeBuffer quotes, [In] nint symbolHandle);

	[DllImport("NxCoreAPI64.dll")]
	public static extern int sNxCoreSaveState([In][MarshalAs(UnmanagedType.LPStr)] string fileName, uint flags);

	[DllImport("NxCoreAPI64.dll")]
	public static extern unsafe int sNxCoreListTapes(uint flags, [In] CompareCallback callback, [In] void* userData);

	[DllImport("NxCoreAPI64.dll")]
	public static extern unsafe int sNxCoreListAPIDLLs(uint flags, [In] ParamCallbackHandler callback, [In] void* userData);
}

/*
 * Declares the managed entry points into the native PATSAPI.dll gateway, one static extern method
 * per exported pt function, with no managed logic of its own. Strings are marshalled as
 * null-terminated ANSI text, structures are passed by reference for the native side to read or
 * fill, and most entries return an int. The registration entries hand managed delegates to native
 * code.
 */
using DrameTix.PS;
using System.Runtime.InteropServices;
using System.Text;
namespace PatsInterop
{
	internal class PatsApi
	{
		/// <summary>
		/// CharSet.Ansi sends the char environment as a single byte and the strings as ANSI, and
		/// reset is marshalled as a four-byte Win32 BOOL rather than a one-byte value.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptInitialise", CharSet = CharSet.Ansi)]
		public static extern int Initialise(char environment, string apiVersion, string applicationId, string applicationVersion, string licence, [MarshalAs(UnmanagedType.Bool)] bool reset);
		/// <summary>
		/// The flag is a single ANSI character, not a bool, so the caller supplies whatever
		/// character value the gateway expects.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptSetSuperTAS", CharSet = CharSet.Ansi)]
		public static extern int SetSuperTas(char enabled);
		/// <summary>
		/// The returned ANSI text belongs to the gateway and must not be freed; callers copy it with
		/// Marshal.PtrToStringAnsi.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetErrorMessage", CharSet = CharSet.Ansi)]
		public static extern System.IntPtr GetErrorMessage(int errorCode);
		/// <summary>
		/// Address and port both travel as strings, so a numeric port has to be turned into text
		/// before the call.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptSetHostAddress", CharSet = CharSet.Ansi)]
		public static extern int SetHostAddress(string address, string port);
		[DllImport("PATSAPI.dll", EntryPoint = "ptSetPriceAddress", CharSet = CharSet.Ansi)]
		public static extern int SetPriceAddress(string address, string port);
		/// <summary>
		/// Returns nothing, so this call yields no status code for the caller to check.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptSetClientPath", CharSet = CharSet.Ansi)]
		public static extern void SetClientPath(string path);
		/// <summary>
		/// The delegate goes to native code, which can call it after this method returns. The
		/// caller must hold a managed reference to it for as long as it stays registered, or the
		/// garbage collector may reclaim it while native code still holds the pointer.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterLinkStateCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterLinkStateCallback(int callbackId, LinkStateCallbacks.LinkStateHandler callback);
		/// <summary>
		/// The same delegate lifetime rule holds here and for every registration entry below, each
		/// pairing an int callback id with its own delegate type.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterCallback(int callbackId, NotificationCallbacks.SimpleCallback callback);
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterTickerCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterTickerCallback(int callbackId, TickerCallbacks.TickerUpdateHandler callback);
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterOrderCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterOrderCallback(int callbackId, OrderCallbacks.OrderUpdateHandler callback);
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterFillCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterFillCallback(int callbackId, FillCallbacks.FillUpdateHandler callback);
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterContractCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterContractCallback(int callbackId, ContractCallbacks.ContractUpdateHandler callback);
		[DllImport("PATSAPI.dll", EntryPoint = "ptRegisterCommodityCallback", CharSet = CharSet.Ansi)]
		public static extern int RegisterCommodityCallback(int callbackId, CommodityCallbacks.CommodityUpdateHandler callback);
		/// <summary>
		/// Returns nothing. The mask is passed through as a plain int, and its bit meanings are set
		/// by the native side.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptEnable", CharSet = CharSet.Ansi)]
		public static extern void Enable(int mask);
		[DllImport("PATSAPI.dll", EntryPoint = "ptReady", CharSet = CharSet.Ansi)]
		public static extern int Ready();
		/// <summary>
		/// The logon structure is passed by reference, so native code works on the caller's copy in
		/// place. Its managed layout must match the native definition field for field.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptLogOn", CharSet = CharSet.Ansi)]
		public static extern int LogOn(ref LogonStruct logon);
		[DllImport("PATSAPI.dll", EntryPoint = "ptLogOff", CharSet = CharSet.Ansi)]
		public static extern int LogOff();
		[DllImport("PATSAPI.dll", EntryPoint = "ptDisconnect", CharSet = CharSet.Ansi)]
		public static extern int Disconnect();
		/// <summary>
		/// Fills the caller's status structure in place. The int return is separate from what is
		/// written into the structure.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetLogonStatus", CharSet = CharSet.Ansi)]
		public static extern int GetLogonStatus(ref LogonStatusStruct status);
		/// <summary>
		/// The explicit LPStr on each part matches what CharSet.Ansi would already choose:
		/// null-terminated ANSI strings.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptSubscribePrice", CharSet = CharSet.Ansi)]
		public static extern int SubscribePrice([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodity, [MarshalAs(UnmanagedType.LPStr)] string contractDate);
		[DllImport("PATSAPI.dll", EntryPoint = "ptUnsubscribePrice", CharSet = CharSet.Ansi)]
		public static extern int UnsubscribePrice([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodity, [MarshalAs(UnmanagedType.LPStr)] string contractDate);
		/// <summary>
		/// Count entries write the total through the ref int, so the int return value stays free
		/// for another result.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptCountOrderTypes", CharSet = CharSet.Ansi)]
		public static extern int CountOrderTypes(ref int count);
		/// <summary>
		/// One call fills two structures by reference: the order type at the given index and its
		/// amend types.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetOrderType", CharSet = CharSet.Ansi)]
		public static extern int GetOrderType(int index, ref OrderTypeStruct orderType, ref AmendOrderTypesStruct amendTypes);
		[DllImport("PATSAPI.dll", EntryPoint = "ptCountContracts", CharSet = CharSet.Ansi)]
		public static extern int CountContracts(ref int count);
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetContract", CharSet = CharSet.Ansi)]
		public static extern int GetContract(int index, ref ContractStruct contract);
		/// <summary>
		/// Reaches the same structure as GetContract, but selects it by exchange, commodity and
		/// contract date strings instead of by index.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetContractByName", CharSet = CharSet.Ansi)]
		public static extern int GetContractByName([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodity, [MarshalAs(UnmanagedType.LPStr)] string contractDate, ref ContractStruct contract);
		[DllImport("PATSAPI.dll", EntryPoint = "ptCountExchanges", CharSet = CharSet.Ansi)]
		public static extern int CountExchanges(ref int count);
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetExchange", CharSet = CharSet.Ansi)]
		public static extern int GetExchange(int index, ref ExchangeStruct exchange);
		[DllImport("PATSAPI.dll", EntryPoint = "ptCountTraders", CharSet = CharSet.Ansi)]
		public static extern int CountTraders(ref int count);
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetTrader", CharSet = CharSet.Ansi)]
		public static extern int GetTrader(int index, ref TraderAcctStruct trader);
		/// <summary>
		/// The new order id comes back through the StringBuilder. The marshaller passes a native
		/// buffer sized to its capacity and copies the text back afterwards, so the caller must
		/// give it enough capacity for the id before the call.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptAddOrder", CharSet = CharSet.Ansi)]
		public static extern int AddOrder(ref NewOrderStruct order, [Out][MarshalAs(UnmanagedType.LPStr)] StringBuilder orderId);
		/// <summary>
		/// Takes an index as well as the order id, and fills the detail structure in place.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetOrderByID", CharSet = CharSet.Ansi)]
		public static extern int GetOrderById([MarshalAs(UnmanagedType.LPStr)] string orderId, ref OrderDetailStruct order, int index);
		[DllImport("PATSAPI.dll", EntryPoint = "ptCancelOrder", CharSet = CharSet.Ansi)]
		public static extern int CancelOrder([MarshalAs(UnmanagedType.LPStr)] string orderId);
		/// <summary>
		/// The order id goes as an ANSI string and the amendment structure by reference.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptAmendOrder", CharSet = CharSet.Ansi)]
		public static extern int AmendOrder([MarshalAs(UnmanagedType.LPStr)] string orderId, ref AmendOrderStruct amendment);
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetFillByID", CharSet = CharSet.Ansi)]
		public static extern int GetFillById([MarshalAs(UnmanagedType.LPStr)] string fillId, ref FillStruct fill);
		[DllImport("PATSAPI.dll", EntryPoint = "ptCountCommodities", CharSet = CharSet.Ansi)]
		public static extern int CountCommodities(ref int count);
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetCommodity", CharSet = CharSet.Ansi)]
		public static extern int GetCommodity(int index, ref CommodityStruct commodity);
		/// <summary>
		/// A by-name counterpart to GetCommodity, keyed by exchange and commodity name.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetCommodityByName", CharSet = CharSet.Ansi)]
		public static extern int GetCommodityByName([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodityName, ref CommodityStruct commodity);
		/// <summary>
		/// The position is keyed by four strings, namely exchange, commodity, contract date and
		/// trader account, and written into the caller's structure.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptGetContractPosition", CharSet = CharSet.Ansi)]
		public static extern int GetContractPosition([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodity, [MarshalAs(UnmanagedType.LPStr)] string contractDate, [MarshalAs(UnmanagedType.LPStr)] string traderAccount, ref PositionStruct position);
		/// <summary>
		/// Buying power comes back as text in the StringBuilder, not as a number, so the capacity
		/// rule described for AddOrder applies and the caller must parse the result.
		/// </summary>
		[DllImport("PATSAPI.dll", EntryPoint = "ptBuyingPowerRemaining", CharSet = CharSet.Ansi)]
		public static extern int GetBuyingPowerRemaining([MarshalAs(UnmanagedType.LPStr)] string exchange, [MarshalAs(UnmanagedType.LPStr)] string commodity, [MarshalAs(UnmanagedType.LPStr)] string contractDate, [MarshalAs(UnmanagedType.LPStr)] string traderAccount, [Out][MarshalAs(UnmanagedType.LPStr)] StringBuilder buyingPower);
		/// <summary>
		/// An instance has no fields; every declared member is static.
		/// </summary>
		public PatsApi()
		{
		}
	}
}

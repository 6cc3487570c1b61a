/*
 * Binds .NET code to the native GTAPI32.Dll. Nested classes copy native structures field for field
 * for the interop marshaler, and static extern methods expose the DLL's entry points. A GTSession
 * instance owns one native session handle in m_hSession. CreateSessionWindow must run first
 * because every instance wrapper passes that handle. Getter wrappers copy native memory into fresh
 * managed objects with Marshal.PtrToStructure, and Hook methods register event delegates that stay
 * referenced in fields while native code may call them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GTAPINet
{
	/// <summary>
	/// Instances hold one native session handle. The nested types and static externs work without
	/// an instance, but the static MMID codes stay 0 until some GTSession has been constructed.
	/// </summary>
	public class GTSession
	{
		#region Marshaling Structure
		/// <summary>
		/// Explicit layout overlays four byte fields on dwTime, so writing either view changes the
		/// other. On a little-endian machine chSec100 is dwTime's lowest byte and chHour its
		/// highest. For example, hour 14, minute 30, second 5 and hundredths 0 give dwTime =
		/// 14*16777216 + 30*65536 + 5*256 + 0 = 236848384.
		/// </summary>
		[StructLayout(LayoutKind.Explicit,Pack=1)]
		public  class GTime32 
		{
			[FieldOffset(0)]
			public byte chSec100;
			[FieldOffset(1)]
			public byte chSec;
			[FieldOffset(2)]
			public byte chMin;
			[FieldOffset(3)]
			public byte chHour;
			[FieldOffset(0)]
			public uint dwTime;

			/// <summary>
			/// Marshal.PtrToStructure needs a parameterless constructor to create the object before
			/// copying native bytes into it, as GetTime32 does.
			/// </summary>
			public GTime32()
			{
			}

			/// <summary>
			/// Sets all four bytes in one store; the byte fields then read the hour, minute, second
			/// and hundredths parts through the overlay.
			/// </summary>
			public GTime32(uint _dwTime)
			{
				dwTime = _dwTime;
			}
		}
	
		/// <summary>
		/// Sequential layout with Pack=8 must match the native settings structure exactly.
		/// GetSetting32 copies native memory into this class and SetSetting32 sends it back, so
		/// adding, removing or reordering a field shifts every later offset in both directions.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTSetting32 
		{
			/// <summary>
			/// ByValTStr embeds a fixed 256-element buffer in the structure instead of a pointer.
			/// Under the default ANSI character set that is 256 bytes, and a longer managed string
			/// is cut so the buffer still ends in a null.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szExecAddress;
			/// <summary>
			/// The ushort port sits right after its 256-byte buffer, and the next string buffer
			/// follows with no padding because byte arrays need no alignment.
			/// </summary>
			public ushort	nExecPort;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szQuoteAddress;
			public ushort	nQuotePort;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szLevel2Address;//原m_szQuoteLevel2Address
			public ushort	nLevel2Port;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szChartAddress;
			public ushort	nChartPort;
			/// <summary>
			/// Four 256-byte strings each followed by a 2-byte port end at 4*(256+2) = 1032,
			/// already a multiple of 4, so this int starts there with no padding.
			/// </summary>
			public int	m_nLevelRate;
			public int	m_nLevel2SortNo;
			public int	m_bAutoCorrection;
			public int	m_bACPriceThreshold;
			/// <summary>
			/// Four ints after offset 1032 bring this double to 1048, a multiple of 8, so Pack=8
			/// adds no padding before it either.
			/// </summary>
			public double	m_dblACPriceThreshold;
			public double	m_dblACDiff;
			public int	m_bACRemoveOddShares;
			public int	m_bACRemoveBook;
			public int	m_bACTimeThreshold;
			public int	m_nACTimeThreshold;
			public int	m_bRouteARCAtoINET;
			public int	m_bRouteTRACtoINET;
			public int	m_bRouteDATAtoINET;
			public int	m_bAllowMultipleSell;
			public int	m_bAutoRedirect100;
			public uint	m_mmidAutoRedirect100;
			public double	m_dblDirectHitRange;
			public int	m_nTrainExecDiff0;
			public int	m_nTrainExecDiff1;
			public int	m_nTrainExecDiffECN0;
			public int	m_nTrainExecDiffECN1;
			public int	m_bDisplayOrder;
			public int	m_bReserveShares;
			public int	m_bSameReserveShares;
			public int	m_bReserveINETShow;
			public int	m_nReserveINETShares;
			public int	m_bReserveARCAShow;
			public int	m_nReserveARCAShares;
			public int	m_bReserveTRACShow;
			public int	m_nReserveTRACShares;
			public int	m_bReserveMLYNShow;
			public int	m_nReserveMLYNShares;
			public int	m_bReserveDATAShow;
			public int	m_nReserveDATAShares;
			public int	m_bReserveEDGAShow;
			public int	m_nReserveEDGAShares;
			public int	m_bReserveEDGXShow;
			public int	m_nReserveEDGXShares;
			public int	m_bSoesHitECN;
			public int	m_bIsldAutoRoute;
			public int	m_bArcaAutoRoute;
			public int	m_ecns32;
			public int	m_axes32;
			public int	m_hiddens32;
			public int	m_nChartType;
			public int	m_nChartDays;
			public int m_bShortsellDirectSend;

			//新增Option行情/2level行情
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szOptionQuoteAddress;
			/// <summary>
			/// Each option port again follows its 256-byte buffer directly; these option fields
			/// come after all the earlier ones, so their offsets depend on every field above.
			/// </summary>
			public ushort	nOptionQuotePort;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szOptionLevel2Address;
			public ushort	nOptionLevel2Port;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=256)]
			public string	szOptionChartAddress;
			public ushort	nOptionChartPort;

			/// <summary>
			/// These four fields are last; because the class holds doubles, its marshaled size is
			/// rounded up to a multiple of 8 after them.
			/// </summary>
			public uint		m_mmidRoutingStrategy;
			public int		m_nThrottleLimit;
			public uint		m_nThrottleInterval;
			public uint		m_nThrottleSleep;
		}

		/// <summary>
		/// Each 17-character field is the matching LEN_ constant (16) plus one for the terminating
		/// null, so 16 characters is the longest value that survives a copy either way.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTUser32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserName;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szPassword;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szEntID;
			public int	bAdmin;
			public int	bNoSOES;
			public int 	nUserType;
			/// <summary>
			/// A short between ints gets 2 padding bytes after it. The strings take 4*17 = 68
			/// bytes, bAdmin, bNoSOES and nUserType bring this field to offset 80, and
			/// nLastLoginDate then starts at 84.
			/// </summary>
			public short	nLogExecID;
			public int	nLastLoginDate;
			public int	nLastLoginTime;
			public int	nLastLocalDate;
			public int	nLastLocalTime;
		}

		/// <summary>
		/// GetAccount32 produces instances of this class. String sizes are the LEN_ACCOUNT_
		/// constants plus one: 17 for the identifier fields and 33 for szAccountName, since
		/// LEN_ACCOUNT_NAME is 32.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTAccount32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szGroupID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=33)]
			public string	szAccountName;
			/// <summary>
			/// The five strings take 4*17 + 33 = 101 bytes, so 3 padding bytes bring nType to
			/// offset 104. Four ints then put dblBPScale at 120, a multiple of 8.
			/// </summary>
			public int	nType;
			public int	nSortNo;
			public int	nTraderType;
			public int	nDiscretion;
			public double	dblBPScale;
			public double	dblMaintExcess;
			public double	dblInitialBP;
			public double	dblInitialEquity;
			public double	dblCurrentBP;
			public double	dblCurrentEquity;
			public double	dblCurrentAmount;
			public int	nCurrentTickets;
			public int	nCurrentPartialFills;
			public int	nCurrentCancel;
			public int	nCurrentShares;
			public double	dblRiskRate;
			public int	nMaxOpenPosPerDay;
			public double	dblMaxAmountPerDay;
			public int nMaxTicketsPerDay;
			public int nMaxSharesPerDay;
			public double dblMaxAmountPerTicket;
			public int nMaxSharesPerTicket;
			public int nMaxSharesPerPos;
			public double dblMaxLossPerDay;
			public double dblPLRealized;
			public double dblCurrentLong;
			public double dblCurrentShort;
		}
		#endregion
		#region 引入函式定义 
		/// <summary>
		/// Each extern binds by name to an export of GTAPI32.Dll, which is loaded at the first
		/// call. The DllImport defaults apply, so the platform's default calling convention is used
		/// and strings and chars are sent as ANSI.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtInitialize(int dwReqVer,IntPtr hInstance);
		#endregion

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtUninitialize();

		/// <summary>
		/// The second parameter is an int; GetErrorMessage passes 0 there and reads the returned
		/// pointer as an ANSI string.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetErrorMessage(int nCode,int pszBuf);


		/// <summary>
		/// Returns the session handle as a uint. CreateSessionWindow treats 0 as failure and
		/// otherwise stores it in m_hSession for every later call.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtCreateSessionWindow(IntPtr hParent,int nID);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtDestroySessionWindow(uint hSession);

		/// <summary>
		/// Returns a pointer to native memory; GetSession32 turns it into a managed copy with
		/// Marshal.PtrToStructure.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetSession32(uint hSession);

		/// <summary>
		/// LPStr sends the symbol as a null-terminated ANSI string, and a null reference goes as a
		/// null pointer. GetStock wraps the uint this returns in a GTStock.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtGetStock(uint hSession,[In][MarshalAs(UnmanagedType.LPStr)]string pszStock);

		/// <summary>
		/// CreateStock wraps the returned handle in a GTStock as it is, including when the call
		/// yields 0.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtCreateStock(uint hSession,[In][MarshalAs(UnmanagedType.LPStr)]string pszStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtDeleteStock(uint hSession,[In][MarshalAs(UnmanagedType.LPStr)]string pszStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetStock32(uint hStock);


		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetStockOpenPosition32(uint hStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtLogin(uint hSession, 
											[In][MarshalAs(UnmanagedType.LPStr)]string pszUserID,
											[In][MarshalAs(UnmanagedType.LPStr)]string pszPassword);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void	gtLogout(uint hSession);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtBuy(uint hStock, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtBid(uint hStock, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtSell(uint hStock, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtAsk(uint hStock, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtBuyDirect(uint hStock, int nShares, double dblPrice);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtSellDirect(uint hStock, int nShares, double dblPrice);

		/// <summary>
		/// LPStruct with [In][Out] passes a pointer to a native copy of the GTOrder32. After the
		/// call the native contents are copied back into the same object, so fields the DLL writes
		/// become visible to the caller.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderBuy(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderBid(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderSell(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderAsk(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderBuyDirect(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtOrderSellDirect(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32, int nShares, double dblPrice);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelAll(uint hSession);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelTicket(uint hSession, int dwTicketNo);

		/// <summary>
		/// With the default ANSI character set a char parameter is marshaled as one byte, so chSide
		/// must be a character that fits in a single ANSI byte.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelSide(uint hSession, char chSide);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelStockAll(uint hStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelStockMethod(uint hStock, uint method);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtCancelStockSide(uint hStock, char chSide);

		/// <summary>
		/// gtInitOrder and gtPlaceOrder both take the order In/Out. Values written by gtInitOrder
		/// stay in the managed object and can be edited before the same object is passed to
		/// gtPlaceOrder.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtInitOrder(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtPlaceOrder(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTOrder32 pOrder32);

		/// <summary>
		/// These getters return raw native pointers; a caller copies the data with
		/// Marshal.PtrToStructure into the matching class, as the instance wrappers below do.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetLevel2Box32(uint hLevel2Box);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetLevel2List32(uint hLevel2List32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetSystemTime32(uint hSession);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetSetting32(uint hSession);

		/// <summary>
		/// Marked [In] only, so the settings object is copied to native memory for the call and any
		/// native changes are not copied back.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetSetting32(uint hSession, [In][MarshalAs(UnmanagedType.LPStruct)]GTSetting32 pSetting32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetUser32(uint hSession);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetAccount32(uint hSession);

		/// <summary>
		/// GetAccount32 calls this after copying the block that gtGetAccount32 returned; the
		/// pointer must not be read after it is freed.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtFreeAccount32(uint hSession, IntPtr pAccount32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtFreePosition32(uint hStock, IntPtr pPosition32);

		/// <summary>
		/// The four address setters take an ANSI host string and a port, the same pairs that
		/// GTSetting32 holds as inline buffers and ushort ports.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetExecAddress(uint hSession, [In][MarshalAs(UnmanagedType.LPStr)]string pszAddress, ushort nPort);
	
		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetQuoteAddress(uint hSession, [In][MarshalAs(UnmanagedType.LPStr)]string pszAddress, ushort nPort);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetLevel2Address(uint hSession, [In][MarshalAs(UnmanagedType.LPStr)]string pszAddress, ushort nPort);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetChartAddress(uint hSession, [In][MarshalAs(UnmanagedType.LPStr)]string pszAddress, ushort nPort);

		[ DllImport("GTAPI32.Dll") ]
		public static extern void gtSetNextTraderSeqNo(uint hSession, int nTraderSeqNo, int nStep);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetLevel132(uint hStock);

		/// <summary>
		/// Market depth is read as a count per side plus indexed items; the item calls return raw
		/// pointers that must be copied before use.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtGetBidLevel2Count(uint hStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtGetAskLevel2Count(uint hStock);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetBidLevel2Item(uint hStock, int nItem);
		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetAskLevel2Item(uint hStock, int nItem);

		[ DllImport("GTAPI32.Dll") ]
		public static extern IntPtr gtGetPrintItem(uint hStock, int nItem);

		[ DllImport("GTAPI32.Dll") ]
		public static extern int gtGetPrintCount(uint hStock);

		/// <summary>
		/// Trades and pendings are walked per stock: the First call fills the passed object in
		/// place and returns a uint, and the Next call takes a dwPos position value with the stock
		/// handle and fills the object again.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtGetStockFirstTrade32(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTTrade32 pTrade32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtGetStockNextTrade32(uint hStock,uint dwPos, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTTrade32 pTrade32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtGetStockFirstPending32(uint hStock, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTPending32 pPending32);

		[ DllImport("GTAPI32.Dll") ]
		public static extern uint gtGetStockNextPending32(uint hStock, uint dwPos, [In][Out][MarshalAs(UnmanagedType.LPStruct)]GTPending32 pPending32);

		/// <summary>
		/// Turns a code string into the uint form used by the mmid fields; the constructor builds
		/// every static MMID code with it.
		/// </summary>
		[ DllImport("GTAPI32.Dll") ]
		public static extern uint makemmid([In][MarshalAs(UnmanagedType.LPStr)]string pszMMID);
		/// <summary>
		/// copymmid_ and copymmidBuf bind the same export, copymmid, under different managed
		/// signatures. The public copymmid wrapper uses the StringBuilder form, which gives the
		/// native side a writable buffer.
		/// </summary>
		[ DllImport("GTAPI32.Dll", EntryPoint="copymmid") ]
		public static extern uint copymmid_([Out][MarshalAs(UnmanagedType.LPStr)]out string pszMMID, uint mmid);
		[ DllImport("GTAPI32.Dll", EntryPoint="copymmid") ]
		private static extern uint copymmidBuf([Out][MarshalAs(UnmanagedType.LPStr)]StringBuilder pszMMID, uint mmid);
		#region General Event Delegate Method
		/// <summary>
		/// When the DLL invokes one of these, the struct pointer is marshaled into a newly created
		/// managed object of the declared class, and the int the handler returns goes back to the
		/// native caller.
		/// </summary>
		public delegate int PFNOnExecMsgChat(uint hSession, [MarshalAs(UnmanagedType.LPStruct)]GTChat32 chat);
		public delegate int PFNOnExecMsgErrMsg(uint hSession,[MarshalAs(UnmanagedType.LPStruct)]GTErrMsg32 errmsg);	
		public delegate int PFNOnExecConnected(uint hSession);
		public delegate int PFNOnExecDisconnected(uint hSession);
		public delegate int PFNOnExecMsgState(uint hSession, [MarshalAs(UnmanagedType.LPStruct)]GTServerState32 chat);
		public delegate int PFNOnExecMsgLoggedin(uint hSession);
		public delegate int PFNOnExecMsgOpenPosition(uint hSession, [MarshalAs(UnmanagedType.LPStruct)]GTOpenPosition32 openposition);
		public delegate int PFNOnQuoteConnected(uint hSession);
		public delegate int PFNOnQuoteDisconnected(uint hSession);
		public delegate int PFNOnGotQuoteText(uint hSession, [MarshalAs(UnmanagedType.LPStruct)]GTQuoteText32 text32);
		public delegate int PFNOnGotLevel2Text(uint hSession, [MarshalAs(UnmanagedType.LPStruct)]GTQuoteText32 text32);
		public delegate int PFNOnLevel2Connected(uint hSession);
		public delegate int PFNOnLevel2Disconnected(uint hSession);
		#endregion	
		#region General Callback Function
		/// <summary>
		/// All thirteen of these bind to the single export gtSetSessionCallBack and differ only in
		/// delegate type; nID names the event. The delegate becomes a native function pointer that
		/// works only while the delegate is reachable, so each Hook stores it in an m_pfn field
		/// first. A null delegate is sent as a null pointer.
		/// </summary>
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecMsgChat(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecMsgChat pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecMsgErrMsg(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecMsgErrMsg pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecConnected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecConnected pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecDisconnected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecDisconnected pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecMsgState(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecMsgState pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecMsgLoggedin(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecMsgLoggedin pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackExecMsgOpenPosition(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnExecMsgOpenPosition pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackQuoteConnected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnQuoteConnected pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackQuoteDisconnected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnQuoteDisconnected pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackGotQuoteText(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnGotQuoteText pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackGotLevel2Text(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnGotLevel2Text pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackLevel2Connected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnLevel2Connected pfn);
		[ DllImport("GTAPI32.Dll", EntryPoint="gtSetSessionCallBack") ]
		public static extern int gtSetSessionCallBackLevel2Disconnected(uint hSession, int nID, [MarshalAs(UnmanagedType.FunctionPtr)]PFNOnLevel2Disconnected pfn);
		#endregion
		#region Marshaling Structure
		/// <summary>
		/// The pointer-valued members such as m_pStocks and m_pSetting32 are declared uint, which
		/// is 4 bytes, so this layout lines up with the native one only in a 32-bit process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTSession32 
		{
			public uint m_pSysTime32;
			public int m_bLoggedIn;
			public int m_bTransfering;
			public uint	m_pStocks;
			public uint m_pSetting32;
			public uint m_pUser32;
			public uint m_pAccount32;
			public int m_nTotalTickets;
			public int m_nTotalFills;
			public int m_nTotalShares;
			/// <summary>
			/// Ten 4-byte members end at offset 40, a multiple of 8, so the doubles follow without
			/// padding.
			/// </summary>
			public double m_dblOpenPL;
			public double m_dblClosePL;
			public double m_dblPassThr;
			public double m_dblGrossNet;
			public uint m_lParam;
		}

		/// <summary>
		/// m_szStock holds 12 characters, which is LEN_STOCK (11) plus the terminator; the uint
		/// members after it start at offset 12.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTStock32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	m_szStock;
			public uint m_pSysTime32;
			public uint	m_pOpen;
			public uint	m_pTrades;
			public uint	m_pPendings;
			public uint	m_pSendings;
			public uint	m_pCancels;
			public uint	m_pRejects;
			public uint m_pDefOrder;
			public uint m_pLevel1;
			public uint m_pLevel2;
			public int m_bLevel1;
			public int m_bLevel2;
			public int m_bPrint;
			public int m_bChart;
			public int m_bChartFromPrint;
			public int m_nTotalTickets;
			public int m_nTotalFills;
			public int m_nTotalShares;
			public double m_dblOpenPL;
			public double m_dblClosePL;
			public double m_dblPassThr;
			public double m_dblGrossNet;
			public uint m_lParam;
		}

		/// <summary>
		/// Under the default ANSI character set each char field here takes one byte, and the next
		/// int is padded to 4-byte alignment. szAccountID (17) and szStock (12) end at 29, so
		/// chSide sits at 29 and dwShare starts at 32.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTOrder32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public char	chSide;
			public int	dwShare;
			public int dwMinimum;
			public int dwMaxFloor;
			public int	dwTimeInForce;
			public char	chPriceIndicator;
			/// <summary>
			/// dwShare through dwTimeInForce fill 32 to 47 and chPriceIndicator takes 48, so seven
			/// padding bytes put dblPrice at 56, the next multiple of 8.
			/// </summary>
			public double	dblPrice;
			public double	dblStopLimitPrice;
			public char	chDisplay;
			public char	chCapacity;
			public uint	method;
			public uint	place;
			public int bSoesHitECN;
			public int m_bIsldAutoRoute;
			public int m_bArcaAutoRoute;
			public uint	mpid;
			public char	chInternalize;
			public char	chDiscretionary;
			public int	nDiscrOffset;
			public char	chSoesTif;
			public char	chImbalance;
			public char	chPegged;
			public int bPegCap;
			public double	dblPegCap;
			public int	nPegOffset;
			public int	nIOIid;
			public uint mmidRoutingStrategy;
			#region Credit Suisse
			/// <summary>
			/// Nested layout class with two short fixed strings and five ints; freetextUnion places
			/// it at offset 0 of the freetext member.
			/// </summary>
			[StructLayout(LayoutKind.Sequential,Pack=8)]
			public class CreditSuisse
			{
				[MarshalAs(UnmanagedType.ByValTStr,SizeConst=3)]
				public string m_szProductCode;
				public int m_nExecStyle;
				public int m_nDisplaySize;
				public int m_nMinPctVol;
				[MarshalAs(UnmanagedType.ByValTStr,SizeConst=10)]
				public string m_szTrigger;
				public int m_nStarttime;
				public int m_nEndtime;
			}
			/// <summary>
			/// With explicit layout, a member at FieldOffset(0) shares its bytes with any other
			/// member given the same offset, as in a C union; here there is one member.
			/// </summary>
			[StructLayout(LayoutKind.Explicit,Pack=8)]
			public  struct freetextUnion
			{
				[FieldOffset(0)]	public CreditSuisse crss; 
			}
			public freetextUnion freetext;			
			#endregion
			/// <summary>
			/// A 20-character inline buffer that keeps the fields after it at their native offsets.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
			public string	chReserved;
			public int nStayingTime;
			public uint dwUserData;
			public uint lpUserData;
		}

		/// <summary>
		/// Delivered to the error-message callback. GetErrorMessage turns nErrCode into text, and
		/// szText holds up to 79 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTErrMsg32 
		{
			public int nErrCode;
			public int dwOrderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string szStock;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=80)]
			public string	szText;
		}

		/// <summary>
		/// Passed to the open-position callback. chOpenSide is one byte between a double and an
		/// int, so 3 padding bytes follow it before nOpenShares.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTOpenPosition32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public int	nOpenDate;
			public int	nOpenTime;
			public double	dblOpenPrice;
			public char	chOpenSide;
			public int	nOpenShares;
		}

		/// <summary>
		/// Filled in place by gtGetStockFirstTrade32 and gtGetStockNextTrade32. szRefNo is
		/// LEN_REFNO (35) plus the terminator.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTTrade32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			public int	dwMatchNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public uint	method;
			public uint place;
			public char	chPriceIndicator;
			public double	dblBidPrice;
			public double	dblAskPrice;
			public double	dblCost;
			public int	nEntryDate;
			public double	dblEntryPrice;
			public int	nEntryShares;
			public double	dblPendPrice;
			public char	chPendSide;
			public int	nExecDate;
			public int	nExecTime;
			public double	dblExecPrice;
			public char	chExecSide;
			public int	nExecShares;
			public int	nExecRemainShares;
			public uint	execfirm;
			public char chExecLiquidity;
			public int bMOE;
		}

		/// <summary>
		/// Because this class contains doubles, its marshaled size is rounded up to a multiple of
		/// 8, so padding follows the final short nCanceler.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTCancel32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public uint	method;
			public uint	place;
			public int	nEntryDate;
			public int	nPendDate;
			public int	nPendTime;
			public char	chPendSide;
			public int	nPendShares;
			public int	nPendMinimum;
			public char	chPriceIndicator;
			public double	dblPendPrice;
			public double	dblPendStopLimitPrice;
			public char	chPendDisplay;
			public int	nPendTIF;
			public int	nCancelDate;
			public int	nCancelTime;
			public double dblCancelPrice; 
			public int	nCancelShares;
			public int	nCancelRemainShares;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=5)]
			public string	szCancelReason;
			public short	nCanceler;
		}

		/// <summary>
		/// Filled in place by gtGetStockFirstPending32 and gtGetStockNextPending32; it starts with
		/// the same identification block as trades and cancels.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTPending32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string szStock;
			public uint	method;
			public uint place;
			public int	nEntryDate;
			public int nMaxFloor;
			public int	nPendDate;
			public int	nPendTime;
			public char	chPendSide;
			public int	nPendShares;
			public int nPendMinimum;
			public char	chPriceIndicator;
			public double	dblEntryPrice;
			public double	dblPendPrice;
			public double	dblPendStopLimitPrice;
			public char	chPendDisplay;
			public int	nEntryShares;
			public int	nEntryTIF;
			public int	nPendTIF;
		}

		/// <summary>
		/// Same leading block as the other order records: two ints, a 36-character reference
		/// number, then the 17-character account strings and the 12-character stock.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTSending32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public uint	method;
			public uint	place;
			public int	nEntryDate;
			public int	nEntryTime;
			public char	chEntrySide;
			public int	nEntryShares;
			public int	nEntryMinimum;
			public char	chPriceIndicator;
			public double	dblEntryPrice;
			public double	dblEntryStopLimitPrice;
			public char	chEntryDisplay;
			public int	nEntryTIF;
			public int	dwUserData;
			public int	lpUserData;
		}

		/// <summary>
		/// szRejectReason is 65 characters, LEN_REJECTREASON (64) plus the terminator.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTReject32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public uint	method;
			public uint place;
			public int	nEntryDate;
			public int	nPendDate;
			public int	nPendTime;
			public char	chPendSide;
			public int	nPendShares;
			public int	nPendMinimum;
			public char	chPriceIndicator;
			public double	dblPendPrice;
			public double	dblPendStopLimitPrice;
			public char	chPendDisplay;
			public int	nPendTIF;
			public int	nRejectDate;
			public int	nRejectTime;
			public int	nRejectShares;
			public int	nRejectNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=65)]
			public string szRejectReason;
		}

		/// <summary>
		/// Like GTReject32 but without nEntryDate, nRejectShares and nRejectNo, so its field
		/// offsets differ from GTReject32 after szStock and the two are not interchangeable.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTRejectCancel32 
		{
			public int dwTicketNo;
			public int	dwTraderSeqNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=36)]
			public string	szRefNo;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szAccountCode;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szReconcileID;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public uint	method;
			public uint	place;
			public int	nPendDate;
			public int	nPendTime;
			public char	chPendSide;
			public int	nPendShares;
			public int	nPendMinimum;
			public char	chPriceIndicator;
			public double	dblPendPrice;
			public double	dblPendStopLimitPrice;
			public char	chPendDisplay;
			public int	nPendTIF;
			public int	nRejectDate;
			public int	nRejectTime;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=65)]
			public string szRejectReason;
		}

		/// <summary>
		/// gtGetLevel132 returns a pointer to the native block this mirrors; copy it with
		/// Marshal.PtrToStructure before reading.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTLevel132 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string szStock;
			public GTSession.GTime32 gtime;
			public double dblLast;
			public double dblOpen;
			public double dblClose;
			public double dblHigh;
			public double dblLow;
			public int dwVolume;
			public double dblBidPrice;
			public double	dblAskPrice;
			public char nTickDirect;
			public char flags;
			public char chSaleCondition;
			public char chReserved;
			public short locBidExchangeCode;
			public short locAskExchangeCode;
			public short bboBidExchangeCode;
			public short bboAskExchangeCode;
			public int nLastSize;
			public int nBidSize;
			public int nAskSize;
			public double locBidPrice;
			public double locAskPrice;
			public int locBidSize;
			public int	locAskSize;
		}

		/// <summary>
		/// ddwComparePrice is a 64-bit integer, and with Pack=8 it is aligned to 8 bytes like the
		/// doubles.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTLevel232 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string szStock;
			public GTSession.GTime32 gtime;
			public uint mmid;
			public char chSide;
			public double dblPrice;
			public int dwShares;
			public int bECN;
			public int bBook;
			public int bTotalView;
			public int bOpenView;
			public int bAxe;
			public double dblLevelPrice;
			public Int64 ddwComparePrice;
			public int nOwnShares;
			public uint dwRecvTick;
		}

		/// <summary>
		/// gtGetPrintCount and gtGetPrintItem read these records for one stock. chExchangeCode is a
		/// ushort despite its prefix, so it takes 2 bytes aligned to 2.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTPrint32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=12)]
			public string	szStock;
			public GTSession.GTime32 gtime;
			public char	chSource;
			public char nLastDirect;
			public int	dwShares;
			public double	dblPrice;
			public uint	mmidContraBrokerCode;
			public char	chContraBrokerSide;
			public ushort chExchangeCode;
			public char	chSaleCondition;
			public uint	rgbColor;
		}

		/// <summary>
		/// Received by both the quote-text and level-2-text callbacks; szText holds up to 126
		/// characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTQuoteText32 
		{
			public int	dwFlag;
			public int	dwReserved;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=127)]
			public string szText;
		}

		/// <summary>
		/// Received by the chat callback; the sender and recipient fields hold up to 16 characters
		/// and szText up to 380.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTChat32 
		{
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserFm;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=17)]
			public string	szUserTo;
			public short nLevel;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=381)]
			public string	szText;
		}

		/// <summary>
		/// Received by the server-state callback; szServer holds up to 63 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential,Pack=8)]
		public class GTServerState32 
		{
			public int nSvrID;
			public int nReportSvrID;
			public int nConnect;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]
			public string szServer;
		}
		#endregion
		#region  Member Varible
		/// <summary>
		/// Maximum text lengths without the terminator. Each ByValTStr SizeConst above is one
		/// larger: 17, 33, 12, 36 or 65.
		/// </summary>
		public const int LEN_USER_ID = 16;
		public const int LEN_USERNAME = 16;
		public const int LEN_PASSWORD = 16;
		public const int LEN_ENTID = 16;

		public const int LEN_ACCOUNT_ID = 16;
		public const int LEN_ACCOUNT_CODE = 16;
		public const int LEN_RECONCILE_ID = 16;
		public const int LEN_GROUP_ID = 16;
		public const int LEN_ACCOUNT_NAME = 32;

		public const int LEN_STOCK = 11;
		public const int LEN_REFNO = 35;
		public const int LEN_REJECTREASON = 64;

		public const int GTAPI_MSG_SESSION_0 = 1000;
		public const int GTAPI_VERSION = 524288;
		public const int GTAPI_CONNECT_EXECUTOR = 32769;
		public const int GTAPI_CONNECT_LEVEL1 = 32770;
		public const int GTAPI_CONNECT_LEVEL2 = 32771;
		public const int GTAPI_SERVER_ISB = 1;
		public const int GTAPI_SERVER_NQDS = 32;
		public const int GTAPI_SERVER_BRB = 33;
		public const int GTAPI_SERVER_ARB = 34;
		public const int GTAPI_SERVER_SIAC = 81;
		public const int GTAPI_SERVER_OPENBOOK = 82;
		public const int GTAPI_SERVER_ITC = 83;
		public const int GTAPI_SERVER_OUCH = 2;
		public const int GTAPI_SERVER_SOES = 5;
		public const int GTAPI_SERVER_BRUT = 11;
		public const int GTAPI_SERVER_ARCA = 13;
		public const int GTAPI_SERVER_INCA = 15;
		public const int GTAPI_SERVER_TRAC = 65;
		public const int GTAPI_SERVER_BELZ = 70;
		public const int GTAPI_SERVER_MLYN = 71;
		public const int GTAPI_SERVER_ERCO = 72;
		public const int GTAPI_SERVER_PPLN = 73;
		public const int GTAPI_SERVER_QUOTE = 6;
		public const int GTAPI_SERVER_TRANS = 8;
		public const int GTAPI_SERVER_ISE = 84;
		public const int GTAPI_SERVER_OES = 85;
		public const int GTAPI_SERVER_ITS = 86;
		public const int GTAPI_SERVER_NYFX = 87;
		public const int GTAPI_SERVER_LSTK = 88;
		public const int GTAPI_SERVER_PFTD = 89;
		public const int GTAPI_STATE_DISCONNECT = -1;
		public const int GTAPI_STATE_CONNECTING = 1;
		public const int GTAPI_STATE_CONNECTED = 2;
		public const int GTAPI_STATE_INTERNAL_DISCONNECTED = 9;
		/// <summary>
		/// These event IDs are what the Hook and Unhook methods pass as nID; each must stay paired
		/// with the gtSetSessionCallBack overload whose delegate type matches that event's payload.
		/// </summary>
		public const int GTAPI_MSG_SESSION_OnExecMsgChat = 1033;
		public const int GTAPI_MSG_SESSION_OnExecMsgErrMsg = 1032;
		public const int GTAPI_MSG_SESSION_OnExecMsgConnected = 1022;
		public const int GTAPI_MSG_SESSION_OnExecMsgDisconnected = 1023;
		public const int GTAPI_MSG_SESSION_OnExecMsgState = 1031;
		public const int GTAPI_MSG_SESSION_OnExecMsgMsgLoggedin = 1042;
		public const int GTAPI_MSG_SESSION_OnExecMsgOpenPosition = 1046;
		public const int GTAPI_MSG_SESSION_OnQuoteMsgConnected = 1071;
		public const int GTAPI_MSG_SESSION_OnQuoteMsgDisconnected = 1072;
		public const int GTAPI_MSG_SESSION_OnGotQuoteText = 1078;
		public const int GTAPI_MSG_SESSION_OnGotLevel2Text = 1067;
		public const int GTAPI_MSG_SESSION_OnLevel2MsgConnected = 1061;
		public const int GTAPI_MSG_SESSION_OnLevel2MsgDisconnected = 1062;

		/// <summary>
		/// Zero means no session. CreateSessionWindow refuses to overwrite a nonzero value,
		/// DestroySessionWindow resets it to 0, and the implicit uint conversion exposes it.
		/// </summary>
		protected uint m_hSession;
		/// <summary>
		/// These codes are static but assigned in the instance constructor. They read 0 until the
		/// first GTSession is built, and every later construction computes them again through
		/// makemmid.
		/// </summary>
		public static uint MMID_ISLD;
		public static uint MMID_BRUT;
		public static uint MMID_ARCA;
		public static uint MMID_SOES;
		public static uint MMID_BELZ;
		public static uint MMID_BLZX;
		public static uint MMID_MLCO;
		public static uint MMID_MLNX;
		public static uint MMID_INCA;
		public static uint MMID_TRAC;
		public static uint MMID_ERCO;
		public static uint MMID_PPLN;
		public static uint MMID_NYSE;
		public static uint MMID_AMEX;
		public static uint MMID_ISB;
		public static uint MMID_ARB;
		public static uint MMID_BRB;
		public static uint MMID_NYB;
		public static uint MMID_OESD;
		public static uint MMID_OESX;
		public static uint MMID_PACF;
		public static uint MMID_MSE;
		#endregion
		#region  Member Method
		/// <summary>
		/// Each field keeps its registered delegate reachable so the garbage collector cannot
		/// reclaim it while the DLL still holds the function pointer made from it.
		/// </summary>
		protected PFNOnExecMsgChat m_pfnExecMsgChat	= null;
		protected PFNOnExecMsgErrMsg m_pfnExecMsgErrMsg = null;
		protected PFNOnExecConnected m_pfnExecConnected = null;
		protected PFNOnExecDisconnected m_pfnExecDisconnected = null;
		protected PFNOnExecMsgState m_pfnExecMsgState = null;
		protected PFNOnExecMsgLoggedin m_pfnExecMsgLoggedin = null;
		protected PFNOnExecMsgOpenPosition m_pfnExecMsgOpenPosition = null;
		protected PFNOnQuoteConnected m_pfnQuoteConnected
			= null;
		protected PFNOnQuoteDisconnected m_pfnQuoteDisconnected
			= null;
		protected PFNOnGotQuoteText m_pfnGotQuoteText = null;
		protected PFNOnGotLevel2Text m_pfnGotLevel2Text = null;
		protected PFNOnLevel2Connected m_pfnLevel2Connected = null;
		protected PFNOnLevel2Disconnected m_pfnLevel2Disconnected = null;

		/// <summary>
		/// Starts without a session; a window must be created before any instance wrapper that
		/// passes m_hSession.
		/// </summary>
		public GTSession()
		{
			m_hSession = 0;
			MMID_ISLD = makemmid("ISLD");
			MMID_BRUT = makemmid("BRUT");
			MMID_ARCA = makemmid("ARCA");
			MMID_SOES = makemmid("SOES");
			MMID_BELZ = makemmid("BELZ");
			MMID_BLZX = makemmid("BLZX");
			MMID_MLCO = makemmid("MLCO");
			MMID_MLNX = makemmid("MLNX");
			MMID_INCA = makemmid("INCA");
			MMID_TRAC = makemmid("TRAC");
			MMID_ERCO = makemmid("ERCO");
			MMID_PPLN = makemmid("PPLN");
			MMID_NYSE = makemmid("NYSE");
			MMID_AMEX = makemmid("AMEX");
			// Three-letter codes are padded with a trailing space to four characters before
			// conversion.
			MMID_ISB =  makemmid("ISB ");
			MMID_ARB = makemmid("ARB ");
			MMID_BRB = makemmid("BRB ");
			MMID_NYB = makemmid("NYB ");
			MMID_OESD = makemmid("OESD");
			MMID_OESX = makemmid("OESX");
			MMID_PACF = makemmid("PACF");
			// MMID_MSE is built from the string "MWSE"; the field name and the code differ.
			MMID_MSE = makemmid("MWSE");
		}
		/// <summary>
		/// Allocates room for four characters plus a null, lets the native copymmid write into it,
		/// and returns what it wrote up to the first null.
		/// </summary>
		public static string copymmid(uint mmid)
		{
			StringBuilder Text = new StringBuilder(5);
			copymmidBuf(Text,mmid);
			return(Text.ToString());
		}
		/// <summary>
		/// Lets a GTSession be passed wherever a uint session handle is expected; converting a null
		/// GTSession throws NullReferenceException because the field is read.
		/// </summary>
		public static implicit operator uint (GTSession session)
		{
			return session.m_hSession;
		}

		/// <summary>
		/// Only nErrCode is used. The DLL's returned pointer is read as ANSI text, and if that
		/// pointer is zero, Marshal.PtrToStringAnsi returns null.
		/// </summary>
		public static string GetErrorMessage(GTErrMsg32 errmsg)
		{
			IntPtr pS = gtGetErrorMessage(errmsg.nErrCode,0);
			return(Marshal.PtrToStringAnsi(pS));
		}

		/// <summary>
		/// A managed counterpart of makemmid that packs the first four ASCII bytes in machine byte
		/// order. On a little-endian machine "ABCD" gives bytes 0x41, 0x42, 0x43, 0x44 and so
		/// 0x44434241.
		/// </summary>
		public  static uint MakeMMID(string szMMID)
		{
			// A string shorter than four characters returns 0 here rather than reaching ToUInt32,
			// which needs four bytes; characters beyond the fourth are ignored.
			if(szMMID.Length < 4)
				return 0;
			// ASCIIEncoding replaces any non-ASCII character with '?', so such input still
			// produces a code.
			ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
			byte[] bMMID= ascii.GetBytes(szMMID);
			return BitConverter.ToUInt32(bMMID,0);
		}

		/// <summary>
		/// Reverses MakeMMID: 0x44434241 becomes "ABCD" on a little-endian machine. The result is
		/// always four characters, so zero bytes come back as '\0' characters rather than a shorter
		/// string.
		/// </summary>
		public static string ConvertMMID(uint dwMMID)
		{
			byte[] bMMID = BitConverter.GetBytes(dwMMID);
			ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
			return ascii.GetString(bMMID);
		}
		
		/// <summary>
		/// Returns -1 when a session already exists, leaving it untouched, or when the native call
		/// yields 0; returns 0 only when a handle was obtained.
		/// </summary>
		public int CreateSessionWindow(IntPtr hWnd,int nID)
		{
			if(m_hSession != 0)
				return -1;
			m_hSession = gtCreateSessionWindow(hWnd,nID);
			if(m_hSession != 0)
				return 0;
			return -1;
		}
		/// <summary>
		/// Does nothing when no session exists, so calling it twice is harmless; zeroing the field
		/// afterward lets CreateSessionWindow run again.
		/// </summary>
		public void DestroySessionWindow()
		{
			if(m_hSession != 0)
			{
				gtDestroySessionWindow(m_hSession);
				m_hSession = 0;
			}
		}
		
		/// <summary>
		/// The GTStock wraps whatever handle comes back, so a zero handle is not turned into null
		/// or an exception here.
		/// </summary>
		public GTStock CreateStock(string pszStock)
		{
			uint hStock =  gtCreateStock(m_hSession,pszStock);
			return new GTStock(hStock);
		}

		public GTStock GetStock(string pszStock)
		{
			uint hStock =  gtGetStock(m_hSession,pszStock);
			return new GTStock(hStock);
		}

		/// <summary>
		/// Removes the stock by symbol within this session; any GTStock built earlier for that
		/// symbol keeps its old handle value.
		/// </summary>
		public void DeleteStock(string pszStock)
		{
			gtDeleteStock(m_hSession,pszStock);
		}

		
		
		/// <summary>
		/// Returns a snapshot: later native changes to session totals are not reflected in the
		/// returned object, so call again for fresh values.
		/// </summary>
		public GTSession32 GetSession32()
		{
			return (GTSession32) Marshal.PtrToStructure(gtGetSession32(m_hSession),typeof(GTSession32));
		}

		/// <summary>
		/// Copies the native time into a new GTime32 through its parameterless constructor and
		/// explicit layout.
		/// </summary>
		public GTime32 GetTime32()
		{
			return (GTime32) Marshal.PtrToStructure(gtGetSystemTime32(m_hSession),typeof(GTime32));
		}

		public GTSetting32 GetSetting32()
		{
			return (GTSetting32) Marshal.PtrToStructure(gtGetSetting32(m_hSession),typeof(GTSetting32));
		}

		/// <summary>
		/// Sends the object's current fields to the DLL; the usual pattern is GetSetting32, change
		/// fields, then SetSetting32, so unchanged fields keep their native values.
		/// </summary>
		public void SetSetting32(GTSetting32 setting32)
		{
			gtSetSetting32(m_hSession,setting32);
		}

		public GTUser32 GetUser32()
		{
			return (GTUser32) Marshal.PtrToStructure(gtGetUser32(m_hSession),typeof(GTUser32));
		}

		/// <summary>
		/// Copies the native account block first and frees it afterward; reversing these two steps
		/// would read freed memory.
		/// </summary>
		public GTAccount32 GetAccount32()
		{
			GTAccount32 account32;
			IntPtr pAccount;
			pAccount = gtGetAccount32(m_hSession);
			account32 = (GTAccount32) Marshal.PtrToStructure(pAccount,typeof(GTAccount32));
			// After this call the managed copy is all that remains, so account32 is returned even
			// though pAccount is no longer valid.
			FreeAcount32(pAccount);
			return account32;
		}

		private void FreeAcount32(IntPtr ptr)
		{
			gtFreeAccount32(m_hSession,ptr);
		}

		/// <summary>
		/// Forwards both values to the DLL together with the session handle.
		/// </summary>
		public void SetNextTraderSeqNo(int nTraderSeqNo, int nStep)
		{
			gtSetNextTraderSeqNo(m_hSession,nTraderSeqNo,nStep);
		}

		/// <summary>
		/// Passes the ticket number and returns the DLL's int result unchanged.
		/// </summary>
		public int CancelTicket(int dwTicketNo)
		{
			return gtCancelTicket(m_hSession,dwTicketNo);
		}
		#endregion
		#region Message Call Function
		/// <summary>
		/// This pattern repeats for all thirteen events. The virtual On method is the default
		/// handler and returns 0; a subclass overrides it and calls the parameterless Hook, which
		/// binds a delegate to that override on this instance.
		/// </summary>
		protected virtual int OnExecMsgChat(uint hSession,GTChat32 chat)
		{ return(0); }
		/// <summary>
		/// Registers a caller-supplied delegate instead. Storing it in the field first keeps it
		/// reachable while the DLL holds its pointer, and it replaces any delegate hooked before.
		/// </summary>
		public int HookExecMsgChat(PFNOnExecMsgChat pfn)
		{
			m_pfnExecMsgChat = pfn;
			return gtSetSessionCallBackExecMsgChat(m_hSession,GTAPI_MSG_SESSION_OnExecMsgChat,m_pfnExecMsgChat);
		}
		/// <summary>
		/// Calls m_hSession, so it must run after CreateSessionWindow; the delegate targets this
		/// instance's possibly overridden OnExecMsgChat.
		/// </summary>
		public int HookExecMsgChat()
		{
			m_pfnExecMsgChat = new PFNOnExecMsgChat(OnExecMsgChat);
			return gtSetSessionCallBackExecMsgChat(m_hSession,GTAPI_MSG_SESSION_OnExecMsgChat,m_pfnExecMsgChat);
		}

		/// <summary>
		/// Sends a null delegate, which marshals as a null function pointer, and drops the stored
		/// reference. Unhook before the session object is discarded so the DLL never calls a
		/// collected delegate.
		/// </summary>
		public int UnhookExecMsgChat()
		{
			m_pfnExecMsgChat = null;
			return gtSetSessionCallBackExecMsgChat(m_hSession,GTAPI_MSG_SESSION_OnExecMsgChat,m_pfnExecMsgChat);
		}
		
		/// <summary>
		/// Receives error records; GetErrorMessage can turn the errmsg's code into text.
		/// </summary>
		protected virtual int OnExecMsgErrMsg(uint hSession,GTErrMsg32 errmsg)
		{ return(0); }
		public int HookExecMsgErrMsg(PFNOnExecMsgErrMsg pfn)
		{
			m_pfnExecMsgErrMsg = pfn;
			return gtSetSessionCallBackExecMsgErrMsg(m_hSession,GTAPI_MSG_SESSION_OnExecMsgErrMsg,m_pfnExecMsgErrMsg);
		}
		public int HookExecMsgErrMsg()
		{
			m_pfnExecMsgErrMsg = new PFNOnExecMsgErrMsg(OnExecMsgErrMsg);
			return gtSetSessionCallBackExecMsgErrMsg(m_hSession,GTAPI_MSG_SESSION_OnExecMsgErrMsg,m_pfnExecMsgErrMsg);
		}

		public int UnhookExecMsgErrMsg()
		{
			m_pfnExecMsgErrMsg = null;
			return gtSetSessionCallBackExecMsgErrMsg(m_hSession,GTAPI_MSG_SESSION_OnExecMsgErrMsg,m_pfnExecMsgErrMsg);
		}


		/// <summary>
		/// Connection events carry only the session handle, so handlers must query state through
		/// the other wrappers.
		/// </summary>
		protected virtual int OnExecConnected(uint hSession)
		{ return(0); }
		public int HookExecConnected(PFNOnExecConnected pfn)
		{
			m_pfnExecConnected = pfn;
			return gtSetSessionCallBackExecConnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgConnected,m_pfnExecConnected);
		}
		public int HookExecConnected()
		{
			m_pfnExecConnected = new PFNOnExecConnected(OnExecConnected);
			return gtSetSessionCallBackExecConnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgConnected,m_pfnExecConnected);
		}

		public int UnhookExecConnected()
		{
			m_pfnExecConnected = null;
			return gtSetSessionCallBackExecConnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgConnected,m_pfnExecConnected);
		}


		protected virtual int OnExecDisconnected(uint hSession)
		{ return(0); }
		public int HookExecDisconnected(PFNOnExecDisconnected pfn)
		{
			m_pfnExecDisconnected = pfn;
			return gtSetSessionCallBackExecDisconnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgDisconnected,m_pfnExecDisconnected);
		}
		public int HookExecDisconnected()
		{
			m_pfnExecDisconnected = new PFNOnExecDisconnected(OnExecDisconnected);
			return gtSetSessionCallBackExecDisconnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgDisconnected,m_pfnExecDisconnected);
		}

		public int UnhookExecDisconnected()
		{
			m_pfnExecDisconnected = null;
			return gtSetSessionCallBackExecDisconnected(m_hSession,GTAPI_MSG_SESSION_OnExecMsgDisconnected,m_pfnExecDisconnected);
		}


		/// <summary>
		/// The parameter named chat actually carries a GTServerState32.
		/// </summary>
		protected virtual int OnExecMsgState(uint hSession,GTServerState32 chat)
		{ return(0); }
		public int HookExecMsgState(PFNOnExecMsgState pfn)
		{
			m_pfnExecMsgState = pfn;
			return gtSetSessionCallBackExecMsgState(m_hSession,GTAPI_MSG_SESSION_OnExecMsgState,m_pfnExecMsgState);
		}
		public int HookExecMsgState()
		{
			m_pfnExecMsgState = new PFNOnExecMsgState(OnExecMsgState);
			return gtSetSessionCallBackExecMsgState(m_hSession,GTAPI_MSG_SESSION_OnExecMsgState,m_pfnExecMsgState);
		}

		public int UnhookExecMsgState()
		{
			m_pfnExecMsgState = null;
			return gtSetSessionCallBackExecMsgState(m_hSession,GTAPI_MSG_SESSION_OnExecMsgState,m_pfnExecMsgState);
		}


		/// <summary>
		/// The ID passed is GTAPI_MSG_SESSION_OnExecMsgMsgLoggedin, used as that constant is named.
		/// </summary>
		protected virtual int OnExecMsgLoggedin(uint hSession)
		{ return(0); }
		public int HookExecMsgLoggedin(PFNOnExecMsgLoggedin pfn)
		{
			m_pfnExecMsgLoggedin = pfn;
			return gtSetSessionCallBackExecMsgLoggedin(m_hSession,GTAPI_MSG_SESSION_OnExecMsgMsgLoggedin,m_pfnExecMsgLoggedin);
		}
		public int HookExecMsgLoggedin()
		{
			m_pfnExecMsgLoggedin = new PFNOnExecMsgLoggedin(OnExecMsgLoggedin);
			return gtSetSessionCallBackExecMsgLoggedin(m_hSession,GTAPI_MSG_SESSION_OnExecMsgMsgLoggedin,m_pfnExecMsgLoggedin);
		}

		public int UnhookExecMsgLoggedin()
		{
			m_pfnExecMsgLoggedin = null;
			return gtSetSessionCallBackExecMsgLoggedin(m_hSession,GTAPI_MSG_SESSION_OnExecMsgMsgLoggedin,m_pfnExecMsgLoggedin);
		}


		/// <summary>
		/// Receives one GTOpenPosition32 per callback, each copied into a new managed object.
		/// </summary>
		protected virtual int OnExecMsgOpenPosition(uint hSession,GTOpenPosition32 openposition)
		{ return(0); }
		public int HookExecMsgOpenPosition(PFNOnExecMsgOpenPosition pfn)
		{
			m_pfnExecMsgOpenPosition = pfn;
			return gtSetSessionCallBackExecMsgOpenPosition(m_hSession,GTAPI_MSG_SESSION_OnExecMsgOpenPosition,m_pfnExecMsgOpenPosition);
		}
		public int HookExecMsgOpenPosition()
		{
			m_pfnExecMsgOpenPosition = new PFNOnExecMsgOpenPosition(OnExecMsgOpenPosition);
			return gtSetSessionCallBackExecMsgOpenPosition(m_hSession,GTAPI_MSG_SESSION_OnExecMsgOpenPosition,m_pfnExecMsgOpenPosition);
		}

		public int UnhookExecMsgOpenPosition()
		{
			m_pfnExecMsgOpenPosition = null;
			return gtSetSessionCallBackExecMsgOpenPosition(m_hSession,GTAPI_MSG_SESSION_OnExecMsgOpenPosition,m_pfnExecMsgOpenPosition);
		}


		/// <summary>
		/// Quote connection events pair with the quote address set by gtSetQuoteAddress or
		/// GTSetting32.
		/// </summary>
		protected virtual int OnQuoteConnected(uint hSession)
		{ return(0); }
		public int HookQuoteConnected(PFNOnQuoteConnected pfn)
		{
			m_pfnQuoteConnected = pfn;
			return gtSetSessionCallBackQuoteConnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgConnected,m_pfnQuoteConnected);
		}
		public int HookQuoteConnected()
		{
			m_pfnQuoteConnected = new PFNOnQuoteConnected(OnQuoteConnected);
			return gtSetSessionCallBackQuoteConnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgConnected,m_pfnQuoteConnected);
		}

		public int UnhookQuoteConnected()
		{
			m_pfnQuoteConnected = null;
			return gtSetSessionCallBackQuoteConnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgConnected,m_pfnQuoteConnected);
		}

		protected virtual int OnQuoteDisconnected(uint hSession)
		{ return(0); }
		public int HookQuoteDisconnected(PFNOnQuoteDisconnected pfn)
		{
			m_pfnQuoteDisconnected = pfn;
			return gtSetSessionCallBackQuoteDisconnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgDisconnected,m_pfnQuoteDisconnected);
		}
		public int HookQuoteDisconnected()
		{
			m_pfnQuoteDisconnected = new PFNOnQuoteDisconnected(OnQuoteDisconnected);
			return gtSetSessionCallBackQuoteDisconnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgDisconnected,m_pfnQuoteDisconnected);
		}

		public int UnhookQuoteDisconnected()
		{
			m_pfnQuoteDisconnected = null;
			return gtSetSessionCallBackQuoteDisconnected(m_hSession,GTAPI_MSG_SESSION_OnQuoteMsgDisconnected,m_pfnQuoteDisconnected);
		}

		
		/// <summary>
		/// Quote text and level-2 text share the GTQuoteText32 payload but are registered under
		/// different IDs.
		/// </summary>
		protected virtual int OnGotQuoteText(uint hSession,GTQuoteText32 quotetext32)
		{ return(0); }
		public int HookGotQuoteText(PFNOnGotQuoteText pfn)
		{
			m_pfnGotQuoteText = pfn;
			return gtSetSessionCallBackGotQuoteText(m_hSession,GTAPI_MSG_SESSION_OnGotQuoteText,m_pfnGotQuoteText);
		}
		public int HookGotQuoteText()
		{
			m_pfnGotQuoteText = new PFNOnGotQuoteText(OnGotQuoteText);
			return gtSetSessionCallBackGotQuoteText(m_hSession,GTAPI_MSG_SESSION_OnGotQuoteText,m_pfnGotQuoteText);
		}

		public int UnhookGotQuoteText()
		{
			m_pfnGotQuoteText = null;
			return gtSetSessionCallBackGotQuoteText(m_hSession,GTAPI_MSG_SESSION_OnGotQuoteText,m_pfnGotQuoteText);
		}


		/// <summary>
		/// Same payload class as quote text; only the event ID 1067 tells the two apart.
		/// </summary>
		protected virtual int OnGotLevel2Text(uint hSession,GTQuoteText32 quotetext32)
		{ return(0); }
		public int HookGotLevel2Text(PFNOnGotLevel2Text pfn)
		{
			m_pfnGotLevel2Text = pfn;
			return gtSetSessionCallBackGotLevel2Text(m_hSession,GTAPI_MSG_SESSION_OnGotLevel2Text,m_pfnGotLevel2Text);
		}
		public int HookGotLevel2Text()
		{
			m_pfnGotLevel2Text = new PFNOnGotLevel2Text(OnGotLevel2Text);
			return gtSetSessionCallBackGotLevel2Text(m_hSession,GTAPI_MSG_SESSION_OnGotLevel2Text,m_pfnGotLevel2Text);
		}

		public int UnhookGotLevel2Text()
		{
			m_pfnGotLevel2Text = null;
			return gtSetSessionCallBackGotLevel2Text(m_hSession,GTAPI_MSG_SESSION_OnGotLevel2Text,m_pfnGotLevel2Text);
		}


		/// <summary>
		/// Level-2 connection events use IDs 1061 and 1062 and carry only the session handle.
		/// </summary>
		protected virtual int OnLevel2Connected(uint hSession)
		{ return(0); }
		public int HookLevel2Connected(PFNOnLevel2Connected pfn)
		{
			m_pfnLevel2Connected = pfn;
			return gtSetSessionCallBackLevel2Connected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgConnected,m_pfnLevel2Connected);
		}
		public int HookLevel2Connected()
		{
			m_pfnLevel2Connected = new PFNOnLevel2Connected(OnLevel2Connected);
			return gtSetSessionCallBackLevel2Connected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgConnected,m_pfnLevel2Connected);
		}

		public int UnhookLevel2Connected()
		{
			m_pfnLevel2Connected = null;
			return gtSetSessionCallBackLevel2Connected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgConnected,m_pfnLevel2Connected);
		}


		protected virtual int OnLevel2Disconnected(uint hSession)
		{ return(0); }
		public int HookLevel2Disconnected(PFNOnLevel2Disconnected pfn)
		{
			m_pfnLevel2Disconnected = pfn;
			return gtSetSessionCallBackLevel2Disconnected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgDisconnected,m_pfnLevel2Disconnected);
		}
		public int HookLevel2Disconnected()
		{
			m_pfnLevel2Disconnected = new PFNOnLevel2Disconnected(OnLevel2Disconnected);
			return gtSetSessionCallBackLevel2Disconnected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgDisconnected,m_pfnLevel2Disconnected);
		}

		/// <summary>
		/// Like the other Unhook methods, this clears the field and the native registration
		/// together; clearing only one would leave them out of step.
		/// </summary>
		public int UnhookLevel2Disconnected()
		{
			m_pfnLevel2Disconnected = null;
			return gtSetSessionCallBackLevel2Disconnected(m_hSession,GTAPI_MSG_SESSION_OnLevel2MsgDisconnected,m_pfnLevel2Disconnected);
		}


		#endregion
	}
}

/*
 * Declares the fixed binary layouts for logon, exchange, fill, commodity, contract, leg,
 * link-state and order-amendment records passed through interop marshalling, plus a one-byte set
 * of log-category flags. Every struct uses sequential layout with Pack=1, so fields sit back to
 * back with no padding, and their order and widths alone define the byte layout. String fields are
 * ByValTStr buffers whose SizeConst counts the terminating null, so each holds one character fewer
 * than its size. The Upd structs repeat a subset of the fields of FillStruct, CommodityStruct and
 * ContractStruct at the same widths.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using DrameTix.Data;

using DrameTix.Instruments;

using DrameTix;


namespace DrameTix.PS
{
	/// <summary>
	/// Logon request block of 770 bytes: three 256-byte string buffers, then two one-byte flags. No
	/// CharSet is given, so the default ANSI set makes each string character one byte.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LogonStruct
	{
		/// <summary>
		/// Holds at most 255 characters, because the marshaller writes the terminating null into
		/// the last byte and cuts longer text.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string UserID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string Password;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string NewPassword;
		/// <summary>
		/// U1 stores the char in a single byte, so only character codes up to 255 fit in Reset and
		/// Reports.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public char Reset;
		[MarshalAs(UnmanagedType.U1)]
		public char Reports;
	}

	/// <summary>
	/// Logon reply block of 343 bytes (1+61+21+1+1+1+256+1). Reason carries up to 60 characters and
	/// DefaultTraderAccount up to 20.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LogonStatusStruct
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte Status;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=61)]
		public string Reason;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string DefaultTraderAccount;
		[MarshalAs(UnmanagedType.U1)]
		public char ShowReason;
		[MarshalAs(UnmanagedType.U1)]
		public char DOMEnabled;
		[MarshalAs(UnmanagedType.U1)]
		public char PostTradeAmend;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string UserName;
		[MarshalAs(UnmanagedType.U1)]
		public char GTEnabled;
	}

	/// <summary>
	/// Exchange settings record of 33 bytes. Pack=1 removes padding, so the int Strategy starts at
	/// offset 13 and Decimals at offset 18, not on four-byte boundaries. Inserting or reordering a
	/// field shifts every offset after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct ExchangeStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string Name;
		[MarshalAs(UnmanagedType.U1)]
		public char QueryEnabled;
		[MarshalAs(UnmanagedType.U1)]
		public char AmendEnabled;
		[MarshalAs(UnmanagedType.I4)]
		public int Strategy;
		[MarshalAs(UnmanagedType.U1)]
		public char CustomDecs;
		[MarshalAs(UnmanagedType.I4)]
		public int Decimals;
		[MarshalAs(UnmanagedType.U1)]
		public char TicketType;
		[MarshalAs(UnmanagedType.U1)]
		public char RFQA;
		[MarshalAs(UnmanagedType.U1)]
		public char RFQT;
		[MarshalAs(UnmanagedType.U1)]
		public char EnableBlock;
		[MarshalAs(UnmanagedType.U1)]
		public char EnableBasis;
		[MarshalAs(UnmanagedType.U1)]
		public char EnableAA;
		[MarshalAs(UnmanagedType.U1)]
		public char EnableCross;
		[MarshalAs(UnmanagedType.I4)]
		public int GTStatus; 
		
	}
	
	/// <summary>
	/// Flag values combine bitwise; for example, Instruments | MarketData gives 48. The byte base
	/// keeps any combination within one byte, and bits 2, 4, 8 and 128 have no named member.
	/// </summary>
	[Flags]
	public enum LogType : byte
	{
		/// <summary>
		/// With no bits set, a test like (value &amp; LogType.None) != 0 is never true, so None
		/// must be checked by equality.
		/// </summary>
		None = 0,
		System = 1,
		Instruments = 16,
		MarketData = 32,
		Execution = 64
	}

	/// <summary>
	/// Fill record of 476 bytes. Its ContractName, ContractDate and ExchangeName widths match
	/// ContractStruct, and its OrderID and FillId widths match FillUpdStruct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct FillStruct
	{
		[MarshalAs(UnmanagedType.I4)]
		public int Index;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=71)]
		public string FillId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=51)]
		public string ContractDate;
		[MarshalAs(UnmanagedType.U1)]
		public char BuyOrSell;
		[MarshalAs(UnmanagedType.I4)]
		public int Lots;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Price;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string OrderID;
		/// <summary>
		/// Each 9-byte date buffer holds 8 characters and each 7-byte time buffer holds 6, since
		/// the final byte is the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=9)]
		public string DateFilled;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=7)]
		public string TimeFilled;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=9)]
		public string DateHostRecd;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=7)]
		public string TimeHostRecd;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=31)]
		public string ExchOrderId;
		[MarshalAs(UnmanagedType.U1)]
		public byte FillType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string TraderAccount;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string UserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=71)]
		public string ExchangeFillID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string ExchangeRawPrice;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=71)]
		public string ExecutionID;
		[MarshalAs(UnmanagedType.I4)]
		public int GTStatus; 
		[MarshalAs(UnmanagedType.I4)]
		public int SubType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string CounterParty;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=3)]
		public string Leg;
	}

	/// <summary>
	/// Carries only OrderID and FillID, at the same 11- and 71-byte widths as in FillStruct, for 82
	/// bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct FillUpdStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string OrderID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=71)]
		public string FillID;
	}
	

	/// <summary>
	/// Commodity record of 74 bytes. OnePoint and TickSize are text buffers rather than numbers, so
	/// any arithmetic on them needs parsing first.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct CommodityStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string Currency;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string Group;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string OnePoint;
		[MarshalAs(UnmanagedType.I4)]
		public int TicksPerPoint;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string TickSize;
		[MarshalAs(UnmanagedType.I4)]
		public int GTStatus;
	}


	/// <summary>
	/// Holds only the exchange and contract names, in the same order and widths as the first two
	/// fields of CommodityStruct, for 22 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct CommodityUpdStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractName;
	}


	/// <summary>
	/// Contract record whose last field embeds 16 LegStruct entries of 55 bytes each, 880 bytes
	/// inline. That length is fixed by SizeConst whatever NumberOfLegs holds.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct ContractStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=51)]
		public string ContractDate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=9)]
		public string ExpiryDate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=9)]
		public string LastTradeDate;
		[MarshalAs(UnmanagedType.I4)]
		public int NumberOfLegs;
		[MarshalAs(UnmanagedType.I4)]
		public int TicksPerPoint;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string TickSize;
		[MarshalAs(UnmanagedType.U1)]
		public char Tradeable;
		[MarshalAs(UnmanagedType.I4)]
		public int GTStatus;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Margin;
		[MarshalAs(UnmanagedType.U1)]
		public char ESATemplate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=17)]
		public string MarketRef;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string lnExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string lnContractName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=51)]
		public string lnContractDate;
		/// <summary>
		/// ByValArray copies the elements inline. The managed array should hold 16 elements,
		/// because an array shorter than SizeConst makes marshalling to unmanaged memory throw.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
		public LegStruct[] ExternalID;	
	}


	/// <summary>
	/// Has the same three fields and widths as ContractStruct, but ordered exchange, contract,
	/// date, so its bytes cannot be read as the start of a ContractStruct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct ContractUpdStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=51)]
		public string ContractDate;
	}


	/// <summary>
	/// Leg entry made of five 11-byte buffers, 55 bytes in all, each holding up to 10 characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LegStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ContractType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeCommodityName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ExchangeMaturityCode;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string StrikePrice;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ID;	
	}
	

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct LinkStateStruct
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte OldState;
		[MarshalAs(UnmanagedType.U1)]
		public byte NewState;
	}


	/// <summary>
	/// A single 501-byte buffer, so whatever AmendTypesArray holds travels as one string of up to
	/// 500 characters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct AmendOrderTypesStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=501)]
		public string AmendTypesArray;
	}


	/// <summary>
	/// Amendment block built only from fixed string buffers, four-byte ints and one-byte chars.
	/// Price and Price2 are strings of up to 20 characters, so prices must be formatted as text
	/// that fits.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	internal struct AmendOrderStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Price;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Price2; 
		[MarshalAs(UnmanagedType.I4)]
		public int Lots;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string LinkedOrder;
		[MarshalAs(UnmanagedType.U1)]
		public char OpenOrClose;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Trader;
		/// <summary>
		/// Reference holds up to 25 characters and BigRefField up to 255; longer text is truncated
		/// when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=26)]
		public string Reference;
		[MarshalAs(UnmanagedType.I4)]
		public int Priority;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=9)]
		public string TriggerDate;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=7)]
		public string TriggerTime;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string BatchID; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string BatchType; 
		[MarshalAs(UnmanagedType.I4)]
		public int BatchCount;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string BatchStatus; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ParentID; 
		[MarshalAs(UnmanagedType.U1)]
		public char DoneForDay;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
		public string BigRefField; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=33)]
		public string SenderLocationID; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Rawprice; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string Rawprice2;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=71)]
		public string ExecutionID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string ClientID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=51)]
		public string ESARef;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string YDSPAudit;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ICSNearLegPrice;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string ICSFarLegPrice;
		[MarshalAs(UnmanagedType.I4)]
		public int MaxClipSize;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string LocalUserName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string LocalTrader; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=21)]
		public string LocalBOF; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string LocalOrderID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string LocalExAcct; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string RoutingID1; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string RoutingID2; 
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string AmendOrderType;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
		public string TargetUserName;
	}
}

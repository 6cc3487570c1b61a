/*
 * Declares fixed-layout value types that mirror byte-exact records moved between managed and
 * unmanaged code by the interop marshaller. Every type uses sequential layout with a pack of one,
 * so each field sits right after the previous one with no padding, and every offset depends only
 * on declaration order and declared widths. Text fields are inline fixed-length buffers,
 * single-character flags cross as one byte, and counts and identifiers are four-byte integers.
 * Changing the order, type or width of any field moves every later offset and breaks agreement
 * with the unmanaged side.
 */
using System;
using System.Runtime.InteropServices;

namespace DrameTix.PS
{
	/// <summary>
	/// With no padding, a field's offset is the sum of the widths before it: TraderAccount through
	/// Price2 take 21+11+11+11+51+1+21+21 = 148 bytes, so Lots starts at offset 148.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NewOrderStruct
	{
		/// <summary>
		/// Under the struct's default Ansi character set, a ByValTStr buffer of SizeConst 21 is 21
		/// inline bytes holding at most 20 characters plus the terminating null; a longer managed
		/// string is cut when marshalled out, and text read back stops at the first null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string TraderAccount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OrderType;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ContractName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string ContractDate;

		/// <summary>
		/// U1 makes this managed char cross the boundary as a single byte, so only values that fit
		/// in one byte survive the round trip.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public char BuyOrSell;

		/// <summary>
		/// Prices are carried as text rather than numbers, so any arithmetic on them needs parsing
		/// first.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Price;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Price2;

		/// <summary>
		/// Four-byte integer placed directly after Price2, with no alignment gap inserted before
		/// it.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public int Lots;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LinkedOrder;

		[MarshalAs(UnmanagedType.U1)]
		public char OpenOrClose;

		[MarshalAs(UnmanagedType.I4)]
		public int Xref;

		[MarshalAs(UnmanagedType.I4)]
		public int XrefP;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string GoodTillDate;

		[MarshalAs(UnmanagedType.U1)]
		public char TriggerNow;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
		public string Reference;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string ESARef;

		[MarshalAs(UnmanagedType.I4)]
		public int Priority;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string TriggerDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TriggerTime;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchType;

		[MarshalAs(UnmanagedType.I4)]
		public int BatchCount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchStatus;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ParentID;

		[MarshalAs(UnmanagedType.U1)]
		public char DoneForDay;

		/// <summary>
		/// Widest text field in the record: 256 inline bytes, leaving 255 usable characters.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string BigRefField;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		public string SenderLocationID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Rawprice;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Rawprice2;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 71)]
		public string ExecutionID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string ClientID;

		[MarshalAs(UnmanagedType.U1)]
		public char APIM;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string APIMUser;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string YDSPAudit;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ICSNearLegPrice;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ICSFarLegPrice;

		[MarshalAs(UnmanagedType.I4)]
		public int MinClipSize;

		[MarshalAs(UnmanagedType.I4)]
		public int MaxClipSize;

		[MarshalAs(UnmanagedType.U1)]
		public char Randomise;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
		public string TicketType;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
		public string TicketVersion;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeField;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string BOFID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		public string Badge;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalUserName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string LocalTrader;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string LocalBOF;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalOrderID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalExAcct;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string RoutingID1;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string RoutingID2;

		/// <summary>
		/// Last field: Marshal.SizeOf on this type returns the total of all declared widths above,
		/// and that total has to equal the unmanaged record size.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public char Inactive;
	}

	/// <summary>
	/// Shares many field names and widths with the new-order record, but Index, Historic, Checked,
	/// OrderID, DisplayID, ExchOrderID and UserName come first and further fields are interleaved,
	/// so the two layouts differ and values have to be moved field by field rather than by copying
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct OrderDetailStruct
	{
		/// <summary>
		/// Starts at offset 0; Historic and Checked follow at offsets 4 and 5 with no padding.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public int Index;

		[MarshalAs(UnmanagedType.U1)]
		public char Historic;

		[MarshalAs(UnmanagedType.U1)]
		public char Checked;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OrderID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string DisplayID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
		public string ExchOrderID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string UserName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string TraderAccount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OrderType;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ContractName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string ContractDate;

		[MarshalAs(UnmanagedType.U1)]
		public char BuyOrSell;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Price;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Price2;

		[MarshalAs(UnmanagedType.I4)]
		public int Lots;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LinkedOrder;

		[MarshalAs(UnmanagedType.I4)]
		public int AmountFilled;

		[MarshalAs(UnmanagedType.I4)]
		public int NoOfFills;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string AveragePrice;

		/// <summary>
		/// Declared as byte rather than char, so this one-byte status arrives as a plain number,
		/// not as a character.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public byte Status;

		[MarshalAs(UnmanagedType.U1)]
		public char OpenOrClose;

		/// <summary>
		/// Each date buffer of 9 holds up to 8 characters and each time buffer of 7 holds up to 6,
		/// plus the terminator; the same widths recur for every date and time pair in these
		/// records.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string DateSent;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TimeSent;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string DateHostRecd;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TimeHostRecd;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string DateExchRecd;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TimeExchRecd;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string DateExchAckn;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TimeExchAckn;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
		public string NonExecReason;

		[MarshalAs(UnmanagedType.I4)]
		public int Xref;

		[MarshalAs(UnmanagedType.I4)]
		public int XrefP;

		[MarshalAs(UnmanagedType.I4)]
		public int UpdateSeq;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string GoodTillDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 26)]
		public string Reference;

		[MarshalAs(UnmanagedType.I4)]
		public int Priority;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string TriggerDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string TriggerTime;

		[MarshalAs(UnmanagedType.I4)]
		public int SubState;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchType;

		[MarshalAs(UnmanagedType.I4)]
		public int BatchCount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string BatchStatus;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ParentID;

		[MarshalAs(UnmanagedType.U1)]
		public char DoneForDay;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string BigRefField;

		[MarshalAs(UnmanagedType.I4)]
		public int Timeout;

		/// <summary>
		/// 121 inline bytes, so up to 120 characters survive marshalling.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 121)]
		public string QuoteID;

		[MarshalAs(UnmanagedType.I4)]
		public int LotsPosted;

		[MarshalAs(UnmanagedType.I4)]
		public int ChildCount;

		[MarshalAs(UnmanagedType.I4)]
		public int ActLots;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
		public string SenderLocationID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Rawprice;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Rawprice2;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 71)]
		public string ExecutionID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string ClientID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string ESARef;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string ISINCode;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string CashPrice;

		[MarshalAs(UnmanagedType.U1)]
		public char Methodology;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string BasisRef;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string EntryDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
		public string EntryTime;

		[MarshalAs(UnmanagedType.U1)]
		public char APIM;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string APIMUser;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ICSNearLegPrice;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ICSFarLegPrice;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
		public string CreationDate;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderHistorySeq;

		[MarshalAs(UnmanagedType.I4)]
		public int MinClipSize;

		[MarshalAs(UnmanagedType.I4)]
		public int MaxClipSize;

		[MarshalAs(UnmanagedType.U1)]
		public char Randomise;

		[MarshalAs(UnmanagedType.U1)]
		public char ProfitLevel;

		[MarshalAs(UnmanagedType.I4)]
		public int OFSeqNumber;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeField;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string BOFID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
		public string Badge;

		[MarshalAs(UnmanagedType.I4)]
		public int GTStatus;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalUserName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string LocalTrader;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string LocalBOF;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalOrderID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string LocalExAcct;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string RoutingID1;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string RoutingID2;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string FreeTextField1;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string FreeTextField2;

		[MarshalAs(UnmanagedType.U1)]
		public char Inactive;
	}

	/// <summary>
	/// The widths add up to 92 bytes: 11+11 for the two names, 4 for OrderTypeID, seven single
	/// bytes, 3 for TicketType, one more byte, 4 for AmendOTCount and 51 for AlgoXML.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct OrderTypeStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OrderType;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeName;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderTypeID;

		/// <summary>
		/// These three counts are unsigned bytes, so each ranges only from 0 to 255.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public byte NumPricesReqd;

		[MarshalAs(UnmanagedType.U1)]
		public byte NumVolumesReqd;

		[MarshalAs(UnmanagedType.U1)]
		public byte NumDatesReqd;

		[MarshalAs(UnmanagedType.U1)]
		public char AutoCreated;

		[MarshalAs(UnmanagedType.U1)]
		public char TimeTriggered;

		[MarshalAs(UnmanagedType.U1)]
		public char RealSynthetic;

		[MarshalAs(UnmanagedType.U1)]
		public char GTCFlag;

		/// <summary>
		/// Three bytes, leaving room for two characters plus the terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
		public string TicketType;

		[MarshalAs(UnmanagedType.U1)]
		public char PatsOrderType;

		[MarshalAs(UnmanagedType.I4)]
		public int AmendOTCount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string AlgoXML;
	}

	/// <summary>
	/// The whole record is 31 bytes; with Pack = 1, OrderStatus sits at offset 22 and OFSeqNumber
	/// at offset 23, an unaligned integer that the unmanaged side has to lay out the same way.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct OrderUpdStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OrderID;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string OldOrderID;

		[MarshalAs(UnmanagedType.U1)]
		public byte OrderStatus;

		[MarshalAs(UnmanagedType.I4)]
		public int OFSeqNumber;

		[MarshalAs(UnmanagedType.I4)]
		public int OrderTypeId;
	}

	/// <summary>
	/// 29 bytes in total: a 21-byte text field of up to 20 characters, then two four-byte integers
	/// at offsets 21 and 25.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct PositionStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string Profit;

		[MarshalAs(UnmanagedType.I4)]
		public int Buy;

		[MarshalAs(UnmanagedType.I4)]
		public int Sell;
	}

	/// <summary>
	/// 151 bytes in total; each text price is paired with a four-byte volume, and the three
	/// single-byte fields Bid, Offer and Last close the record at offsets 148, 149 and 150.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct TickerUpdStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ExchangeName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
		public string ContractName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 51)]
		public string ContractDate;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string BidPrice;

		[MarshalAs(UnmanagedType.I4)]
		public int BidVolume;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string OfferPrice;

		[MarshalAs(UnmanagedType.I4)]
		public int OfferVolume;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string LastPrice;

		[MarshalAs(UnmanagedType.I4)]
		public int LastVolume;

		[MarshalAs(UnmanagedType.U1)]
		public char Bid;

		[MarshalAs(UnmanagedType.U1)]
		public char Offer;

		[MarshalAs(UnmanagedType.U1)]
		public char Last;
	}

	/// <summary>
	/// 47 bytes in total: two 21-byte text fields, a one-byte flag at offset 42 and a four-byte
	/// integer at offset 43.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct TraderAcctStruct
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string TraderAccount;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
		public string BackOfficeID;

		[MarshalAs(UnmanagedType.U1)]
		public char Tradeable;

		/// <summary>
		/// Signed four-byte value, so it can hold negative numbers as well as positive ones.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public int LossLimit;
	}
}

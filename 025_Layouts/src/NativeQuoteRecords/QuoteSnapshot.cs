/*
 * Native 84-byte snapshot: a MatrixRecord2 symbol in the first 40 bytes, eight 32-bit price fields
 * from 40 to 71, four 16-bit counters from 72 to 79, and four status bytes at the end.
 */
using System.Runtime.InteropServices;
using Interop.MatrixRecord;

namespace NativeQuoteRecords;

[StructLayout(LayoutKind.Explicit, Size = 84)]
internal struct QuoteSnapshot
{
	/// <summary>
	/// Last starts at offset 40, so MatrixRecord2 must take at most 40 bytes or it overlaps the
	/// prices.
	/// </summary>
	[FieldOffset(0)]
	public MatrixRecord2 Symbol;

	[FieldOffset(40)]
	public int Last;

	[FieldOffset(44)]
	public int Change;

	[FieldOffset(48)]
	public int OpenPrice;

	[FieldOffset(52)]
	public int HighPrice;

	[FieldOffset(56)]
	public int LowPrice;

	[FieldOffset(60)]
	public int ClosePrice;

	[FieldOffset(64)]
	public int BidPrice;

	[FieldOffset(68)]
	public int AskPrice;

	[FieldOffset(72)]
	public ushort BidDepth;

	[FieldOffset(74)]
	public ushort AskDepth;

	[FieldOffset(76)]
	public ushort Trades;

	[FieldOffset(78)]
	public ushort Turnover;

	[FieldOffset(80)]
	public byte TrendFlag;

	[FieldOffset(81)]
	public byte Halted;

	[FieldOffset(82)]
	public byte Auction;

	[FieldOffset(83)]
	public byte Suspended;
}

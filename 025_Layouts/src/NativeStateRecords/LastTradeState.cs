/*
 * The 48-byte record that NativeApi.sNxCoreStateGetLastTrade fills. It holds a 64-bit token, a
 * 32-bit stamp, four byte codes at 12 to 15, then eight 32-bit price and size fields from 16 to
 * 47.
 */
using System.Runtime.InteropServices;

namespace NativeStateRecords;

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct LastTradeState
{
	[FieldOffset(0)]
	public ulong Token;

	[FieldOffset(8)]
	public uint Stamp;

	[FieldOffset(12)]
	public byte Market;

	[FieldOffset(13)]
	public byte Exchange;

	[FieldOffset(14)]
	public byte Session;

	[FieldOffset(15)]
	public byte Phase;

	[FieldOffset(16)]
	public int Open;

	[FieldOffset(20)]
	public int High;

	[FieldOffset(24)]
	public int Low;

	[FieldOffset(28)]
	public int Close;

	[FieldOffset(32)]
	public int Bid;

	[FieldOffset(36)]
	public int Ask;

	[FieldOffset(40)]
	public int BidSize;

	[FieldOffset(44)]
	public int AskSize;
}

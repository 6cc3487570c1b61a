/*
 * Native 44-byte trade record. It holds an id and price, four byte codes at 8 to 11, and two
 * 16-bit values. Then come six 32-bit quantity, time, sequence, bid, ask and volume fields from 16
 * to 39, and two 16-bit words at the end.
 */
using System.Runtime.InteropServices;

namespace NativeTradeRecords;

[StructLayout(LayoutKind.Explicit, Size = 44)]
internal struct TradeRecord
{
	[FieldOffset(0)]
	public uint Identifier;

	[FieldOffset(4)]
	public int Price;

	[FieldOffset(8)]
	public byte Side;

	[FieldOffset(9)]
	public byte Kind;

	[FieldOffset(10)]
	public byte Status;

	[FieldOffset(11)]
	public byte Venue;

	[FieldOffset(12)]
	public ushort Tick;

	[FieldOffset(14)]
	public ushort Lot;

	[FieldOffset(16)]
	public int Quantity;

	[FieldOffset(20)]
	public uint Timestamp;

	[FieldOffset(24)]
	public int Sequence;

	[FieldOffset(28)]
	public uint Bid;

	[FieldOffset(32)]
	public uint Ask;

	[FieldOffset(36)]
	public uint Volume;

	[FieldOffset(40)]
	public ushort Flagged;

	[FieldOffset(42)]
	public ushort Reserved;
}

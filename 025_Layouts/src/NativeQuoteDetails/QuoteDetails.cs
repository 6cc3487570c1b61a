/*
 * Native 44-byte quote record, the type that SessionState.ActiveQuotes points at. It holds an id
 * and depth, four byte codes at 8 to 11, two 16-bit values, six 32-bit fields from 16 to 39, then
 * a 16-bit sequence and flags.
 */
using System.Runtime.InteropServices;

namespace NativeQuoteDetails;

[StructLayout(LayoutKind.Explicit, Size = 44)]
internal struct QuoteDetails
{
	[FieldOffset(0)]
	public uint Id;

	[FieldOffset(4)]
	public int Depth;

	[FieldOffset(8)]
	public byte Bid;

	[FieldOffset(9)]
	public byte Ask;

	[FieldOffset(10)]
	public byte Kind;

	[FieldOffset(11)]
	public byte Group;

	[FieldOffset(12)]
	public ushort Spread;

	[FieldOffset(14)]
	public ushort Rank;

	[FieldOffset(16)]
	public int Bids;

	[FieldOffset(20)]
	public uint Asks;

	[FieldOffset(24)]
	public int Mid;

	[FieldOffset(28)]
	public uint Last;

	[FieldOffset(32)]
	public uint High;

	[FieldOffset(36)]
	public uint Low;

	[FieldOffset(40)]
	public ushort Sequence;

	[FieldOffset(42)]
	public ushort Flags;
}

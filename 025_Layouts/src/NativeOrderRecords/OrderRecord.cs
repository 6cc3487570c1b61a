/*
 * Native 84-byte order record. It starts with an id and five single-byte codes, where private
 * filler at 5 and 10 lets Price start aligned at 12. Three 32-bit amounts, a nested FileHeader, a
 * 64-bit timestamp and seven 32-bit values follow, up to byte 83.
 */
using System.Runtime.InteropServices;
using Layouts.Header24;

namespace NativeOrderRecords;

[StructLayout(LayoutKind.Explicit, Size = 84)]
internal struct OrderRecord
{
	[FieldOffset(0)]
	public int OrderId;

	[FieldOffset(4)]
	public byte Side;

	[FieldOffset(5)]
	private byte reserved1;

	[FieldOffset(6)]
	public byte TimeInForce;

	[FieldOffset(7)]
	public byte Route;

	[FieldOffset(8)]
	public byte Flags;

	[FieldOffset(9)]
	public sbyte Priority;

	[FieldOffset(10)]
	private ushort reserved2;

	[FieldOffset(12)]
	public uint Price;

	[FieldOffset(16)]
	public uint Quantity;

	[FieldOffset(20)]
	public uint Filled;

	/// <summary>
	/// Details spans offsets 24 to 47, so FileHeader must fit in 24 bytes ahead of Timestamp at 48.
	/// </summary>
	[FieldOffset(24)]
	public FileHeader Details;

	[FieldOffset(48)]
	public ulong Timestamp;

	[FieldOffset(56)]
	public uint Sequence;

	[FieldOffset(60)]
	public int Account;

	[FieldOffset(64)]
	public int Strategy;

	[FieldOffset(68)]
	public int Book;

	[FieldOffset(72)]
	public int Venue;

	[FieldOffset(76)]
	public int Broker;

	[FieldOffset(80)]
	public int Session;
}

/*
 * Maps a 40-byte native definition record. It holds eight 32-bit integers at offsets 0 to 28 and
 * four single bytes at 32 to 35, and a private reserved word at 36 pads it to the declared size.
 */
using System.Runtime.InteropServices;

namespace NativeDefinitionRecords;

[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct DefinitionRecord
{
	[FieldOffset(0)]
	public int Identifier;

	[FieldOffset(4)]
	public int LotSize;

	[FieldOffset(8)]
	public int TickSize;

	[FieldOffset(12)]
	public int Multiplier;

	[FieldOffset(16)]
	public int Decimals;

	[FieldOffset(20)]
	public int Expiry;

	[FieldOffset(24)]
	public int Extra;

	[FieldOffset(28)]
	public int Margin;

	[FieldOffset(32)]
	public byte Type;

	[FieldOffset(33)]
	public byte Group;

	[FieldOffset(34)]
	public byte Market;

	[FieldOffset(35)]
	public byte Class;

	[FieldOffset(36)]
	private uint reserved;
}

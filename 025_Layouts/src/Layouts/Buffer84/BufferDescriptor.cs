/*
 * Fixed 84-byte layout: an id, six single-byte settings, three 32-bit masks, an embedded RecordB2
 * at offset 24, then a 64-bit total, a count and six ints ending at offset 84.
 */
using System.Runtime.InteropServices;
using Interop.RecordB;

namespace Layouts.Buffer84;

[StructLayout(LayoutKind.Explicit, Size = 84)]
internal struct BufferDescriptor
{
	[FieldOffset(0)]
	public int Id;

	[FieldOffset(4)]
	public byte Kind;

	[FieldOffset(5)]
	public byte Mode;

	[FieldOffset(6)]
	public byte State;

	[FieldOffset(7)]
	public byte Flags;

	[FieldOffset(8)]
	public byte Option;

	[FieldOffset(9)]
	public sbyte Offset;

	/// <summary>
	/// Private, so it only names bytes 10 and 11; Mask1's position comes from its own offset.
	/// </summary>
	[FieldOffset(10)]
	private ushort Reserved;

	[FieldOffset(12)]
	public uint Mask1;

	[FieldOffset(16)]
	public uint Mask2;

	[FieldOffset(20)]
	public uint Mask3;

	/// <summary>
	/// Total starts at 48, so Record is given the 24 bytes from offset 24.
	/// </summary>
	[FieldOffset(24)]
	public RecordB2 Record;

	[FieldOffset(48)]
	public ulong Total;

	[FieldOffset(56)]
	public uint Count;

	[FieldOffset(60)]
	public int Value1;

	[FieldOffset(64)]
	public int Value2;

	[FieldOffset(68)]
	public int Value3;

	[FieldOffset(72)]
	public int Value4;

	[FieldOffset(76)]
	public int Value5;

	[FieldOffset(80)]
	public int Value6;
}

/*
 * Fixed 16-byte layout: a uint id, a ushort code, three flag bytes, a signed offset byte, a second
 * ushort code, and four private reserved bytes at 12.
 */
using System.Runtime.InteropServices;

namespace Layouts.Meta16;

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct MetaBlock
{
	[FieldOffset(0)]
	public uint Id;

	[FieldOffset(4)]
	public ushort Code;

	[FieldOffset(6)]
	public byte Flag1;

	[FieldOffset(7)]
	public byte Flag2;

	[FieldOffset(8)]
	public byte Flag3;

	[FieldOffset(9)]
	public sbyte Offset;

	[FieldOffset(10)]
	public ushort SecondCode;

	[FieldOffset(12)]
	private uint Reserved;
}

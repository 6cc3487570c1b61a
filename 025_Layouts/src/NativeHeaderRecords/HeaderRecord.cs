/*
 * Lays out a 16-byte native header: a 32-bit magic value, a 16-bit version, four single bytes
 * (major, minor, kind and tag), a 16-bit length, and a private reserved word at the end.
 */
using System.Runtime.InteropServices;

namespace NativeHeaderRecords;

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct HeaderRecord
{
	[FieldOffset(0)]
	public uint Magic;

	[FieldOffset(4)]
	public ushort Version;

	[FieldOffset(6)]
	public byte Major;

	[FieldOffset(7)]
	public byte Minor;

	[FieldOffset(8)]
	public byte Kind;

	[FieldOffset(9)]
	public sbyte Tag;

	[FieldOffset(10)]
	public ushort Length;

	[FieldOffset(12)]
	private uint reserved;
}

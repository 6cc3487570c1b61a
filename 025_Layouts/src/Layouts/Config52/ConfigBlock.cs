/*
 * Fixed 52-byte layout: a 64-bit total, a 32-bit count, four flag bytes, then nine ints from
 * offset 16 to 52; the first 48 bytes match StateBlock field for field.
 */
using System.Runtime.InteropServices;

namespace Layouts.Config52;

[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct ConfigBlock
{
	[FieldOffset(0)]
	public ulong Total;

	[FieldOffset(8)]
	public uint Count;

	[FieldOffset(12)]
	public byte Flag1;

	[FieldOffset(13)]
	public byte Flag2;

	[FieldOffset(14)]
	public byte Flag3;

	[FieldOffset(15)]
	public byte Flag4;

	[FieldOffset(16)]
	public int Value1;

	[FieldOffset(20)]
	public int Value2;

	[FieldOffset(24)]
	public int Value3;

	[FieldOffset(28)]
	public int Value4;

	[FieldOffset(32)]
	public int Value5;

	[FieldOffset(36)]
	public int Value6;

	[FieldOffset(40)]
	public int Value7;

	[FieldOffset(44)]
	public int Value8;

	[FieldOffset(48)]
	public int Value9;
}

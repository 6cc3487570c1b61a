/*
 * Five consecutive 32-bit unsigned values that fill exactly 20 bytes with no padding.
 */
using System.Runtime.InteropServices;

namespace NativeSmallRecords;

[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct SmallRecord2
{
	[FieldOffset(0)]
	public uint Low;

	[FieldOffset(4)]
	public uint High;

	[FieldOffset(8)]
	public uint First;

	[FieldOffset(12)]
	public uint Last;

	[FieldOffset(16)]
	public uint Count;
}

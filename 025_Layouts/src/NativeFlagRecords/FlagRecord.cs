/*
 * Native record of two ints, a ushort and a signed byte. No Size is given, so the 11 bytes in use
 * round up to 12 for int alignment.
 */
using System.Runtime.InteropServices;

namespace NativeFlagRecords;

[StructLayout(LayoutKind.Explicit)]
internal struct FlagRecord
{
	[FieldOffset(0)]
	public int Code;

	[FieldOffset(4)]
	public int Value;

	[FieldOffset(8)]
	public ushort Count;

	[FieldOffset(10)]
	public sbyte Shift;
}

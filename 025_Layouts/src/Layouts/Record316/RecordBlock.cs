/*
 * Fixed 316-byte record: Name starts at offset 0 and Value1 at 260, followed by a mask, a 64-bit
 * total, a RectRecord2, a HeaderRecord, two flags and a ushort code.
 */
using System.Runtime.InteropServices;
using Interop.RectRecord;
using NativeHeaderRecords;

namespace Layouts.Record316;

[StructLayout(LayoutKind.Explicit, Size = 316)]
internal struct RecordBlock
{
	[FieldOffset(0)]
	public sbyte Name;

	[FieldOffset(260)]
	public int Value1;

	[FieldOffset(264)]
	public int Value2;

	[FieldOffset(268)]
	public uint Mask;

	[FieldOffset(272)]
	public ulong Total;

	[FieldOffset(280)]
	public RectRecord2 Rect;

	[FieldOffset(296)]
	public HeaderRecord Header;

	[FieldOffset(312)]
	public byte Flag1;

	[FieldOffset(313)]
	public byte Flag2;

	[FieldOffset(314)]
	public ushort Code;
}

/*
 * Fixed 14-byte header: a kind byte, a signed offset byte, two reserved bytes, pointers to a
 * SignedRecord2 and a LinkBlock, then a ushort length at 12.
 */
using System.Runtime.InteropServices;
using Interop.SignedRecord;
using Layouts.Link48;

namespace Layouts.Frame14;

[StructLayout(LayoutKind.Explicit, Size = 14)]
internal struct FrameHeader
{
	[FieldOffset(0)]
	public byte Kind;

	[FieldOffset(1)]
	public sbyte Offset;

	[FieldOffset(2)]
	private ushort Reserved;

	[FieldOffset(4)]
	public unsafe SignedRecord2* SignedRecord;

	[FieldOffset(8)]
	public unsafe LinkBlock* Link;

	[FieldOffset(12)]
	public ushort Length;
}

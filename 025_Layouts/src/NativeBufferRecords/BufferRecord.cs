/*
 * Mirrors a 304-byte native record but names only a few fields: bytes 1 to 259 between Mode and
 * Head are left unnamed, and so are the bytes after Flag.
 */
using System.Runtime.InteropServices;
using Interop.EventRecord;

namespace NativeBufferRecords;

[StructLayout(LayoutKind.Explicit, Size = 304)]
internal struct BufferRecord
{
	[FieldOffset(0)]
	public sbyte Mode;

	[FieldOffset(260)]
	public int Head;

	[FieldOffset(264)]
	public int Tail;

	[FieldOffset(268)]
	public uint Capacity;

	[FieldOffset(272)]
	public ulong Cursor;

	[FieldOffset(280)]
	public EventRecord2 Stamp;

	[FieldOffset(296)]
	public sbyte Flag;
}

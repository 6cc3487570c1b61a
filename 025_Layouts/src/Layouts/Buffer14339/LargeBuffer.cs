/*
 * A 14339-byte buffer: a ushort count and two flag bytes, then 512 ContextRecordB2 entries
 * marshalled inline starting at offset 8.
 */
using System.Runtime.InteropServices;
using Interop.ContextRecordB;

namespace Layouts.Buffer14339;

[StructLayout(LayoutKind.Explicit, Size = 14339)]
internal struct LargeBuffer
{
	[FieldOffset(0)]
	public ushort Count;

	[FieldOffset(2)]
	public byte Flag1;

	[FieldOffset(3)]
	public byte Flag2;

	[FieldOffset(8)]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
	public ContextRecordB2[] Entries;
}

/*
 * A 488-byte table header: a ushort count, kind and flag bytes, a ushort start and length, then 24
 * StatRecord2 entries marshalled inline in the 480 bytes from offset 8.
 */
using Interop.StatRecord;
using System;
using System.Runtime.InteropServices;

namespace Layouts.Table488;

[StructLayout(LayoutKind.Explicit, Size = 488)]
internal struct TableHeader
{
	[FieldOffset(0)]
	public ushort Count;

	[FieldOffset(2)]
	public byte Kind;

	[FieldOffset(3)]
	public byte Flags;

	[FieldOffset(4)]
	public ushort Start;

	[FieldOffset(6)]
	public ushort Length;

	[FieldOffset(8)]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
	public StatRecord2[] Stats;
}

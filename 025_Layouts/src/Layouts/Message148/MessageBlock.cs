/*
 * A 148-byte layout: a SurfaceRecord in offsets 0–56, a UnionRecordB2 in 56–144, and a uint count
 * at 144.
 */
using System.Runtime.InteropServices;
using Interop.SurfaceRecord;
using Interop.UnionRecordB;

namespace Layouts.Message148;

[StructLayout(LayoutKind.Explicit, Size = 148)]
internal struct MessageBlock
{
	[FieldOffset(0)]
	public SurfaceRecord Header;

	[FieldOffset(56)]
	public UnionRecordB2 Union;

	[FieldOffset(144)]
	public uint Count;
}

/*
 * Overlays every member on the same 16 bytes at offset 0, so writing one changes what the others
 * read. For example, on little-endian hardware Int32Value reads the low 4 bytes of Bits.
 */
using System.Runtime.InteropServices;
using NativeHandleRecords;
using Interop.EventRecord;
using Interop.PairRecord;
using Interop.SignedRecord;
using Layouts.Meta16;

namespace NativeUnionRecords;

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct ValueUnion
{
	[FieldOffset(0)]
	public long Bits;

	[FieldOffset(0)]
	public int Int32Value;

	[FieldOffset(0)]
	public unsafe sbyte* Text;

	[FieldOffset(0)]
	public double Real;

	[FieldOffset(0)]
	public HandleRecord2 Handle;

	[FieldOffset(0)]
	public EventRecord2 Date;

	[FieldOffset(0)]
	public MetaBlock Time;

	[FieldOffset(0)]
	public unsafe SignedRecord2* Tape;

	[FieldOffset(0)]
	public PairRecord2 Quote;
}

/*
 * A 16-byte union: every member starts at offset 0, so writing one member overwrites the others,
 * and a reader must know which member was last stored.
 */
using Interop.PairRecordB;
using Interop.RectRecord;
using Layouts.Node;
using Layouts.Pair8;
using System.Runtime.InteropServices;
using NativeHeaderRecords;

namespace Layouts.Union16;

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct ValueUnion
{
	[FieldOffset(0)]
	public long LongValue;

	[FieldOffset(0)]
	public int IntValue;

	[FieldOffset(0)]
	public unsafe sbyte* StringPointer;

	[FieldOffset(0)]
	public double DoubleValue;

	[FieldOffset(0)]
	public PairRecordB2 PairRecord;

	[FieldOffset(0)]
	public RectRecord2 RectRecord;

	[FieldOffset(0)]
	public HeaderRecord HeaderRecord;

	[FieldOffset(0)]
	public unsafe NodeInfo* NodePointer;

	[FieldOffset(0)]
	public PairValue PairValue;
}

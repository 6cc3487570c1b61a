/*
 * A 140-byte slot: the 48-byte RecordHeader, a UnionRecordA2 in offsets 48–136, and a uint count
 * at 136.
 */
using Interop.UnionRecordA;
using Interop.SignedRecord;
using Interop.EventRecord;
using System.Runtime.InteropServices;
using Layouts.Record48;
using Layouts.Meta16;
using Layouts.Link48;

namespace Layouts.Slot140;

[StructLayout(LayoutKind.Explicit, Size = 140)]
internal struct SlotBlock
{
	[FieldOffset(0)]
	public RecordHeader Record;

	[FieldOffset(48)]
	public UnionRecordA2 Union;

	[FieldOffset(136)]
	public uint Count;
}

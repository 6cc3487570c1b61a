/*
 * Fixed 48-byte header: pointers to a SignedRecord2 and a LinkBlock, an inline EventRecord2 in
 * offsets 8–24, an inline 16-byte MetaBlock at 24, then source and session codes, a kind byte, a
 * reserved byte and a permission code.
 */
using Interop.SignedRecord;
using Interop.EventRecord;
using System.Runtime.InteropServices;
using Layouts.Meta16;
using Layouts.Link48;

namespace Layouts.Record48;

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct RecordHeader
{
	[FieldOffset(0)]
	public unsafe SignedRecord2* SignedRecord;

	[FieldOffset(4)]
	public unsafe LinkBlock* Link;

	[FieldOffset(8)]
	public EventRecord2 Event;

	[FieldOffset(24)]
	public MetaBlock Meta;

	[FieldOffset(40)]
	public ushort SourceCode;

	[FieldOffset(42)]
	public ushort SessionCode;

	[FieldOffset(44)]
	public byte Kind;

	[FieldOffset(45)]
	private byte Reserved;

	[FieldOffset(46)]
	public ushort PermissionCode;
}

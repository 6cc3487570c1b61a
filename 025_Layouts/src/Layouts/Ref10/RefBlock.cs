/*
 * A 10-byte reference: a SignedRecord2 pointer at 0, an ItemBlock pointer at 4, and a ushort
 * length at 8.
 */
using System.Runtime.InteropServices;
using Interop.SignedRecord;
using Layouts.Item32;

namespace Layouts.Ref10;

[StructLayout(LayoutKind.Explicit, Size = 10)]
internal struct RefBlock
{
	[FieldOffset(0)]
	public unsafe SignedRecord2* SignedRecord;

	[FieldOffset(4)]
	public unsafe ItemBlock* Item;

	[FieldOffset(8)]
	public ushort Length;
}

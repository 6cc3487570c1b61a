/*
 * Fixed 24-byte layout of four ints, a pointer to a SignedRecord2 and two flag bytes; PoolBlock
 * packs 512 of these back to back.
 */
using System.Runtime.InteropServices;
using Interop.SignedRecord;

namespace Layouts.Block24;

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct BlockHeader
{
	[FieldOffset(0)]
	public int Value1;

	[FieldOffset(4)]
	public int Value2;

	[FieldOffset(8)]
	public int Value3;

	[FieldOffset(12)]
	public int Value4;

	[FieldOffset(16)]
	public unsafe SignedRecord2* SignedRecord;

	[FieldOffset(20)]
	public byte Flag1;

	[FieldOffset(21)]
	public byte Flag2;
}

/*
 * A 52-byte layout: a MatrixRecord2 in the first 40 bytes, a NodeInfo pointer at 40, and flag
 * bytes at 48 and 49.
 */
using System.Runtime.InteropServices;
using Interop.MatrixRecord;
using Layouts.Node;

namespace Layouts.Entry52;

[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct EntryBlock
{
	[FieldOffset(0)]
	public MatrixRecord2 Matrix;

	[FieldOffset(40)]
	public unsafe NodeInfo* Node;

	[FieldOffset(48)]
	public byte Flag1;

	[FieldOffset(49)]
	public byte Flag2;
}

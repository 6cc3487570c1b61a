/*
 * An 18-byte header: a NodeInfo pointer at 0, a PointerRecord2 pointer at 8, and a ushort length
 * at 16.
 */
using Layouts.Node;
using System.Runtime.InteropServices;
using Interop.PointerRecord;

namespace Layouts.Link18;

[StructLayout(LayoutKind.Explicit, Size = 18)]
internal struct LinkHeader
{
	[FieldOffset(0)]
	public unsafe NodeInfo* Node;

	[FieldOffset(8)]
	public unsafe PointerRecord2* Pointer;

	[FieldOffset(16)]
	public ushort Length;
}

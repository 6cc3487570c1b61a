/*
 * Holds an id, an int value, a code and a signed kind; no Size is set, so the runtime sizes it
 * from the fields.
 */
using System.Runtime.InteropServices;

namespace Layouts.Node;

[StructLayout(LayoutKind.Explicit)]
internal struct NodeInfo
{
	[FieldOffset(0)]
	public uint Id;

	[FieldOffset(4)]
	public int Value;

	[FieldOffset(8)]
	public ushort Code;

	[FieldOffset(10)]
	public sbyte Kind;
}

/*
 * Fixed 26-byte header: kind and signed offset bytes, reserved bytes 2–3, NodeInfo and
 * HandleRecord2 pointers at 8 and 16, and a ushort length at 24.
 */
using System.Runtime.InteropServices;
using Interop.HandleRecord;
using Layouts.Node;

namespace Layouts.Packet26;

[StructLayout(LayoutKind.Explicit, Size = 26)]
internal struct PacketHeader
{
	[FieldOffset(0)]
	public byte Kind;

	[FieldOffset(1)]
	public sbyte Offset;

	[FieldOffset(2)]
	private ushort Reserved;

	[FieldOffset(8)]
	public unsafe NodeInfo* Node;

	[FieldOffset(16)]
	public unsafe HandleRecord2* Handle;

	[FieldOffset(24)]
	public ushort Length;
}

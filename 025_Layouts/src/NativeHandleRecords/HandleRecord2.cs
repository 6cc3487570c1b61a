/*
 * An int handle and a flag byte, with Size padding the record to 8 bytes.
 */
using System.Runtime.InteropServices;

namespace NativeHandleRecords;

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct HandleRecord2
{
	[FieldOffset(0)]
	public int Handle;

	[FieldOffset(4)]
	public byte Flags;
}

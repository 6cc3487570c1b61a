/*
 * Eight bytes split into a low uint at offset 0 and a high uint at offset 4.
 */
using System.Runtime.InteropServices;

namespace Layouts.Pair8;

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct PairValue
{
	[FieldOffset(0)]
	public uint Low;

	[FieldOffset(4)]
	public uint High;
}

/*
 * Twenty bytes held as five consecutive uint words, with Word0 at offset 0 and Word4 at offset 16.
 */
using System.Runtime.InteropServices;

namespace Layouts.Hash20;

[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct HashDigest
{
	[FieldOffset(0)]
	public uint Word0;

	[FieldOffset(4)]
	public uint Word1;

	[FieldOffset(8)]
	public uint Word2;

	[FieldOffset(12)]
	public uint Word3;

	[FieldOffset(16)]
	public uint Word4;
}

/*
 * A 12292-byte pool: a ushort count, two flag bytes, then 512 inline 24-byte BlockHeader entries,
 * since 4 + 512 × 24 = 12292.
 */
using System.Runtime.InteropServices;
using Layouts.Block24;

namespace Layouts.Pool12292;

[StructLayout(LayoutKind.Explicit, Size = 12292)]
internal struct PoolBlock
{
	[FieldOffset(0)]
	public ushort Count;

	[FieldOffset(2)]
	public byte Flag1;

	[FieldOffset(3)]
	public byte Flag2;

	[FieldOffset(4)]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
	public BlockHeader[] Blocks;
}

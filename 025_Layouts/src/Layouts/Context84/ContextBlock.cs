/*
 * Fixed 84-byte layout: a DefinitionRecord, then eight ints, four ushort codes and four flag bytes
 * that end exactly at offset 84.
 */
using System.Runtime.InteropServices;
using NativeDefinitionRecords;

namespace Layouts.Context84;

[StructLayout(LayoutKind.Explicit, Size = 84)]
internal struct ContextBlock
{
	/// <summary>
	/// Value1 starts at 40, so the 40 bytes from offset 0 are given to Definition.
	/// </summary>
	[FieldOffset(0)]
	public DefinitionRecord Definition;

	[FieldOffset(40)]
	public int Value1;

	[FieldOffset(44)]
	public int Value2;

	[FieldOffset(48)]
	public int Value3;

	[FieldOffset(52)]
	public int Value4;

	[FieldOffset(56)]
	public int Value5;

	[FieldOffset(60)]
	public int Value6;

	[FieldOffset(64)]
	public int Value7;

	[FieldOffset(68)]
	public int Value8;

	[FieldOffset(72)]
	public ushort Code1;

	[FieldOffset(74)]
	public ushort Code2;

	[FieldOffset(76)]
	public ushort Code3;

	[FieldOffset(78)]
	public ushort Code4;

	[FieldOffset(80)]
	public byte Flag1;

	[FieldOffset(81)]
	public byte Flag2;

	[FieldOffset(82)]
	public byte Flag3;

	[FieldOffset(83)]
	public byte Flag4;
}

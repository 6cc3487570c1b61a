/*
 * Fixed 32-byte layout: two sbyte pointers, eight flag bytes at offsets 8 through 15, and a value
 * union filling offsets 16 to 32.
 */
using System.Runtime.InteropServices;
using NativeUnionRecords;
using Layouts.Union16;

namespace Layouts.Item32;

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct ItemBlock
{
	[FieldOffset(0)]
	public unsafe sbyte* FirstString;

	[FieldOffset(4)]
	public unsafe sbyte* SecondString;

	[FieldOffset(8)]
	public byte Flag1;

	[FieldOffset(9)]
	public byte Flag2;

	[FieldOffset(10)]
	public byte Flag3;

	[FieldOffset(11)]
	public byte Flag4;

	[FieldOffset(12)]
	public byte Flag5;

	[FieldOffset(13)]
	public byte Flag6;

	[FieldOffset(14)]
	public byte Flag7;

	[FieldOffset(15)]
	public byte Flag8;

	/// <summary>
	/// The type is written in full as NativeUnionRecords.ValueUnion, not the Layouts.Union16 type
	/// that is also imported.
	/// </summary>
	[FieldOffset(16)]
	public NativeUnionRecords.ValueUnion Value;
}

/*
 * Fixed 24-byte header: an int id, three single-byte fields and a private reserved byte, a uint
 * mask, int start and end values, then four option bytes.
 */
using System.Runtime.InteropServices;

namespace Layouts.Header24;

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct FileHeader
{
	[FieldOffset(0)]
	public int Id;

	[FieldOffset(4)]
	public byte TypeCode;

	[FieldOffset(5)]
	public byte Version;

	[FieldOffset(6)]
	public byte Flags;

	[FieldOffset(7)]
	private byte Reserved;

	[FieldOffset(8)]
	public uint Mask;

	[FieldOffset(12)]
	public int Start;

	[FieldOffset(16)]
	public int End;

	[FieldOffset(20)]
	public byte Option1;

	[FieldOffset(21)]
	public byte Option2;

	[FieldOffset(22)]
	public byte Option3;

	[FieldOffset(23)]
	public byte Option4;
}

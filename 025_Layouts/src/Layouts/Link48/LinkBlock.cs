/*
 * Fixed 48-byte layout: one SmallRecord2 pointer, three SignedRecord2 pointers, two ushort codes,
 * two ints, four flag bytes, then an EventRecord2 at offset 32.
 */
using System.Runtime.InteropServices;
using Interop.SmallRecord;
using Interop.SignedRecord;
using Interop.EventRecord;

namespace Layouts.Link48;

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct LinkBlock
{
	[FieldOffset(0)]
	public unsafe SmallRecord2* SmallRecord;

	[FieldOffset(4)]
	public unsafe SignedRecord2* FirstSigned;

	[FieldOffset(8)]
	public unsafe SignedRecord2* SecondSigned;

	[FieldOffset(12)]
	public unsafe SignedRecord2* ThirdSigned;

	[FieldOffset(16)]
	public ushort FirstCode;

	[FieldOffset(18)]
	public ushort SecondCode;

	[FieldOffset(20)]
	public int Value1;

	[FieldOffset(24)]
	public int Value2;

	[FieldOffset(28)]
	public byte Flag1;

	[FieldOffset(29)]
	public byte Flag2;

	[FieldOffset(30)]
	public byte Flag3;

	[FieldOffset(31)]
	public byte Flag4;

	/// <summary>
	/// Event gets the last 16 bytes. RecordHeader also gives its EventRecord2 a 16-byte slot.
	/// </summary>
	[FieldOffset(32)]
	public EventRecord2 Event;
}

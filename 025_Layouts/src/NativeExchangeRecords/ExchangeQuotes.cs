/*
 * Native block of 488 bytes: an 8-byte header holding a count, two byte codes, an offset and a
 * length, then 24 inline QuoteEntry values that are copied whatever Count says.
 */
using System.Runtime.InteropServices;
using Interop.ColorRecord;

namespace NativeExchangeRecords;

[StructLayout(LayoutKind.Explicit, Size = 488)]
internal struct ExchangeQuotes
{
	[FieldOffset(0)]
	public ushort Count;

	[FieldOffset(2)]
	public byte Market;

	[FieldOffset(3)]
	public byte Flags;

	[FieldOffset(4)]
	public ushort Offset;

	[FieldOffset(6)]
	public ushort Length;

	[FieldOffset(8)]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
	public QuoteEntry[] Entries;
}

/*
 * Native 76-byte session record. It holds a version and status, a start date and clock time of 16
 * bytes each, three ints, then six pointer fields for names, opaque contexts and a QuoteDetails.
 */
using System.Runtime.InteropServices;
using NativeQuoteDetails;
using Interop.EventRecord;
using Layouts.Meta16;

namespace NativeSessionRecords;

[StructLayout(LayoutKind.Explicit, Size = 76)]
internal struct SessionState
{
	[FieldOffset(0)]
	public int Version;

	[FieldOffset(4)]
	public int Status;

	[FieldOffset(8)]
	public EventRecord2 StartDate;

	[FieldOffset(24)]
	public MetaBlock ClockTime;

	[FieldOffset(40)]
	public int Retries;

	[FieldOffset(44)]
	public int Timeout;

	[FieldOffset(48)]
	public int Port;

	/// <summary>
	/// The pointer fields sit 4 bytes apart from 52 to 72, so this layout lines up with the native
	/// record only where pointers are 4 bytes wide.
	/// </summary>
	[FieldOffset(52)]
	public unsafe sbyte* TapeName;

	[FieldOffset(56)]
	public unsafe sbyte* ApiPath;

	[FieldOffset(60)]
	public unsafe void* Context;

	[FieldOffset(64)]
	public unsafe void* ExtraContext;

	[FieldOffset(68)]
	public unsafe sbyte* Label;

	[FieldOffset(72)]
	public unsafe QuoteDetails* ActiveQuotes;
}

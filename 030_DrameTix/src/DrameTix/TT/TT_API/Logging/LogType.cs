/*
 * Log categories as byte-sized bit flags; each is a distinct power of two, so categories can be
 * combined.
 */
using System;

namespace DrameTix.TT.TT_API.Logging
{
	[Flags]
	public enum LogType : byte
	{
		None = 0,
		System = 1,
		Instruments = 2,
		Execution = 4,
		Trading = 8,
		Info = 16
	}
}

/*
 * Delegate for a log sink that takes a category, a format string and variable arguments.
 */
using DrameTix.TT.TT_API.Logging;

namespace Logging
{
	internal delegate void LogHandler (LogType type, string format, params object[] args);
}

/*
 * Holds one log record as captured at the call site: timestamp, log type, raw format string and
 * its arguments. Formatting happens later, when the record is read, so the argument array is
 * stored as passed, and the private setters fix every value at construction.
 */
using System;
using DrameTix.PS;
namespace LogEntries
{
	internal class LogEntry
	{
		private DateTime timestamp;
		private LogType logType;
		private string format;
		private object[] arguments;
		public LogEntry(DateTime timestamp, LogType logType, string format, params object[] args)
		{
			this.SetTimestamp(timestamp);
			this.SetLogType(logType);
			this.SetFormat(format);
			this.SetArguments(args);
		}
		public DateTime GetTimestamp()
		{
			return this.timestamp;
		}
		private void SetTimestamp(DateTime value)
		{
			this.timestamp = value;
		}
		public LogType GetLogType()
		{
			return this.logType;
		}
		private void SetLogType(LogType value)
		{
			this.logType = value;
		}
		public string GetFormat()
		{
			return this.format;
		}
		private void SetFormat(string value)
		{
			this.format = value;
		}
		public object[] GetArguments()
		{
			return this.arguments;
		}
		private void SetArguments(object[] value)
		{
			this.arguments = value;
		}
	}
}

/*
 * Immutable record of one log message: a timestamp, a LogType level and the message text, all set
 * once in the constructor through private setters. No validation is done, so a null message is
 * stored as given.
 */
using DrameTix.Instruments;
using DrameTix.TT.TT_API.Logging;
using System;

namespace LogEntries
{
    class LogEntry
    {
        private DateTime timestamp;
        private LogType level;
        private string message;

        public LogEntry(DateTime dateTime, LogType logType, string message)
        {
            Timestamp = dateTime;
            Level = logType;
            Message = message;
        }

        public DateTime Timestamp
        {
            get { return timestamp; }
            private set { timestamp = value; }
        }

        public LogType Level
        {
            get { return level; }
            private set { level = value; }
        }

        public string Message
        {
            get { return message; }
            private set { message = value; }
        }
    }
}

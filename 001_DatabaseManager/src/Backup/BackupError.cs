/*
 * Holds a failure's short message and longer details, set once by a constructor and only read
 * through properties afterwards.
 */
using System;

namespace DatabaseManager.Backup
{
    class BackupError
    {
        private string message;
        private string details;

        public BackupError(string message, string details)
        {
            this.message = message;
            this.details = details;
        }

        public BackupError(string message)
            : this(message, "")
        {
        }
        /// <summary>
        /// Message comes from the exception, and Details from ToString, which adds the type name
        /// and stack trace.
        /// </summary>
        public BackupError(Exception exception)
            : this(exception.Message, exception.ToString())
        {
        }

        public string Message
        {
            get { return message; }
        }

        public string Details
        {
            get { return details; }
        }
    }
}

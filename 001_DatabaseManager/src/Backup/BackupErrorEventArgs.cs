/*
 * Wraps a BackupError so it can be passed to event handlers, exposing it through the read-only
 * Error property.
 */
using System;

namespace DatabaseManager.Backup
{
    internal class BackupErrorEventArgs : EventArgs
    {
        private BackupError error;

        public BackupErrorEventArgs(BackupError error)
        {
            this.error = error;
        }

        public BackupError Error
        {
            get { return error; }
        }
    }
}

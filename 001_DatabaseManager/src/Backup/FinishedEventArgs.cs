/*
 * Event data reporting whether an operation finished successfully; the flag is set at construction
 * and read-only after.
 */
using System;

namespace DatabaseManager.Backup
{
    class FinishedEventArgs:EventArgs
    {
        private bool successfully;

        public FinishedEventArgs(bool successfully)
        {
            this.successfully = successfully;
        }

        public bool Successfully
        {
            get { return successfully; }
        }
    }
}

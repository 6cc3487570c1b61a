using System;

namespace DatabaseManager.Backup
{
    /// <summary>
    /// Carries the share of the job done, in whole percent.
    /// </summary>
    class ProgressEventArgs : EventArgs
    {
        private int progress;

        public ProgressEventArgs(int progress)
        {
            this.progress = progress;
        }

        public int Progress
        {
            get { return progress; }
        }
    }
}

/*
 * Runs a backup or restore job on its own thread and reports on it through events. Start sets
 * doWork and launches Run, which calls Init, then ProcessFile for every file of every entry, then
 * Done. Subclasses report bytes through AddToProgress, which turns them into a percentage of the
 * size total computed in the constructor. Stop only clears doWork, so the job ends at the next
 * check. Finished is raised whether the job completes, is stopped or fails.
 */
using System;
using System.Threading;

namespace DatabaseManager.Backup
{
    abstract class Worker
    {
        #region constants
        protected const int BUFFER_SIZE = 8192;
        #endregion

        #region events

        public event EventHandler<FinishedEventArgs> Finished;
        public event EventHandler<BackupErrorEventArgs> Error;
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public event EventHandler<TextEventArgs> CurrentActionChanged;

        #endregion

        #region protected members

        protected BackupInfo info;
        protected BackupFile backupFile;

        protected long totalSize;
        protected long currentSize;

        protected int prevProgress;

        /// <summary>
        /// Set by Start and cleared by Stop from another thread, then polled by Run and by subclass
        /// loops.
        /// </summary>
        protected bool doWork;

        #endregion

        #region abstract methods

        protected abstract void Init();
        protected abstract void Done(bool commit);
        protected abstract void ProcessFile(DatabaseGroupType groupType, DatabaseFileInfo file);

        #endregion

        #region ctor

        protected Worker(BackupInfo info)
        {
            this.info = info;

            foreach (DatabaseEntry entry in info.Entries)
                totalSize += entry.TotalSize;
            currentSize = 0;
            prevProgress = 0;
        }

        #endregion

        #region protected methods

        protected void SetCurrentAction(string text)
        {
            if (CurrentActionChanged != null)
                CurrentActionChanged(this, new TextEventArgs(text));
        }

        private void SetProgress(int progress)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressEventArgs(progress));
        }

        protected void AddToProgress(int count)
        {
            currentSize += count;

            // For example, with totalSize 1000 and currentSize 250 this gives 25. A totalSize of
            // zero makes the division throw, and Run reports that as an error.
            int perc = (int)((currentSize * 100) / totalSize);

            // The event fires only when the whole percentage rises, so it fires at most about 100
            // times per job.
            if (perc > prevProgress)
            {
                prevProgress = perc;
                SetProgress(perc);
            }
        }

        #endregion

        public void Start()
        {
            doWork = true;
            // All events, including Finished, are raised on this new thread, not on the caller's
            // thread.
            Thread thr = new Thread(new ThreadStart(Run));
            thr.Name = "BackupWorker";
            thr.Start();
        }

        public void Stop()
        {
            doWork = false;
        }

        private void Run()
        {
            bool result = true;

            try
            {
                SetCurrentAction("Initializing...");
                Init();

                foreach (DatabaseEntry entry in info.Entries)
                {
                    foreach (DatabaseFileInfo file in entry.Files)
                    {
                        // This break leaves only the inner loop, but each later entry breaks at
                        // once too, so Run still reaches Done.
                        if (!doWork)
                            break;

                        SetCurrentAction(String.Format("{0} ({1})",
                            entry.GroupType, file.Name));

                        ProcessFile(entry.GroupType, file);
                    }
                }

                SetCurrentAction("Finalizing...");
                // Passing doWork means a stopped job calls Done with commit false.
                Done(doWork);

                result = doWork;
            }
            catch (Exception e)
            {
                if (Error != null)
                    Error(this, new BackupErrorEventArgs(new BackupError(e)));

                // Done(false) releases the archive; a backup also deletes its partial file.
                try
                {
                    // Errors from this cleanup are swallowed so that Finished is still raised.
                    Done(false);
                }
                catch (Exception)
                {
                }

                result = false;
            }
            finally
            {
                if (Finished != null)
                    Finished(this, new FinishedEventArgs(result));
            }
        }
    }
}

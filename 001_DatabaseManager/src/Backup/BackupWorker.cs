/*
 * Writes database files into a backup archive as a Worker subclass. Init creates the archive and
 * stores the backup info in it. ProcessFile copies each file into its own entry in buffered chunks
 * and reports progress as it goes. Done closes the archive and deletes it unless the work is
 * committed.
 */
using System;

namespace DatabaseManager.Backup
{
    class BackupWorker : Worker
    {
        public BackupWorker(BackupInfo info)
            : base(info)
        {
        }

        protected override void Init()
        {
            backupFile = new BackupFile(info.File);
            backupFile.Create();
            backupFile.SetBackupInfo(info);
        }

        protected override void Done(bool commit)
        {
            backupFile.Close();
            if (!commit)
                backupFile.Delete();
        }

        protected override void ProcessFile(DatabaseGroupType groupType, DatabaseFileInfo file)
        {
            // Entry names join group type and file name, so Instruments and a.dat give
            // Instruments\a.dat; the entry is created even when the file is absent.
            backupFile.CreateEntry(String.Format("{0}\\{1}", groupType, file.Name));
            if (file.Exists)
            {
                System.IO.FileStream stream = new System.IO.FileStream(file.FullName, System.IO.FileMode.Open);
                byte[] buffer = new byte[BUFFER_SIZE];
                int read = -1;
                while ((read = stream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    // Once doWork is cleared the copy stops mid-file, and the partial entry is
                    // still closed below.
                    if (!doWork)
                        break;
                    backupFile.Write(buffer, read);
                    AddToProgress(read);
                }
                stream.Close();
            }
            backupFile.CloseEntry();
        }
    }
}

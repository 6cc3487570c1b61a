/*
 * Tests backup and restore of the framework's data folder. FillStore writes four files of seeded
 * random bytes there, Backup runs a BackupWorker that writes them into an archive, and BackupFile
 * reads the archive's header back. Run subscribes to a worker's Error and Finished events and
 * blocks on an event until Finished fires, so each test sees the outcome and every error message.
 * Dispose clears the store after each test. The cases are a round trip, a backup stopped midway,
 * an entry name that climbs out of the restore folder, and a file that is not a zip archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DatabaseManager;
using DatabaseManager.Backup;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DrameTix.Tests
{
    using File = System.IO.File;

    public class BackupTests : IDisposable
    {
        public void Dispose()
        {
            TestEnvironment.ClearStore();
        }

        /// <summary>
        /// Order matters: FillStore gives the file at index i 5000*(i+1) bytes, so file.xml has
        /// 5000, .data 10000, instrument.sdf 15000 and portfolio.sdf 20000, the sizes the backup
        /// test checks.
        /// </summary>
        private static readonly string[] StoreFiles = { "file.xml", ".data", "instrument.sdf", "portfolio.sdf" };

        private static DirectoryInfo FillStore()
        {
            DirectoryInfo data = Framework.Installation.QUANTDAT;
            // Emptying the folder first leaves exactly these four files for the backup to find.
            foreach (FileInfo file in data.GetFiles())
                file.Delete();
            for (int i = 0; i < StoreFiles.Length; i++)
            {
                byte[] bytes = new byte[5000 * (i + 1)];
                // Seeding with the index gives each file fixed but different contents.
                new Random(i).NextBytes(bytes);
                File.WriteAllBytes(Path.Combine(data.FullName, StoreFiles[i]), bytes);
            }
            return data;
        }

        private static FileInfo NewArchive()
        {
            // A fresh GUID name keeps each test's archive apart, and the backup extension makes it
            // look like a real backup.
            return new FileInfo(Path.Combine(TestEnvironment.ConfigHome, Guid.NewGuid().ToString("N") + "." + BackupFile.BACKUP_FILE_EXTENSION));
        }

        /// <summary>
        /// Runs the worker to its end and returns whether it succeeded and the errors it raised.
        /// </summary>
        private static bool Run(Worker worker, List<string> errors)
        {
            bool result = false;
            ManualResetEvent finished = new ManualResetEvent(false);
            // Both handlers are attached before Start, so a worker that finishes at once still
            // reports to this method.
            worker.Error += (s, e) => errors.Add(e.Error.Message);
            worker.Finished += (s, e) => { result = e.Successfully; finished.Set(); };
            worker.Start();
            // A worker that has not finished within 30 seconds fails the test instead of hanging
            // it.
            Assert.True(finished.WaitOne(30000));
            return result;
        }

        private static BackupInfo Backup(FileInfo archive)
        {
            List<string> errors = new List<string>();
            // Description "weekly" and compression 6 are read back from the archive in the first
            // test.
            BackupInfo info = new BackupInfo(archive, DateTime.Now, "weekly", 6, DatabaseInfo.GetDatabase().Entries);
            // Any error messages become the assertion's text, so a failed backup shows its reason.
            Assert.True(Run(new BackupWorker(info), errors), string.Join("; ", errors));
            return info;
        }

        [Fact]
        public void BackupWritesTheStoreGroupsIntoAnArchive()
        {
            FillStore();
            FileInfo archive = NewArchive();
            BackupInfo written = Backup(archive);

            BackupInfo read = new BackupFile(archive).GetBackupInfo();
            Assert.Equal("weekly", read.Description);
            Assert.Equal(6, read.Compression);
            Assert.Equal(written.DateTime, read.DateTime);
            // The groups come back in the database's order, each tagged with its type.
            Assert.Equal(new[] { DatabaseGroupType.DataSeries, DatabaseGroupType.Instruments, DatabaseGroupType.Portfolios, DatabaseGroupType.Execution },
                read.Entries.ConvertAll(e => e.GroupType).ToArray());
            // The DataSeries group holds file.xml (5000) and .data (10000) from FillStore.
            Assert.Equal(5000 + 10000, read.Entries[0].TotalSize);
            // The Instruments group's first file is instrument.sdf, the third store file, 15000
            // bytes.
            Assert.Equal(15000, read.Entries[1].Files[0].Length);
        }

        [Fact]
        public void RestoreGivesBackTheSameFilesIntoAnEmptiedStore()
        {
            DirectoryInfo data = FillStore();
            Dictionary<string, byte[]> before = new Dictionary<string, byte[]>();
            foreach (string name in StoreFiles)
                before[name] = File.ReadAllBytes(Path.Combine(data.FullName, name));
            FileInfo archive = NewArchive();
            Backup(archive);
            // Emptying the folder after the backup makes the restore recreate every file itself.
            foreach (FileInfo file in data.GetFiles())
                file.Delete();

            List<string> errors = new List<string>();
            BackupInfo info = new BackupFile(archive).GetBackupInfo();
            Assert.True(Run(new RestoreWorker(data, info), errors), string.Join("; ", errors));

            foreach (string name in StoreFiles)
                Assert.Equal(before[name], File.ReadAllBytes(Path.Combine(data.FullName, name)));
        }

        [Fact]
        public void StoppedBackupEndsUnsuccessfullyAndLeavesNoArchive()
        {
            FillStore();
            FileInfo archive = NewArchive();
            BackupWorker worker = new BackupWorker(new BackupInfo(archive, DateTime.Now, "", 0, DatabaseInfo.GetDatabase().Entries));
            // Stop is called from the first CurrentActionChanged, so the worker is stopped while
            // it is running.
            worker.CurrentActionChanged += (s, e) => worker.Stop();
            List<string> errors = new List<string>();

            Assert.False(Run(worker, errors));
            Assert.Empty(errors);
            Assert.False(File.Exists(archive.FullName));
        }

        [Fact]
        public void RestoreRefusesAFileNamePointingOutsideTheFolder()
        {
            DirectoryInfo target = Directory.CreateDirectory(Path.Combine(TestEnvironment.ConfigHome, "restore"));
            // The name "../evil.sdf" would resolve to the restore folder's parent.
            List<DatabaseFileInfo> files = new List<DatabaseFileInfo> { new DatabaseFileInfo("../evil.sdf", ".sdf", "../evil.sdf", 10) };
            BackupInfo info = new BackupInfo(NewArchive(), DateTime.Now, "", 0, new List<DatabaseEntry> { new DatabaseEntry(DatabaseGroupType.Portfolios, files) });
            List<string> errors = new List<string>();

            Assert.False(Run(new RestoreWorker(target, info), errors));
            // Exactly one error is expected, and nothing may be written one level up.
            Assert.Contains("points outside the restore folder", Assert.Single(errors));
            Assert.False(File.Exists(Path.Combine(target.Parent.FullName, "evil.sdf")));
        }

        [Fact]
        public void OpeningAFileThatIsNotABackupThrows()
        {
            FileInfo file = NewArchive();
            File.WriteAllText(file.FullName, "not a zip archive");
            // Text under the backup extension makes SharpZipLib throw ZipException when the header
            // is read.
            Assert.Throws<ZipException>(() => new BackupFile(file).GetBackupInfo());
        }
    }
}

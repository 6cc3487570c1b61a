using System;
using System.Collections.Generic;
using System.IO;

namespace DatabaseManager.Backup
{
    /// <summary>
    /// What one backup holds: its archive file, when it was made, its description, the
    /// compression level and the groups with their files.
    /// </summary>
    class BackupInfo
    {
        private FileInfo file;
        private DateTime dateTime;
        private string description;
        private int compression;
        private List<DatabaseEntry> entries;

        public BackupInfo(FileInfo file, DateTime dateTime, string description, int compression, List<DatabaseEntry> entries)
        {
            this.file = file;
            this.dateTime = dateTime;
            this.description = description;
            this.compression = compression;
            this.entries = entries;
        }

        public FileInfo File
        {
            get { return file; }
        }

        public DateTime DateTime
        {
            get { return dateTime; }
        }

        public string Description
        {
            get { return description; }
        }

        public int Compression
        {
            get { return compression; }
        }

        public List<DatabaseEntry> Entries
        {
            get { return entries; }
        }
    }
}

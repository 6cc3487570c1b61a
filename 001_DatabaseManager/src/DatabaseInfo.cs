/*
 * Builds a snapshot of the database folder, with Helper formatting sizes for display. DatabaseInfo
 * builds four groups of expected files and reads each file's size once, at construction. Each
 * DatabaseEntry sums its files' lengths and DatabaseInfo sums the entries, so the totals stay
 * fixed if the files change later, and a missing file counts as zero bytes. GetDatabase is the
 * only way to create the snapshot, and GetEntry finds a group by its type.
 */
using System.Collections.Generic;
using System.IO;

using static DrameTix.Framework;

namespace DatabaseManager
{
    internal static class Helper
    {
        private static System.Globalization.NumberFormatInfo format;

        static Helper()
        {
            // Clones the current culture's number format so that setting zero decimals leaves the
            // shared CurrentInfo unchanged; with "n", 1234567 then prints as 1,234,567 in an
            // English culture.
            format = System.Globalization.NumberFormatInfo.CurrentInfo.Clone() as System.Globalization.NumberFormatInfo;
            format.NumberDecimalDigits = 0;
        }

        public static bool ThemesEnabled
        {
            get { return System.Windows.Forms.OSFeature.Feature.IsPresent(System.Windows.Forms.OSFeature.Themes); }
        }

        /// <summary>
        /// Widens to long so both overloads share one formatting path.
        /// </summary>
        public static string ToXXXString(int value)
        {
            return ToXXXString((long)value);
        }

        public static string ToXXXString(long value)
        {
            return value.ToString("n", format);
        }
    }

    internal class DatabaseInfo
    {
        private DirectoryInfo directory;
        private List<DatabaseEntry> entries;
        private long totalSize;

        private DatabaseInfo()
        {
            directory = Installation.QUANTDAT;
            entries = new List<DatabaseEntry>();

            // The names starting with a dot are combined with the folder as whole file names, so
            // each is a file named only by that extension, not a suffix added to other names.
            entries.Add(CreateEntry(DatabaseGroupType.DataSeries,
                "file.xml",
                "types.xml",
                ".header",
                ".data",
                ".index"
                ));
            entries.Add(CreateEntry(DatabaseGroupType.Instruments, "instrument.sdf"));
            entries.Add(CreateEntry(DatabaseGroupType.Portfolios, "portfolio.sdf"));
            entries.Add(CreateEntry(DatabaseGroupType.Execution, "execution.sdf"));

            foreach (DatabaseEntry entry in entries)
            {
                totalSize += entry.TotalSize;
            }
        }

        public DirectoryInfo Directory
        {
            get { return this.directory; }
        }

        public long TotalSize
        {
            get { return this.totalSize; }
        }

        public List<DatabaseEntry> Entries
        {
            get { return this.entries; }
        }

        public DatabaseEntry GetEntry(DatabaseGroupType groupType)
        {
            foreach (DatabaseEntry entry in entries)
            {
                if (entry.GroupType == groupType)
                {
                    return entry;
                }
            }

            // Every group type added in the constructor is found; any other value throws.
            throw new System.ArgumentException(string.Format("Unknown group type - {0}", groupType));
        }

        public static DatabaseInfo GetDatabase()
        {
            DatabaseInfo info = new DatabaseInfo();

            return info;
        }

        private DatabaseEntry CreateEntry(DatabaseGroupType groupType, params string[] filenames)
        {
            List<DatabaseFileInfo> files = new List<DatabaseFileInfo>();

            foreach (string filename in filenames)
            {
                // Paths are relative to the QUANTDAT directory; DatabaseFileInfo records zero
                // length and Exists false when the file is absent.
                FileInfo file = new FileInfo(Path.Combine(directory.FullName, filename));
                files.Add(new DatabaseFileInfo(file));
            }

            return new DatabaseEntry(groupType, files);
        }
    }

    internal class DatabaseEntry
    {
        private DatabaseGroupType groupType;
        private List<DatabaseFileInfo> files;
        private long totalSize;

        public DatabaseEntry(DatabaseGroupType groupType, List<DatabaseFileInfo> files)
        {
            this.groupType = groupType;
            this.files = files;

            totalSize = 0;
            foreach (DatabaseFileInfo info in files)
            {
                this.totalSize += info.Length;
            }
        }

        public DatabaseGroupType GroupType
        {
            get { return this.groupType; }
        }

        public List<DatabaseFileInfo> Files
        {
            get { return this.files; }
        }

        public long TotalSize
        {
            get { return this.totalSize; }
        }
    }
}

/*
 * Holds the database to defragment and the temporary directory to use, both fixed at construction.
 */
using System.IO;

namespace DatabaseManager.DataSeries.Defragmentation
{
    class DefragmentationInfo
    {
        public DefragmentationInfo(DatabaseInfo database, DirectoryInfo tempDir)
        {
            Database = database;
            TempDir = tempDir;
        }

        public DatabaseInfo Database{ get; private set; }
        public DirectoryInfo TempDir { get; private set; }
    }
}

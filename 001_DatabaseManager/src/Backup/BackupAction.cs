/*
 * Names the two directions of a backup operation: backup or restore.
 */
namespace DatabaseManager.Backup
{
    enum BackupAction
    {
        Backup,
        Restore
    }
}

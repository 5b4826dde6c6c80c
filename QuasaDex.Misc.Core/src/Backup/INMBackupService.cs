/*
 * Declares one call that sets or clears a file's skip-backup flag.
 */
namespace QuasaDex.Misc.Core.Backup
{
    public interface INMBackupService
    {
        void SetSkipBackupAttribute(string filename, bool skipBackup);
    }
}

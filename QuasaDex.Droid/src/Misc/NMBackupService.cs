using QuasaDex.Misc.Core.Backup;

namespace QuasaDex.Misc.Droid.Backup
{
    public class NMBackupService : INMBackupService
    {
        public void SetSkipBackupAttribute(string filename, bool skipBackup)
        {
            // Android has no per-file backup flag: the app's backup rules decide.
        }
    }
}

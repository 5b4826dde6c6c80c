/*
 * Implements IKillApplicationService by killing the current process by its own id and then calling
 * the Java system exit with status 0.
 */
using Android.Content;
using Android.OS;
using Java.Lang;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class KillApplicationService : IKillApplicationService
    {
        public KillApplicationService()
        {
        }

        public void KillApplication()
        {
            int pid = Android.OS.Process.MyPid();
            Android.OS.Process.KillProcess(pid);
            Java.Lang.JavaSystem.Exit(0);
        }
    }
}

/*
 * Restores local notifications after the device boots. The receiver reacts to the standard boot
 * broadcast and the quick-boot one and starts a service; the service runs the rescheduling on a
 * thread-pool task, logs and swallows any exception, and stops itself when the task ends.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Logging;

namespace QuasaDex.Notifications.Droid
{
    [BroadcastReceiver]
    [IntentFilter(new[] { Android.Content.Intent.ActionBootCompleted, "android.intent.action.QUICKBOOT_POWERON" }, Priority = (int)IntentFilterPriority.LowPriority )]
    public class RebootCompletedBroadcastReceiver : BroadcastReceiver
    {
        private const string LogTag = "RebootCompletedBroadcastReceiver";

        public override void OnReceive(Context context, Intent intent)
        {
            NMLog.Log(LogTag, "Begin of OnReceive of reboot completed broadcast");
            var service = new Intent(context, typeof(ScheduleLocalNotificationsAfterRebootService));
            context.StartService(service);
            NMLog.Log(LogTag, "End of OnReceive of reboot completed broadcast");
        }
    }

    [Service]
    public class ScheduleLocalNotificationsAfterRebootService : Service
    {
        private const string LogTag = "ScheduleLocalNotificationsAfterRebootService";

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            RescheduleLocalNotifications();
            // Returns at once while the task continues; Sticky asks the system to recreate the
            // service if it is killed before StopSelf.
            return StartCommandResult.Sticky;
        }

        public override Android.OS.IBinder OnBind(Intent intent)
        {
            // Not bindable; the service is only started.
            return null;
        }

        void RescheduleLocalNotifications()
        {
            System.Threading.Tasks.Task.Run(() => {

                NMLog.Log(LogTag, "Begin of re-scheduling local notifications after reboot");

                // Needs the registered local notification service to be the concrete
                // NMLocalNotificationService, whose reschedule method is called directly.
                try
                {
                    (Mvx.Resolve<Core.LocalNotifications.INMLocalNotificationService>() as LocalNotifications.NMLocalNotificationService).RescheduleLocalNotifications();
                }
                catch (System.Exception ex)
                {
                    NMLog.Log(LogTag, "Error while re-scheduling local notifications after reboot: {0}", ex);
                }

                NMLog.Log(LogTag, "End of re-scheduling local notifications after reboot");

                // Called from the task after logging, so the service stops whether rescheduling
                // succeeded or failed.
                StopSelf();
            });
        }

    }
}

/*
 * Receives the show-notification broadcast built by the helper. It first drops the Guid's
 * scheduled-notification record, then, when the app is in the foreground, publishes an
 * NMNotificationMessage with the flag true instead of showing anything; otherwise it posts the
 * parcelled Notification to the tray under the Guid's hash code. A concrete subclass with an
 * IntentFilter must exist for the helper to address it.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.MvvmCross.Droid;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Droid.LocalNotifications;

namespace QuasaDex.Notifications.Droid
{
    public abstract class NMShowNotificationBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var localNotificationDataService = Mvx.Resolve<INMLocalNotificationInfoDataService>();
            var guid = NMNotificationHelper.GuidFromDataUri<NMShowNotificationBroadcastReceiver>(intent.Data);
            // Runs before the branch, so the record goes away whether the notification is shown in
            // the tray or delivered in-app.
            localNotificationDataService.RemoveScheduledNotification(guid);

            var applicationStateMonitor = Mvx.Resolve<INMAndroidApplicationStateMonitor>();
            if (applicationStateMonitor.ApplicationState == NMAndroidApplicationState.Foreground)
            {
                // App is in foreground. We don't want to display UI native notification since user is already working in the app.
                // Send local NMNotificationMessage instead.
                var title = NMNotificationHelper.TitleFromBundle(intent.Extras);
                var type = NMNotificationHelper.TypeFromBundle(intent.Extras);
                var userInfo = NMNotificationHelper.UserInfoFromBundle(intent.Extras);
                var actionIdentifier = NMNotificationHelper.ActionFromBundle(intent.Extras);
                Mvx.Resolve<IMvxMessenger>().Publish(new NMNotificationMessage(this, title, true, type, actionIdentifier, userInfo));
            }
            else
            {
                // App is not in foreground. Display UI native notification.
                var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
                var notification = (Android.App.Notification)intent.GetParcelableExtra(NMNotificationHelper.NMNotificationKey);
                // A missing parcel, or a URI that did not match the filter and so gave Guid.Empty,
                // posts nothing.
                if (notification != null && !guid.Equals(System.Guid.Empty))
                {
                    notificationManager.Notify(guid.GetHashCode(), notification);
                }
            }
        }
    }
}

/*
 * Handles a tap on a notification or on one of its action buttons: it reads title, type, user info
 * and action from the extras and the Guid from the data URI, clears the tray entry and publishes
 * an NMNotificationMessage with the flag false.
 */
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Notifications.Core;

namespace QuasaDex.Notifications.Droid
{
    public abstract class NMClickNotificationBroadcastReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var title = NMNotificationHelper.TitleFromBundle(intent.Extras);
            var type = NMNotificationHelper.TypeFromBundle(intent.Extras);
            var userInfo = NMNotificationHelper.UserInfoFromBundle(intent.Extras);
            var actionIdentifier = NMNotificationHelper.ActionFromBundle(intent.Extras);
            var guid = NMNotificationHelper.GuidFromDataUri<NMClickNotificationBroadcastReceiver>(intent.Data);

            // Close the systemtray notification
            var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
            // The id is the Guid's hash code, the same id the show receiver passes to Notify, so
            // this removes that tray entry.
            notificationManager.Cancel(guid.GetHashCode());

            // Publish message
            Mvx.Resolve<IMvxMessenger>().Publish(new NMNotificationMessage(this, title, false, type, actionIdentifier, userInfo));
        }
    }
}

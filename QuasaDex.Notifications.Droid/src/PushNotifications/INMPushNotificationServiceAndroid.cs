/*
 * Names the shared push service contract for Android, adding no members.
 */
using QuasaDex.Notifications.Core.PushNotifications;

namespace QuasaDex.Notifications.Droid.PushNotifications
{
    public interface INMPushNotificationServiceAndroid : INMPushNotificationService
    {
    }
}

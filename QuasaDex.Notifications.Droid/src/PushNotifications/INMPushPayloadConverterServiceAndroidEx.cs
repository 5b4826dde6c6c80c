using System;
using Firebase.Messaging;

namespace QuasaDex.Notifications.Droid.PushNotifications
{
    /// <summary>
    /// Adds the collapse id: messages with the same id replace each other's notification;
    /// Guid.Empty means none.
    /// </summary>
    public interface INMPushPayloadConverterServiceAndroidEx : INMPushPayloadConverterServiceAndroid
    {
        Guid GetCollapseIdFromRemoteMessage(RemoteMessage message);
    }
}

using System.Collections.Generic;
using Firebase.Messaging;

namespace QuasaDex.Notifications.Droid.PushNotifications
{
    /// <summary>
    /// Reads the text and the user info of a received push message.
    /// </summary>
    public interface INMPushPayloadConverterServiceAndroid
    {
        string GetTitleFromRemoteMessage(RemoteMessage message);
        IDictionary<string, string> GetUserInfoFromRemoteMessage(RemoteMessage message);
    }
}

using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Firebase.Messaging;

namespace QuasaDex.Notifications.Droid.PushNotifications
{
    /// <summary>
    /// Reads Firebase messages: the text is the notification body (a data message carries it as
    /// "title"), the user info is the data payload, and the collapse key becomes the collapse id.
    /// </summary>
    public class NMFirebasePushPayloadConverterService : INMPushPayloadConverterServiceAndroidEx
    {
        private const string TitleDataKey = "title";

        public string GetTitleFromRemoteMessage(RemoteMessage message)
        {
            var body = message.GetNotification()?.Body;
            if (body != null)
                return body;

            return message.Data != null && message.Data.TryGetValue(TitleDataKey, out var title) ? title : null;
        }

        public IDictionary<string, string> GetUserInfoFromRemoteMessage(RemoteMessage message)
        {
            return message.Data != null ? new Dictionary<string, string>(message.Data) : new Dictionary<string, string>();
        }

        /// <summary>
        /// A collapse key that is no Guid is hashed, so equal keys give equal ids; no key gives
        /// Guid.Empty.
        /// </summary>
        public Guid GetCollapseIdFromRemoteMessage(RemoteMessage message)
        {
            var collapseKey = message.CollapseKey;
            if (string.IsNullOrEmpty(collapseKey))
                return Guid.Empty;

            if (Guid.TryParse(collapseKey, out var guid))
                return guid;

            return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(collapseKey)));
        }
    }
}

/*
 * Turns each incoming Firebase message into a show-notification broadcast: the registered payload
 * converter supplies title and user info, GetCollapseId picks the Guid, and the broadcast goes to
 * the show receiver, which decides between an in-app message and a tray entry.
 */
using System;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform.Droid;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Droid.PushNotifications;

namespace QuasaDex.Notifications.Droid
{
    [Service()]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class NMFcmMessagingService : FirebaseMessagingService
    {
        Context Context => Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            var pushPayloadConverter = Mvx.Resolve<INMPushPayloadConverterServiceAndroid>();
            var collapseId = GetCollapseId(message);
            var title = pushPayloadConverter.GetTitleFromRemoteMessage(message);
            var userInfo = pushPayloadConverter.GetUserInfoFromRemoteMessage(message);

            var intent = NMNotificationHelper.CreateShowNotificationIntent(Context, collapseId, title, null, NMNotificationType.Push, userInfo);
            Context.SendBroadcast(intent);
        }

        // Uses the optional extended converter's collapse id when one is registered and non-empty,
        // else a fresh Guid. Equal ids give equal Notify ids, so a later message replaces the
        // earlier tray entry.
        private Guid GetCollapseId(RemoteMessage message)
        {
            Guid result = default(Guid);
            if (Mvx.TryResolve<INMPushPayloadConverterServiceAndroidEx>(out var pushPayloadConverterEx))
            {
                result = pushPayloadConverterEx.GetCollapseIdFromRemoteMessage(message);
            }

            if (result == default(Guid))
            {
                return Guid.NewGuid();
            }
            return result;
        }
    }
}

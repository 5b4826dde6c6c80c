/*
 * Supplies the Android step of the shared push registration flow. When the base class starts the
 * flow, the current Firebase token is read and passed back to it, or the failure is reported
 * instead. Authorization follows the app's notification switch.
 */
using System;
using Android.Support.V4.App;
using Firebase.Iid;
using MvvmCross.Platform.Droid;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.PushNotifications;

namespace QuasaDex.Notifications.Droid.PushNotifications
{
    /// <summary>
    /// Push registration on Android: the push identifier is the Firebase registration token.
    /// </summary>
    public class NMPushNotificationService : AbstractNMPushNotificationService, INMPushNotificationServiceAndroid
    {
        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMPushNotificationService(INMUserPreferencesService userPreferencesService, IMvxMessenger messenger, IMvxAndroidGlobals androidGlobals)
            : base(userPreferencesService, messenger)
        {
            _androidGlobals = androidGlobals;
        }

        /// <summary>
        /// Android asks no permission for push messages; they are denied only when the user turned
        /// the app's notifications off.
        /// </summary>
        public override NMNotificationAuthorizationStatus AuthorizationStatus
        {
            get
            {
                return NotificationManagerCompat.From(_androidGlobals.ApplicationContext).AreNotificationsEnabled()
                    ? NMNotificationAuthorizationStatus.GrantedPlatformAuthorization
                    : NMNotificationAuthorizationStatus.DeniedPlatformAuthorization;
            }
        }

        protected override void StartPushRegistrationFlow()
        {
            string token;
            try
            {
                token = FirebaseInstanceId.Instance.Token;
                // An empty token is turned into an exception, so it reaches the same failure
                // report as an error thrown by Firebase.
                if (string.IsNullOrEmpty(token))
                    throw new InvalidOperationException("Firebase has no registration token yet.");
            }
            catch (Exception ex)
            {
                OnPushRegistrationFlowDidFailWithException(ex);
                return;
            }

            // The success call sits outside the try, so an exception from its handlers is not
            // reported as a failed registration.
            OnPushRegistrationFlowDidSucceedWithPushIdentifier(token);
        }
    }
}

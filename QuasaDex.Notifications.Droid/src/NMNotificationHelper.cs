/*
 * Builds and decodes the broadcasts behind every Android notification.
 * CreateShowNotificationIntent turns title, type and user info into string extras, builds the
 * Notification with tap and action PendingIntents aimed at the click receiver, and wraps it in a
 * broadcast for the show receiver. Both receivers are found by reflection: the first subclass
 * carrying an IntentFilter gives the intent action and a data URI ending in the notification's
 * Guid. The receivers read everything back through GuidFromDataUri and the FromBundle methods, so
 * keys, prefix and URI layout must match on both sides. Settings come from the Android
 * configuration service and manifest meta-data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using QuasaDex.MvvmCross.Droid;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Droid.LocalNotifications;
using Uri = Android.Net.Uri;

namespace QuasaDex.Notifications.Droid
{
    public static class NMNotificationHelper
    {
        /// <summary>
        /// Extra that carries the parcelled Notification in the show broadcast; the keys below are
        /// string extras read back by the FromBundle methods.
        /// </summary>
        public const string NMNotificationKey = "NOTIFICATION";
        public const string NMNotificationTypeKey = "NOTIFICATION_TYPE";
        public const string NMNotificationTitleKey = "NOTIFICATION_TITLE";
        public const string NMNotificationActionKey = "NOTIFICATION_ACTION";
        /// <summary>
        /// Put in front of every user-info key so user keys cannot collide with the title, type or
        /// action keys.
        /// </summary>
        public const string NMNotificationUserInfoKeyPrefix = "nm:";
        private const string PreferencesScheduledNotificationKey = "QuasaDexLocalNotifications";

        /// <summary>
        /// Android vibrate pattern of alternating off and on times in milliseconds: start at once,
        /// buzz 300, pause 300, buzz 300.
        /// </summary>
        private static readonly long[] VibrationPattern = new long[] { 0, 300, 300, 300 };

        /// <summary>
        /// The one channel all notifications are posted to, so the user's channel settings apply.
        /// </summary>
        private static readonly Guid NotificationChannelId = new Guid("6f1c2d3e-4b5a-4c7d-8e9f-0a1b2c3d4e5f");

        /// <summary>
        /// Same result as CreateShowNotificationIntent, wrapped in a broadcast PendingIntent with
        /// request code 0 and UpdateCurrent, so it can be handed to a caller that fires it later.
        /// </summary>
        public static PendingIntent CreateShowNotificationPendingIntent(
            Context ctx,
            Guid guid,
            string title = null,
            string categoryIdentifier = null,
            NMNotificationType type = NMNotificationType.Unknown,
            IDictionary<string, string> userInfo = null)
        {
            var intent = CreateShowNotificationIntent(ctx, guid, title, categoryIdentifier, type, userInfo);
            return CreatePendingIntent(ctx, intent);
        }

        /// <summary>
        /// Builds the broadcast that shows a notification: extras first, then on Android O and
        /// later the shared channel, then the Notification itself, which travels inside the
        /// returned intent to the show receiver.
        /// </summary>
        public static Intent CreateShowNotificationIntent(
            Context ctx,
            Guid guid,
            string title = null,
            string categoryIdentifier = null,
            NMNotificationType type = NMNotificationType.Unknown,
            IDictionary<string, string> userInfo = null)
        {
            // Built once and used both for the show broadcast and inside the click intents, so a
            // tap reports the same title, type and user info that were scheduled.
            var intentExtras = GetIntentExtras(title, type, userInfo);
            // Below Android O this stays Guid.Empty and CreateNotification ignores it, since the
            // builder is then made without a channel.
            var channelId = new Guid();
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Every notification goes to the same channel; creating it again only updates its
                // name, here the notification's title.
                channelId = NotificationChannelId;

                // Create NotificationChannel for android versions >= Oreo
                var channel = CreateNotificationChannel(channelId, title, string.Empty, NotificationImportance.High);
                var notificationManager = (NotificationManager)ctx.GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }

            var notification = CreateNotification(ctx, guid, channelId, title, categoryIdentifier, intentExtras);
            return CreateBroadcastIntent<NMShowNotificationBroadcastReceiver>(guid, intentExtras, notification);
        }

        /// <summary>
        /// Example: title "Hi", type Push and user info {"id": "7"} give NOTIFICATION_TITLE=Hi,
        /// NOTIFICATION_TYPE=Push and nm:id=7. A null title is stored as a null value.
        /// </summary>
        private static IDictionary<string, string> GetIntentExtras(
            string title = null,
            NMNotificationType type = NMNotificationType.Unknown,
            IDictionary<string, string> userInfo = null)
        {
            var intentExtras = new Dictionary<string, string>
            {
                { NMNotificationTitleKey, title },
                { NMNotificationTypeKey, type.ToString() },
            };
            if (userInfo != null)
            {
                foreach (var pair in userInfo)
                {
                    intentExtras.Add(NMNotificationUserInfoKeyPrefix + pair.Key, pair.Value);
                }
            }
            return intentExtras;
        }

        private static IDictionary<string, string> GetActionClickIntentExtras(
            IDictionary<string, string> clickIntentExtras,
            string actionIdentifier)
        {
            // Copies the click extras and sets the action key with the indexer, so an existing
            // action entry is overwritten instead of throwing as Add would.
            var intentExtras = new Dictionary<string, string>(clickIntentExtras)
            {
                [NMNotificationActionKey] = actionIdentifier
            };
            return intentExtras;
        }

        private static NotificationChannel CreateNotificationChannel(
            Guid channelId,
            string title,
            string description,
            NotificationImportance importance)
        {
            // Only light settings are applied to the channel; its name is the title passed in and
            // its id is the Guid's string form.
            var configurationService = Mvx.Resolve<INMNotificationConfigurationServiceAndroid>();

            var channel = new NotificationChannel(channelId.ToString(), title, importance)
            {
                Description = description
            };
            channel.EnableLights(configurationService.ShowLedLight);
            channel.LightColor = (int)configurationService.NotificationColor;

            return channel;
        }

        private static Android.App.Notification CreateNotification(
            Context ctx,
            Guid guid,
            Guid channelId,
            string title = null,
            string categoryIdentifier = null,
            IDictionary<string, string> intentExtras = null)
        {
            var configurationService = Mvx.Resolve<INMNotificationConfigurationServiceAndroid>();

            // Content Intent
            var contentIntent = CreateBroadcastIntent<NMClickNotificationBroadcastReceiver>(guid, intentExtras);
            // The tap intent carries the extras but no Notification and goes to the click receiver
            // with the same Guid in its URI; request code 0 is reserved for it.
            var pendingContentIntent = CreatePendingIntent(ctx, contentIntent);

            // Builder
            NotificationCompat.Builder builder;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // With channel for android versions >= Oreo
                builder = new NotificationCompat.Builder(ctx, channelId.ToString());
            }
            else
            {
                builder = new NotificationCompat.Builder(ctx);
            }

            // Text
            try
            {
                // The tray title is the app's label and the notification title becomes the body
                // text; the catch below turns a failed resource lookup into a configuration error.
                builder.SetContentTitle(ctx.GetString(ctx.ApplicationInfo.LabelRes));
                var defaultNotificationIconRes = ResourceFromMetaData(ctx, "com.google.firebase.messaging.default_notification_icon");
                // ResourceFromMetaData returns 0 when the key is absent, so 0 means fall back to
                // the app's own icon.
                if (defaultNotificationIconRes != default)
                {
                    builder.SetSmallIcon(defaultNotificationIconRes);
                }
                else
                {
                    builder.SetSmallIcon(ctx.ApplicationInfo.Icon);
                }
            }
            catch (Android.Content.Res.Resources.NotFoundException ex)
            {
                throw new Exception("Error while building notification. Please use string and drawable resouces for android:label and android:icon.", ex);
            }

            // Vibration
            if (configurationService.Vibrate)
            {
                // Vibration is requested only when the manifest grants VIBRATE; otherwise the
                // notification is built without it and a warning is logged.
                if (ctx.PackageManager.CheckPermission("android.permission.VIBRATE", ctx.PackageName) == Permission.Granted)
                {
                    builder.SetVibrate(VibrationPattern);
                }
                else
                {
                    Mvx.Warning("Cannot use vibration on notifications because permission 'android.permission.VIBRATE' has not been granted.");
                }
            }

            // Sound / Ring
            if (configurationService.Ring)
            {
                // A null RingUri falls back to the system's default notification sound.
                builder.SetSound(configurationService.RingUri ?? RingtoneManager.GetDefaultUri(RingtoneType.Notification));
            }

            // Flashing light
            if (configurationService.ShowLedLight)
            {
                // Only the Light flag is passed, so this call does not turn on default sound or
                // vibration.
                builder.SetDefaults((int)NotificationDefaults.Light);
            }

            // Body
            builder.SetContentText(title);

            // Actions
            if (categoryIdentifier != null)
            {
                // A category that is unknown or has no action list throws, so categories must be
                // configured before a notification that names one is built.
                var actionCategory = configurationService.FindCategoryConfig(categoryIdentifier);
                if (actionCategory != null && actionCategory.Actions != null)
                {
                    int requestCode = 1;                     // 0 is already used by the tap gesture.
                    foreach (var action in actionCategory.Actions)
                    {
                        var actionIntentExtras = GetActionClickIntentExtras(intentExtras, action.Identifier);
                        var actionIntent = CreateBroadcastIntent<NMClickNotificationBroadcastReceiver>(guid, actionIntentExtras);
                        // All action intents share the content intent's data URI, and
                        // PendingIntent matching ignores extras; distinct request codes keep each
                        // button's PendingIntent separate so UpdateCurrent does not overwrite one
                        // button's action identifier with another's.
                        var pendingActionIntent = CreatePendingIntent(ctx, actionIntent, requestCode);
                        builder.AddAction(action.AndroidIconResourceId, action.Title, pendingActionIntent);
                        requestCode++;
                    }
                }
                else
                {
                    throw new Exception($"Error while building actionable notification. Category with identifier '{categoryIdentifier}' must be configured with included actions before use.");
                }
            }

            // General
            builder.SetAutoCancel(true);
            builder.SetContentIntent(pendingContentIntent);
            // Large icon and accent colour are optional and applied only when their meta-data key
            // resolves to a non-zero resource.
            var defaultNotificationIconLargeRes = ResourceFromMetaData(ctx, "com.google.firebase.messaging.default_notification_icon_large");
            if (defaultNotificationIconLargeRes != default)
            {
                var largeIconBitmap = BitmapFactory.DecodeResource(ctx.Resources, defaultNotificationIconLargeRes);
                builder.SetLargeIcon(largeIconBitmap);
            }
            var defaultNotificationColorRes = ResourceFromMetaData(ctx, "com.google.firebase.messaging.default_notification_color");
            if (defaultNotificationColorRes != default)
            {
                // The colour resource is resolved through the app's resources and passed as its
                // ARGB int.
                var defaultNotificationColor = ctx.Resources.GetColor(defaultNotificationColorRes);
                builder.SetColor((int)defaultNotificationColor);
            }

            return builder.Build();
        }

        /// <summary>
        /// Builds an intent aimed by action and data URI at T's registered subclass; every extra is
        /// written as a string, and the Notification, when given, as a parcelable.
        /// </summary>
        private static Intent CreateBroadcastIntent<T>(
            Guid guid,
            IDictionary<string, string> intentExtras = null,
            Android.App.Notification notification = null) where T : BroadcastReceiver
        {
            // The action is the first one in the subclass's filter; the data URI holds the Guid,
            // so intents for different notifications stay distinct even with the same action.
            var intent = new Intent(GetBroadcastReceiverIntentFilter<T>().Actions.ToList().FirstOrDefault(), CreateDataUri<T>(guid));

            if (intentExtras != null)
            {
                 foreach (var pair in intentExtras)
                 {
                     intent.PutExtra(pair.Key, pair.Value);
                 }
            }
            if (notification != null)
            {
                intent.PutExtra(NMNotificationKey, notification);
            }

            return intent;
        }

        /// <summary>
        /// UpdateCurrent replaces the extras of an existing matching PendingIntent, so rebuilding
        /// for the same Guid and request code refreshes its content.
        /// </summary>
        private static PendingIntent CreatePendingIntent(Context ctx, Intent intent, int requestCode = 0)
        {
            return PendingIntent.GetBroadcast(ctx, requestCode, intent, PendingIntentFlags.UpdateCurrent);
        }

        /// <summary>
        /// Scans every loaded assembly for creatable subclasses of T and returns the first
        /// IntentFilter attribute of the first such subclass that has one. An exception during the
        /// scan, or finding none, ends in a configuration-error exception.
        /// </summary>
        private static IntentFilterAttribute GetBroadcastReceiverIntentFilter<T>() where T : BroadcastReceiver
        {
            IntentFilterAttribute intentFilter = null;
            try
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var receiverTypes = assembly.CreatableTypes().Inherits<T>().ToList();
                    if (receiverTypes.Any())
                    {
                        var intentFilters = receiverTypes.FirstOrDefault().GetCustomAttributes<IntentFilterAttribute>().ToList();
                        if (intentFilters.Any())
                        {
                            intentFilter = intentFilters.FirstOrDefault();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Configuration Error. Please create a subclass of {typeof(T)} and register it in the manifest", ex);
            }
            if (intentFilter != null)
            {
                return intentFilter;
            }

            throw new Exception($"Configuration Error. Please create a subclass of {typeof(T)} and register it in the manifest");
        }

        public static Uri CreateDataUri<T>(Guid guid) where T : BroadcastReceiver
        {
            var intentFilter = GetBroadcastReceiverIntentFilter<T>();
            return Uri.Parse(intentFilter.DataScheme + "://" + intentFilter.DataHost + "/" + intentFilter.DataPath + "/" + guid);
        }

        public static Guid GuidFromDataUri<T>(Uri dataUri) where T : BroadcastReceiver
        {
            var intentFilter = GetBroadcastReceiverIntentFilter<T>();
            // The path is only checked to contain DataPath; when scheme, host or path don't match,
            // Guid.Empty is returned, which the show receiver treats as nothing to post.
            if (dataUri.Scheme.Equals(intentFilter.DataScheme) && dataUri.Host.Equals(intentFilter.DataHost) && dataUri.Path.Contains(intentFilter.DataPath))
            {
                // Parses the text after the last slash, so a URI from CreateDataUri yields its
                // Guid; text that is not a Guid makes the constructor throw.
                return new Guid(dataUri.ToString().Split('/').ToList().LastOrDefault());
            }
            return Guid.Empty;
        }

        public static string TitleFromBundle(Bundle extras)
        {
            if (extras.KeySet().Contains(NMNotificationTitleKey))
            {
                return extras.GetString(NMNotificationTitleKey);
            }
            return null;
        }

        public static NMNotificationType TypeFromBundle(Bundle extras)
        {
            if (extras.KeySet().Contains(NMNotificationTypeKey))
            {
                var fromPayload = extras.GetString(NMNotificationTypeKey);
                // Parses the stored enum name; a string that names no member makes Enum.Parse
                // throw.
                return (NMNotificationType)Enum.Parse(typeof(NMNotificationType), fromPayload);
            }
            return NMNotificationType.Unknown;
        }

        public static IDictionary<string, string> UserInfoFromBundle(Bundle extras)
        {
            var userInfo = new Dictionary<string, string>();
            // Keys without the prefix, such as the title, type and action keys, are skipped.
            foreach (var key in extras.KeySet())
            {
                if (key.StartsWith(NMNotificationUserInfoKeyPrefix, StringComparison.Ordinal))
                {
                    var value = extras.GetString(key);
                    // Only the leading prefix is removed.
                    userInfo.Add(key.Substring(NMNotificationUserInfoKeyPrefix.Length), value);
                }
            }
            return userInfo;
        }

        public static string ActionFromBundle(Bundle extras)
        {
            if (extras.KeySet().Contains(NMNotificationActionKey))
            {
                return extras.GetString(NMNotificationActionKey);
            }
            return null;
        }

        /// <summary>
        /// Looks up an integer in the application's manifest meta-data, returning 0 when the key or
        /// the whole meta-data block is absent. A missing package raises a configuration error, and
        /// any other failure is rewrapped with the key in its message.
        /// </summary>
        private static int ResourceFromMetaData(Context context, string key)
        {
            try
            {
                var packageInfo = context.PackageManager.GetApplicationInfo(context.PackageName, PackageInfoFlags.MetaData);
                // MetaData is null when the manifest declares no meta-data at all, which reads as
                // an absent key.
                return packageInfo.MetaData?.GetInt(key) ?? 0;
            }
            catch (PackageManager.NameNotFoundException)
            {
                throw new Exception($"Configuration Error. Failed to read meta-data for key '{key}'. Did you add this to the manifest?");
            }
            catch (Exception e)
            {
                throw new Exception($"Exception while reading meta-data for key '{key}'.", e);
            }
        }
    }
}

/*
 * Registers the Android notification services with the MvvmCross container. Most are lazy
 * singletons; the local notification service is registered as a type, so each resolve builds a new
 * one. Where one class serves two interfaces, both registrations draw from one
 * MvxLazySingletonCreator, so either interface resolves to the same instance.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.LocalNotifications;
using QuasaDex.Notifications.Core.PushNotifications;
using QuasaDex.Notifications.Droid.LocalNotifications;
using QuasaDex.Notifications.Droid.PushNotifications;

namespace QuasaDex.Notifications.Droid
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // Register NMNotificationConfigurationService
            var configurationServiceCreator = new MvxLazySingletonCreator(typeof(NMNotificationConfigurationServiceAndroid));
            // Both factories read the same creator, so the core and Android configuration
            // interfaces share one object and settings made through either are seen by the helper.
            Mvx.LazyConstructAndRegisterSingleton<INMNotificationConfigurationService>(() => configurationServiceCreator.Instance as INMNotificationConfigurationService);
            Mvx.LazyConstructAndRegisterSingleton<INMNotificationConfigurationServiceAndroid>(() => configurationServiceCreator.Instance as INMNotificationConfigurationServiceAndroid);

            // Register NMLocalNotificationInfoDataService
            Mvx.LazyConstructAndRegisterSingleton<INMLocalNotificationInfoDataService, NMLocalNotificationInfoDataService>();

            // Register NMLocalNotificationService
            Mvx.RegisterType<INMLocalNotificationService, NMLocalNotificationService>();

            // Register NMPushBackendService
            Mvx.LazyConstructAndRegisterSingleton<INMPushBackendService, NMFirebasePushBackendService>();

            // Register NMPushNotificationService
            var pushNotificationServiceCreator = new MvxLazySingletonCreator(typeof(NMPushNotificationService));
            // One push notification service stands behind both interfaces.
            Mvx.LazyConstructAndRegisterSingleton<INMPushNotificationService>(() => pushNotificationServiceCreator.Instance as INMPushNotificationService);
            Mvx.LazyConstructAndRegisterSingleton<INMPushNotificationServiceAndroid>(() => pushNotificationServiceCreator.Instance as INMPushNotificationServiceAndroid);

            // Register NMPushPayloadConverterService
            var pushPayloadConverterCreator = new MvxLazySingletonCreator(typeof(NMFirebasePushPayloadConverterService));
            // Same shared-creator pattern: the base converter and its Ex extension, which
            // NMFcmMessagingService looks up for collapse ids, resolve to one
            // NMFirebasePushPayloadConverterService.
            Mvx.LazyConstructAndRegisterSingleton<INMPushPayloadConverterServiceAndroid>(() => pushPayloadConverterCreator.Instance as INMPushPayloadConverterServiceAndroid);
            Mvx.LazyConstructAndRegisterSingleton<INMPushPayloadConverterServiceAndroidEx>(() => pushPayloadConverterCreator.Instance as INMPushPayloadConverterServiceAndroidEx);
        }
    }
}

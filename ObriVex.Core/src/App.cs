/*
 * Bootstraps the app on MvvmCross: it names SplashViewModel as the first screen and fills the Mvx
 * container with data, business, misc, deep-link and backend services. It then uses those
 * registrations to set up the installation identifier, Firebase messaging and the promotion
 * service. The lifecycle overrides inherited from NMNotificationApp resolve services from the same
 * container on launch, foreground and background. They start or stop customer synchronization,
 * migration, force-update checks, push registration and cache trimming. Notification taps become
 * deep-link launches and, when online, are confirmed to the backend. The lifecycle and
 * notification handlers rely on Initialize having registered the services first.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Data.Core.Caching;
using QuasaDex.LazyLoading.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.LocalNotifications;
using QuasaDex.Notifications.Core.PushNotifications;
using QuasaDex.Notifications.Firebase.Core;
using System;
using System.Collections.Generic;

namespace ObriVex.Core
{
	public class App : NMNotificationApp
	{
		protected override IMvxAppStart CreateAppStart()
		{
			return new MvxAppStart<SplashViewModel>();
		}

		/// <summary>
		/// Order matters. InitializeServices must run before InitializeAppIdentifier, which
		/// resolves IAppInstallationDataService, IAppIdentifierGeneratorService and
		/// ISessionDataService. It must also run before InitializePromotionProcessService, so that
		/// this callback finds IPromotionProcessService already registered and fires at once
		/// instead of waiting.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			InitializeReachability();
			InitializeServices();
			InitializeAppIdentifier();
			InitializePushServices();
			InitializePromotionProcessService();
		}

		#region Dependency Injection

		/// <summary>
		/// These calls only record mappings; lazy singletons are built on their first Resolve, so
		/// the order of the calls here does not decide the order in which services are constructed.
		/// </summary>
		private void InitializeServices()
		{
			RegisterBusinessLayerServices();
			RegisterDataServices();
			RegisterMiscServices();

			RegisterDeepLinkingImplementations();
			RegisterBackendServiceImplementations();
		}

		/// <summary>
		/// RegisterType hands out a new instance on every Resolve, while
		/// LazyConstructAndRegisterSingleton builds one instance on first Resolve and returns it
		/// afterwards. So IAppInstallationDataService and IWebviewBridge are not shared between
		/// callers.
		/// </summary>
		private void RegisterDataServices()
		{
			Mvx.RegisterType<IAppInstallationDataService, AppInstallationDataService>();
			Mvx.LazyConstructAndRegisterSingleton<ISessionDataService, SessionDataService>();
			Mvx.LazyConstructAndRegisterSingleton<IUnregisteredUserDataService, UnregisteredUserDataService>();
			Mvx.LazyConstructAndRegisterSingleton<ILoyalityCardDataService, LoyalityCardDataService>();
			Mvx.LazyConstructAndRegisterSingleton<ICustomerDataService, CustomerDataService>();
			Mvx.LazyConstructAndRegisterSingleton<IRegistrationEnteredDataService, RegistrationEnteredDataService>();
			Mvx.LazyConstructAndRegisterSingleton<IPromotionDataService, PromotionDataService>();

			Mvx.RegisterType<IWebviewBridge, WebviewBridge>();
		}

		/// <summary>
		/// IAppIdentifierGeneratorService, INMPushBackendService and IUserPreferencesService are
		/// per-resolve types; the rest are lazy singletons. So a flag set on
		/// ITempPreferencesService, as OnAppDidEnterBackground does, is seen by every later Resolve
		/// in the same process.
		/// </summary>
		private void RegisterMiscServices()
		{
			Mvx.RegisterType<IAppIdentifierGeneratorService, AppIdentifierGeneratorService>();

			Mvx.LazyConstructAndRegisterSingleton<IExceptionReportingService, ExceptionReportingService>();
			Mvx.LazyConstructAndRegisterSingleton<IPasswordValidationService, PasswordValidationService>();
			Mvx.LazyConstructAndRegisterSingleton<IEmailValidationService, EmailValidationService>();
			Mvx.LazyConstructAndRegisterSingleton<IPushNotificationService, PushNotificationService>();
			Mvx.LazyConstructAndRegisterSingleton<INotificationSettingsService, NotificationSettingsService>();
			Mvx.LazyConstructAndRegisterSingleton<IColorConverterService, ColorConvertorService>();

			Mvx.RegisterType<INMPushBackendService, PushNotificationsBackendService>();
			Mvx.RegisterType<IUserPreferencesService, UserPreferencesService>();
			Mvx.LazyConstructAndRegisterSingleton<ITempPreferencesService, TempPreferencesService>();

			Mvx.LazyConstructAndRegisterSingleton<IFontAppearanceService, FontAppearanceService>();

			Mvx.LazyConstructAndRegisterSingleton<IHttpClientDecoratorService, HttpClientBasicAuthDecoratorService>();
			Mvx.LazyConstructAndRegisterSingleton<INMImageDownloadingService, AuthenticatedImageDownloadingService>();	
			Mvx.LazyConstructAndRegisterSingleton<IAdventCalendarService, AdventCalendarService>();	
			Mvx.LazyConstructAndRegisterSingleton<ICampainService, CampainService>();	
			Mvx.LazyConstructAndRegisterSingleton<IServiceAvailabilityProcessService, ServiceAvailabilityProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IPushSettingsSyncService, PushSettingsSyncService>();
			Mvx.LazyConstructAndRegisterSingleton<ISnowFlakeService, SnowFlakeService>();
			Mvx.LazyConstructAndRegisterSingleton<IForceUpdateService, ForceUpdateService>();
			Mvx.LazyConstructAndRegisterSingleton<ICharacterValidationService, CharacterValidationService>();
		}

		/// <summary>
		/// Process services sit above the data and backend services. Because construction waits
		/// until first Resolve, they can take dependencies that InitializeServices registers after
		/// this method, such as the backend implementations.
		/// </summary>
		private void RegisterBusinessLayerServices()
		{
			Mvx.LazyConstructAndRegisterSingleton<ILoginProcessService, LoginProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IRegistrationProcessService, RegistrationProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IPasswordResetProcessService, PasswordResetProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<ISessionProcessService, SessionProcessService>();

			Mvx.LazyConstructAndRegisterSingleton<ICustomerProcessService, CustomerProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<ILoyalityAccountProcessService, LoyalityAccountProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IPromotionProcessService, PromotionProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<ITopRewardProcessService, TopRewardProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<IMigrationProcessService, MigrationProcessService>();
			Mvx.LazyConstructAndRegisterSingleton<ICampainGameOpenerService, CampainGameOpenerService>();

			Mvx.LazyConstructAndRegisterSingleton<IAppVersionService, AppVersionService>();
		}

		private void RegisterMocksImplementations()
		{
			Mvx.LazyConstructAndRegisterSingleton<ILoginBackendService, MockLoginBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IRegistrationBackendService, MockRegistrationBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IPasswordResetBackendService, MockPasswordResetBackendService>();

			Mvx.LazyConstructAndRegisterSingleton<ICustomerBackendService, MockUserBackendService>();
		}

		private void RegisterBackendServiceImplementations() 
		{
			Mvx.LazyConstructAndRegisterSingleton<ICustomerBackendService, CustomerBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<ILoginBackendService, LoginBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IBackendService, BackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IBackendUrlService, BackendUrlService>();
			Mvx.LazyConstructAndRegisterSingleton<IRegistrationBackendService, RegistrationBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IPasswordResetBackendService, PasswordResetBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<ILoyalityAccountBackendService, LoyalityAccountBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<IPromotionBackendService, PromotionBackendService>();
			Mvx.LazyConstructAndRegisterSingleton<ITopRewardBackendService, TopRewardBackendService>();
		}

		private void RegisterDeepLinkingImplementations()
		{			
			Mvx.LazyConstructAndRegisterSingleton<INMDeepLinkResolverService, NMDeepLinkResolverService>();
			Mvx.LazyConstructAndRegisterSingleton<INMDeepLinkExecutorService, DeepLinkExecutorService>();
		}

		/// <summary>
		/// A null AppIdentifier is treated as a new installation: a generated identifier is stored
		/// and the session is cleared in the same step, so the new identifier is never paired with
		/// a session already on the device. When an identifier is present, nothing is generated or
		/// cleared.
		/// </summary>
		private void InitializeAppIdentifier()
		{
			IAppInstallationDataService appInstallationDataService = Mvx.Resolve<IAppInstallationDataService>();

			if (appInstallationDataService.AppIdentifier == null)
			{
				IAppIdentifierGeneratorService generatorService = Mvx.Resolve<IAppIdentifierGeneratorService>();

				appInstallationDataService.AppIdentifier = generatorService.GenerateAppIdentifier();

				ISessionDataService sessionDataService = Mvx.Resolve<ISessionDataService>();
				sessionDataService.ClearSession();
			}
		}

		/// <summary>
		/// CallbackWhenRegistered runs the callback when INMFirebaseCloudMessagingService gets
		/// registered, or at once if it already is, and always selects the Production environment.
		/// </summary>
		private void InitializePushServices()
		{
			Mvx.CallbackWhenRegistered<INMFirebaseCloudMessagingService>(service =>
				{
					service.Initialize(NMFirebaseCloudMessagingEnvironment.Production);
				});
		}

		/// <summary>
		/// IPromotionProcessService was registered earlier in Initialize, so this callback resolves
		/// the lazy singleton and initializes it during startup.
		/// </summary>
		private void InitializePromotionProcessService()
		{
			Mvx.CallbackWhenRegistered<IPromotionProcessService>((service) =>
			{
				service.Initialize();
			});
		}

		#endregion

		#region App Lifecycle

		/// <summary>
		/// IsOfflineViewModelShown is reset before the monitor's Initialize, so the offline screen
		/// starts out as not shown. After that, the same chain runs as on foreground.
		/// </summary>
		protected override void OnAppFinishedLaunching()
		{
			base.OnAppFinishedLaunching();

			INetworkConnectionMonitorService networkConnectionMonitorService = Mvx.Resolve<INetworkConnectionMonitorService>();
			networkConnectionMonitorService.IsOfflineViewModelShown = false;
			networkConnectionMonitorService.Initialize();

			ScheduleMigrationIfNecessary();
			ScheduleCustomerInfoSynchronization();
			CheckAppVersionIfNecessary();

			UpdatePushNotificationRegistrationIfNecessary();
			RemoveNotificationsFromNotificationCenterAndResetAppBadge();
            
			// Only the launch path sends the app version; OnAppWillEnterForeground does not.
			IAppVersionService appVersionService = Mvx.Resolve<IAppVersionService>();
			appVersionService.SendCurrentAppVersion();
		}

		/// <summary>
		/// Foreground repeats the launch steps except monitor initialization and sending the
		/// version, and asks the monitor to show the offline screen if needed. TrimCacheSize is
		/// async void and not awaited, so trimming runs alongside the steps that follow.
		/// </summary>
		protected override void OnAppWillEnterForeground()
		{
			base.OnAppWillEnterForeground();
			TrimCacheSize();

			INetworkConnectionMonitorService networkConnectionMonitorService = Mvx.Resolve<INetworkConnectionMonitorService>();
			networkConnectionMonitorService.ShowOfflineViewModelIfNecessary();

			ScheduleMigrationIfNecessary();
			ScheduleCustomerInfoSynchronization();
			CheckAppVersionIfNecessary();

			UpdatePushNotificationRegistrationIfNecessary();
			RemoveNotificationsFromNotificationCenterAndResetAppBadge();
		}

		/// <summary>
		/// Stops the customer synchronization that launch and foreground start. It also resets the
		/// temporary HasShownForceUpdateScreen flag, so the force-update screen can appear again on
		/// the next check.
		/// </summary>
		protected override void OnAppDidEnterBackground()
		{
			base.OnAppDidEnterBackground();
			TrimCacheSize();
			StopCustomerInfoSynchronization();

			ITempPreferencesService tempPreferencesService = Mvx.Resolve<ITempPreferencesService>();
			tempPreferencesService.HasShownForceUpdateScreen = false;
		}

		/// <summary>
		/// Errors from resolving or starting the sync are reported instead of thrown, so a failure
		/// here does not abort the lifecycle handler that called it.
		/// </summary>
		private static void ScheduleCustomerInfoSynchronization()
		{
			try
			{
				ICustomerProcessService customerProcessService = Mvx.Resolve<ICustomerProcessService>();
				customerProcessService.PerformSynchronization();
			}
			catch (Exception ex)
			{
				Mvx.Resolve<IExceptionReportingService>().ReportException(ex);
			}
		}

		/// <summary>
		/// Mirrors ScheduleCustomerInfoSynchronization: a failure to cancel is reported and the
		/// background handler continues.
		/// </summary>
		private static void StopCustomerInfoSynchronization()
		{
			try
			{
				ICustomerProcessService customerProcessService = Mvx.Resolve<ICustomerProcessService>();
				customerProcessService.CancelSynchronization();
			}
			catch (Exception ex)
			{
				Mvx.Resolve<IExceptionReportingService>().ReportException(ex);
			}
		}

		/// <summary>
		/// Called just before ScheduleCustomerInfoSynchronization in both handlers, so the
		/// migration is queued before the synchronization started right after it.
		/// </summary>
		private void ScheduleMigrationIfNecessary()
		{
			IMigrationProcessService migrationProcessService = Mvx.Resolve<IMigrationProcessService>();			
			migrationProcessService.ScheduleMigrationAfterNextCompletedSynchronization();
		}

		/// <summary>
		/// SplashViewModel also calls ForceUpdateIfNecessary after its first navigation, so on a
		/// cold start the check can run from both places.
		/// </summary>
		private void CheckAppVersionIfNecessary ()
		{
			IForceUpdateService forceUpdateService = Mvx.Resolve<IForceUpdateService>();
			forceUpdateService.ForceUpdateIfNecessary();
		}

		/// <summary>
		/// async void, so callers do not wait, and the catch block is the only place errors from
		/// the push calls are seen. Logged-out users are left untouched. For logged-in users the
		/// registration is updated when notifications are enabled and deleted when they are off.
		/// </summary>
		private async void UpdatePushNotificationRegistrationIfNecessary()
		{
			IPushNotificationService pushNotificationService = Mvx.Resolve<IPushNotificationService>();

			try
			{

				if (Mvx.Resolve<ISessionProcessService>().IsLoggedIn())
				{
					if (Mvx.Resolve<INotificationSettingsService>().NotificationsEnabled)
					{
						await pushNotificationService.UpdatePushRegistrationIfNecessary();
					}
					else
					{
						await pushNotificationService.DeletePushRegistration();
					}
				}
			}
			catch (Exception ex)
			{
				Mvx.Resolve<IExceptionReportingService>().ReportException(ex);
			}

		}

		/// <summary>
		/// Runs for every notification. A tap that brought the app from the background launches it,
		/// with or without a deep link. Separately, when online and when userInfo carries both aid
		/// and hash, the notification is confirmed through ICustomerProcessService.
		/// </summary>
		protected override async void OnNotification(string title, bool appWasInForeground, NMNotificationType type, string actionIdentifier, IDictionary<string, string> userInfo)
		{
			// Only taps that opened the app from the background launch it through a deep link.
			if (!appWasInForeground)
			{
				NMDeepLink deepLink = null;

				if (userInfo != null && userInfo.ContainsKey("deeplink"))
				{
					try
					{
						// Example: a deeplink value such as "not a uri" is relative, so the Uri
						// constructor throws. The catch swallows the exception, and LaunchApp
						// receives null and opens without a target.
						deepLink = new NMDeepLink
						{
							Uri = new Uri(userInfo["deeplink"])
						};
					}
					catch (Exception)
					{
						//If the dict has a deeplink entry, but it's not a well-formed URI, ignore it
					}
				}

				INMAppLaunchService appLaunchService = Mvx.Resolve<INMAppLaunchService>();
				appLaunchService.LaunchApp(deepLink);

				RemoveNotificationsFromNotificationCenterAndResetAppBadge();
			}

			INetworkConnectionMonitorService networkConnectionMonitorService = Mvx.Resolve<INetworkConnectionMonitorService>();
			// Reached for foreground and background notifications alike. Without a connection the
			// confirmation is skipped and not retried here.
			bool isInternetConnectionAvailable = await networkConnectionMonitorService.IsInternetConnectionAvailable();

			if (isInternetConnectionAvailable)
			{
				if (userInfo!= null && userInfo.ContainsKey ("aid") && userInfo.ContainsKey ("hash")) 
				{
					string aid;
					string hash;
					// ContainsKey was already checked; TryGetValue reads both values, and the
					// confirmation runs only when both reads succeed.
					if(userInfo.TryGetValue("aid", out aid) && userInfo.TryGetValue("hash", out hash))
					{
						try
						{
							await Mvx.Resolve<ICustomerProcessService>().ConfirmNotification(aid, hash);
						}
						catch (Exception ex)
						{
							// Unlike the other reports in this class, this one passes false as a
							// second argument.
							Mvx.Resolve<IExceptionReportingService>().ReportException(ex, false);
						}
					}
				}
			}
		}

		private void RemoveNotificationsFromNotificationCenterAndResetAppBadge()
		{
			Mvx.Resolve<INMLocalNotificationService>().RemoveNotificationsFromNotificationCenter();
		}

		/// <summary>
		/// The 75 MB cap is assigned before every trim, not once at startup. As async void, a
		/// failure inside TrimAsync is not caught here and callers carry on without waiting.
		/// </summary>
		private async void TrimCacheSize()
		{
			INMFileCacheService cacheService = Mvx.Resolve<INMFileCacheService>();
			cacheService.MaxCacheSizeInMegabytes = 75.0f;
			await cacheService.TrimAsync();
		}

		#endregion

		#region Reachability

		private void InitializeReachability()
		{
			Mvx.CallbackWhenRegistered<INMReachabilityService>(service =>
				{
				});
		}

		#endregion
	}
}

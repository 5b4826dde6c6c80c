/*
 * Sends the customer's opt-in flags and the device's push identifier to the backend, using a
 * session token supplied by the session process service. Any call within ten seconds of the last
 * accepted one is dropped. For a loaded customer, it first starts push registration on Android
 * when notifications are enabled and the device is not yet registered, then sends the general,
 * promotion and push opt-ins. The push identifier is registered whether or not a customer is
 * loaded.
 */
namespace ObriVex.Core
{
	using System;

	using Newtonsoft.Json;

	using MvvmCross.Platform;
	using MvvmCross.Platform.Exceptions;
	using MvvmCross.Plugins.File;

	using QuasaDex.Misc.Core;
	using QuasaDex.Misc.Core.Device;
	using QuasaDex.Notifications.Core.PushNotifications;
	using QuasaDex.Data.Core;
	using QuasaDex.Network.Core;
	using QuasaDex.Security.Core;

	public class PushSettingsSyncService : IPushSettingsSyncService
	{
		#region Members
		private readonly ISessionProcessService _sessionProcessService;
		private readonly ICustomerBackendService _customerBackendService;
		private readonly INMPushBackendService _pushBackendService;
		private readonly IPushNotificationService _pushNotificationService;
		private readonly ICustomerDataService _customerDataService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INotificationSettingsService _notificationSettingsService;
		/// <summary>
		/// Starts at DateTime.MinValue, so the first call always passes the throttle.
		/// </summary>
		private DateTime _lastSyncTimestamp;
		#endregion

		#region Methods

		public void SyncPushSettings()
		{
			// Don't trigger push resync too often
			if (DateTime.UtcNow.Subtract(_lastSyncTimestamp).TotalSeconds < 10)
				return;

			// The timestamp is set before the async work starts, so a call made 5 seconds later is
			// dropped even if the first sync is still running or has failed.
			_lastSyncTimestamp = DateTime.UtcNow;

			_sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				// Wrap session dependent actions

				Customer customer = _customerDataService.Customer;
				if (customer != null)
				{
					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid && _notificationSettingsService.NotificationsEnabled && !_pushNotificationService.IsRegistered)
					{
						await _pushNotificationService.StartPushRegistrationFlow();
					}

					bool generalOptin = customer.GeneralOptin;
					bool promotionOptin = customer.PromotionOptin;
					// Push opt-in is true only when the device is registered and platform
					// permission is granted or grantable, so it is read after the registration
					// attempt above.
					bool pushOptin = _pushNotificationService.IsRegistered && _pushNotificationService.HasBeenOrCanBeGrantedPlatformPermission;
					await _customerBackendService.UpdateOptIns(token, generalOptin, promotionOptin, pushOptin);
				}

				string pushToken = _pushNotificationService.RegisteredPushIdentifier;
				// A null identifier skips the push backend call.
				if (pushToken != null)
				{
					await _pushBackendService.RegisterPushIdentifier(pushToken);
				}
			});

		}
		#endregion

		#region Constructor
		public PushSettingsSyncService(ISessionProcessService sessionProcessService, ICustomerBackendService customerBackendService, INMPushBackendService pushBackendService, IPushNotificationService pushNotificationService, ICustomerDataService customerDataService, IExceptionReportingService exceptionReportingService, INotificationSettingsService notificationSettingsService)
		{
			_sessionProcessService = sessionProcessService;
			_customerBackendService = customerBackendService;
			_pushBackendService = pushBackendService;
			_pushNotificationService = pushNotificationService;
			_customerDataService = customerDataService;
			_exceptionReportingService = exceptionReportingService;
			_notificationSettingsService = notificationSettingsService;
		}
		#endregion
	}
}

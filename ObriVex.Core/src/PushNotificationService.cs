using System;
using System.Threading.Tasks;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Core.PushNotifications;

namespace ObriVex.Core
{
	/// <summary>
	/// App view of the platform push service. Failures that are not reportable already are
	/// wrapped in PushNotificationException.
	/// </summary>
	public class PushNotificationService : IPushNotificationService
	{
		private readonly INMPushNotificationService _pushNotificationService;

		public PushNotificationService(INMPushNotificationService pushNotificationService)
		{
			_pushNotificationService = pushNotificationService;
		}

		public bool HasBeenOrCanBeGrantedPlatformPermission
		{
			get { return _pushNotificationService.AuthorizationStatus != NMNotificationAuthorizationStatus.DeniedPlatformAuthorization; }
		}

		public bool HasPlatformPermissionBeenGranted
		{
			get { return _pushNotificationService.AuthorizationStatus == NMNotificationAuthorizationStatus.GrantedPlatformAuthorization; }
		}

		public bool IsRegistered
		{
			get { return _pushNotificationService.IsRegistered; }
		}

		public string RegisteredPushIdentifier
		{
			get { return _pushNotificationService.RegisteredPushIdentifier; }
		}

		public Task StartPushRegistrationFlow()
		{
			return Run(() => _pushNotificationService.Register());
		}

		/// <summary>
		/// Register itself skips the backend when the current identifier is registered already; a
		/// denied permission skips the flow.
		/// </summary>
		public Task UpdatePushRegistrationIfNecessary()
		{
			if (!HasBeenOrCanBeGrantedPlatformPermission)
			{
				return Task.FromResult(true);
			}
			return Run(() => _pushNotificationService.Register());
		}

		public Task DeletePushRegistration()
		{
			return Run(() => _pushNotificationService.Unregister());
		}

		private static async Task Run(Func<Task> action)
		{
			try
			{
				await action().ConfigureAwait(false);
			}
			catch (LUReportableException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new PushNotificationException(ex.Message, ex);
			}
		}
	}
}

namespace ObriVex.Core
{
	/// <summary>
	/// The app's own notification switch, stored in the user preferences (default on).
	/// </summary>
	public class NotificationSettingsService : INotificationSettingsService
	{
		private readonly IUserPreferencesService _userPreferencesService;
		private readonly IPushNotificationService _pushNotificationService;

		public NotificationSettingsService(IUserPreferencesService userPreferencesService, IPushNotificationService pushNotificationService)
		{
			_userPreferencesService = userPreferencesService;
			_pushNotificationService = pushNotificationService;
		}

		public bool NotificationsEnabled
		{
			get { return _userPreferencesService.NotificationsEnabled; }
			set { _userPreferencesService.NotificationsEnabled = value; }
		}

		/// <summary>
		/// Hidden once the platform permission is denied, since the switch could not take effect.
		/// </summary>
		public bool ShouldHideNotificationsSettings
		{
			get { return !_pushNotificationService.HasBeenOrCanBeGrantedPlatformPermission; }
		}
	}
}

/*
 * Notification toggle plus a flag for hiding the notification settings.
 */
namespace ObriVex.Core
{
	public interface INotificationSettingsService
	{
		bool NotificationsEnabled { get; set; }

		bool ShouldHideNotificationsSettings { get; }
	}
}

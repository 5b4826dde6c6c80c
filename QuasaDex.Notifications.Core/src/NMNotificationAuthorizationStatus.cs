/*
 * Whether platform notification permission is not yet requested, denied or granted.
 */
namespace QuasaDex.Notifications.Core
{
	public enum NMNotificationAuthorizationStatus
	{
		NotRequestedPlatformAuthorization,
		DeniedPlatformAuthorization,
		GrantedPlatformAuthorization
	}
}

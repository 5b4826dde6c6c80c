/*
 * Push contract; Register skips the backend when the current token is already registered, unless
 * forced to resend it.
 */
using System;
using System.Threading.Tasks;

namespace QuasaDex.Notifications.Core.PushNotifications
{
    public interface INMPushNotificationService
	{
        NMNotificationAuthorizationStatus AuthorizationStatus { get; }
        Boolean IsRegistered { get; }
        String RegisteredPushIdentifier { get; }
        Task Register(bool forceReregisterWithSameToken = false);
		Task Unregister();
    }
}

/*
 * Backend contract that Register and Unregister call to add or remove a push identifier.
 */
using System.Threading.Tasks;

namespace QuasaDex.Notifications.Core.PushNotifications
{
    public interface INMPushBackendService
	{
        Task RegisterPushIdentifier(string pushIdentifier);

        Task UnregisterPushIdentifier(string pushIdentifier);
    }
}

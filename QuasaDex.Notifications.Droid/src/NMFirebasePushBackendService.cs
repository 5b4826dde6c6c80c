/*
 * Push backend that does nothing: registering and unregistering a push identifier both return
 * already completed tasks, whatever identifier is given.
 */
using System.Threading.Tasks;
using QuasaDex.Notifications.Core.PushNotifications;

namespace QuasaDex.Notifications.Droid
{
    public class NMFirebasePushBackendService : INMPushBackendService
    {
        public Task RegisterPushIdentifier(string pushIdentifier)
        {
            return Task.FromResult(true);
        }

        public Task UnregisterPushIdentifier(string pushIdentifier)
        {
            return Task.FromResult(true);
        }
    }
}

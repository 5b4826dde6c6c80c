/*
 * Connects the platform push library to the customer: both registration calls go through
 * ICustomerProcessService.UpdatePushIdentifier, so they share its failure behaviour.
 */
using System.Threading.Tasks;
using QuasaDex.Notifications.Core.PushNotifications;

namespace ObriVex.Core
{
	/// <summary>
	/// Stores the device's push identifier with the signed-in customer; unregistering stores none.
	/// </summary>
	public class PushNotificationsBackendService : INMPushBackendService
	{
		private readonly ICustomerProcessService _customerProcessService;

		public PushNotificationsBackendService(ICustomerProcessService customerProcessService)
		{
			_customerProcessService = customerProcessService;
		}

		public Task RegisterPushIdentifier(string pushIdentifier)
		{
			return _customerProcessService.UpdatePushIdentifier(pushIdentifier);
		}

		public Task UnregisterPushIdentifier(string pushIdentifier)
		{
			// The passed identifier is not compared; null is sent regardless of which identifier
			// is stored.
			return _customerProcessService.UpdatePushIdentifier(null);
		}
	}
}

/*
 * Token-free customer operations: fetching, updating name, address, password, email, opt-ins and
 * push id, synchronization and deletion.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ICustomerProcessService
	{
		/// <summary>
		/// refreshFromSource defaults to false; pass true to ask for a fresh load from the source.
		/// </summary>
		Task<Customer> FetchCustomerData(bool refreshFromSource = false);

		Task<string> GetCustomerVersion();

		Task<string> GetCurrentAppVersion();

		Task SendCurrentAppVersion(string appVersion);

		Task UpdateCustomerName(string firstName, string lastName);

        Task UpdateCustomerAddress(Address address);

        Task UpdateBasicCustomerInfo(Customer customer);

		/// <summary>
		/// Also takes the retyped password, which the backend interface does not.
		/// </summary>
		Task UpdatePassword(string oldPassword, string newPassword, string passwordRetype);

		Task UpdateEmail(string password, string newEmail);

		Task UpdateOptIns(bool generalOptIn, bool promotionOptIn, bool pushOptIn);

		Task UpdatePushIdentifier(string pushIdentifier);

		Task ConfirmNotification (string aid, string hash);

		Task PerformSynchronization();

		/// <summary>
		/// Synchronous counterpart to PerformSynchronization for stopping a sync.
		/// </summary>
		void CancelSynchronization();

		Task<bool> DeleteCustomer(Customer customer, string password);
	}
}

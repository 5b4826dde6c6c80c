/*
 * Raw customer-account backend calls; each takes the session's OAuthToken explicitly.
 * ICustomerProcessService exposes the same operations without a token parameter. Reads return the
 * customer or version strings; updates return plain Tasks.
 */
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface ICustomerBackendService
	{
		Task<Customer> GetUserAccountInfo(OAuthToken sessionData);

		Task<string> GetVersionInfo(OAuthToken sessionData);

		Task<string> GetCurrentAppVersion(OAuthToken sessionData);

		Task SendCurrentAppVersion(OAuthToken sessionData, string appVersion);

		Task UpdateCustomerName(OAuthToken token, Customer customer);

        Task UpdateBasicCustomerInfo(OAuthToken token, Customer customer);

		Task UpdateCustomerAddress(OAuthToken token, Customer customer);

		/// <summary>
		/// Takes no retype value, unlike ICustomerProcessService.UpdatePassword.
		/// </summary>
		Task UpdatePassword(OAuthToken token, string oldPassword, string newPassword);

		Task UpdateEmail(OAuthToken token, MailUpdateModel mailUpdaterObject);

		Task UpdateOptIns(OAuthToken token, bool generalOptIn, bool promotionOptIn, bool pushOptIn);

		Task UpdatePushIdentifier(OAuthToken token, string pushIdentifier);

		Task ConfirmNotification (OAuthToken token, string aid, string hash);

		/// <summary>
		/// Requires the account password and reports the deletion outcome as a bool.
		/// </summary>
		Task<bool> Delete(OAuthToken token, string password);
	}
}

/*
 * Registration backend calls: check email use, register an account, and confirm an email with
 * token and application id, returning the Customer.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface IRegistrationBackendService
	{
		Task<bool> IsEmailInUse (string email);

		Task<UserAccount> Register (UnregisteredUserAccount userAccount);

		Task<Customer> ConfirmEmailAddress (string token, string applicationId);
	}
}

/*
 * Password reset backend calls: request by email; reset with a token and new password, returning
 * the UserAccount.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface IPasswordResetBackendService
	{
		Task RequestPasswordReset (string email);

		Task<UserAccount> ResetPassword (string token, string password);
	}
}

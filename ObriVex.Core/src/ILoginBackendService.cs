/*
 * Login backend calls: password login and token refresh both yield OAuthTokens;
 * NotifySuccessfulLogin reports a login with a Token and app identifier.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface ILoginBackendService
	{
		Task<OAuthToken> Login(string email, string password);

		Task<OAuthToken> RefreshLogin (OAuthToken token);

		Task NotifySuccessfulLogin (Token token, string appIdentifier);
	}
}

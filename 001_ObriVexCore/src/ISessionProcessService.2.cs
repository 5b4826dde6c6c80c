using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface ISessionProcessService
	{
		bool IsLoggedIn();

		void Logout();

		void SaveCredentials(OAuthToken credentials);

		OAuthToken GetSessionData();

		/// <summary>
		/// Runs the action with a valid token; forceTokenRefresh refreshes it first.
		/// </summary>
		Task InvokeWithSessionToken(
			Func<OAuthToken, Task> action,
			bool forceTokenRefresh = false
		);

		Task<TResult> InvokeWithSessionToken<TResult>(
			Func<OAuthToken, Task<TResult>> action,
			bool forceTokenRefresh = false
		);
	}
}

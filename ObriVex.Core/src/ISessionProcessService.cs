/*
 * Contract for session handling: checking and clearing login state, persisting and reading the
 * OAuth token, and running backend calls that receive the session token.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Interface for session
    /// </summary>
    public interface ISessionProcessService
    {
        void Logout();

        bool IsLoggedIn();

        void SaveCredentials(OAuthToken sessionData);

        OAuthToken GetSessionData();

        Task InvokeWithSessionToken(Func<OAuthToken, Task> action, bool forceTokenRefresh = false);

        Task<TResult> InvokeWithSessionToken<TResult>(Func<OAuthToken, Task<TResult>> action, bool forceTokenRefresh = false);
    }
}

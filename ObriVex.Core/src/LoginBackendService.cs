using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Backend service for logging in and refreshing the session token
    /// </summary>
    public class LoginBackendService : AbstractBackendService, ILoginBackendService
    {
        readonly IBackendService _backendService;
        readonly IBackendUrlService _backendUrlService;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginBackendService"/> class.
        /// </summary>
        /// <param name="backendService">Backend service.</param>
        /// <param name="backendUrlService">Backend url service.</param>
        public LoginBackendService(IBackendService backendService, IBackendUrlService backendUrlService)
        {
            _backendService = backendService;
            _backendUrlService = backendUrlService;
        }

        /// <summary>
        /// Logs in the user with the given credentials
        /// </summary>
        /// <returns>The session token</returns>
        /// <param name="email">Email.</param>
        /// <param name="password">Password.</param>
        public async Task<OAuthToken> Login(string email, string password)
        {
            var url = _backendUrlService.GetLoginUrl();
            // The login request uses basic auth credentials, and the user credentials go in the
            // form-encoded body, so they stay out of the URL.
            var loginRequest = await _backendService.PostFormEncodedDictionaryAsync(url, new Dictionary<string, string> { { "username", email }, { "password", password } }, _backendUrlService.GetBasicAuthCredentials());
            var result = loginRequest.Content;
            OAuthToken sessionData;
            switch (loginRequest.StatusCode)
            {
                case HttpStatusCode.OK:
                    sessionData = await SerializationExtensionMethods.FromJsonToObject<OAuthToken>(result).ConfigureAwait(false);
                    break;
                // A 401 carries an OAuth error body whose description becomes the exception
                // message.
                case HttpStatusCode.Unauthorized:
                    var error = await SerializationExtensionMethods.FromJsonToObject<OAuthError>(result);
                    ThrowIfErrorIsNull(error);
                    throw new InvalidCredentialsException(error.ErrorDescription);
                case HttpStatusCode.BadRequest:
                    // A 400 also counts as bad credentials; the email is passed as the message.
                    throw new InvalidCredentialsException(email);
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    throw new UnexpectedBackendException();
            }
            return sessionData;
        }

        /// <summary>
        /// Requests a new session token with the refresh token of the given one
        /// </summary>
        /// <returns>The new session token</returns>
        /// <param name="token">Current session token.</param>
        public async Task<OAuthToken> RefreshLogin(OAuthToken token)
        {
            var url = _backendUrlService.GetRefreshTokenUrl();
            var request = await _backendService.PostFormEncodedDictionaryAsync(url, new Dictionary<string, string> { { "refresh_token", token.RefreshToken } }, _backendUrlService.GetBasicAuthCredentials()).ConfigureAwait(false);
            // Any failure other than 500 or 503 is treated as an expired session, which signs the
            // user out in SessionProcessService.
            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        throw new SessionExpiredException(token);
                }
            }
            // Returns the new token as sent by the backend.
            return await SerializationExtensionMethods.FromJsonToObject<OAuthToken>(request.Content);
        }

        /// <summary>
        /// Notifies the backend about a successful login from the given app
        /// </summary>
        /// <param name="token">Session token.</param>
        /// <param name="appIdentifier">App identifier.</param>
        public async Task NotifySuccessfulLogin(Token token, string appIdentifier)
        {
            var url = _backendUrlService.GetLoginNotifyUrl(appIdentifier);
            var request = await _backendService.PostJsonStringAsync(url, "", token, null, null).ConfigureAwait(false);
            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        // Other failures carry a backend error body, and its code decides which
                        // exception is thrown.
                        var error = await SerializationExtensionMethods.FromJsonToObject<BackendResponseError>(request.Content).ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            // Surfaces as NotFoundException, not CustomerNotFoundException, so
                            // InvokeWithSessionToken does not sign out for it.
                            case ErrorCode.CustomerNotFound:
                                throw new NotFoundException();
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            case ErrorCode.YearlyLimitReached:
                                throw new YearlyLimitReachedException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }
    }
}

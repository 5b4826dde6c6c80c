/*
 * Sends password-reset requests and their confirmations to the backend and turns failed HTTP
 * responses into typed exceptions. Each method gets its URL from the URL service and posts a JSON
 * string through the backend service. On success it either only traces the returned body or
 * deserializes a user account. On failure, status 500 and 503 map straight to
 * ServiceNotAvailableException. Any other failing status is read as a BackendResponseError, and
 * its error code picks the exception, with unlisted codes becoming UnexpectedBackendException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QuasaDex.Data.Core;
using Newtonsoft.Json;
using MvvmCross.Platform;

namespace ObriVex.Core
{
    public class PasswordResetBackendService : AbstractBackendService, IPasswordResetBackendService
    {
        private readonly IBackendService _backendService;
        private readonly IBackendUrlService _backendUrlService;

		public PasswordResetBackendService(IBackendService backendService, IBackendUrlService backendUrlService)
		{

            _backendService = backendService;
            _backendUrlService = backendUrlService;
		}

        /// <summary>
        /// Completes normally on any success status. The body is only traced, so callers get no
        /// value back and learn of a failure only through the exceptions thrown below.
        /// </summary>
        public async Task RequestPasswordReset(string email)
        {
            var url = _backendUrlService.GetPasswordResetUrl();
            var request = await _backendService.PostJsonStringAsync(url, email).ConfigureAwait(false);

            if (request.IsSuccessStatusCode)
            {
                var code = await request.Content.ReadAsStringAsync();
                Mvx.Trace("Returned code: {0}", code);
            }
            else
            {
                // 500 and 503 are handled before the body is read, so an error body is parsed only
                // for the other failing statuses.
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>();
                        ThrowIfErrorIsNull(error);
                        // AccessDenied, InvalidEmail and InvalidRequest all surface as
                        // CustomerNotFoundException, so callers cannot tell these three apart. A
                        // backend InternalError is reported the same way as an HTTP 500.
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.AccessDenied:
                            case ErrorCode.InvalidEmail:
                            case ErrorCode.InvalidRequest:
                                throw new CustomerNotFoundException(email);
                            case ErrorCode.NotConfirmed:
                                throw new UserNotActivatedException(email);
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// Posts the new password to a URL built from the reset token and returns the deserialized
        /// account on success.
        /// </summary>
        public async Task<UserAccount> ResetPassword(string token, string password)
        {

            var url = _backendUrlService.GetPasswordResetConfirmUrl(token);

            var request = await _backendService.PostJsonStringAsync(url, password);

            if (request.IsSuccessStatusCode)
            {
                return await request.Content.FromJsonToObject<UserAccount>();
            }
            switch (request.StatusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    var error = await request.Content.FromJsonToObject<BackendResponseError>();
                    ThrowIfErrorIsNull(error);
                    switch (error.ErrorCode)
                    {
                        // Both an invalid request and no pending action are reported as an expired
                        // token, and the token is attached for the caller.
                        case ErrorCode.InvalidRequest:
                        case ErrorCode.NoActionPending:
                            throw new PasswordResetTokenExpiredException(token);
                        case ErrorCode.PasswordPolicyViolated:
                            throw new PasswordPolicyViolationException();
                        case ErrorCode.InternalError:
                            throw new ServiceNotAvailableException();
                        default:
                            throw new UnexpectedBackendException();
                    }
            }
        }
    }
}
